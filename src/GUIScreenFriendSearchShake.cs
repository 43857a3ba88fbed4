/*
 * Runs the shake-to-find-friends screen as a state machine stepped once per frame in Update. It
 * waits briefly, asks for a location fix, and asks again every five seconds after a location
 * timeout. Once location is ready it turns on acceleration sensing and waits for a shake flag in
 * system data, then switches the labels to searching mode and sends a search request from a
 * coroutine. Results move to the result screen, while an empty result or an error repeats the
 * request until a 30-second countdown opens a timeout dialog. If location is off, a popup is shown
 * and closing it leaves the screen.
 */
using System.Collections;
using UnityEngine;

public class GUIScreenFriendSearchShake : GUIScreen
{
    /// <summary>
    /// States for Update, in their normal order; GPS_STATE_FAILED and SELECT_CONNECT_TIME_OUT are
    /// end states that nothing in this class moves out of.
    /// </summary>
    public enum _SEQ_FRIEND_SHAKE
    {
        _SEQ_FRIEND_SHAKE_INIT,
        _SEQ_FRIEND_SHAKE_GPS_UPDATE_INIT,
        _SEQ_FRIEND_SHAKE_GPS_UPDATE,
        _SEQ_FRIEND_SHAKE_GPS_STATE_FAILED,
        _SEQ_FRIEND_SHAKE_READY,
        _SEQ_FRIEND_SHAKE_SELECT_CONNECT_INIT,
        _SEQ_FRIEND_SHAKE_SELECT_CONNECT,
        _SEQ_FRIEND_SHAKE_SELECT_CONNECT_TIME_OUT
    };

    [SerializeField] GameStringsFont SPRITE_TEXT_02;
    [SerializeField] GameStringsFont TIMER_TEXT;
    [SerializeField] GameStringsFont MESSAGE_TEXT1;
    [SerializeField] GameStringsFont MESSAGE_TEXT2;
    [SerializeField] GameStringsFont MESSAGE_TEXT3;

    [SerializeField] GameObject[] RotateObjectList;
    /// <summary>
    /// Seconds each 120-degree step of the spinner takes; three steps make one turn, so the default
    /// 0.45 gives 1.35 seconds per revolution.
    /// </summary>
    [SerializeField] float RotateHalfCycleTime = 0.45f;
    [SerializeField] iTween.EaseType RorateEaseType = iTween.EaseType.linear;
    /// <summary>
    /// Current step target in degrees, cycling 0, 120, 240 and back to 0.
    /// </summary>
    float RotateTargetAngle;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static GUIScreenFriendSearchShake instance;

    /// <summary>
    /// Seconds left in the search; reset to 30 only when a shake is detected, so repeated requests
    /// after empty results share one budget.
    /// </summary>
    float fTimer = 30f;

    GameObject PopupObject;
    /// <summary>
    /// Countdown before the next location request: 0.5 for the first try and gpsRetryWaitMax after
    /// a location timeout.
    /// </summary>
    float gpsRetryWait = 0;
    const float gpsRetryWaitMax = 5;

    private _SEQ_FRIEND_SHAKE m_seq;

    protected override void Awake()
    {
        base.Awake();
        instance = this;

        // Initial three-line notice; SetPartsSearchingMode replaces these texts once searching
        // starts.
        MESSAGE_TEXT1.text = "シェイク検索を実行するには";
        MESSAGE_TEXT2.text = "設定＞位置情報サービスから";
        MESSAGE_TEXT3.text = "位置情報の利用を許可してください";

        // Sets the API agent's indicator-off flag for the life of this screen; OnDestroy clears it
        // again.
        APIAgent.Instance.SetIndicatorOff(true);
        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_INIT;
    }

