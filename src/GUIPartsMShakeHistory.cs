/*
 * Touch part whose ShowGUI, run once on the first Update, draws nothing. It applies the shared tap
 * filter, passing the end of a touch on as a tap only when a move event arrived and the finger
 * ended within 20 units of where it began.
 */
using UnityEngine;

public class GUIPartsMShakeHistory : GUICollider {
	private bool isShowed = false;
	private bool touchFlag = false;
	private Vector2 oldPos;

	protected override void Awake() {
		base.Awake();
		// 子要素の取得
		foreach (Transform child in transform) {

		}
	}

	protected override void Update() {
		base.Update();
		if (isShowed == false) {
			ShowGUI();
			isShowed = true;
		}
	}

	public override void ShowGUI() {
		
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos) {
		if (activeCollider == false) return;
		base.OnTouchBegan(touch, pos);
		touchFlag = true;
		oldPos = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos) {
		if (activeCollider == false) return;
		base.OnTouchMoved(touch, pos);
		touchFlag = false;
	}

	protected bool TouchDistance(Vector2 pos)
	{
		Vector2 distance = oldPos - pos;
		float mag = distance.magnitude;
		if(mag > 20f || touchFlag)
			return false;
		return true;
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
		if (activeCollider == false) return;
		// A false incoming flag always stays false.
		flag = TouchDistance(pos) && flag;

		base.OnTouchEnded(touch, pos, flag);
	}

	private void OnClickedHistory() {
	}
}
