/*
 * Extends the friend row as a shake-search result. ProfileButton first backs out of any open
 * FriendShakeRequestDialog and then reports the profile selection. RequestButton passes the row to
 * the screen's friend-selection handler.
 */
using UnityEngine;

public class GUIListPartsFriendSearchShakeResult : GUIListPartsFriendBase {

	// -----------------------------------------------------------

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
	}
	
	void ProfileButton()
	{
		// Backs out of the dialog only when one exists, and before the screen handles the profile
		// selection.
		if (FriendShakeRequestDialog.instance != null) {
			FriendShakeRequestDialog.instance.ButtonBack();
		}
		Debug.Log ("ProfileButton");

		GUIScreenFriendSearchShakeResult.ListPartsProfileButtonSelected (gameObject, friendStatus);
	}
	
	void RequestButton()
	{
		Debug.Log ("RequestButton");

		// ここで友達リクエスト処理
		GUIScreenFriendSearchShakeResult.ListPartsFriendSelected (gameObject, friendStatus);
	}
}
