/*
 * Slides a GUI element in from an offscreen x with iTween and places it above or below its
 * starting y. Start records the editor-set x, parks the element at hideX, then applies the header
 * or footer y offset. FadeButton tweens it back in or out.
 */
using UnityEngine;

public class GUIFadeButton : MonoBehaviour
{
	private float basy;

	public bool isFooter = false;

	private float defaultX = -60f;
	public bool isHeader = true;
	public float hideX = -500;

	void Start()
	{
		defaultX = transform.localPosition.x;
		Util.SetLocalX(transform, hideX);
		basy = transform.localPosition.y;
		SetYPosition();
	}

	public void SetYPosition()
	{
		
		if(isHeader) {
			// The offset is added to the stored basy rather than the current y, so repeated calls
			// don't stack the offset.
			Util.SetLocalY(transform, basy+GUIMain.VerticalSpaceSize);
		}	
		else if(isFooter) {
			Util.SetLocalY(transform, basy-GUIMain.VerticalSpaceSize);
		}	
		

	}

	public void FadeButton(bool isShow, float delay = 0.2f)
	{
		// Removes any running tween first so an earlier show or hide can't fight the new move.
		iTween itw = gameObject.GetComponent<iTween>();
		if(itw != null) Destroy(itw);
		
		if(isShow)
			iTween.MoveTo(gameObject, iTween.Hash("x", defaultX, "time",0.5f, "delay",delay, "islocal",true, "easetype", iTween.EaseType.easeOutBack));
		else
			iTween.MoveTo(gameObject, iTween.Hash("x", hideX, "time", 0.5f, "islocal",true, "easetype", iTween.EaseType.easeInCubic));
	}
}
