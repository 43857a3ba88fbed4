/*
 * Moves the object down once by GUIMain.VerticalSpaceSize times Rate.
 */
using UnityEngine;

public class UIFooter : MonoBehaviour 
{
	[SerializeField] float _rate = 1f;
	bool bFirst = true;

	public float Rate
	{
		get { return _rate; }
		// Rate clamps to the range 0 to 1.
		set { _rate = Mathf.Min(1f , Mathf.Max(0f , value)); }
	}

	void Start () 
	{
		SetPosition();
	}

	public void SetPosition()
	{
		// bFirst limits the shift to one call, from Start or outside; a disabled component skips
		// it and can still shift later.
		if(!enabled || !bFirst)
			return;
		
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y - GUIMain.VerticalSpaceSize * Rate,gameObject.transform.localPosition.z);
		
		bFirst = false;
	}
}
