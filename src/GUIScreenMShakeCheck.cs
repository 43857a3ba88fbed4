/*
 * Runs a shake-check screen as a per-frame state machine. Update advances m_seq, and while in MAIN
 * it calls gpsMain, which polls masterDataManager's LocationState until location is finished,
 * failed, or needs a retry. Once location is finished and ShakeFlg is true, the screen moves the
 * door, fades out, scales in the connect window and starts Connect. Connect sends a request
 * through APIAgent, whose results arrive by name at sendGpsSuccess or sendGpsError. A 30-second
 * countdown runs during connect and reconnect, and at zero it shows a timeout dialog; callbacks
 * that arrive after that are ignored. Fade and scale animations are driven by coroutines that set
 * the IsFadeIn and IsFadeOut flags, which Update reads, and by iTween.
 */
using System;
using System.Collections;
using UnityEngine;

#region VIEW

public class GUIScreenMShakeCheck : GUIScreen
{
	/// <summary>
	/// Seconds spent in RETRY_WAIT after a location timeout before gpsMain starts the request again
	/// from CONNECT_INIT.
	/// </summary>
	private const float gpsRetryWaitMax = 5.0f;
	private const float ShakeViberateTime = 1.5f;

	/// <summary>
	/// States of gpsMain's location polling. FINISH and FAILED are terminal, because their cases
	/// never change gpsState.
	/// </summary>
	public enum _GPS_STATE
	{
		_GPS_STATE_CONNECT_INIT	= 0,
		_GPS_STATE_CONNECT,
		_GPS_STATE_RETRY_WAIT,
		_GPS_STATE_OFF,

		_GPS_STATE_FINISH,
		_GPS_STATE_FAILED,
	};

	/// <summary>
	/// Screen sequence. INIT lasts one frame. MAIN polls GPS and waits for a shake. CONNECT and
	/// RECONNECT count down fTimer. TIME_OUT halts everything, including the callbacks.
	/// </summary>
	public enum _SEQ_MSHAKE_CHECK
	{
		_SEQ_MSHAKE_CHECK_INIT = 0,
		_SEQ_MSHAKE_CHECK_MAIN,
		_SEQ_MSHAKE_CHECK_DOOROPEN,
		_SEQ_MSHAKE_CHECK_SHAKE_CONNECT,
		_SEQ_MSHAKE_CHECK_SHAKE_RECONNECT,
		_SEQ_MSHAKE_CHECK_SHAKE_TIME_OUT,
	}
	private _SEQ_MSHAKE_CHECK m_seq;

	private _GPS_STATE gpsState;

	private	bool	gpsOff;
	/// <summary>
	/// Seconds left in RETRY_WAIT, counted down by gpsMain.
	/// </summary>
	float	gpsRetryWait;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the live screen or is null.
	/// </summary>
	public static GUIScreenMShakeCheck	instance = null;

	[SerializeField]
	private GameObject shakeDoor = null;
	[SerializeField]
	private float DoorTargetPositionY = -570;

	private GameStringsFont	DebugMessage;
	private GameStringsFont DebugMessage2;
	private GameStringsFont DebugMessage3;

	private bool	IsViberate	= false;

	[SerializeField]
	private GameStringsFont ShakeCountNum;
	[SerializeField]
	private GameStringsFont ShakeUserCountNum;

	[SerializeField]
	private bool IsDebugConnecting		= false;

	//アニメーション所
	[SerializeField]
	private GameObject[] ScaleObjectList;
	[SerializeField]
	private iTween.EaseType ScaleInEaseType;
	[SerializeField]
	private float ScaleInTime = 0.5f;

	[SerializeField]
	private iTween.EaseType ScaleOutEaseType;
	[SerializeField]
	private float ScaleOutTime = 0.5f;

	[SerializeField]
	private GameObject[] RotateObjectList;
	[SerializeField]
	private iTween.EaseType RorateEaseType;
	[SerializeField]
	private float RotateHalfCycleTime = 0.5f;

