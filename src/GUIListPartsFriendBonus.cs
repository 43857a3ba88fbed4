/*
 * Shows one fellow-history entry as a list row. Assigning friendData stores the item, fills the
 * name, level and time texts, creates a monster icon in the placeholder, and then calls ShowGUI.
 * PushProfile asks the API for the entry user's profile details, naming its success and error
 * callbacks by string. On success it hides the list dialog barrier and requests the other-profile
 * screen. The touch handlers track the start and current positions in the same way as the other
 * list parts.
 */
using UnityEngine;

public class GUIListPartsFriendBonus
	: GUIListPart
{
	/// <summary>
	/// Read without a null check by RefreshData and PushProfile.
	/// </summary>
	WorldFellowHistoryListItem _fData;
	GameStringsFont TXT_LV_NUM = null; // レベル
	GameStringsFont TXT_NAME = null; // 名前
	GameStringsFont TXT_TIME_NUM = null; // ともだちになった

	GameObject monsterPlaceholder = null; // モンスターのプレースホルダ

	Vector2 nowPostion;
	Vector2 beganPostion;

	public WorldFellowHistoryListItem friendData
	{
		get{ return _fData; }
		set{
			_fData = value;
			// RefreshData uses monsterPlaceholder.transform without a check, so the "monster"
			// child must already be bound when friendData is assigned.
			RefreshData();
			ShowGUI();
		}	
	}
	public override void ShowGUI ()
	{
		base.ShowGUI ();
	}
	public override void OnTouchBegan (Touch touch, Vector2 pos)
	{
		if (activeCollider == false) {
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan (touch, pos);
	}

	void RefreshData()
	{
		SetChildText("name", _fData.Name);

		// The tick count is cast to int, which keeps only the low 32 bits in the default unchecked
		// context, so uniqueID can be negative. Level and leader id come from the entry.
		MonsterManager.CreateMonsterIcon( new MonsterData (){level= _fData.Level, uniqueID= (int)System.DateTime.Now.Ticks, monsterId= _fData.LeaderMonsterId}, monsterPlaceholder.transform, true, true, true );

		// Each text is guarded because the matching child may not exist in the prefab.
		if( TXT_LV_NUM != null)			TXT_LV_NUM.text = _fData.Level.ToString();
		if( TXT_NAME != null)			TXT_NAME.text = _fData.Name;
		if( TXT_TIME_NUM != null)		TXT_TIME_NUM.text = _fData.FellowTime;
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	
		// Bound only while null, so the first matching child is kept. The else-if chain assigns
		// each transform to at most one field.
		if( TXT_LV_NUM == null && tran.name == "TXT_LV_NUM") {
			TXT_LV_NUM = tran.gameObject.GetComponent<GameStringsFont>();
		}
		else if( TXT_NAME == null && tran.name == "TXT_NAME") {
			TXT_NAME = tran.GetComponent<GameStringsFont>();
		}
		else if( TXT_TIME_NUM == null && tran.name == "TXT_TIME_NUM") {
			TXT_TIME_NUM = tran.GetComponent<GameStringsFont>();
		}
		else if( monsterPlaceholder == null && tran.name == "monster")			
		{
			monsterPlaceholder = tran.gameObject;
		} 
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

		// Distance between the start and release points. The branch below runs only when it is
		// under 20 units.
		Vector2 vec = (beganPostion - pos);
		float d = vec.magnitude;
		if( d < 20.0f )
		{
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	void PushProfile()
	{
		// The callbacks are passed as method names, so they must match otherProfileSuccess and
		// otherProfileError below.
		APIAccessParameter param = new APIAccessParameter ();
		param.m_nProfileTargetUserId = _fData.UserId;
		
		// API実行
		APIAgent.Instance.Access( APIAccessId.PROFILE_GET_DETAIL,
		                         this, "otherProfileSuccess", "otherProfileError",
		                         param, false, false );
	}
	
	public void otherProfileSuccess()
	{
		// プロフィール情報取得
		GUIManager.HideGUI( "ListViewDialogBarrier" );
		GUIMain.ReqScreen( "UIProfileOther", true );
	}
	
	public void otherProfileError()
	{
		// 失敗
	}


}
