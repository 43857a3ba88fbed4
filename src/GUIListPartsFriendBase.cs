/*
 * Shows one friend's record as a list row. InitChild receives child transforms and caches the ones
 * with known names. Assigning friendStatus stores the record and calls ShowGUI, which builds the
 * leader monster icon, fills the texts, hides the delete button and hides the cover. The touch
 * handlers record where a touch began and where it currently is, so that subclasses can measure
 * drag distance when the touch ends. OnDestroy clears every cached object.
 */
using UnityEngine;

public class GUIListPartsFriendBase : GUIListPart
{
	/// <summary>
	/// Backing record for friendStatus. ShowGUI reads its members without a null check, so it must
	/// be set before ShowGUI runs.
	/// </summary>
	userFriendData _friendData;
	protected GameObject monsterIcon = null;
	/// <summary>
	/// Public, so it can be assigned from outside. InitChild fills it only while it is still null.
	/// </summary>
	public GameObject deleteButton = null;
	GameStringsFont lvText = null;
	GameStringsFont lastTimeText = null;
	GameStringsFont nameTextFont = null;
	GameStringsFont commentTextFont = null;
	/// <summary>
	/// Activated while children are being bound and deactivated at the end of ShowGUI, so it covers
	/// the row only until the data is shown.
	/// </summary>
	GameObject goCover = null;

	/// <summary>
	/// Protected so that subclasses can compare the release point with the start point in their
	/// OnTouchEnded.
	/// </summary>
	protected Vector2 nowPostion;
	protected Vector2 beganPostion;
	
	public userFriendData friendStatus
	{
		get{ return _friendData; }
		set{
			// Stored before ShowGUI because ShowGUI reads _friendData.
			_friendData = value;
			ShowGUI();
		}	
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		// Each reference is bound only while null, so the first child with a given name wins. The
		// else-if chain means one transform fills at most one of these fields.
		if(monsterIcon == null && tran.name == "Monster") {
			monsterIcon = tran.gameObject;
		} else if (lastTimeText == null && tran.name == "LastPlayFont") {
			lastTimeText = tran.GetComponent<GameStringsFont>();
		} else if (nameTextFont == null && tran.name == "UserName") {
			nameTextFont = tran.GetComponent<GameStringsFont> ();
		} else if (commentTextFont == null && tran.name == "CommentFont") {
			commentTextFont = tran.GetComponent<GameStringsFont> ();
		}
		else if(lvText == null && tran.name == "Lv2")
		{
			lvText = tran.GetComponent<GameStringsFont>();
		}
		else if(deleteButton == null && tran.name == "Delete")
		{
			deleteButton = tran.gameObject;
		}
		// Checked outside the chain, so a "_COVER" child is picked up whatever else has matched.
		// The latest one seen replaces any earlier one and is shown.
		if (tran.name == "_COVER") {
			goCover = tran.gameObject;
			goCover.SetActive(true);
		}
	}
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		if (null != monsterIcon) {
			// Monster
			MonsterData md = MonsterManager.ReplaceUserMonster(new MonsterData (), _friendData.LeaderMonster);
			MonsterData icon = MonsterManager.CreateMonsterIcon( md, monsterIcon.transform, false, true, true );
			// Reparents the icon prefab so that it moves with, and is cleared with, monsterIcon.
			icon.MonsterPrefab.transform.parent = monsterIcon.transform;
			userMonsterData userMd = _friendData.LeaderMonster;
			// The plus badge takes the leader's LevelLimitPlus and is placed at offset 32,35 at
			// 1.4 times scale.
			icon.plus = userMd.LevelLimitPlus;
			icon.partMonster.showPLUS = true;
			Vector2 plusSize = new Vector2 ( 32.0f, 35.0f );
			icon.partMonster.plusPos ( plusSize );
			UnityEngine.Vector2 plusScale = new UnityEngine.Vector2 (1.4f, 1.4f);
			icon.partMonster.plusScale (plusScale);
			
			// Forwards the icon collider's touch events to this row's handlers, so touching the
			// icon acts like touching the row.
			GUICollider  collider = icon.MonsterPrefab.GetComponent<GUICollider>();
			if (collider != null)
			{
				collider.onTouchBegan += (Touch touch, Vector2 pos) => {
					OnTouchBegan( touch, pos );
				};
				collider.onTouchMoved += (Touch touch, Vector2 pos) => {
					OnTouchMoved( touch, pos );
				};
				collider.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
					OnTouchEnded( touch, pos, flag );
				};
			}
		}
		if (null != lastTimeText) {
			lastTimeText.text = _friendData.LoginTime;
		}
		if (null != nameTextFont) {
			nameTextFont.text = _friendData.UserName;
		}
		if (null != commentTextFont) {
			commentTextFont.text = _friendData.Description;
		}
		if (null != deleteButton) {
			deleteButton.SetActive(false);
		}
		if (null != lvText) {
			lvText.text = _friendData.UserLevel.ToString();
		}
		if (goCover != null) {
			goCover.SetActive(false);
		}
	}
	
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		// While the collider is inactive, the touch is dropped: the positions are not updated and
		// the base is not called.
		if (activeCollider == false) {
			return;
		}
		// Both positions are set at the start, so the drag distance begins at zero.
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}
	
	public override void OnTouchEnded (Touch touch, Vector2 pos, bool flag)
	{
		if (activeCollider == false) {
			return;
		}
		// Only the current position changes; beganPostion keeps the start point for the distance
		// check.
		nowPostion = pos;

		base.OnTouchEnded (touch, pos, flag);
	}

	protected void Update () {
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// Each cached object is cleared after the base cleanup, and missing ones are skipped.
		if (monsterIcon != null) {
			Util.ex2dGoClear(monsterIcon.gameObject);
		}
		if (deleteButton != null) {
			Util.ex2dGoClear(deleteButton.gameObject);
		}
		if (lvText != null) {
			Util.ex2dGoClear(lvText.gameObject);
		}
		if (lastTimeText != null) {
			Util.ex2dGoClear (lastTimeText.gameObject);
		}
		if (nameTextFont != null) {
			Util.ex2dGoClear (nameTextFont.gameObject);
		}
		if (commentTextFont != null) {
			Util.ex2dGoClear (commentTextFont.gameObject);
		}
		if (goCover != null) {
			Util.ex2dGoClear(goCover.gameObject);
		}
	}
}