	[SerializeField]
	private exSprite[] FadeSpriteList;
	[SerializeField]
	private exSpriteFont[] FadeSpriteFontList;
	[SerializeField]
	private float FadeInTime = 0.5f;
	[SerializeField]
	private float FadeOutTime = 0.5f;
	/// <summary>
	/// Each flag stays true for the length of its fade coroutine, and while it is set Update steps
	/// the alpha of every sprite in the fade lists.
	/// </summary>
	bool IsFadeIn;
	bool IsFadeOut;
	float FadeTime;
	/// <summary>
	/// Z angle for the next rotate tween. It cycles 0, 120, 240, then wraps to 0.
	/// </summary>
	float RotateTargetAngle;
	[SerializeField]
	private GameObject CONNECT_WINDOW;
	[SerializeField]
	private GameObject ANIM_SCREEN;

	[SerializeField]
	private GameStringsFont TIMER;

	private float fTimer					= 30.0f;				//!< タイマー（秒）

	//TIPS追加関連
	[SerializeField]
	private GameStringsFont MESSAGE_TEXT1;
	[SerializeField]
	private GameStringsFont MESSAGE_TEXT2;
	[SerializeField]
	private GameStringsFont MESSAGE_TEXT3;

	[SerializeField]
	private GameObject  ssCheckPrefab;
	private GameObject PopupObject = null;

	// Use this for initialization
	protected override void Awake()
	{
		// The indicator is turned off for the life of this screen and turned back on in OnDestroy.
		APIAgent.Instance.SetIndicatorOff (true);
		base.Awake();
		instance = this;

		m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_INIT;

		MESSAGE_TEXT1.text = "モンスターシェイクを実行するには";
		MESSAGE_TEXT2.text = "設定＞位置情報サービスから";
		MESSAGE_TEXT3.text = "位置情報の利用を許可してください";

		// Debug labels are found by child name and hidden. Update still writes their text while
		// they are inactive.
		Transform transD = transform.FindChild( "DEBUG_MESSAGE" );
		if( transD != null ){
			DebugMessage = transD.gameObject.GetComponent<GameStringsFont>();
			transD.gameObject.SetActive( false );
		}
		transD = transform.FindChild( "DEBUG_MESSAGE2" );
		if( transD != null ){
			DebugMessage2 = transD.gameObject.GetComponent<GameStringsFont>();
			transD.gameObject.SetActive( false );
		}
		transD = transform.FindChild( "DEBUG_MESSAGE3" );
		if( transD != null ){
			DebugMessage3 = transD.gameObject.GetComponent<GameStringsFont>();
			transD.gameObject.SetActive( false );
		}

		// The connect window starts at zero scale, and StartScaleTo grows it to full size once a
		// shake is accepted.
		CONNECT_WINDOW.transform.localScale = Vector3.zero;
	}

	public void OnDestroy()
	{
		// Stops location and acceleration, which gpsMain and the MAIN state start, so they do not
		// keep running after the screen is gone.
		APIAgent.Instance.SetIndicatorOff (false);
		LocationManager.Instance.stopLocation ();
		AccelerationManager.Instance.accelerationEnd();
		base.OnDestroy();
		instance = null;
	}

	private void SetCommonUI()
	{
		//必ず空になるようにしておく
		TIMER.text = string.Empty;

		// Counts are filled only when the "UIMShakeCheck" GUI is loaded, and null labels are
		// skipped.
		if( GUIManager.IsLoadedGUI( "UIMShakeCheck" ) )
		{
			if( ShakeCountNum != null )
			{
				ShakeCountNum.text = masterDataManager.Instance.shakeData.shakeMonsterTopInfo.ShakeCount.ToString();
			}
			if( ShakeUserCountNum != null )
			{
				ShakeUserCountNum.text = masterDataManager.Instance.shakeData.shakeMonsterTopInfo.ShakePartnerCount.ToString();
			}
		}

		// InitFadeIn sets alpha and scale to zero before the delayed fade-in, so the elements
		// start hidden. The coroutine is started by name so that StartFadeOut can stop it by name.
		InitFadeIn();
		StartCoroutine( "StartFadeInTimer" );

		// The particle is parented under ANIM_SCREEN. Each call to ShowGUI instantiates another
		// one.
		var particle= (GameObject)GameObject.Instantiate(ssCheckPrefab);
		particle.transform.parent = ANIM_SCREEN.transform;
	}

