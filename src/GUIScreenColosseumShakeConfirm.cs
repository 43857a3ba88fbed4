/*
 * Asks the player to confirm a battle with one shake-search result, then waits for the match.
 * SelectSearchId is a static index into colosseumQuestData.searchResultList, and SetCommonUI goes
 * back if it is out of range. btnOk sends the selection, userSelectSuccess moves the state into
 * polling, and Update calls the wait-result API every 3 seconds until matchingSuccess requests
 * UIWorldSelect. A 30-second timer starts when polling begins and, on expiry, shows a timeout
 * dialog and sends a cancel. Every callback checks m_seq, so a response that arrives late or in an
 * unexpected state changes nothing.
 */
using UnityEngine;

public class GUIScreenColosseumShakeConfirm : GUIScreenStageCommon
{
	/// <summary>
	/// UIReturn compares these states with &gt;=, so every state from _SELECT_CONNECT onward sends
	/// a cancel request before leaving.
	/// </summary>
	private enum _SEQ_COLOSSEUM_SHAKE_CONFIRM
	{
		_SELECT_INIT,
		_SELECT,
		_SELECT_CONNECT,
		_MATCHING_POLLING_INIT,
		_MATCHING_POLLING,
		_MATCHING_POLLING_CONNECT,
		_MATCHING_POLLING_TIME_OUT
	}

	private const string _LOG_TYPE = "COL_Confirm";

	private const float _POLLING_INTERVAL_TIME = 3f;

	[SerializeField]
	private GameObject confBtnYes;

	[SerializeField]
	private GameStringsFont confText;

	[SerializeField]
	private GameStringsFont TIMER;

	/// <summary>
	/// This is static, so other code can set it through SelectSearchId before the screen is shown.
	/// A value of -1 makes btnOk do nothing.
	/// </summary>
	private static int selectSearchId = -1;

	private GUIColosseumShakeUserInfo cInfo;

	[SerializeField]
	private Transform tmInfoPosition;

	public static GUIScreenColosseumShakeConfirm instance;

	private float timer = 30f;

	[SerializeField]
	private _SEQ_COLOSSEUM_SHAKE_CONFIRM m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_INIT;

	/// <summary>
	/// Seconds since the last poll. It starts at 3 so that the first poll is sent on the first
	/// polling frame.
	/// </summary>
	private float pollingInterval;

	/// <summary>
	/// Only UIReturn sets this, so a cancel caused by the timeout refreshes data but does not leave
	/// the screen.
	/// </summary>
	private bool bBtn;

	public static int SelectSearchId
	{
		get
		{
			return selectSearchId;
		}
		set
		{
			selectSearchId = value;
		}
	}

	private void _Log(string _type, object _obj)
	{
	}

	protected override void Awake()
	{
		base.Awake();
		m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_INIT;
		instance = this;
		APIAgent.Instance.SetIndicatorOff(true);
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		APIAgent.Instance.SetIndicatorOff(false);
	}

