/*
 * Shows one friend in the message-recipient selection list. The friendStatus setter stores the
 * record and calls ShowGUI, which fills the level, last-login and user-name texts from it. A touch
 * released less than 20 units from where it began passes this row's friend to
 * GUIScreenFriendMessage.ListPartsSelected. InitChild binds the named children, keeping the first
 * match for each.
 */
using UnityEngine;

public class GUIListPartsFriendMessageSelect : GUIListPart {
	
	/// <summary>
	/// ShowGUI reads this without a null check, so it must be assigned before ShowGUI runs.
	/// </summary>
	userFriendData _friendData;
	GameObject monsterIcon=null;
	GameStringsFont lvText = null;
	GameStringsFont lastTimeText = null;
	GameStringsFont nameTextFont = null;
	GameStringsFont readTextFont = null;
	exSpriteBorder readExsb=null;
	
	Vector2 nowPostion;
	Vector2 beganPostion;
	
	public userFriendData friendStatus
	{
		get{ return _friendData; }
		set{
			_friendData = value;
			ShowGUI();
		}	
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// Fields fill only while null, and each transform matches at most one name in the chain.
		if(monsterIcon == null && tran.name == "Monster") {
			monsterIcon = tran.gameObject;
		}
		else if(lvText == null && tran.name == "Lv2")
		{
			lvText = tran.GetComponent<GameStringsFont>();
		}
		else if(lastTimeText == null && tran.name == "LastTime2")
		{
			lastTimeText = tran.GetComponent<GameStringsFont>();
		}
		else if(nameTextFont == null && tran.name == "UserName")
		{
			nameTextFont = tran.GetComponent<GameStringsFont>();
		}
		else if(readTextFont == null && tran.name == "FriendMessageReadFont")
		{
			readTextFont = tran.GetComponent<GameStringsFont>();
		}
		else if(readExsb == null && tran.name == "FriendMessageReadBg")
		{
			readExsb = tran.GetComponent<exSpriteBorder>();
		}
	}
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		if (null != monsterIcon) {
		}
		if(null != lvText)
		{
			// The level is shown as its plain integer text.
			lvText.text = _friendData.UserLevel.ToString();
		}
		if (null != lastTimeText) {
			// last time
			lastTimeText.text = _friendData.LoginTime;
		}
		if (null != nameTextFont) {
			// user name
			nameTextFont.text = _friendData.UserName;
		}
		if(null != readTextFont)
		{
		}
		if(null != readExsb)
		{
		}
	}
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		// With an inactive collider, neither the positions nor the base handler are updated.
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchMoved (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchMoved (touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		
		base.OnTouchEnded (touch, pos, flag);
		
		// Example: a start at (100,100) and a release at (112,116) give a magnitude of exactly 20,
		// which is not a selection. A release at (110,110) gives about 14.1, so the friend is
		// selected.
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f ) {
			// Runs after base.OnTouchEnded, so the base has already handled the release.
			GUIScreenFriendMessage.ListPartsSelected(friendStatus);
			
		}
	}
	
	protected void Update () {
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