    public void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
        // Undoes what the screen may have started: the indicator flag, location updates and
        // acceleration sensing, which READY leaves running if no shake came.
        APIAgent.Instance.SetIndicatorOff(false);
        LocationManager.Instance.stopLocation();
        AccelerationManager.Instance.accelerationEnd();
    }

    protected override void Start()
    {
        base.Start();
        gpsRetryWait = 0;
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
        GUIFaceIndicator.instance.HideLocator(false);

        // The countdown label stays hidden until SetPartsSearchingMode shows it.
        TIMER_TEXT.gameObject.SetActive(false);
        // The spinner coroutine loops forever and belongs to this MonoBehaviour, so it stops when
        // the object is disabled or destroyed.
        StartCoroutine(StartRotateAnim());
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
            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_INIT:
                gpsRetryWait = 0.5f;
                m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_UPDATE_INIT;
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_UPDATE_INIT:
                // Counts down in frame time; at 60 fps the first 0.5-second wait ends after about
                // 30 frames.
                gpsRetryWait -= Time.deltaTime;
                if (gpsRetryWait <= 0)
                {
                    // Starts a location fetch; its progress comes back through
                    // systemData.LocationState, which the next state reads.
                    LocationManager.Instance.getLocationData();
                    m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_UPDATE;
                }
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_UPDATE:
                print("_SEQ_FRIEND_SHAKE_GPS_UPDATE");
                // Read every frame; _CONNECTED and any state not listed keep the flow waiting
                // here.
                switch (masterDataManager.Instance.systemData.LocationState)
                {
                    case SystemData._LOCATION_STATE._CONNECTED:
                        print("SystemData._LOCATION_STATE._CONNECTED");
                        break;
                    case SystemData._LOCATION_STATE._FINISH:
                        print("SystemData._LOCATION_STATE._FINISH");
                        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_READY;
                        break;
                    case SystemData._LOCATION_STATE._GPS_OFF:
                        print("SystemData._LOCATION_STATE._GPS_OFF");
                        // Shows the location error popup once; the FAILED state does nothing, so
                        // closing the popup is the only way on.
                        ViewGPSErrDialog();
                        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_STATE_FAILED;
                        break;
                    case SystemData._LOCATION_STATE._TIME_OUT_ERR:
                        print("SystemData._LOCATION_STATE._TIME_OUT_ERR");
                        // After a location timeout, waits gpsRetryWaitMax (5) seconds and requests
                        // again, with no limit on retries.
                        gpsRetryWait = gpsRetryWaitMax;
                        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_UPDATE_INIT;
                        break;
                }
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_GPS_STATE_FAILED:
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_READY:
                {
					print("__SEQ_FRIEND_SHAKE_READY");
                    // Runs every frame while waiting for the shake flag.
                    AccelerationManager.Instance.accelerationStart();
                    // ShakeFlg is set outside this class; clearing it here makes one shake start
                    // one search.
                    if (masterDataManager.Instance.systemData.ShakeFlg)
                    {
                        SetPartsSearchingMode();
                        fTimer = 30f;
                        masterDataManager.Instance.systemData.ShakeFlg = false;
                        // Sensing stops after the first shake, so further shakes during the search
                        // are not read.
                        AccelerationManager.Instance.accelerationEnd();
                        NpVibrateController.CallVibration();

                        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_INIT;
                    }
                }
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_INIT:
                // Connect sets m_seq to SELECT_CONNECT before its first yield, and StartCoroutine
                // runs that part at once, so this case starts a single coroutine per request.
                StartCoroutine(Connect(1.0f));
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT:
                // When the countdown drops below zero it is clamped to 0 so the label reads 0, the
                // timeout dialog opens and the state becomes final.
                fTimer -= Time.deltaTime;
                if (fTimer < 0f)
                {
                    fTimer = 0f;
                    GUIMain.xSize = -640;
                    GUIMain.ShowCommonDialog(null, "FShakeSearchTimeOutDialog", true);
                    m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_TIME_OUT;
                }
                // Truncates to whole seconds, so 12.8 shows as 12.
                TIMER_TEXT.text = ((int)fTimer).ToString();
                break;

            case _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_TIME_OUT:
                break;

        }

    }

    /// <summary>
    /// waitTime delays the search request; Update passes 1 second, which also spaces out repeat
    /// requests after empty results.
    /// </summary>
    IEnumerator Connect(float waitTime)
    {
        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT;
        yield return new WaitForSeconds(waitTime);
        // The answer comes back through sendGpsSuccess or sendGpsError, named here as strings.
        APIAgent.Instance.Access(APIAccessId.FRIEND_SEARCH_BY_SHAKE, this, "sendGpsSuccess", "sendGpsError", null, false, false);
    }

    private void sendGpsSuccess()
    {
        // An answer that arrives after the local timeout is dropped, leaving the timeout state in
        // place.
        if (m_seq == _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_TIME_OUT)
        {
            return;
        }

        // Results are read from master data filled by the request: any result opens the result
        // screen, and none sends the flow back for another request after the Connect delay.
        if (masterDataManager.Instance.userFriend.searchResultList.Count > 0)
            GUIMain.ReqScreen("UIFriendSearchShakeResult", true);
        else
            m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_INIT;

    }

    private void sendGpsError()
    {
        if (m_seq == _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_TIME_OUT)
        {
            return;
        }

        // Errors retry the same way as an empty result, still bounded by the running fTimer.
        m_seq = _SEQ_FRIEND_SHAKE._SEQ_FRIEND_SHAKE_SELECT_CONNECT_INIT;
    }

    public void ButtonBack()
    {
        GUIMain.xSize = -640;
        GUIMain.BackScreen(true);
    }

    public void ButtonHelp()
    {
        // Help opens only when the title screen reports it as available; otherwise just a log line
        // is written.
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

    //--------------------------------------------------------------
    void SetPartsSearchingMode()
    {
        // Switches the labels to the searching texts and shows the countdown; READY calls this
        // once per screen, since Update never returns to READY.
        SPRITE_TEXT_02.text = ("ユーザーを探しています\nしばらくお待ちください");
        TIMER_TEXT.gameObject.SetActive(true);

        MESSAGE_TEXT1.text = "シェイクするときは";
        MESSAGE_TEXT2.text = "通信環境のよいところで行ってください";
        MESSAGE_TEXT3.text = string.Empty;

        // With the third line emptied, the first two lines move down 15 units each; calling this
        // again would shift them a further 15.
        Vector3 pos = MESSAGE_TEXT1.gameObject.transform.localPosition;
        MESSAGE_TEXT1.gameObject.transform.localPosition = new Vector3(pos.x, pos.y - 15, pos.z);
        pos = MESSAGE_TEXT2.gameObject.transform.localPosition;
        MESSAGE_TEXT2.gameObject.transform.localPosition = new Vector3(pos.x, pos.y - 15, pos.z);

    }

    /// <summary>
    /// Steps every object in RotateObjectList through 0, 120 and 240 degrees around local z,
    /// starting one tween per step and waiting out its duration before the next.
    /// </summary>
    IEnumerator StartRotateAnim()
    {
        while (true)
        {

            foreach (GameObject go in RotateObjectList)
            {
                iTween.RotateTo(go, iTween.Hash("z", RotateTargetAngle, "time", RotateHalfCycleTime, "islocal", true, "easetype", RorateEaseType));
            }
            yield return new WaitForSeconds(RotateHalfCycleTime);
            RotateTargetAngle += 120f;
            // Wraps the target at a full turn, so 240 + 120 = 360 becomes 0.
            if (RotateTargetAngle >= 360f)
            {
                RotateTargetAngle = 0f;
            }
        }
    }

    void ViewGPSErrDialog()
    {

        // The popup is parented to this screen and told to send CloseGPSErrDialog to it when it
        // closes.
        PopupObject = GUIManager.LoadCommonGUI("FriendShakeSearch/GUIViewFShakeGPSError", this.gameObject);
        GUICommonMultiViewAppend script = PopupObject.GetComponent<GUICommonMultiViewAppend>();
        script.CloseSendMessageObject = this.gameObject;
        script.CloseSendMessage = "CloseGPSErrDialog";

        // Shows a barrier behind the popup; CloseGPSErrDialog hides it again.
        GUIManager.ShowGUI("ListViewDialogBarrier");
    }

    void CloseGPSErrDialog()
    {

        // The null check makes a second close message do nothing instead of leaving the screen
        // twice.
        if (PopupObject != null)
        {
            Destroy(PopupObject);
            PopupObject = null;

            GUIManager.HideGUI("ListViewDialogBarrier");
            GUIMain.BackScreen(true);
        }
    }
}
