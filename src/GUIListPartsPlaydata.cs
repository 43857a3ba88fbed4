/*
 * Shows one block of a player's play statistics as a list row: quest, event, misc, PvP or
 * gold-gate figures, or up to five friends, inside one of four panel layouts. InitChild caches
 * children by exact name, SetType picks the layout and info type, and assigning playData stores
 * the data and calls ShowGUI. ShowGUI shows the chosen panel and info group, resizes the
 * BoxCollider to fit the panel, then writes the texts; it uses the panel and group objects without
 * null checks, so all of them must have been cached. The friend buttons lead to GoToUserProfile,
 * which requests that friend's profile and then calls Button_ClosePlaydata.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIListPartsPlaydata : GUIListPart 
{
	// Panel UI Object
	private GameObject		panel3;
	private GameObject		panel4;
	private GameObject		panel5;
	private GameObject		panelF;	// Friend

	// Quest UI Object
	private GameObject		goQUEST;
	private GameStringsFont	V_00CLEAR;
	private GameStringsFont	V_01WORLD;
	private GameStringsFont	V_02CHAIN;
    private GameStringsFont V_03EVENT;

	private GameObject		goEVENT;
	private GameStringsFont	V_00DUNGEON_TYPE;
	private GameStringsFont	V_01DUNGEON_NUM;
	private GameStringsFont V_02EVENT_NUM;
	private GameStringsFont V_03RANKING;
	private GameStringsFont V_04BESTSCORE;

	private GameObject		goMISC;
	private GameStringsFont V_00SHAKE;
	private GameStringsFont V_01FAVE;
	private GameStringsFont V_02PLAYTIME;

	private GameObject		goPVP;
	private GameStringsFont V_00LEAGUE;
	private GameStringsFont V_01LEAGUE_RANK;
	private GameStringsFont V_02WIN;

    private GameObject goGOLD;
    private GameStringsFont V_00TIMEGATE;
    private GameStringsFont V_01CRASHGATE;
    private GameStringsFont V_02LIMITGATE;

	// Friend UI Object
	List<GameObject>		listGoFriend 	= new List<GameObject>();
	List<GameObject>		listMonster 	= new List<GameObject>();
	List<GameStringsFont>	list_V_LEVEL	= new List<GameStringsFont>();
	List<GameStringsFont>	list_V_NAME 	= new List<GameStringsFont>();
	List<GameStringsFont>	list_V_TIME		= new List<GameStringsFont>();
	private GameObject		goNoUser;

	// InfoType & PanelType
	private ePANELTYPE		m_eType;
	/// <summary>
	/// Defaults are PANEL_3, the zero value of ePANELTYPE, and MISC until SetType changes them.
	/// </summary>
	private eINFOTYPE		m_eInfo = eINFOTYPE.MISC;

	//ドラッグの開始終了時点の座標格納用
	protected	Vector2		nowPostion;
	protected	Vector2		beganPostion;

	private ProfilePlayData _playData;
	public ProfilePlayData playData
	{
		get { return _playData; }
		set
		{
			_playData = value;
			ShowGUI();
		}
	}


	/// <summary>
	/// Unlike a first-match chain, every test runs, and a later child with the same name overwrites
	/// the earlier one. A Friend_ row must hold MonsterIcon, V_F_LEVEL, V_F_NAME and V_F_TIME
	/// children, since their lookups are not null-checked.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Panel
		if(tran.name == "Panel_3")		panel3 = tran.gameObject;
		if(tran.name == "Panel_4")		panel4 = tran.gameObject;
		if(tran.name == "Panel_5")		panel5 = tran.gameObject;
		if(tran.name == "Panel_F")		panelF = tran.gameObject;

		// Friend
		for (int i=0; i < 5; i++)
		{
			// Matches only Friend_0 to Friend_4; for example i = 3 builds the name Friend_3.
			if(tran.name == "Friend_"+i)
			{
				GameObject 			goFriend = tran.gameObject;
				GameObject 			monsIcon = tran.FindChild("MonsterIcon").gameObject;
				GameStringsFont 	V_LEVEL  = tran.FindChild("V_F_LEVEL").GetComponent<GameStringsFont>();
				GameStringsFont 	V_NAME   = tran.FindChild("V_F_NAME").GetComponent<GameStringsFont>();
				GameStringsFont 	V_TIME   = tran.FindChild("V_F_TIME").GetComponent<GameStringsFont>();
				listGoFriend.Add(goFriend);
				listMonster.Add(monsIcon);
				list_V_LEVEL.Add(V_LEVEL);
				list_V_NAME.Add(V_NAME);
				list_V_TIME.Add(V_TIME);
			}
		}
		if(tran.name == "T_NOUSER")
		{
			goNoUser = tran.gameObject;
		}

		// Event
		if(tran.name == "TEXT_EVENT")			goEVENT = tran.gameObject;
		if(tran.name == "V_00DUNGEON_TYPE")	V_00DUNGEON_TYPE	= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_01DUNGEON_NUM")	V_01DUNGEON_NUM		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_02EVENT_NUM")		V_02EVENT_NUM		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_03RANKING")		V_03RANKING			= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_04BESTSCORE")		V_04BESTSCORE		= tran.GetComponent<GameStringsFont>();

		// Misc
		if(tran.name == "TEXT_MISC")			goMISC = tran.gameObject;
		if(tran.name == "V_00SHAKE")			V_00SHAKE		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_01FAVE")			V_01FAVE		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_02PLAYTIME")		V_02PLAYTIME	= tran.GetComponent<GameStringsFont>();

		// Quest
		if(tran.name == "TEXT_QUEST")			goQUEST = tran.gameObject;
		if(tran.name == "V_00CLEAR")			V_00CLEAR		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_01WORLD")			V_01WORLD		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_02CHAIN")			V_02CHAIN		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_03EVENT")			V_03EVENT		= tran.GetComponent<GameStringsFont>();

		// Pvp
		if(tran.name == "TEXT_PVP")			goPVP = tran.gameObject;
		if(tran.name == "V_00LEAGUE")			V_00LEAGUE		= tran.GetComponent<GameStringsFont>();
		if(tran.name == "V_01LEAGUE_RANK")	V_01LEAGUE_RANK	= tran.GetComponent<GameStringsFont>();
        if(tran.name == "V_02WIN")            V_02WIN         = tran.GetComponent<GameStringsFont>();

        // Goldgate
        if (tran.name == "TEXT_GOLDGATE") goGOLD = tran.gameObject;
        if (tran.name == "V_00TIMEGATE") V_00TIMEGATE = tran.GetComponent<GameStringsFont>();
        if (tran.name == "V_01CRASHGATE") V_01CRASHGATE = tran.GetComponent<GameStringsFont>();
        if (tran.name == "V_02LIMITGATE") V_02LIMITGATE = tran.GetComponent<GameStringsFont>();
	}


	/// <summary>
	/// Numbered QUEST 0 through FRIEND 5; FRIEND has no text group of its own, so ShowGUI hides all
	/// five groups and fills the friend rows instead.
	/// </summary>
	public enum eINFOTYPE
	{
		QUEST = 0,
		EVENT,
		MISC,
		PVP,
        GOLDGATE,
		FRIEND,
	};

	public enum ePANELTYPE
	{
		PANEL_3 = 0,
		PANEL_4,
		PANEL_5,
		PANEL_F,
	};


	public virtual void ShowGUI()
	{
		base.ShowGUI();


		// Needs a BoxCollider on this object. Because size and center are struct properties, the
		// values are copied out, edited and assigned back.
		BoxCollider BC = transform.GetComponent<BoxCollider>();
		Vector3 size   = BC.size;
		Vector3 center = BC.center;

		// Panel 종류 설정.
		panel3.SetActive(false);
		panel4.SetActive(false);
		panel5.SetActive(false);
		panelF.SetActive(false);

		// Each layout keeps the collider top near y = 95 to 100 while extending it downward:
		// PANEL_3 spans -95 to 95, PANEL_4 is -30 plus or minus 125, giving -155 to 95, PANEL_5 is
		// -53 plus or minus 150, giving -203 to 97, and PANEL_F is -175 plus or minus 275, giving
		// -450 to 100.
		if(m_eType == ePANELTYPE.PANEL_3)	{ panel3.SetActive(true);	center.y = 0;	size.y = 190;	}
		if(m_eType == ePANELTYPE.PANEL_4)	{ panel4.SetActive(true);	center.y = -30;	size.y = 250;	}
		if(m_eType == ePANELTYPE.PANEL_5)	{ panel5.SetActive(true);	center.y = -53;	size.y = 300;	}
		if(m_eType == ePANELTYPE.PANEL_F)	{ panelF.SetActive(true);	center.y = -175;	size.y = 550;	}
		BC.size   = size;
		BC.center = center;

		// Info 종류 설정.
		goEVENT.SetActive(false);
		goMISC.SetActive(false);
		goQUEST.SetActive(false);
		goPVP.SetActive(false);
        goGOLD.SetActive(false);

		if(m_eInfo == eINFOTYPE.EVENT) goEVENT.SetActive(true);
		if(m_eInfo == eINFOTYPE.MISC) goMISC.SetActive(true);
		if(m_eInfo == eINFOTYPE.QUEST) goQUEST.SetActive(true);
		if(m_eInfo == eINFOTYPE.PVP)  goPVP.SetActive(true);
        if (m_eInfo == eINFOTYPE.GOLDGATE) goGOLD.SetActive(true);

		// UI 표시 Text 
		if(V_00DUNGEON_TYPE!=null)	V_00DUNGEON_TYPE.text	= playData.EventDungeonClearType.ToString();
		if(V_01DUNGEON_NUM!=null)	V_01DUNGEON_NUM.text	= playData.EventDungeonClearNum.ToString();
		if(V_02EVENT_NUM!=null)	    V_02EVENT_NUM.text		= playData.EventClearNum.ToString();
		if(V_03RANKING!=null)		V_03RANKING.text		= playData.EventBestScoreRank.ToString();
		if(V_04BESTSCORE!=null)		V_04BESTSCORE.text		= playData.EventBestScore.ToString();

		if(V_00SHAKE!=null)	V_00SHAKE.text		= playData.OtherShakeNum.ToString();
		if(V_01FAVE!=null)	V_01FAVE.text		= playData.OtherShakeUserNum.ToString();
		if(V_02PLAYTIME!=null)	V_02PLAYTIME.text = playData.OtherTotalPlayTimeInHour.ToString();

		if(V_00CLEAR!=null)	V_00CLEAR.text		= playData.QuestClearNum.ToString();
		if(V_01WORLD!=null)	V_01WORLD.text		= playData.QuestLatestWorldName;
		if(V_02CHAIN!=null)	V_02CHAIN.text		= playData.QuestMaxChainNum.ToString();
	    if(V_03EVENT!=null) V_03EVENT.text      = playData.QuestEventClearNum.ToString();

		if(V_00LEAGUE!=null)		V_00LEAGUE.text		    = playData.PvpLeagueName;
		if(V_01LEAGUE_RANK!=null)	V_01LEAGUE_RANK.text	= playData.PvpLeagueRank.ToString();
        if(V_02WIN!=null)            V_02WIN.text          = playData.PvpWinNum.ToString();
        
        if (V_00TIMEGATE != null) V_00TIMEGATE.text = playData.GoldGateBestScore.ToString();
        if (V_01CRASHGATE != null) V_01CRASHGATE.text = playData.CrashGateClearNum.ToString();
        if (V_02LIMITGATE != null) V_02LIMITGATE.text = playData.LimitGateClearNum.ToString();

		if(m_eInfo == eINFOTYPE.FRIEND)		// 프렌드는 많이 다르다네.
		{	
			if(goNoUser != null)
			{
				// The no-user text appears only when the friend list is empty.
				if(playData.QuestClientFellowItems.Length <= 0)	goNoUser.SetActive(true);
				else											goNoUser.SetActive(false);
			}

			for (int i=0; i < 5; i++)
			{
				// Example: with two fellows, rows 0 and 1 are shown and filled, while rows 2 to 4
				// are hidden and skipped by continue before any fellow is read, so the array is
				// never indexed past its length.
				if(i < playData.QuestClientFellowItems.Length)	listGoFriend[i].SetActive(true);
				else											{listGoFriend[i].SetActive(false); continue;}
				// The icon is drawn by setting the texture of its renderer's material from the
				// fellow's leader monster id.
				if(listMonster[i] != null)						MonsterManager.SetMonsterIconTexture(listMonster[i].renderer.material, playData.QuestClientFellowItems[i].LeaderMonsterId);
				list_V_LEVEL[i].text = playData.QuestClientFellowItems[i].Level.ToString();
				list_V_NAME[i].text  = playData.QuestClientFellowItems[i].Name;
				list_V_TIME[i].text  = playData.QuestClientFellowItems[i].FellowTime;
			}
		}

	}

	//--------------------------------------------------------------------
	//  タッチ処理
	//--------------------------------------------------------------------
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// With an inactive collider the touch is ignored entirely, including by the base handler.
		if (!activeCollider){	return;	}
		nowPostion	= pos;
		beganPostion= pos;

		Debug.Log("touchStart");
		base.OnTouchBegan(touch, pos);
		Debug.Log("touchEnd");
	}

	//--------------------------------------------------------------------
	//  タッチ移動終了
	//--------------------------------------------------------------------
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider){	return;	}
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);


		Vector2 distancePos = beganPostion - pos;
		float magnitude = distancePos.magnitude;

		// A release within 20 units of the start counts as a tap and is only logged here; for
		// example, (0,0) to (12,16) is exactly 20 and not a tap.
		if(magnitude < 20)
		{
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}

	protected	void Update()
	{
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Does not redraw, so call it before assigning playData, or reassign playData afterwards, for
	/// the new layout to appear.
	/// </summary>
	public void SetType(ePANELTYPE ePanelType, eINFOTYPE eInfoType)	{m_eType = ePanelType;	m_eInfo = eInfoType;}


	/// <summary>
	/// sFriendIndex must be below the fellow count, since the user id is read from that array slot.
	/// A profile stack entry marked FROM_PLAY_DATA is pushed first; the request goes to
	/// GUIScreenProfile if it exists, otherwise to GUIScreenComment, otherwise only a log line is
	/// written.
	/// </summary>
	public void GoToUserProfile(int sFriendIndex)
	{
		masterDataManager.Instance.profileData.PushProfileDetail( ProfileData.STACK_PUSH_TYPE.FROM_PLAY_DATA );

		int TARGET_USER_ID = playData.QuestClientFellowItems[sFriendIndex].UserId;
		if (GUIScreenProfile.instance != null) {
			GUIScreenProfile.instance.RequestOtherProfileData_GUIFaceCopy(TARGET_USER_ID, false);
		}else if((GUIScreenComment.instance!=null)){
			GUIScreenComment.instance.RequestOtherProfileData_GUIFaceCopy(TARGET_USER_ID, false);	
		}else{
			Debug.Log("--[TORTADOR] Request Other Profile Data FAILED!!!");
		}
		
		// Runs in every case, including when no screen could take the request.
		GUIScreenPlaydata.instance.Button_ClosePlaydata();
	}

	/// <summary>
	/// Five fixed buttons, one per Friend_ row, for indices 0 to 4.
	/// </summary>
	public void ButtonGoProfile_0() { GoToUserProfile(0); }
	public void ButtonGoProfile_1() { GoToUserProfile(1); }
	public void ButtonGoProfile_2() { GoToUserProfile(2); }
	public void ButtonGoProfile_3() { GoToUserProfile(3); }
	public void ButtonGoProfile_4() { GoToUserProfile(4); }

}
