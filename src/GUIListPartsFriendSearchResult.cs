/*
 * Extends the friend row as a search result with a check mark. Check flips the selection flag,
 * swaps the check sprite and asks the search-result screen, if one exists, to update its request
 * button. CheckOn forces the flag on. ProfileButton passes the row to the search screen.
 */
using UnityEngine;

public class GUIListPartsFriendSearchResult : GUIListPartsFriendBase {

	// チェックマーククラス
	[SerializeField]
	exSprite exspCheck = null;
	
	// 選択中フラグ
	public bool check = false;
	
	
	// -----------------------------------------------------------

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	// -----------------------------------------------------------

	// チェックON/OFF
	public void Check()
	{
		check = !check;
		// The sprite always follows the new value of check.
		if( check )		Ex2DUtil.ChangeSpriteExSprite( exspCheck, "CommonUI01_btn_checked");
		else			Ex2DUtil.ChangeSpriteExSprite( exspCheck, "CommonUI01_btn_noncheck");

		// リクエストボタンの状態を更新
		if( null != GUIScreenFriendSearchResult.instance )	GUIScreenFriendSearchResult.instance.ChangeRequestButton();
	}
	
	/// <summary>
	/// Sets the flag and sprite without notifying the screen, unlike Check.
	/// </summary>
	public void CheckOn()
	{
		check = true;
		Ex2DUtil.ChangeSpriteExSprite( exspCheck, "CommonUI01_btn_checked");

	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
		}
	}

	void ProfileButton()
	{

		Debug.Log ("ProfileButton");

		// Passes this row's object and friend record to the search screen.
		GUIScreenFriendSearchResult.ListPartsFriendSelected (gameObject, friendStatus);
	}
}
