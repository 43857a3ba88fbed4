/*
 * Shows and toggles the player's option settings: a BGM and a sound-effect switch, five
 * push-notification switches and a three-step puzzle speed. Awake looks up the switch halves, text
 * labels and speed orbs once by child name. ShowGUI then rereads every value from ClientDataMgr
 * and redraws them, so it must run after Awake. Each button handler writes the inverted or chosen
 * value back to ClientDataMgr and then calls ShowGUI, which reloads the stored values. The cached
 * m_bFlag fields therefore hold whatever ShowGUI read last, and that is what the next toggle
 * inverts.
 */
using UnityEngine;
public class GUIListPartsSetting : GUIListPart
{
	#region - 各種アクセッサ郡 -
	/// <summary>
	/// Assigning any value stores it and redraws the whole panel; the drawing does not use the
	/// value itself.
	/// </summary>
	public int DumDummy {
		get { return _Dummy; }
		set { 
			_Dummy = value;
			ShowGUI();
		}
	}
	
	//	初期化補助内部処理
	int _Dummy = 0;
	#endregion
	
	//	ダミーデフォルト参照
	private GameObject Btn_BGM_ON;
	private GameObject Btn_BGM_OFF;
	private GameObject Btn_SE_ON;
	private GameObject Btn_SE_OFF;
	
	/// <summary>
	/// Text labels that read ON or OFF; only BGM, SE, UPDATE, EVENT and LIFE have one, while FRIEND
	/// and COMMENT are shown by their switch alone.
	/// </summary>
	private GameStringsFont V_BGM;
	private GameStringsFont V_SE;
	
	
	private GameObject Btn_UPDATE_ON;
	private GameObject Btn_UPDATE_OFF;
	private GameObject Btn_EVENT_ON;
	private GameObject Btn_EVENT_OFF;
	private GameObject Btn_LIFE_ON;
	private GameObject Btn_LIFE_OFF;
	private GameObject Btn_FRIEND_ON;
	private GameObject Btn_FRIEND_OFF;
	private GameObject Btn_COMMENT_ON;
	private GameObject Btn_COMMENT_OFF;
	private GameStringsFont V_UPDATE;
	private GameStringsFont V_EVENT;
	private GameStringsFont V_LIFE;
	
	/// <summary>
	/// Settings as read from ClientDataMgr; any value above 0 counts as on, and 0 or below counts
	/// as off.
	/// </summary>
	private int m_bFlag_BGM;
	private int m_bFlag_SE;
	private int m_bFlag_PUSHUPDATE;
	private int m_bFlag_PUSHEVENT;
	private int m_bFlag_PUSHLIFE;
	private int m_bFlag_FRIEND;
	private int m_bFlag_COMMENT;
	