	IEnumerator StartFadeInTimer()
	{
		yield return new WaitForSeconds( 0.5f );
		StartFadeIn();
	}

	public override void ShowGUI()
	{
        SetCommonUI();

		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	#region UPDATE

	protected override void Update()
	{
		base.Update();

		if( IsFadeIn )
		{
			// The alpha step per frame is deltaTime / FadeInTime. For example, at 60 fps with 0.5
			// s, about 0.033 per frame, so alpha reaches 1 after roughly 30 frames. The colour is
			// rewritten as white with only the alpha changed.
			float UpdateValue = Mathf.Clamp(Time.deltaTime / FadeInTime, 0.0f, 1.0f );
			foreach( exSprite fadeSprite in FadeSpriteList )
			{
				fadeSprite.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSprite.color.a + UpdateValue, 0.0f, 1.0f ) );
			}
			foreach( exSpriteFont fadeSpriteFont in FadeSpriteFontList )
			{
				fadeSpriteFont.topColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSpriteFont.topColor.a + UpdateValue, 0.0f, 1.0f ) );
				fadeSpriteFont.botColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSpriteFont.botColor.a + UpdateValue, 0.0f, 1.0f ) );
			}
			FadeTime += Time.deltaTime;
		}
		if( IsFadeOut )
		{
			// Same step as the fade-in, but subtracted, with alpha clamped at 0.
			float UpdateValue = Mathf.Clamp(Time.deltaTime / FadeInTime, 0.0f, 1.0f );
			foreach( exSprite fadeSprite in FadeSpriteList )
			{
				fadeSprite.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSprite.color.a - UpdateValue, 0.0f, 1.0f ) );
			}
			foreach( exSpriteFont fadeSpriteFont in FadeSpriteFontList )
			{
				fadeSpriteFont.topColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSpriteFont.topColor.a - UpdateValue, 0.0f, 1.0f ) );
				fadeSpriteFont.botColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp(fadeSpriteFont.botColor.a - UpdateValue, 0.0f, 1.0f ) );
			}
			FadeTime += Time.deltaTime;
		}

		if( null != DebugMessage )
		{
			DebugMessage.text = "STATE:" + m_seq;
		}
		if( null != DebugMessage2 )
		{
			DebugMessage2.text = "GPS_STATE:" + gpsState;
		}
		if( null != DebugMessage3 )
		{
			DebugMessage3.text = "GPS_LOC_STATE" + masterDataManager.Instance.systemData.LocationState;
		}

		switch( m_seq)
		{
		// Resets the GPS fields and moves to MAIN in the same frame, so gpsMain first runs on the
		// next frame.
		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_INIT:
			gpsOff = false;
			gpsRetryWait = 0.0f;

			gpsState = _GPS_STATE._GPS_STATE_CONNECT_INIT;

			m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_MAIN;
			break;

		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_MAIN:
			if( gpsState == _GPS_STATE._GPS_STATE_FINISH )
			{
				// Called on every MAIN frame once location has finished, not just once.
				AccelerationManager.Instance.accelerationStart();
				if( masterDataManager.Instance.systemData.ShakeFlg == true ){
					// In debug-connect mode Update returns here, leaving ShakeFlg set and skipping
					// gpsMain and the timer on every frame.
					if( IsDebugConnecting ) return ;
					// Clearing the flag consumes the shake so it triggers only once, and
					// acceleration is stopped for the connect phase.
					masterDataManager.Instance.systemData.ShakeFlg = false;
					AccelerationManager.Instance.accelerationEnd();

					m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_DOOROPEN;
					StartDoorAnim(0);
					StartFadeOut();
					StartScaleTo();
					fTimer = 30.0f;
					// StartCoroutine runs Connect up to its first yield right away, so m_seq
					// becomes SHAKE_CONNECT within this frame and DOOROPEN is never seen by the
					// switch.
					StartCoroutine( Connect(0.3f) );
					NpVibrateController.CallVibration();
				}
			}

			gpsMain();

			break;
		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_DOOROPEN:
			break;

		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_CONNECT:
			Debug.Log(  "SHAKE_CONNECT" );
			break;
		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_RECONNECT:
			// Connect immediately sets SHAKE_CONNECT, so each reconnect starts exactly one
			// coroutine, and its request goes out 1 s later.
			StartCoroutine( Connect(1.0f) );
			break;
		case _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_TIME_OUT:
			break;
		}

		//	接続中だった場合はTIMERカウント
		if( ( m_seq == _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_RECONNECT )||( m_seq == _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_CONNECT ) )
		{
			// Counts down only while connecting. For example, at 12.7 s left the label shows "12",
			// and in the frame it reaches zero it shows "0" and moves to TIME_OUT, which stops the
			// countdown.
			fTimer -= Time.deltaTime;
			if (fTimer <= 0.0f)
			{
				fTimer = 0.0f;

				GUIMain.ShowCommonDialog(null, "MShakeTimeOutDialog", true);
				m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_TIME_OUT;
			}
			TIMER.text = String.Format( "{0:D}", ( int )fTimer );
		}
	}

	IEnumerator UpdateViberateCoroutine(float InTime)
	{
		// Holds IsViberate true for InTime seconds, then clears it.
		IsViberate	= true;
		yield return new WaitForSeconds( InTime );
		IsViberate	= false;
	}

	/// <summary>
	/// Advances the location request. CONNECT_INIT issues the request. CONNECT waits until
	/// LocationState reports FINISH, GPS_OFF or TIME_OUT; _CONNECTED and any other value keep it
	/// waiting.
	/// </summary>
	void gpsMain()
	{
		switch( gpsState ){
		case _GPS_STATE._GPS_STATE_CONNECT_INIT:
			//	GPS接続

			// GPSの取得をここでやる
			LocationManager.Instance.getLocationData();

			gpsState = _GPS_STATE._GPS_STATE_CONNECT;
			break;
		case _GPS_STATE._GPS_STATE_CONNECT:
			//	即時実行のメソッドじゃないのでここでResult取得する
			switch( masterDataManager.Instance.systemData.LocationState )
			{
			case SystemData._LOCATION_STATE._CONNECTED:
			{
				Debug.Log( "SystemData._LOCATION_STATE._CONNECTED");
				break;
			}
			case SystemData._LOCATION_STATE._FINISH:
			{
				Debug.Log( "SystemData._LOCATION_STATE._FINISH");
				gpsState = _GPS_STATE._GPS_STATE_FINISH;
				break;
			}
			case SystemData._LOCATION_STATE._GPS_OFF:
			{
				Debug.Log( "SystemData._LOCATION_STATE._GPS_OFF");
				// Because FAILED is terminal, the error dialog is opened only once per attempt.
				ViewGPSErrDialog();
				gpsState = _GPS_STATE._GPS_STATE_FAILED;
				break;
			}
			case SystemData._LOCATION_STATE._TIME_OUT_ERR:
			{
				Debug.Log( "SystemData._LOCATION_STATE._TIME_OUT_ERR");
				// For example, 5 s at 60 fps is about 300 frames in RETRY_WAIT before the request
				// is issued again.
				gpsRetryWait = gpsRetryWaitMax;
				gpsState = _GPS_STATE._GPS_STATE_RETRY_WAIT;
				break;
			}
			}
			break;
		case _GPS_STATE._GPS_STATE_RETRY_WAIT:
			gpsRetryWait -= Time.deltaTime;
			if( gpsRetryWait <= 0.0f ){
				gpsState = _GPS_STATE._GPS_STATE_CONNECT_INIT;
			}
			break;

		case _GPS_STATE._GPS_STATE_FINISH:
			break;
		case _GPS_STATE._GPS_STATE_FAILED:
			break;
		}
	}

	/// <summary>
	/// Called by name from APIAgent. A non-empty user list moves on to the select screen, and an
	/// empty one triggers RECONNECT for another request.
	/// </summary>
	void sendGpsSuccess()
	{
		if( m_seq == _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_TIME_OUT ) return ;	//	タイムアウト後だったら何もしない

		if( masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length > 0 )
		{
			//	成功
			GUIMain.ReqScreen( "UIMShakeSelect", false /*false :askip transition*/ );
		}
		else
		{
			m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_RECONNECT;
		}
	}

	/// <summary>
	/// Any error leads to another request through RECONNECT, until the timer runs out.
	/// </summary>
	void sendGpsError()
	{
		if( m_seq == _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_TIME_OUT ) return ;	//	タイムアウト後だったら何もしない

		m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_RECONNECT;
	}

	public void UIReturn()
	{
		GUIMain.BackScreen(true);
	}

	void UIHelp()
	{
		// The help button is triggered only when checkTitleHelp allows it.
		if( GUITitle.instance.checkTitleHelp() ){
			GUITitle.instance.ButtonHelp();
		}
	}

	/// <summary>
	/// Only phase 0 does anything. It moves the door in world space over 0.3 s. For example, with y
	/// at 100, DoorTargetPositionY at -570 and VerticalSpaceSize at 0, the door ends at -470.
	/// </summary>
	void StartDoorAnim(int InPhase)
	{
		switch( InPhase )
		{
		case 0:
    		var shakeDoorTransform = shakeDoor.transform;
    		var currentPosition = shakeDoorTransform.position;
    		currentPosition.y += DoorTargetPositionY + GUIMain.VerticalSpaceSize;
			iTween.MoveTo( shakeDoor, iTween.Hash( "x", currentPosition.x, "y", currentPosition.y, "z", currentPosition.z, "time", 0.3f,  "easetype", iTween.EaseType.linear ) );
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}

	/// <summary>
	/// Sets SHAKE_CONNECT before waiting so the RECONNECT case does not start another coroutine on
	/// the next frame. After waitTime it sends the request with no dialog, and the result is routed
	/// to the two named callbacks.
	/// </summary>
	IEnumerator Connect( float waitTime )
	{
		m_seq = _SEQ_MSHAKE_CHECK._SEQ_MSHAKE_CHECK_SHAKE_CONNECT;
		yield return new WaitForSeconds(waitTime);
		APIAgent.Instance.Access( APIAccessId.SHAKE_MONSTER_SEND_REQUEST, this, "sendGpsSuccess", "sendGpsError", null, false /* Not dialog*/, false );
	}

	void InitFadeIn()
	{
		foreach( exSprite fadeSprite in FadeSpriteList )
		{
			fadeSprite.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}
		foreach( exSpriteFont fadeSpriteFont in FadeSpriteFontList )
		{
			fadeSpriteFont.topColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
			fadeSpriteFont.botColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}
		foreach( GameObject go in ScaleObjectList )
		{
			go.transform.localScale	= new Vector3( 0.0f, 0.0f, 0.0f );
		}
	}

	/// <summary>
	/// Starts the alpha fade, scales each object up from zero, and starts the rotate loop.
	/// </summary>
	void StartFadeIn()
	{
		FadeTime	= 0.0f;
		StartCoroutine("StartFadeInCoroutine");
		foreach( GameObject go in ScaleObjectList )
		{
			iTween.ScaleTo( go, iTween.Hash( "x", 1.0f, "y", 1.0f, "z", 1.0f, "time", ScaleInTime, "islocal", true, "easetype", ScaleInEaseType ) );
		}
		StartCoroutine("StartRotateAnimFirstHalf");
	}

	/// <summary>
	/// Loops forever by restarting itself after each half cycle, tweening z to 0, then 120, then
	/// 240, then back to 0. It stops only when the coroutine is stopped or the object is disabled.
	/// </summary>
	IEnumerator StartRotateAnimFirstHalf()
	{
		foreach( GameObject go in RotateObjectList )
		{
			iTween.RotateTo( go, iTween.Hash( "z", RotateTargetAngle, "time", RotateHalfCycleTime, "islocal", true, "easetype", RorateEaseType ) );
		}
		yield return new WaitForSeconds(RotateHalfCycleTime);
		RotateTargetAngle += 120.0f;
		if (RotateTargetAngle >= 360.0f)
		{
			RotateTargetAngle	= 0.0f;
		}
		StartCoroutine("StartRotateAnimFirstHalf");
	}

	/// <summary>
	/// Waits a half cycle, snaps each object's rotation to zero, tweens to 180, then hands control
	/// back to the first-half loop.
	/// </summary>
	IEnumerator StartRotateAnimSecondHalf()
	{
		yield return new WaitForSeconds(RotateHalfCycleTime);
		foreach( GameObject go in RotateObjectList )
		{
			go.transform.eulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		}
		foreach( GameObject go in RotateObjectList )
		{
			iTween.RotateTo( go, iTween.Hash( "z", 180.0f, "time", RotateHalfCycleTime, "islocal", true, "easetype", RorateEaseType ) );
		}
		StartCoroutine("StartRotateAnimFirstHalf");
	}

	IEnumerator StartFadeInCoroutine()
	{
		IsFadeIn = true;
		// After FadeInTime, alpha is forced to 1 so any shortfall from the per-frame steps is
		// removed.
		yield return new WaitForSeconds(FadeInTime);
		IsFadeIn = false;

		foreach( exSprite fadeSprite in FadeSpriteList )
		{
			fadeSprite.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		}
		foreach( exSpriteFont fadeSpriteFont in FadeSpriteFontList )
		{
			fadeSpriteFont.topColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
			fadeSpriteFont.botColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		}
	}

	void StartFadeOut()
	{
		FadeTime	= 0.0f;
		// Stopping the fade-in coroutines keeps a shake during the intro from letting the fade-in
		// later snap alpha back to 1.
		StopCoroutine("StartFadeInTimer");
		StopCoroutine("StartFadeInCoroutine");
		StartCoroutine("StartFadeOutCoroutine");
		foreach( GameObject go in ScaleObjectList )
		{
			iTween.ScaleTo( go, iTween.Hash( "x", 0.0f, "y", 0.0f, "z", 0.0f, "time", ScaleOutTime, "islocal", true, "easetype", ScaleOutEaseType ) );
		}
	}

	IEnumerator StartFadeOutCoroutine()
	{
		IsFadeOut = true;
		// After FadeOutTime, alpha is forced to 0 for the same reason.
		yield return new WaitForSeconds(FadeOutTime);
		IsFadeOut = false;
		
		foreach( exSprite fadeSprite in FadeSpriteList )
		{
			fadeSprite.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}
		foreach( exSpriteFont fadeSpriteFont in FadeSpriteFontList )
		{
			fadeSpriteFont.topColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
			fadeSpriteFont.botColor = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}
	}

	void StartScaleTo()
	{
		// Grows the connect window from zero, using the scale-out time and ease settings.
		iTween.ScaleTo( CONNECT_WINDOW, iTween.Hash( "x", 1.0f, "y", 1.0f, "z", 1.0f, "time", ScaleOutTime, "islocal", true, "easetype", ScaleOutEaseType ) );
	}
	
	void ViewGPSErrDialog()
	{
		// The popup reports its closing by sending CloseGPSErrDialog to this object, and a barrier
		// GUI is shown behind it.
		PopupObject = GUIManager.LoadCommonGUI( "Shake/GUIViewMShakeGPSError", this.gameObject );
		GUICommonMultiViewAppend gui = PopupObject.GetComponent<GUICommonMultiViewAppend>();
		gui.CloseSendMessageObject = this.gameObject;
		gui.CloseSendMessage = "CloseGPSErrDialog";

		//表示
		GUIManager.ShowGUI( "ListViewDialogBarrier" );
	}
	
	void CloseGPSErrDialog()
	{
		//閉じる
		if( PopupObject != null )
		{
			Destroy( PopupObject );
			PopupObject = null;
			GUIManager.HideGUI( "ListViewDialogBarrier" );
			GUIMain.BackScreen(true);
		}
	}

	#endregion
}

#endregion
