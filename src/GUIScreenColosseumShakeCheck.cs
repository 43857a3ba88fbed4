/*
 * Runs the shake-to-battle search screen as a state machine in m_seq that Update advances once per
 * frame. It first waits for a location result from LocationManager, then turns on acceleration
 * sensing until systemData.ShakeFlg is set, then asks the server for shake opponents on a delayed,
 * repeating cycle. The Connect coroutine and the two API callbacks report back only by changing
 * m_seq. fTimer limits the whole search to 30 seconds and then shows a timeout dialog. When the
 * server returns any results, the screen moves to UIColosseumShakeSelect, and OnDestroy stops the
 * location and acceleration sensing that earlier states may have left running.
 */
using System.Collections;
using UnityEngine;

public class GUIScreenColosseumShakeCheck : GUIScreenStageCommon
{
	private const string _LOG_TYPE = "COL_Check";

	/// <summary>
	/// UIReturn compares these states with &gt;=, so their declared order decides which states send
	/// a cancel request before leaving.
	/// </summary>
	public enum _SEQ_COLOSSEUM_SHAKE_CHECK
	{
		_INIT,
		_GPS_UPDATE_INIT,
		_GPS_UPDATE,
		_GPS_STATE_FAILED,
		_READY,
		_SELECT_CONNECT_INIT,
		_SELECT_CONNECT,
		_SELECT_CONNECT_TIME_OUT
	}

	/// <summary>
	/// This has the same value as the 5-second retry delay that Update sets after a location
	/// timeout.
	/// </summary>
	private const float gpsRetryWaitMax = 5f;

	[SerializeField]
	private GameStringsFont SPRITE_TEXT_02;

	[SerializeField]
	private GameStringsFont TIMER_TEXT;

	[SerializeField]
	private GameStringsFont MESSAGE_TEXT1;

	[SerializeField]
	private GameStringsFont MESSAGE_TEXT2;

	[SerializeField]
	private GameStringsFont MESSAGE_TEXT3;

	[SerializeField]
	private GameObject[] RotateObjectList;

	public static GUIScreenColosseumShakeCheck instance;

	[SerializeField]
	private float RotateHalfCycleTime = 0.45f;

	/// <summary>
	/// The z angle the rotation animation is heading for. It steps 0, 120, 240 and then wraps back
	/// to 0.
	/// </summary>
	private float RotateTargetAngle;

	[SerializeField]
	private iTween.EaseType RorateEaseType = iTween.EaseType.easeInOutQuad;

	/// <summary>
	/// Seconds left in the opponent search. It is reset to 30 when a shake is detected and counts
	/// down across every retry of the search.
	/// </summary>
	private float fTimer = 30f;

	private GameObject PopupObject;

	/// <summary>
	/// Seconds until the next location request. Update sets 0.5 on entry and 5 after a location
	/// timeout.
	/// </summary>
	private float gpsRetryWait;

	private _SEQ_COLOSSEUM_SHAKE_CHECK m_seq;

	private void _Log(string _type, object _obj)
	{
	}

	protected override void Awake()
	{
		base.Awake();
		instance = this;
		// The indicator stays off for the life of this screen, and OnDestroy switches it back on.
		APIAgent.Instance.SetIndicatorOff(true);
		m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._INIT;
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
		APIAgent.Instance.SetIndicatorOff(false);
		// The screen can be destroyed in any state, so sensing that _GPS_UPDATE_INIT or _READY
		// started is stopped here unconditionally.
		LocationManager.Instance.stopLocation();
		AccelerationManager.Instance.accelerationEnd();
	}

