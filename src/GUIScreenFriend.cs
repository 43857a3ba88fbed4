/*
 * Shows the player's friend data in three tab views: friends, requests the player has sent, and
 * requests the player has received. Awake picks the starting tab, and ShowGUI measures the layout
 * and loads the three part prefabs and the list panel. On the first LateUpdate the tab named by
 * the static tabname is restored, or the current tab's name is recorded. ActionTab points
 * friendData at the chosen master-data list, restyles the trash, log window and invite controls,
 * and then rebuilds the panel. The static list-entry handlers open dialogs and send friend API
 * calls, and each success handler reruns ActionTab on the selected tab to refresh the view.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class GUIScreenFriend : GUIScreenMultiView
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the static list-entry handlers below reach the screen
    /// only through this field, so they need a live screen.
    /// </summary>
    public static GUIScreenFriend instance;

    [SerializeField]
    public GUISelectPanelFriend friendSelectPanel;
    [SerializeField]
    private GUITripleTab tripleTab;
    [SerializeField]
    private GameStringsFont friendNumTextFont;
    [SerializeField]
    private GameStringsFont sortTextFont;
    [SerializeField]
    private GUICollider sortCollider;
    [SerializeField]
    private exSprite exspTrash;
    [SerializeField]
    private GameStringsFont gsfNonFriend;

    /// <summary>
    /// NORMAL or TRASH; TrashButton toggles it, every ActionTab resets it to NORMAL through
    /// TrashOff, and DoSortSeal reads it.
    /// </summary>
    private enum MODE
    {
        NORMAL,
        TRASH
    };

    private MODE mode = MODE.NORMAL;

    /// <summary>
    /// Refers to one of the three lists held by masterDataManager.Instance.userFriend and is
    /// reassigned on each ActionTab; assigning a List copies only the reference, so this is the
    /// master-data list itself.
    /// </summary>
    public List<userFriendData> friendData;
    /// <summary>
    /// Filled by SetCommonUI in the order friend, request, approval, and ActionTab indexes 0, 1 and
    /// 2 by that order.
    /// </summary>
    private List<GameObject> partTabs = new List<GameObject>();
    /// <summary>
    /// Whether the trash button's collider should be active on the current tab;
    /// EnablePartsSelect(true) restores the collider from this value.
    /// </summary>
    private bool trashCollider = false;

    /// <summary>
    /// Two instances of the same clip prefab; ShowGUI sets one as the upper clip and the other as
    /// the lower clip.
    /// </summary>
    private DrawClip csUPClip;
    private DrawClip csDownClip;

    private int sortId = 0;
    // パラメータ.
    private int paramNum = 0;

    /// <summary>
    /// Found in Awake under PartyCostPanel/V_PPL; PanelSet writes FriendNumForCostAdd followed by
    /// "人" into it.
    /// </summary>
    private GameStringsFont V_FRIENDLEFT;

    /// <summary>
    /// instance is set before base.Awake so the static handlers can reach the screen as early as
    /// possible.
    /// </summary>
    protected override void Awake()
    {
        instance = this;

        base.Awake();

        GameObject clipObj = GUIManager.LoadCommonGUI("ClipParts/DrawColliderClip", this.gameObject);
        csUPClip = clipObj.GetComponent<DrawClip>();

        clipObj = GUIManager.LoadCommonGUI("ClipParts/DrawColliderClip", this.gameObject);
        csDownClip = clipObj.GetComponent<DrawClip>();

        // When the player has pending friend applications, the screen opens on the third tab
        // (index 2) instead of the default.
        if (masterDataManager.Instance.userEtcData.myPageStatus.NumFriendApplication != 0)
        { tripleTab.startTabId = 2; }


        Transform transObj = transform.FindChild("PartyCostPanel");
        V_FRIENDLEFT = transObj.FindChild("V_PPL").GetComponent<GameStringsFont>();
        Debug.Log("AWAKE: " +tabname);
        // A false value makes the first LateUpdate run its one-time tab restore.
        bOnce = false;
    }

    /// <summary>
    /// Clears the static instance first, then clears every referenced object that still exists with
    /// Util.ex2dGoClear, including each loaded tab part.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy(); instance = null;

        if (friendSelectPanel != null) Util.ex2dGoClear(friendSelectPanel.gameObject);
        if (tripleTab != null) Util.ex2dGoClear(tripleTab.gameObject);
        if (friendNumTextFont != null) Util.ex2dGoClear(friendNumTextFont.gameObject);
        if (sortTextFont != null) Util.ex2dGoClear(sortTextFont.gameObject);
        if (sortCollider != null) Util.ex2dGoClear(sortCollider.gameObject);
        if (exspTrash != null) Util.ex2dGoClear(exspTrash.gameObject);
        if (gsfNonFriend != null) Util.ex2dGoClear(gsfNonFriend.gameObject);

        foreach (GameObject part in partTabs)
        {
            if (part != null) Util.ex2dGoClear(part.gameObject);
        }

        if (V_FRIENDLEFT != null) Util.ex2dGoClear(V_FRIENDLEFT.gameObject);
        if (V_APPNUM != null) Util.ex2dGoClear(V_APPNUM.gameObject);
        if (goAppNum != null) Util.ex2dGoClear(goAppNum.gameObject);
        if (goSortSeal != null) Util.ex2dGoClear(goSortSeal.gameObject);
        if (goFriendInviteBtn != null) Util.ex2dGoClear(goFriendInviteBtn.gameObject);
        if(goLogWindow != null) Util.ex2dGoClear(goLogWindow.gameObject);
        if (textLogwindow != null) Util.ex2dGoClear(textLogwindow.gameObject);
        if (goFrindinvite != null) Util.ex2dGoClear(goFrindinvite.gameObject);


    }

    /// <summary>
    /// Switches the screen to the tab whose GameObject is given: it picks the data list, styles the
    /// controls, sorts the list, rebuilds the panel and leaves trash mode. It is also rerun after
    /// API successes to refresh the view.
    /// </summary>
    private void ActionTab(GameObject go)
    {
        // tabname is recorded only after the first LateUpdate, so the restore step there reads the
        // value from the previous visit before anything overwrites it.
        if (bOnce)
        {
            tabname = go.name;
            Debug.Log("ACTIONTAB : " + tabname);
        }
        string sSelectComment;
        switch (go.name)
        {
            case "friend":
                friendData = masterDataManager.Instance.userFriend.friendList;
                SetParts(partTabs[0]);
                GUIFaceIndicator.instance.TitleText = "フレンドリスト";
                trashCollider = true;
				// Only the friend tab enables the trash and shows it at full scale; the other tabs
				// disable it and hide it by scaling it to zero.
				exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = trashCollider;
                exspTrash.gameObject.GetComponent<exSprite>().color = Color.white;
                exspTrash.transform.localScale = Vector3.one;
                sSelectComment = "フレンドがいません。";
                goLogWindow.SetActive(false);
                isInviteDisp = true;
                // Resets the list height to the value ShowGUI computed after subtracting the log
                // window's height.
                listViewRect.height = current_height;
                break;
            case "request":
                friendData = masterDataManager.Instance.userFriend.friendRequestList;
                SetParts(partTabs[1]);
                GUIFaceIndicator.instance.TitleText = "フレンド申請中";
                trashCollider = false;
                exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = trashCollider;
                exspTrash.transform.localScale = Vector3.zero;
                sSelectComment = "フレンド申請してません。";
                goLogWindow.SetActive(true);
                isInviteDisp = false;
                textLogwindow.text = "フレンド申請は最大で<color=#FF0000>３０人</color>まで申請することができ\nます。フレンド申請が<color=#FF0000>７２時間</color>承認されなかった場合、\n申請は自動的に取り消されます。";
                listViewRect.height = current_height;
                break;
            case "approval":
            // "approval" and any unrecognised name both show the list of requests received.
            default:
                friendData = masterDataManager.Instance.userFriend.friendRequestedList;
                SetParts(partTabs[2]);
                GUIFaceIndicator.instance.TitleText = "フレンド承認待ち";
                trashCollider = false;
				exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = trashCollider;
                exspTrash.transform.localScale = Vector3.zero;
                sSelectComment = "フレンド承認がありません。";
                isInviteDisp = false;
                goLogWindow.SetActive(true);
                textLogwindow.text = "フレンド申請を<color=#FF0000>７２時間</color>承認しなかった場合、\n申請は自動的に取り消されます。";
                listViewRect.height = current_height;
                break;
        }

        // An empty list shows the tab's "none" message and disables and greys the trash. On the
        // friend tab this grey overrides the white set above.
        if (friendData.Count == 0)
        {
            gsfNonFriend.gameObject.SetActive(true);
            gsfNonFriend.text = sSelectComment;
            trashCollider = false;
            exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = trashCollider;
            exspTrash.gameObject.GetComponent<exSprite>().color = Color.grey;
        }
        else
        {
            gsfNonFriend.gameObject.SetActive(false);
        }


        DoSortSeal(friendData.Count);

        // Sorts before the full build so the panel is filled in the current sort order.
        FriendCommon.SetSort<userFriendData>(friendData);
        PanelSet(false);

        // Changing tabs always drops trash mode; DoSortSeal above ran with the mode the screen had
        // before this call.
        TrashOff();

        // The invite button follows the server-side IsInvitationFlag on every tab change.
        if (goFriendInviteBtn != null)
        {
            if (masterDataManager.Instance.userFriend.IsInvitationFlag)
            {
                goFriendInviteBtn.SetActive(true);
            }
            else
            {
                goFriendInviteBtn.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Runs only when "UIFriendList" is loaded. The three parts must be added in this order for
    /// ActionTab's indexes to hold, and the select panel goes into multi-list slot 0.
    /// </summary>
    private void SetCommonUI()
    {
        if (GUIManager.IsLoadedGUI("UIFriendList"))
        {
            partTabs.Add(GUIManager.LoadCommonGUI("FriendList/FriendListParts", this.gameObject));
            partTabs.Add(GUIManager.LoadCommonGUI("FriendList/FriendRequestParts", this.gameObject));
            partTabs.Add(GUIManager.LoadCommonGUI("FriendList/FriendApprovalParts", this.gameObject));

            GameObject selectPanel = GUIManager.LoadCommonGUI("FriendList/SelectListPanel", this.gameObject);
            selectPanel.GetComponent<GUISelectPanelFriend>().SetParentListView(this.gameObject);
            selectPanel.GetComponent<GUISelectPanelFriend>().PanelMode = (int)GUISelectPanel.eMode.NORMAL;
            selectPanel.GetComponent<GUISelectPanelFriend>().upBtnOfs = 30f;
            multilistViewObject[0] = selectPanel;
        }
    }

    /// <summary>
    /// Looks for a direct child named "FriendList" in the given tab part and gives it to the slot-0
    /// panel as its selectParts; if several children match, the last one wins.
    /// </summary>
    private void SetParts(GameObject parts)
    {
        foreach (Transform tran in parts.transform)
        {
            if (tran.gameObject.name == "FriendList")
            {
                multilistViewObject[0].GetComponent<GUISelectPanelFriend>().selectParts = tran.gameObject;
            }
        }
    }

    public override void ShowGUI()
    {

        base.ShowGUI();

        // GameObject.Find searches the whole scene by name, so these objects must be active when
        // ShowGUI runs; "_TEXT" is taken to be the log window's TextMesh.
        goLogWindow = GameObject.Find("LogWindow");
        GameObject objText = GameObject.Find("_TEXT");
        goFrindinvite = GameObject.Find("Z_FriendInvite");
        textLogwindow = objText.GetComponent<TextMesh>();
        exSpriteBorder spriteBorder = goLogWindow.GetComponent<exSpriteBorder>();
        // Shrinks the list so the log window fits below it. For example, a height of 600 with a
        // border height of 100 gives 500, which is stored in current_height for ActionTab.
        listViewRect.height = listViewRect.height - spriteBorder.height;
        current_height = listViewRect.height;

        // Both clip positions move outward with GUIMain.VerticalSpaceSize. The lower clip's base
        // value is -372 + 130 = -242, so with no extra space the clips sit at 194.6 and -242.
        csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 194.6f + GUIMain.VerticalSpaceSize, -4f, 20f);
        csDownClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -372f - GUIMain.VerticalSpaceSize + 130f, -4f, 20f);

        SetCommonUI();

        // friendSelectPanel becomes the last multi-list object whose name ends in "Panel". It must
        // be set before ActionTab runs, because PanelSet and TrashOff use it.
        if (multilistViewObject != null)
        {
            foreach (GameObject panel in multilistViewObject)
            {
                if (panel.name.EndsWith("Panel"))
                    friendSelectPanel = panel.GetComponent<GUISelectPanelFriend>();
            }
        }
    }

	/// <summary>
	/// False until the first LateUpdate; it gates the tab restore there and the recording of
	/// tabname in ActionTab.
	/// </summary>
	bool bOnce = false;
    public GameStringsFont V_APPNUM;
    public GameObject goAppNum;
    public GameObject goSortSeal;
    public GameObject goFriendInviteBtn;
    private GameObject goLogWindow;
    private TextMesh textLogwindow;
    private float current_height = 0;
    /// <summary>
    /// On the first frame, restores the tab named by the static tabname (the last match in TabList
    /// wins) by running ActionTab and then selecting that tab; if tabname is empty, it stores the
    /// selected tab's name instead. Every frame it also updates the invite object and the
    /// received-request badge.
    /// </summary>
    public void LateUpdate()
    {
        if (!bOnce)
        {
            // bOnce is set before ActionTab runs, so ActionTab records the same tabname again
            // during the restore.
            bOnce = true;

            if (tabname != string.Empty)
            {
                Debug.Log("GOTO TAB!! : " + tabname);
                GameObject tgo = null;
                for(int ii = 0;ii<tripleTab.TabList.Count;ii++){
                    if(tripleTab.TabList[ii].name == tabname){
                        tgo = tripleTab.TabList[ii];
                    }
                }
                if (tgo != null)
                {
                    ActionTab(tgo);
                    tripleTab.SelectTab(tgo);
                }
            }
            else
            {
                tabname = tripleTab.SelectGameObject.name;
            }
        }

        if (isInviteDisp)
        {
            goFrindinvite.SetActive(true);
        }
        else
        {
            goFrindinvite.SetActive(false);
        }

        // The badge shows how many requests were received, and goAppNum is hidden when that count
        // is 0.
        int num = masterDataManager.Instance.userFriend.friendRequestedList.Count;
        if (V_APPNUM != null)
        {
            V_APPNUM.text = num.ToString();
        }
        if (goAppNum != null)
        {
            if (num > 0)
            {
                goAppNum.SetActive(true);
            }
            else
            {
                goAppNum.SetActive(false);
            }
        }

    }

    /// <summary>
    /// The sort seal is hidden only when the list has entries and the mode is NORMAL. For example,
    /// 5 friends in NORMAL hides it, 5 in TRASH shows it, and 0 shows it in either mode.
    /// </summary>
    private void DoSortSeal(int sNum)
    {
        if (goSortSeal != null)
        {
            if (sNum > 0)
            {
                if (mode != MODE.TRASH)
                {
                    goSortSeal.SetActive(false);
                }
                else
                {
                    goSortSeal.SetActive(true);
                }
            }
            else
            {
                goSortSeal.SetActive(true);
            }
        }
    }

    // 検索.
    private void SendSearch(GUICollider col)
    {
        GUIMain.ReqScreen("UIFriendSearch"
                        , true);
    }

    // ゴミ箱ボタン.
    private void TrashButton(GUICollider col)
    {
        if (mode == MODE.NORMAL)
        {
            TrashOn();
        }
        else {
            TrashOff();
        }

        DoSortSeal(friendData.Count);
    }

    private void TrashOn()
    {
        mode = MODE.TRASH;
        friendSelectPanel.ModeTrashOn();
    }

    private void TrashOff()
    {
        mode = MODE.NORMAL;
        friendSelectPanel.ModeTrashOff();
    }

    // 並び替え
    private void SendSort(GUICollider col)
    {
        FriendCommon.ShowSortDialog<userFriendData>((x) =>
        {
            PanelSet(true);
        }, friendData);
    }

    /// <summary>
    /// With reset set, only the entries are rebuilt. Without it, the count text is rewritten as
    /// FriendCount/FriendMaxCount, for example "12/50", and the whole panel is built. Both paths
    /// refresh the sort label and the cost-add count.
    /// </summary>
    private void PanelSet(bool reset)
    {
        friendSelectPanel.initLocation = true;

        if (reset)
        {
            friendSelectPanel.ResetBuild(friendData);
        }
        else {
            friendNumTextFont.text = masterDataManager.Instance.userFriend.friendStatus.FriendCount + "/" + masterDataManager.Instance.userFriend.friendStatus.FriendMaxCount;
            friendSelectPanel.AllBuild(friendData);
        }

        sortTextFont.text = FriendCommon.SortName;
        if (V_FRIENDLEFT != null)
        {
            V_FRIENDLEFT.text = masterDataManager.Instance.userFriend.friendStatus.FriendNumForCostAdd.ToString() + "人";
        }
    }

    /// <summary>
    /// Static, so it outlives the screen object; LateUpdate uses it to reopen the tab the player
    /// last viewed.
    /// </summary>
    public static string tabname = string.Empty;



    /// <summary>
    /// Passes the current tab name to GUIScreenProfile before switching, then opens the other
    /// player's profile screen with that user's id in the request parameters.
    /// </summary>
    public static void ListPartsFriendSelected(GameObject obj, userFriendData sFriendData)
    {
        GUIScreenProfile.nameFriendListTab = tabname;

        Debug.Log("CACHE TAB!! : " + tabname);
        APIAccessParameter param = new APIAccessParameter();
        param.m_nProfileTargetUserId = sFriendData.UserId;
        GUIMain.ConnectReqScreen("UIProfileOther", 1801, param);
    }

    /// <summary>
    /// Locks the tabs, sort and trash while the delete-request dialog is open; they are unlocked
    /// when it closes. Result 1 here, not 0 as in the other handlers, sends FRIEND_CANCEL_REQUEST.
    /// APIAgent is given the handler names as strings.
    /// </summary>
    public static void ListPartsRequestSelected(GameObject obj, userFriendData sFriendData)
    {
        Debug.Log("ListPartsRequestSelected:" + sFriendData.Description);
        instance.DisablePartsSelect();
        instance.InListViewDialog((x) =>
        {
            Debug.Log("CloseDialog:" + x);
            instance.CloseDialog(() =>
            {
                Debug.Log("CloseDialogEnd");
                // With no argument, EnablePartsSelect leaves the trash hidden, which fits the
                // request tab.
                instance.EnablePartsSelect();

                if (x == 1)
                {
                    Debug.Log("CloseDialogConnect");
                    APIAccessParameter param = new APIAccessParameter();
                    param.m_nFriendTargetUserId = sFriendData.UserId;
                    APIAgent.Instance.Access(APIAccessId.FRIEND_CANCEL_REQUEST, instance, "FriendRequestSuccess", "ConnectError", param);
                }
            });
        }, obj, "FriendList/FriendRequestDeleteDialog", instance.friendSelectPanel);
        // After InListViewDialog returns, the dialog component is read from uiPartSelectObj and,
        // if present, shows the entry's Description.
        GUIFriendSelectCommonDialog dialog = instance.uiPartSelectObj.GetComponent<GUIFriendSelectCommonDialog>();
        if (null != dialog)
        { dialog.commentFont.text = sFriendData.Description; }
    }

    /// <summary>
    /// Result 0 from the approval dialog sends FRIEND_RESPONSE with ACCEPT; on success
    /// FriendApprovalSuccess refreshes the view and shows the party-cost dialog.
    /// </summary>
    public static void ListPartsApprovalSelected(GameObject obj, userFriendData sFriendData)
    {
        Debug.Log("ListPartsApprovalSelected:" + sFriendData.Description);
        instance.DisablePartsSelect();
        instance.InListViewDialog((x) =>
        {
            Debug.Log("CloseDialog:" + x);
            instance.CloseDialog(() =>
            {
                Debug.Log("CloseDialogEnd");
                instance.EnablePartsSelect();

                if (x == 0)
                {
                    APIAccessParameter param = new APIAccessParameter();
                    param.m_nFriendTargetUserId = sFriendData.UserId;
                    param.m_nFriendResponseType = PlayerFriendData.RESPONSE_TYPE.ACCEPT;
                    APIAgent.Instance.Access(APIAccessId.FRIEND_RESPONSE, instance, "FriendApprovalSuccess", "ConnectError"
                        , param);
                }
            });
        }, obj, "FriendList/FriendApprovalDialog", instance.friendSelectPanel);
        GUIFriendSelectCommonDialog dialog = instance.uiPartSelectObj.GetComponent<GUIFriendSelectCommonDialog>();
        if (null != dialog)
        { dialog.commentFont.text = sFriendData.Description; }
    }

    /// <summary>
    /// Result 0 from the refusal dialog sends FRIEND_RESPONSE with REJECT, and success goes to
    /// FriendRepudiationSuccess.
    /// </summary>
    public static void ListPartsRepudiationSelected(GameObject obj, userFriendData sFriendData)
    {
        Debug.Log("ListPartsRepudiationSelected:" + sFriendData.Description);
        instance.DisablePartsSelect();
        instance.InListViewDialog((x) =>
        {
            Debug.Log("CloseDialog:" + x);
            instance.CloseDialog(() =>
            {
                Debug.Log("CloseDialogEnd");
                instance.EnablePartsSelect();

                if (x == 0)
                {
                    APIAccessParameter param = new APIAccessParameter();
                    param.m_nFriendTargetUserId = sFriendData.UserId;
                    param.m_nFriendResponseType = PlayerFriendData.RESPONSE_TYPE.REJECT;
                    APIAgent.Instance.Access(APIAccessId.FRIEND_RESPONSE, instance, "FriendRepudiationSuccess", "ConnectError"
                        , param);
                }
            });
        }, obj, "FriendList/FriendRepudiationDialog", instance.friendSelectPanel);
        GUIFriendSelectCommonDialog dialog = instance.uiPartSelectObj.GetComponent<GUIFriendSelectCommonDialog>();
        if (null != dialog)
        { dialog.commentFont.text = sFriendData.Description; }
    }

    /// <summary>
    /// Result 0 sends FRIEND_REMOVE. This is the only handler that calls EnablePartsSelect(true),
    /// which brings the trash back at full scale with its collider set from trashCollider.
    /// </summary>
    public static void Delete(GameObject obj, userFriendData sFriendData)
    {
        Debug.Log("ListPartsRepudiationSelected:" + sFriendData.Description);
        instance.DisablePartsSelect();
        instance.InListViewDialog((x) =>
        {
            Debug.Log("CloseDialog:" + x);
            instance.CloseDialog(() =>
            {
                Debug.Log("CloseDialogEnd");
                instance.EnablePartsSelect(true);

                if (x == 0)
                {
                    APIAccessParameter param = new APIAccessParameter();
                    param.m_nFriendTargetUserId = sFriendData.UserId;
                    APIAgent.Instance.Access(APIAccessId.FRIEND_REMOVE, instance, "FriendDeleteSuccess", "ConnectError"
                        , param);
                }
            });
        }, obj, "FriendList/FriendDeleteDialog", instance.friendSelectPanel);
        GUIFriendSelectCommonDialog dialog = instance.uiPartSelectObj.GetComponent<GUIFriendSelectCommonDialog>();
        if (null != dialog)
        { dialog.commentFont.text = sFriendData.Description; }
    }

    /// <summary>
    /// Hides the trash by scaling it to zero rather than deactivating it, so its object stays
    /// active.
    /// </summary>
    private void DisablePartsSelect()
    {
        tripleTab.DisableCollider();
        sortCollider.activeCollider = false;
        exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = false;
        exspTrash.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// The tabs and sort are always re-enabled; the trash comes back only when bEnableTrash is
    /// true.
    /// </summary>
    private void EnablePartsSelect(bool bEnableTrash = false)
    {
        tripleTab.EnableCollider();
        sortCollider.activeCollider = true;
        if (bEnableTrash)
        {
			exspTrash.gameObject.GetComponent<GUICollider>().activeCollider = trashCollider;
            exspTrash.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Each success handler reruns ActionTab on the selected tab so friendData and the panel
    /// reflect the updated master data.
    /// </summary>
    private void FriendApprovalSuccess()
    {
        Debug.Log("FriendApprovalSuccess");
        ActionTab(tripleTab.SelectGameObject);
        GUIMain.ShowCommonDialog(null, "FriendPartyCostDialog");
    }
    private void FriendRequestSuccess()
    {
        Debug.Log("FriendRequestSuccess");
        ActionTab(tripleTab.SelectGameObject);
        // FriendCommonDialog reads these static fields, so they must be set before
        // ShowCommonDialog is called.
        FriendCommonDialog.MainColor = new Color32(255, 255, 255, 255);
        FriendCommonDialog.MainMessage = "申請を取り消しました。";
        FriendCommonDialog.CloseMessage = "OK!";
        FriendCommonDialog.MainTitle = "申請確認";
        GUIMain.ShowCommonDialog(null, "FriendCommonDialog");
    }
    private void FriendRepudiationSuccess()
    {
        Debug.Log("FriendRepudiationSuccess");
        ActionTab(tripleTab.SelectGameObject);
        FriendCommonDialog.MainColor = new Color32(255, 255, 255, 255);
        FriendCommonDialog.MainMessage = "拒否しました。";
        FriendCommonDialog.CloseMessage = "OK!";
        FriendCommonDialog.MainTitle = "承認確認";
        GUIMain.ShowCommonDialog(null, "FriendCommonDialog");
    }
    private void FriendDeleteSuccess()
    {
        Debug.Log("FriendDeleteSuccess");
        ActionTab(tripleTab.SelectGameObject);
        FriendCommonDialog.MainColor = new Color32(255, 255, 255, 255);
        FriendCommonDialog.MainMessage = "フレンドを削除しました。";
        FriendCommonDialog.CloseMessage = "OK!";
        FriendCommonDialog.MainTitle = "フレンド削除";
        GUIMain.ShowCommonDialog(null, "FriendCommonDialog");
    }

    /// <summary>
    /// Failures are only logged; the lists and controls keep their state.
    /// </summary>
    private void ConnectError()
    {
        Debug.Log("ConnectError");
    }

    public void ButtonClose()
    {
        GUIMain.ReqScreen("UIWorldSelect", true);
    }

    public void ButtonHelp()
    {
        // Opens help only when checkTitleHelp reports a usable page; otherwise it only logs.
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
    /// <summary>
    /// Found by name in ShowGUI; LateUpdate shows it every frame only while isInviteDisp is true.
    /// </summary>
    private GameObject goFrindinvite;
    /// <summary>
    /// True only while the friend tab is shown.
    /// </summary>
    private bool isInviteDisp = false;

    /// <summary>
    /// The URL comes from APIAgent and is passed to the web window through its static url and title
    /// fields, which must be set before the dialog opens.
    /// </summary>
    public void ButtonFriendInvite()
    {
        Debug.Log("Pressed :  FRIEND INVITE!!!!!");
        string url = APIAgent.Instance.GetUrlForFriendInvite();

        Debug.Log("OPEN : " + url);
        CMDWebWindow.url = url;
        CMDWebWindow.title = "フレンド招待";
        GUIMain.ShowCommonDialog(null, "CMDWebWindow");
    }
}
