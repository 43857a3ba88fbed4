/*
 * Shows the users found by a shake search and sends a friend request to one of them. The list is
 * copied from master data on show; tapping an entry adds it to a static selection and opens a
 * confirmation dialog, and RequestSend sends a request for the first selected user. After the
 * server accepts, Update polls for the outcome every three seconds while a 30-second countdown
 * runs, and bMatching holds back new polls until the previous one answers. Success, an invalid
 * outcome, a request error or the timeout clears the selection and rebuilds the full list; the
 * timeout also asks the server to cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenFriendSearchShakeResult : GUIScreenMultiView 
{
    [SerializeField]
    private float RotateHalfCycleTime = 0.45f;

    [SerializeField]
    private iTween.EaseType RorateEaseType = iTween.EaseType.linear;

	/// <summary>
	/// Set in Awake before base.Awake runs and cleared in OnDestroy.
	/// </summary>
	public static GUIScreenFriendSearchShakeResult instance;

    GUISelectPanelFriendSearchShakeResult friendSearchShakeResultPanel;

    /// <summary>
    /// Working copy of the search results; accepted users are removed from it, not from master
    /// data.
    /// </summary>
    List<userFriendData> friendSearchList;

    [SerializeField]
    GameObject ConnectWindow;
    [SerializeField]
    GameObject SubTitleWindow;
    [SerializeField]
    GameStringsFont TIMER_TEXT;
    [SerializeField]
    GameObject goNoFriend;

	/// <summary>
	/// True whenever no poll should be sent: before a request is accepted and while a poll awaits
	/// its answer.
	/// </summary>
	bool bMatching = true;
	/// <summary>
	/// Seconds between result polls.
	/// </summary>
	const float _POLLING_INTERVAL_TIME = 3.0f;

    [SerializeField]
    GameObject[] RotateObjectList;
    float RotateTargetAngle;
    /// <summary>
    /// True from RequestSend until success, an invalid outcome, an error or the timeout; it gates
    /// the countdown and polling in Update.
    /// </summary>
    bool bConnecting = false;    
    /// <summary>
    /// Once the local timeout fires, this stays true until the next request is accepted and every
    /// poll callback until then is ignored.
    /// </summary>
    bool bCanecel = false;

    /// <summary>
    /// Countdown for the whole request, reset to 30 in RequestSend.
    /// </summary>
    float fTimer = 30f;

    /// <summary>
    /// Selected users; static so the static tap handlers can reach it, and recreated empty in each
    /// Awake.
    /// </summary>
    private static List<userFriendData> checkUserFriendDatas;

	/// <summary>
	/// Seconds since the last poll answer; set to the full interval on acceptance so the first poll
	/// goes out on the next frame.
	/// </summary>
	float pollingInterval = 0.0f;

    protected override void Awake()
    {
		instance = this;
        base.Awake();
        APIAgent.Instance.SetIndicatorOff(true);
        // A fresh list drops any selection left by an earlier instance.
        checkUserFriendDatas = new List<userFriendData>();
    }

    protected void OnDestroy()
    {
        APIAgent.Instance.SetIndicatorOff(false);
        base.OnDestroy();

		instance = null;
    }
    

    private void SetCommonUI()
    {
        GameObject partsObj;
        GameObject selectListPanel;

        // Loads the row template and the list panel under this screen, hands the panel the
        // template child found by name, and registers the panel as the first list view.
        partsObj = GUIManager.LoadCommonGUI("FriendSearchShakeResult/Parts", this.gameObject);

        selectListPanel = GUIManager.LoadCommonGUI("FriendSearchShakeResult/SelectListPanel", this.gameObject);
        selectListPanel.GetComponent<GUISelectPanelFriendSearchShakeResult>().SetParentListView(this.gameObject);

        foreach (Transform child in partsObj.transform)
        {
            if (child.gameObject.name == "FriendSearchShakeResultParts")
            {
                selectListPanel.GetComponent<GUISelectPanelFriendSearchShakeResult>().selectParts = child.gameObject;
            }
        }
        multilistViewObject[0] = selectListPanel;
    }

    public override void ShowGUI()
	{        
		base.ShowGUI();
        GUIFaceIndicator.instance.HideLocator(false);
		
		// 一覧生成
        SetCommonUI();
		//-----------------
		if(multilistViewObject!=null)
		foreach(GameObject go in multilistViewObject)
		{
			// Picks the panel that PanelSet builds; if several names end with Panel, the last one
			// wins.
			if(go.name.EndsWith("Panel")){
					friendSearchShakeResultPanel = go.GetComponent<GUISelectPanelFriendSearchShakeResult>();
			}
		}


        // Copies the results, so removals after a successful request leave master data untouched.
        friendSearchList = new List<userFriendData>(masterDataManager.Instance.userFriend.searchResultList);

        ResetPanel();
        StartCoroutine(StartRotateAnim());

        // Starts idle: no countdown and no polling until a request is accepted.
        bConnecting = false;
        bMatching = true;
	}

    void ResetPanel()
    {

        // Returns to browsing: hides the connecting window, shows the subtitle, rebuilds the panel
        // from the working list and updates the empty marker.
        ConnectWindow.SetActive(false);
        SubTitleWindow.SetActive(true);

        PanelSet(false);

        UpdateParam();
    }

    public void UpdateParam()
    {
        if (goNoFriend != null)
        {
            // The marker shows when the working list is empty, for example after the last found
            // user became a friend.
            if (friendSearchList.Count <= 0)
            {
                goNoFriend.SetActive(true);
            }
            else
            {
                goNoFriend.SetActive(false);
            }
        }
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    public static void ListPartsSelected(GameObject go, userFriendData friendData)
    {

		
    }

   // パーツが押されたらコールされる関数
    /// <summary>
    /// Lists the parts friend selected.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="sFriendData">S friend data.</param>
    public static void ListPartsFriendSelected(GameObject obj, userFriendData sFriendData)
    {

        // RequestSend reads only element 0, and Cancel or any outcome clears the list.
        checkUserFriendDatas.Add(sFriendData);
        FriendShakeRequestDialog.data = sFriendData;
        GUIMain.ShowCommonDialog(null, "FriendShakeRequestDialog"); //ダイアログの終了契機で
    }

    public void RequestSend()
    {
        // Nothing is sent without a selection.
        if ( 0 >= checkUserFriendDatas.Count)
        {
            return;
        }
        // While connecting, the panel shows only the selected users.
        PanelSet(true);

        bConnecting = true;
        fTimer = 30f;
        ConnectWindow.SetActive(true);
        SubTitleWindow.SetActive(false);

        APIAccessParameter parameter = new APIAccessParameter();
        parameter.m_nFriendTargetUserId = checkUserFriendDatas[0].UserId;

        // The countdown already runs from here, but polling starts only in RequestSuccess, so a
        // slow acceptance uses up part of the 30 seconds.
        APIAgent.Instance.Access(APIAccessId.FRIEND_SHAKE_SELECT_USER, this, "RequestSuccess", "RequestError", parameter);
    }

    public void Cancel()
    {
        checkUserFriendDatas.Clear();
    }

    //申請成功したら
    private void RequestSuccess()
	{
		// Opens polling and clears the cancel flag; because pollingInterval already equals the
		// interval, Update sends the first poll at once.
		bMatching = false;
		bCanecel = false;
		pollingInterval = _POLLING_INTERVAL_TIME;
    }

    //申請失敗したら
    private void RequestError()
    {
        // Shows the fixed error text, then drops the selection and returns to the full list with
        // the countdown and polling stopped.
        FriendShakeErrorDialog.strText = "相手のフレンド数が上限に達しているか\n申請及び承認待ちがあるため\nフレンドになることができません";
        GUIMain.ShowCommonDialog(null, "FriendShakeErrorDialog"); //ダイアログの終了契機で
        checkUserFriendDatas.Clear();

        ResetPanel();

        bConnecting = false;
        bMatching = true;
    }

    // パーツが押されたらコールされる関数
    /// <summary>
    /// Lists the parts profile button selected.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="sFriendData">S friend data.</param>
    public static void ListPartsProfileButtonSelected(GameObject obj, userFriendData sFriendData)
    {
        // Opens the profile screen for the tapped row's user after fetching that user's details.
        APIAccessParameter parameter = new APIAccessParameter();
        parameter.m_nProfileTargetUserId = sFriendData.UserId;
        GUIMain.ConnectReqScreen("UIProfileOther", APIAccessId.PROFILE_GET_DETAIL, parameter);
    }

	/// <summary>
	/// reset true builds the panel from the selected users only and false from the working list;
	/// both first set initLocation on the panel.
	/// </summary>
	private void PanelSet(bool reset) {
        friendSearchShakeResultPanel.initLocation = true;
        
        if (reset) {
             friendSearchShakeResultPanel.ResetBuild(checkUserFriendDatas);
        }  else {
            friendSearchShakeResultPanel.AllBuild(friendSearchList);
        
        }

	}


    protected override void Update()
    {
        // The countdown and polling run only while a request is pending.
        if (bConnecting)
        {
            fTimer -= Time.deltaTime;
            if (fTimer < 0f)
            {
                // On timeout: shows the dialog, asks the server to cancel with both callbacks set
                // to the empty handler, returns to the full list and sets bCanecel.
                fTimer = 0f;
                GUIMain.ShowCommonDialog(null, "FShakeResultTimeOutDialog");
                APIAgent.Instance.Access(APIAccessId.FRIEND_SHAKE_CANCEL, this, "cancelError", "cancelError");
                ResetPanel();
                bConnecting = false;
                bCanecel = true;
                checkUserFriendDatas.Clear();
            }
            // Shows whole seconds, so 7.9 reads 7; in the timeout frame this and the polling block
            // below still run, and any answer to a poll sent then is dropped through bCanecel.
            TIMER_TEXT.text = ((int)fTimer).ToString();

			if(bMatching==false)
			{
				// Accumulates frame time, so at 30 fps about 90 frames pass between polls; setting
				// bMatching true blocks new polls until matchingSuccess or matchingError opens
				// them again.
				pollingInterval+=Time.deltaTime;
				if(pollingInterval>=_POLLING_INTERVAL_TIME)
				{
					APIAgent.Instance.Access(APIAccessId.FRIEND_SHAKE_WAIT_RESULT, this, "matchingSuccess", "matchingError");				
					bMatching=true;
				}
			}
        }

    }

	void matchingSuccess()
	{
        if (bCanecel)
        {
            return;
        }

        // Handles only the answer to a poll that is still outstanding.
        if (bMatching == true)
        {
            if (masterDataManager.Instance.userFriend.ShakeFriendStatus == PlayerFriendData.SHAKE_FRIEND_STATUS.SUCCESS)
            {

                // The success dialog depends on NumAddCost: a positive value picks the full
                // dialog, zero or less the mini one.
                if (masterDataManager.Instance.userEtcData.myPageStatus.NumAddCost > 0)
                {
                    GUIMain.ShowCommonDialog(null, "FriendShakeSuccessDialog"); //ダイアログ
                }
                else
                {
                    GUIMain.ShowCommonDialog(null, "FriendShakeSuccessMiniDialog"); //ダイアログ
                }

                // Removes the accepted users from the working list; bMatching stays true, which
                // keeps polling stopped.
                friendSearchList.RemoveAll(x => checkUserFriendDatas.Contains(x));

                checkUserFriendDatas.Clear();

                ResetPanel();

                bConnecting = false;
            }
            else if (masterDataManager.Instance.userFriend.ShakeFriendStatus == PlayerFriendData.SHAKE_FRIEND_STATUS.INVALID)
            {
                FriendShakeErrorDialog.strText = "相手のフレンド数が上限に達しているか\n申請及び承認待ちがあるため\nフレンドになることができません";
                GUIMain.ShowCommonDialog(null, "FriendShakeErrorDialog"); //ダイアログの終了契機で

                checkUserFriendDatas.Clear();

                ResetPanel();

                bConnecting = false;
            }
            else 
            {
                // Any other status means still waiting, so the three-second wait restarts before
                // the next poll.
                pollingInterval = 0f;
                bMatching = false;
            }
        }

	}
	
    void matchingError()
    {
        if (bCanecel)
        {
            return;
        }

        if (bMatching == true)
        {
            // A failed poll is retried after another interval until the countdown runs out.
            pollingInterval = 0f;
            bMatching = false;
        }
    }

    private IEnumerator StartRotateAnim()
    {

        while (true)
        {

            foreach (GameObject go in RotateObjectList)
            {
                // Same 0, 120, 240-degree stepping as the search screen's spinner, one step per
                // RotateHalfCycleTime.
                iTween.RotateTo(go, iTween.Hash("z", RotateTargetAngle, "time", RotateHalfCycleTime, "islocal", true, "easetype", RorateEaseType));
            }
            yield return new WaitForSeconds(RotateHalfCycleTime);
            RotateTargetAngle += 120f;
            if (RotateTargetAngle >= 360f)
            {
                RotateTargetAngle = 0f;
            }
        }
    }

    public void ButtonFriendList()
    {
        if (bConnecting)
        {
            // While a request is pending, the screen changes only after the server confirms the
            // cancel; on a cancel error it stays put.
            APIAgent.Instance.Access(APIAccessId.FRIEND_SHAKE_CANCEL, this, "cancelSuccess", "cancelError");
        }
        else
        {
            GUIMain.ReqScreen("UIFriendList", true);
        }
    }

    void cancelSuccess()
    {
        GUIMain.ReqScreen("UIFriendList", true);
    }

    void cancelError()
    {

    }
}
