/*
 * On start, grows the height of any sprite border, widget or texture on this object by twice
 * GUIMain.VerticalSpaceSize scaled by Rate.
 */
using UnityEngine;

public class UIBorder : MonoBehaviour 
{
	[SerializeField] float _rate = 1f;

	public float Rate
	{
		get { return _rate; }
		// Negative rates clamp to zero.
		set { _rate = Mathf.Max(0f , value); }
	}
	
	void Start () 
	{
		exSpriteBorder border = gameObject.GetComponent<exSpriteBorder>();
		if (null != border)
		{
			border.height += GUIMain.VerticalSpaceSize * Rate * 2;
		}
		
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (null != widget)
		{
			// Widget and texture heights are ints, so the added amount is truncated: space 2.3 at
			// rate 1 adds 4.
			widget.height += (int)(GUIMain.VerticalSpaceSize * Rate * 2);
		}
		
		UITexture texture = gameObject.GetComponent<UITexture>();
		if (null != texture)
		{
			texture.height += (int)(GUIMain.VerticalSpaceSize * Rate * 2);
		}
	}
}
