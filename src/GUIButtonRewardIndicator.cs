/*
 * Slides a reward indicator in and out along local x and opens the reward popup when its rbutton
 * child is released. Start places it off screen at hideX, or at x -120 when isWeek is set, and
 * sets its height.
 */
using UnityEngine;

public class GUIButtonRewardIndicator : MonoBehaviour {

	private GUICollider button;

	public bool isWeek = false;
	private float defaultX = -60.0f;
	private float hideX = -500.0f;

	void Start() {
		if( !isWeek ) {
			Util.SetLocalX(transform, hideX);
		} else {
			Util.SetLocalX(transform, -120);
		}
		button = transform.Find("rbutton").GetComponent<GUICollider>();
		button.onTouchEnded += (touch, pos, bActive) => {
			// The popup opens only outside the tutorial, outside transitions and before the scene
			// has finished.
			if( !GUIScreenStageCommon.isTutorial && !GUIScreenStageCommon.isInTransition
					&& !GUIScreenStageCommon.commonInst.isSceneFinished) {
				GUIScreenStageCommon.ShowRewardPopup();
			}
		};
		SetYPosition();
	}

	public void SetYPosition() {
		float y = -316.8083f;
		if( !isWeek ) {
			Util.SetLocalY(transform, y - GUIMain.VerticalSpaceSize);
		} else {
			Util.SetLocalY(transform, -394);
		}
	}

	public void ShowIndicator(bool isShow, float delay = 0.2f) {
		iTween itween = gameObject.GetComponent<iTween>();
		if( itween != null ) {
			// A running iTween is removed first so the old and new moves do not fight over x.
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