	/// <summary>
	/// Speed orbs indexed by speed value 0 to 2; m_sPuzzleSpeed picks which one is shown.
	/// </summary>
	private GameObject[] goOrb = new GameObject[3];
	private int m_sPuzzleSpeed;
	
	
	//	ダミー初期化
	protected override void InitChild(Transform tran){
		base.InitChild(tran);
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		//	初期化
		foreach(Transform tbl in transform){
			if(tbl.name == "_up")
			{
				GameObject goSw = null;
				
				goSw = tbl.FindChild("switch_BGM").gameObject as GameObject;
				
				Btn_BGM_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_BGM_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				goSw = tbl.FindChild("switch_SE").gameObject as GameObject;
				
				Btn_SE_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_SE_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				V_BGM = tbl.FindChild("V_BGM").GetComponent<GameStringsFont>() as GameStringsFont;
				V_SE = tbl.FindChild("V_SE").GetComponent<GameStringsFont>() as GameStringsFont;
				
			}
			else if(tbl.name == "_down")
				
			{
				GameObject goSw = null;
				
				goSw = tbl.FindChild("switch_UPDATE").gameObject as GameObject;
				
				Btn_UPDATE_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_UPDATE_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				
				goSw = tbl.FindChild("switch_EVENT").gameObject as GameObject;
				
				Btn_EVENT_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_EVENT_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				goSw = tbl.FindChild("switch_LIFE").gameObject as GameObject;
				
				Btn_LIFE_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_LIFE_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				goSw = tbl.FindChild("switch_FRIEND").gameObject as GameObject;
				
				Btn_FRIEND_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_FRIEND_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				goSw = tbl.FindChild("switch_COMMENT").gameObject as GameObject;
				
				Btn_COMMENT_ON = goSw.transform.FindChild("switch_on").gameObject as GameObject;
				Btn_COMMENT_OFF = goSw.transform.FindChild("switch_off").gameObject as GameObject;
				
				V_UPDATE = tbl.FindChild("V_UPDATE").GetComponent<GameStringsFont>() as GameStringsFont;
				V_EVENT = tbl.FindChild("V_EVENT").GetComponent<GameStringsFont>() as GameStringsFont;
				V_LIFE = tbl.FindChild("V_LIFE").GetComponent<GameStringsFont>() as GameStringsFont;
			}
			else if(tbl.name == "_speed")
			{
				goOrb[0] = tbl.FindChild("speed1").gameObject as GameObject;
				goOrb[1] = tbl.FindChild("speed2").gameObject as GameObject;
				goOrb[2] = tbl.FindChild("speed3").gameObject as GameObject;
			}
		}
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		m_bFlag_BGM = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_BGM);
		m_bFlag_SE = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.OPTION_SE);
		m_bFlag_PUSHUPDATE = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUSH_UPDATE);
		m_bFlag_PUSHEVENT = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUSH_EVENT);
		m_bFlag_PUSHLIFE = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUSH_LIFE);
		m_bFlag_FRIEND = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUSH_RECIEVE_FRIEND_REQUEST);
		m_bFlag_COMMENT = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUSH_RECIEVE_PROFILE_COMMENT);
		m_sPuzzleSpeed = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUZZLE_SPEED);
		
		// Every switch half is hidden and every label set to OFF first, so each branch below only
		// has to turn on the one state that applies.
		Btn_BGM_ON.SetActive(false);
		Btn_BGM_OFF.SetActive(false);
		Btn_SE_ON.SetActive(false);
		Btn_SE_OFF.SetActive(false);
		Btn_UPDATE_ON.SetActive(false);
		Btn_UPDATE_OFF.SetActive(false);
		Btn_EVENT_ON.SetActive(false);
		Btn_EVENT_OFF.SetActive(false);
		Btn_LIFE_ON.SetActive(false);
		Btn_LIFE_OFF.SetActive(false);
		Btn_FRIEND_ON.SetActive(false);
		Btn_FRIEND_OFF.SetActive(false);
		Btn_COMMENT_ON.SetActive(false);
		Btn_COMMENT_OFF.SetActive(false);
		
		V_BGM.text = "OFF";
		V_SE.text = "OFF";
		V_UPDATE.text = "OFF";
		V_EVENT.text = "OFF";
		V_LIFE.text = "OFF";
		
		
		if(m_bFlag_BGM >0)
		{
			Btn_BGM_ON.SetActive(true);
			V_BGM.text = "ON";
		}else{
			Btn_BGM_OFF.SetActive(true);
		}
		
		if(m_bFlag_SE >0)
		{
			Btn_SE_ON.SetActive(true);
			V_SE.text = "ON";
		}else{
			Btn_SE_OFF.SetActive(true);
		}
		
		if(m_bFlag_PUSHUPDATE >0)
		{
			Btn_UPDATE_ON.SetActive(true);
			V_UPDATE.text = "ON";
		}else{
			Btn_UPDATE_OFF.SetActive(true);
		}
		
		if(m_bFlag_PUSHEVENT >0)
		{
			Btn_EVENT_ON.SetActive(true);
			V_EVENT.text = "ON";
		}else{
			Btn_EVENT_OFF.SetActive(true);
		}
		
		if(m_bFlag_PUSHLIFE >0)
		{
			Btn_LIFE_ON.SetActive(true);
			V_LIFE.text = "ON";
		}else{
			Btn_LIFE_OFF.SetActive(true);
		}
		
		if(m_bFlag_FRIEND >0)
		{
			Btn_FRIEND_ON.SetActive(true);
		}else{
			Btn_FRIEND_OFF.SetActive(true);
		}
		
		if(m_bFlag_COMMENT >0)
		{
			Btn_COMMENT_ON.SetActive(true);
		}else{
			Btn_COMMENT_OFF.SetActive(true);
		}
		
		//	速度オーブ制御
		for(int i = 0; i < 3; i ++)
		{
			// Only the orb whose index equals the stored speed is shown: speed 1 shows speed2 and
			// hides speed1 and speed3, and a stored value outside 0 to 2 hides all three.
			if(i != m_sPuzzleSpeed){
				goOrb[i].SetActive(false);
			}else{
				goOrb[i].SetActive(true);
			}
		}
	}
	
	protected Vector2	nowPostion;			//!< 現在の位置
	protected Vector2	beganPostion;		//!< タッチ開始位置
	
	//	タッチ開始処理
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// Touches are ignored while the collider is inactive; otherwise both positions are
		// recorded so OnTouchEnded can measure how far the touch moved.
		if(!activeCollider){return;}
		
		nowPostion = pos;
		beganPostion = pos;
		Debug.Log("touchStart");
		base.OnTouchBegan(touch, pos);
		Debug.Log("touchEnd");
	}

	//	タッチ終了処理
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){return;}
		
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		//	スワイプタッチしたか
		Vector2 delta = beganPostion - pos;
		float val = delta.magnitude;
		if(val < 20) {
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}
	//	毎フレーム処理
	protected void Update()
	{
		
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public void But_BGM()
	{
		// Writes the inverse of the flag ShowGUI last read, then redraws from the stored data; the
		// sound manager is told afterwards, by which point the new setting is already stored.
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.OPTION_BGM, (m_bFlag_BGM > 0) ? false: true);
		ShowGUI();
		
		GameSoundManager.Instance.changeBGMSetting();
	}
	
	public void But_SE()
	{
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.OPTION_SE, (m_bFlag_SE > 0) ? false: true);
		ShowGUI();
		
		GameSoundManager.Instance.changeSESetting();
	}
	
	public void But_UPDATE()
	{
		// Push-notification toggles only store the inverted flag and redraw; nothing else is
		// notified here.
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_UPDATE, (m_bFlag_PUSHUPDATE > 0) ? false: true);
		ShowGUI();
	}
	
	public void But_EVENT()
	{
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_EVENT, (m_bFlag_PUSHEVENT > 0) ? false: true);
		ShowGUI();
	}
	
	public void But_LIFE()
	{
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_LIFE, (m_bFlag_PUSHLIFE > 0) ? false: true);
		ShowGUI();
	}
	public void But_FRIEND()
	{
		Debug.Log("PRESSED : FRIEND !!!");
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_RECIEVE_FRIEND_REQUEST, (m_bFlag_FRIEND > 0) ? false: true);
		ShowGUI();
	}
	
	public void But_COMMENT()
	{
		Debug.Log("PRESSED : COMMENT !!!");
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_RECIEVE_PROFILE_COMMENT, (m_bFlag_COMMENT > 0) ? false: true);
		ShowGUI();
	}
	
	public void But_Speed(int val)
	{
		// Stores the speed index as given; But_Speed0 to But_Speed2 pass 0, 1 and 2, which match
		// the goOrb indices.
		ClientDataMgr.SetClientData(ClientDataMgr.DATA_ID.PUZZLE_SPEED, val);
		ShowGUI();
	}
	public void But_Speed0()
	{
		But_Speed(0);
	}
	public void But_Speed1()
	{
		But_Speed(1);
	}
	public void But_Speed2()
	{
		But_Speed(2);
	}
}
