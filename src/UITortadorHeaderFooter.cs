/*
 * Each frame, if m_eType differs from last frame's value, shifts the object up for HEADER or down
 * for FOOTER by GUIMain.VerticalSpaceSize times Rate.
 */
using UnityEngine;

public class UITortadorHeaderFooter : MonoBehaviour 
{
	public enum eHEADFOOTTYPE { HEADER = 0 , FOOTER , MAX }
	public eHEADFOOTTYPE m_eType;

	/// <summary>
	/// Starting at MAX makes the first Update apply the chosen type's offset.
	/// </summary>
	eHEADFOOTTYPE m_eTypePrev = eHEADFOOTTYPE.MAX;

	[SerializeField] float _rate = 1f;

	public float Rate
	{
		get { return _rate; }
		set { _rate = Mathf.Max(0f , value); }
	}

	void Update ()
	{
		// Offsets add up: with space 10 and rate 1, HEADER raises y by 10, then switching to
		// FOOTER lowers it by 10, back to the first y; MAX moves nothing.
		if(m_eTypePrev != m_eType)
		{
			if(eHEADFOOTTYPE.FOOTER == m_eType)
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y - GUIMain.VerticalSpaceSize * Rate,gameObject.transform.localPosition.z);
			else if(eHEADFOOTTYPE.HEADER == m_eType)
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y + GUIMain.VerticalSpaceSize * Rate,gameObject.transform.localPosition.z);
		}
		m_eTypePrev = m_eType;
	}
}
