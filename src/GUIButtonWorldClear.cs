/*
 * Slides a world-clear indicator along local x between hideX and defaultX with iTween. Start
 * places it hidden and sets its height from VerticalSpaceSize; ShowIndicator removes any running
 * iTween, then eases in with overshoot after delay or eases out at once.
 */
using UnityEngine;

public class GUIButtonWorldClear : MonoBehaviour {

	private GUICollider button;

	private float defaultX = 277.5188f;
	private float hideX = 500.0f;

	void Start() {
		Util.SetLocalX(transform, hideX);
		SetYPosition();
	}

	public void SetYPosition() {
		float y = 314.1857f;
		Util.SetLocalY(transform, y + GUIMain.VerticalSpaceSize);
	}

	public void ShowIndicator(bool isShow, float delay = 0.2f) {
		iTween itween = gameObject.GetComponent<iTween>();
		if( itween != null ) {
			Destroy(itween);
		}
		if( isShow ) {
			iTween.MoveTo(gameObject, iTween.Hash(
				"x", defaultX, "time", 0.5f, "delay", delay, "islocal", true,
				"easetype", iTween.EaseType.easeOutBack));
		} else {
			iTween.MoveTo(gameObject, iTween.Hash(
				"x", hideX, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInCubic));
		}
	}
}