	protected override void Start()
	{
		base.Start();
		gpsRetryWait = 0f;
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		GUIFaceIndicator.instance.HideLocator();
		GUIFace.HideLocator();
		TIMER_TEXT.gameObject.SetActive(false);
		StartCoroutine(StartRotateAnim());
		GameObject headerObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", base.gameObject);
		GUIColosseumHeader header = headerObject.GetComponent<GUIColosseumHeader>();
		header.SetTitle("シェイクで対戦");
		header.SetActiveResult(flg: true);
		header.SetActiveBG(flg: true);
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
		case _SEQ_COLOSSEUM_SHAKE_CHECK._INIT:
			gpsRetryWait = 0.5f;
			m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_UPDATE_INIT;
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_UPDATE_INIT:
			gpsRetryWait -= Time.deltaTime;
			if (gpsRetryWait <= 0f)
			{
				LocationManager.Instance.getLocationData();
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_UPDATE;
			}
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_UPDATE:
			// LocationState is updated outside this class after getLocationData. _CONNECTED and
			// any unlisted value keep this state, so it is checked again on the next frame.
			_Log("Update", "SystemData._LOCATION_STATE." + masterDataManager.Instance.systemData.LocationState);
			switch (masterDataManager.Instance.systemData.LocationState)
			{
			case SystemData._LOCATION_STATE._CONNECTED:
				break;
			case SystemData._LOCATION_STATE._FINISH:
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._READY;
				break;
			case SystemData._LOCATION_STATE._TIME_OUT_ERR:
				// A timeout goes back to waiting for 5 seconds, for example about 300 frames at 60
				// fps, before the next location request.
				gpsRetryWait = 5f;
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_UPDATE_INIT;
				break;
			case SystemData._LOCATION_STATE._GPS_OFF:
				// GPS off ends the sequence here. _GPS_STATE_FAILED does nothing, and closing the
				// dialog leaves the screen through CloseGPSErrDialog.
				ViewGPSErrDialog();
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_STATE_FAILED;
				break;
			}
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._GPS_STATE_FAILED:
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._READY:
			_Log("Update", "_READY");
			// This is called again on every frame spent in _READY until ShakeFlg turns true.
			AccelerationManager.Instance.accelerationStart();
			if (masterDataManager.Instance.systemData.ShakeFlg)
			{
				SetPartsSearchingMode();
				fTimer = 30f;
				// The flag is consumed here, so any later detection needs a new shake.
				masterDataManager.Instance.systemData.ShakeFlg = false;
				AccelerationManager.Instance.accelerationEnd();
				NpVibrateController.CallVibration();
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_INIT;
			}
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_INIT:
			// Connect sets m_seq to _SELECT_CONNECT before its first yield. Each entry into this
			// state therefore starts exactly one coroutine.
			StartCoroutine(Connect(5f));
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT:
			// The countdown keeps running while callbacks send the state back to
			// _SELECT_CONNECT_INIT, and fTimer is not reset there. Because of this, 30 seconds
			// bounds all retries together, for example about five empty 5-second queries.
			fTimer -= Time.deltaTime;
			if (fTimer < 0f)
			{
				fTimer = 0f;
				GUIMain.xSize = -640f;
				GUIMain.ShowCommonDialog(null, "FShakeSearchTimeOutDialog");
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_TIME_OUT;
			}
			// The cast truncates, so 29.7 seconds shows as 29, and the clamp makes the timeout
			// show 0.
			TIMER_TEXT.text = ((int)fTimer).ToString();
			break;
		case _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_TIME_OUT:
			break;
		}
	}

	/// <summary>
	/// waitTime is applied before every query. With the 5 that Update passes, a new query starts at
	/// least 5 seconds after the previous response.
	/// </summary>
	private IEnumerator Connect(float waitTime)
	{
		m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT;
		yield return new WaitForSeconds(waitTime);
		// The callbacks are named by string, so renaming either method breaks this link without a
		// compile error.
		APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SEARCH_BY_SHAKE, this, "CB_ShakeGpsSuccess", "CB_ShakeGpsError");
	}

	private void CB_ShakeGpsSuccess()
	{
		// A response that arrives after the timeout is ignored, so the timeout dialog is not
		// replaced by a screen change.
		if (m_seq != _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_TIME_OUT)
		{
			if (masterDataManager.Instance.colosseumQuestData.getSearchResultNum() > 0)
			{
				GUIMain.ReqScreen("UIColosseumShakeSelect");
			}
			else
			{
				// An empty result starts another delayed query rather than ending the search.
				m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_INIT;
			}
		}
	}

	private void CB_ShakeGpsError()
	{
		if (m_seq != _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_TIME_OUT)
		{
			// An error is retried the same way as an empty result.
			m_seq = _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT_INIT;
		}
	}

	public void ButtonBack()
	{
		GUIMain.xSize = -640f;
		GUIMain.BackScreen();
	}

	public void ButtonHelp()
	{
		if (GUITitle.instance.checkTitleHelp())
		{
			Debug.Log("SHOW HELP!!");
			GUITitle.instance.ButtonHelp();
		}
		else
		{
			Debug.Log("HELP URL INVALID!!");
		}
	}

	private void SetPartsSearchingMode()
	{
	}

	/// <summary>
	/// This loops for as long as the coroutine runs. Each pass tweens every object toward
	/// RotateTargetAngle over RotateHalfCycleTime, waits that long, and then advances 120 degrees.
	/// At 0.45 seconds per step, a full turn (0 to 120 to 240 to 0) takes 1.35 seconds.
	/// </summary>
	private IEnumerator StartRotateAnim()
	{
		while (true)
		{
			foreach (GameObject target in RotateObjectList)
			{
				iTween.RotateTo(target, iTween.Hash("z", RotateTargetAngle, "time", RotateHalfCycleTime, "islocal", true, "easetype", RorateEaseType));
			}
			yield return new WaitForSeconds(RotateHalfCycleTime);
			RotateTargetAngle += 120f;
			if (RotateTargetAngle >= 360f)
			{
				RotateTargetAngle = 0f;
			}
		}
	}

	private void ViewGPSErrDialog()
	{
		PopupObject = GUIManager.LoadCommonGUI("FriendShakeSearch/GUIViewFShakeGPSError", base.gameObject);
		GUICommonMultiViewAppend multiApp = PopupObject.GetComponent<GUICommonMultiViewAppend>();
		// The popup reports its close by sending CloseGPSErrDialog to this object by name.
		multiApp.CloseSendMessageObject = base.gameObject;
		multiApp.CloseSendMessage = "CloseGPSErrDialog";
		GUIManager.ShowGUI("ListViewDialogBarrier");
	}

	private void CloseGPSErrDialog()
	{
		// The null check turns a second close call into no action.
		if (PopupObject != null)
		{
			Object.Destroy(PopupObject);
			PopupObject = null;
			GUIManager.HideGUI("ListViewDialogBarrier");
			GUIMain.BackScreen();
		}
	}

	public void UIReturn()
	{
		// A cancel request is sent only once the search has reached _SELECT_CONNECT or a later
		// state. Before that, the screen leaves directly.
		if (m_seq >= _SEQ_COLOSSEUM_SHAKE_CHECK._SELECT_CONNECT)
		{
			APIAgent.Instance.Access(APIAccessId.COLOSSEUM_PVP_SHAKE_CANCEL, this, "returnSuccess", "returnError");
		}
		else
		{
			returnSuccess();
		}
	}

	private void returnSuccess()
	{
		GUIMain.ReqScreen("UIColosseumSelect");
	}

	private void returnError()
	{
	}

	/// <summary>
	/// While the popup is open, this shows the mask and stops the dungeon star effect. It turns the
	/// effect back on only when the common state is DUNGEON_LIST.
	/// </summary>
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