	private void SetCommonUI()
	{
		GUIFaceIndicator.instance.HideLocator();
		GUIFace.HideLocator();
		if (GUIManager.IsLoadedGUI("UIColosseumShakeConfirm"))
		{
			Object userInfoParts = Object.Instantiate(Resources.Load("CommonUI/Colosseum/UIColosseumShakeSelectListParts"), tmInfoPosition.position, tmInfoPosition.rotation);
			(userInfoParts as GameObject).transform.parent = base.transform;
			cInfo = (userInfoParts as GameObject).GetComponentInChildren<GUIColosseumShakeUserInfo>();
			int searchResultNum = masterDataManager.Instance.colosseumQuestData.getSearchResultNum();
			// With 2 results, only the ids 0 and 1 are shown. An id of 2 or -1 sends the player
			// back.
			if (searchResultNum <= SelectSearchId || SelectSearchId < 0)
			{
				GUIMain.BackScreen();
			}
			else
			{
				userFriendData uData = masterDataManager.Instance.colosseumQuestData.searchResultList[SelectSearchId];
				cInfo.SetListInfo(uData);
				cInfo.SetButtonActive(flg: false);
			}
			confText.text = "このユーザーと対戦しますか？";
			GameObject headerObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", base.gameObject);
			GUIColosseumHeader header = headerObject.GetComponent<GUIColosseumHeader>();
			header.SetTitle("シェイクで対戦");
			header.SetActiveResult(flg: true);
			header.SetActiveBG(flg: true);
		}
		// Unity's bool conversion is false when TIMER is unassigned or destroyed, so the timer is
		// optional.
		if (TIMER)
		{
			TIMER.gameObject.SetActive(false);
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	protected override void Update()
	{
		base.Update();
		switch (m_seq)
		{
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_INIT:
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT;
			break;
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT:
			break;
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_CONNECT:
			break;
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_INIT:
		{
			confText.text = "相手の選択を待っています\nしばらくお待ちください";
			confBtnYes.SetActive(false);
			if (TIMER)
			{
				TIMER.gameObject.SetActive(true);
			}
			timer = 30f;
			pollingInterval = 3f;
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING;
			break;
		}
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING:
			// The first poll goes out immediately because of the starting value 3. After
			// matchingError resets the value to 0, the next poll goes out 3 seconds later.
			pollingInterval += Time.deltaTime;
			if (pollingInterval >= 3f)
			{
				// The state changes before the request is sent, so this branch does not send
				// another request while one is pending.
				m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_CONNECT;
				APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SHAKE_WAIT_RESULT, this, "matchingSuccess", "matchingError");
			}
			break;
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_CONNECT:
			break;
		case _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_TIME_OUT:
			break;
		}
		// The timer runs only while TIMER is active, that is from _MATCHING_POLLING_INIT onward.
		// It covers pending requests as well as waits, and it stops once the timeout state is
		// reached.
		if (TIMER && TIMER.gameObject.activeSelf && m_seq != _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_TIME_OUT)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				timer = 0f;
				GUIMain.ShowCommonDialog(null, "ShakeConfirmTimeOutDialog");
				APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SHAKE_CANCEL, this, "shakeCancelSuccess", "shakeCancelError");
				m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_TIME_OUT;
			}
			TIMER.text = ((int)timer).ToString();
		}
	}

	private void btnOk()
	{
		// Presses are ignored once the selection request has been sent.
		if (m_seq != _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT)
		{
			return;
		}
		_Log("btnOk", string.Empty + SelectSearchId);
		if (SelectSearchId != -1)
		{
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_CONNECT;
			APIAccessParameter parameter = new APIAccessParameter();
			userFriendData opponent = masterDataManager.Instance.colosseumQuestData.searchResultList[SelectSearchId];
			if (opponent != null)
			{
				parameter.m_nColosseumPvpUserId = opponent.UserId;
				APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SHAKE_SELECT_USER, this, "userSelectSuccess", "userSelectError", parameter);
			}
		}
	}

	private void btnCancel()
	{
		if (m_seq == _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT)
		{
			GUIMain.BackScreen();
		}
	}

	public void UIReturn()
	{
		// After the selection has been sent, the server is told to cancel. bBtn makes
		// shakeCancelSuccess go back only on this path.
		if (m_seq >= _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_CONNECT)
		{
			bBtn = true;
			APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SHAKE_CANCEL, this, "shakeCancelSuccess", "shakeCancelError");
		}
		else
		{
			GUIMain.BackScreen();
		}
	}

	private void shakeCancelSuccess()
	{
		// This runs after every successful cancel, whether it came from the timeout or from the
		// back button.
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		if (bBtn)
		{
			GUIMain.BackScreen();
		}
	}

	private void shakeCancelError()
	{
	}

	private void userSelectSuccess()
	{
		if (m_seq == _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_CONNECT)
		{
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_INIT;
		}
	}

	private void userSelectError()
	{
		if (m_seq == _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT_CONNECT)
		{
			// An error returns the state to _SELECT so the player can press OK again.
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._SELECT;
		}
	}

	private void matchingSuccess()
	{
		if (m_seq != _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_TIME_OUT && m_seq == _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_CONNECT)
		{
			GUIMain.ReqScreen("UIWorldSelect");
		}
	}

	private void matchingError()
	{
		if (m_seq != _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_TIME_OUT && m_seq == _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING_CONNECT)
		{
			// A failed poll restarts the 3-second interval from zero.
			pollingInterval = 0f;
			m_seq = _SEQ_COLOSSEUM_SHAKE_CONFIRM._MATCHING_POLLING;
		}
	}

	public override void OnLifeRecoverPopup(bool isOpening)
	{
		if (isOpening)
		{
			PMaskEnable(true, -140f);
			isDialogOpen = true;
			if (commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				dungeon.ToggleNewStarEffect(flg: false);
			}
		}
		else
		{
			PMaskEnable(false, -200f);
			isDialogOpen = false;
			if (commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				dungeon.ToggleNewStarEffect(flg: true);
			}
		}
	}
}
