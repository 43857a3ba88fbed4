/*
 * Drives the stage screen's friend picker: it collects fellow entries, trims and sorts them into a
 * display list, and hands that list to a select panel. ShowGUI must run first, since it loads the
 * panel prefabs and finds panelbg; the show and hide methods null-check the panel and return early
 * before that. ShowFriendGUI pops the view open with an iTween scale. HideFriendGUI either shrinks
 * it back or slides it off screen, and both paths end in FinishHide. The static instance,
 * GUIScreenStageCommon.isInTransition and the FriendCommon sort state are shared with other
 * screens.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class GUIViewStageFriend : GUICommonMultiView
{
    [SerializeField]
    private exSpriteFont NoFriends;
    /// <summary>
    /// Remembers the last tab passed to SetTab, so ShowFriendGUI and cbSuccessFellow rebuild with
    /// the same value.
    /// </summary>
    public int tabId = (int)FriendCommon.TabFlag.PartyFriend;
    [SerializeField]
    private exSpriteFont FriendCountTxt;

    [SerializeField]
    private exSpriteBorder exsbScrollarea;
    [SerializeField]
    private exSpriteBorder exsbPanelbg;

    /// <summary>
    /// Raw entries filled by AddFriend or cbSuccessFellow and cleared on every hide;
    /// friendRemoveList holds the trimmed, sorted copy that is actually displayed and sorted.
    /// </summary>
    List<DungeonFellowListItem> friendList;
    List<DungeonFellowListItem> friendRemoveList;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; other screens reach this view through it.
    /// </summary>
    public static GUIViewStageFriend instance;
    public bool showFriend;
    public bool isGoingToDungeon = false;

    private float offsetZ = -150f;

    /// <summary>
    /// Used as the collapsed local scale: the view starts at 1% size before opening and shrinks
    /// back to it when closing.
    /// </summary>
    private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);

    // Panelbg
    GameObject panelbg;

    // SelectListPanelStageFriend
    GUISelectPanelStageFriend stageFriendPanel;

    [SerializeField]
    private GameStringsFont gsfSortName;

    // スクロールバー
    private GameObject goUPClip;
    private DrawClip csUPClip;
    private GameObject goDWClip;
    private DrawClip csDWClip;

    void Awake()
    {
        // Set before base.Awake so the static reference is already valid for anything the base
        // class triggers.
        instance = this;
        base.Awake();

        offsetZ = -400f;

        friendList = new List<DungeonFellowListItem>();

        FriendCountTxt.text = "0/0";
    }

    /// <summary>
    /// Loads the parts and panel prefabs, then links the panel to its "PanelParts" child. Both stay
    /// inactive until ShowFriendGUI and FinishShow enable them.
    /// </summary>
    private void SetCommonUI()
    {
        Debug.Log("Friend SetCommonUI");
        // 共通ウィンドウ部品のロード
        GameObject PartsPrefab = GUIManager.LoadCommonGUI("Stage/Friend/Parts", this.gameObject);

        // SelectList部品のロード
        GameObject panelPrefab = GUIManager.LoadCommonGUI("Stage/Friend/SelectListPanel", this.gameObject);
        stageFriendPanel = panelPrefab.GetComponent<GUISelectPanelStageFriend>();
        stageFriendPanel.SetParentListView2(gameObject);

        showFriend = false;

        foreach (Transform child in PartsPrefab.transform)
        {
            if (child.gameObject.name == "PanelParts")
            {
                panelPrefab.GetComponent<GUISelectPanelStageFriend>().selectParts = child.gameObject;
            }
        }

        multilistViewObject[0] = panelPrefab;

        // Both borders grow by twice the vertical space size, presumably one unit for the top and
        // one for the bottom.
        exsbScrollarea.height += GUIMain.VerticalSpaceSize * 2;
        exsbPanelbg.height += GUIMain.VerticalSpaceSize * 2;

        panelbg = transform.Find("panelbg").gameObject;
        Util.SetLocalX(panelbg.transform, 0.0f);
        panelbg.SetActive(false);
        panelPrefab.SetActive(false);
        PartsPrefab.SetActive(false);
    }

    private void SetTab(int friendFlag)
    {
        tabId = friendFlag;

        //// タブのソート



        List<DungeonFellowListItem> arrFriend = new List<DungeonFellowListItem>(friendList);
        // Entries whose flag is neither tab value survive both RemoveAll calls, so they land in
        // both lists.
        arrFriend.RemoveAll(s => s.FriendFlg == (int)FriendCommon.TabFlag.OtherFriend);

        List<DungeonFellowListItem> arrOther = new List<DungeonFellowListItem>(friendList);
        arrOther.RemoveAll(s => s.FriendFlg == (int)FriendCommon.TabFlag.PartyFriend);

        // With five or more others, friends are capped at five. Otherwise the combined count is
        // capped at ten by trimming friends from the end. Example: 8 friends and 4 others give 12,
        // so over is 2, start is 6, and indices 6 and 7 are removed, leaving 6 + 4 = 10.
        if (arrOther.Count >= 5)
        {
            if (arrFriend.Count > 5)
            {
                arrFriend.RemoveRange(5, arrFriend.Count - 5);
            }
        }
        else
        {
            int nTotalCount = arrFriend.Count + arrOther.Count;
            if (nTotalCount > 10)
            {
                int nOverCount = nTotalCount - 10;
                int nStartIndex = arrFriend.Count - nOverCount;
                if (nStartIndex >= 0)
                {
                    if (nStartIndex + nOverCount <= arrFriend.Count)
                    {
                        arrFriend.RemoveRange(nStartIndex, nOverCount);
                    }
                }
            }
        }

        // Friends come first, then others, before the level-ascending sort reorders them;
        // NoFriends appears only when the combined list is empty.
        friendRemoveList = new List<DungeonFellowListItem>(arrFriend);
        for (int i = 0; i < arrOther.Count; i++)
        {
            friendRemoveList.Add(arrOther[i]);
        }

        NoFriends.gameObject.SetActive(friendRemoveList.Count == 0);

        FriendCommon.SetSort(SortType.ASC_LV, friendRemoveList);

        PanelSet(false);
    }

    /// <summary>
    /// A button named "friend" selects the party tab and any other name selects the other tab; the
    /// call is ignored until SetCommonUI has created the panel.
    /// </summary>
    void ActionTab(GameObject go)
    {
        if (null == stageFriendPanel)
        {
            return;
        }

        int nId = (int)FriendCommon.TabFlag.PartyFriend;
        switch (go.name)
        {
            case "friend":
                nId = (int)FriendCommon.TabFlag.PartyFriend;
                break;
            case "other":
            default:
                nId = (int)FriendCommon.TabFlag.OtherFriend;
                break;
        }

        SetTab(nId);
    }

    public override void ShowGUI()
    {
        Debug.Log("Friend show gui");
        base.ShowGUI();
        SetCommonUI();
        // During the tutorial the sort button's collider is turned off, matching the early return
        // in SortFriend.
        if (GUIScreenStageCommon.isTutorial)
        {
            Transform trans = panelbg.transform.Find("SortFriend");
            if (trans != null)
            {
                GUICollider col = trans.GetComponent<GUICollider>();
                if (col != null)
                {
                    col.activeCollider = false;
                }
            }
        }
    }

    public void AddFriend(DungeonFellowListItem fli)
    {
        friendList.Add(fli);
    }

    void DeleteiTween(GameObject go)
    {
        iTween itween = go.GetComponent<iTween>();
        if (null != itween)
        {
            Destroy(itween);
        }
    }

    public void ShowFriendGUI()
    {
        Hashtable args = new Hashtable();

        this.FriendCountTxt.text = masterDataManager.Instance.worldQuestData.friendNumForFellowList.ToString()
            + "/" + masterDataManager.Instance.worldQuestData.friendMaxForFellowList.ToString();

        if (null != stageFriendPanel)
        {
            // Any running tween is removed first so an unfinished hide cannot override this open.
            DeleteiTween(gameObject);

            gameObject.SetActive(true);
            panelbg.SetActive(true);
            // The list panel stays hidden while the view scales up; FinishShow enables it.
            stageFriendPanel.gameObject.SetActive(false);
            showFriend = true;

            SetTab(tabId);

            //部分表示に変更する
            Util.SetLocalZ(gameObject.transform, offsetZ);
            gameObject.transform.localScale = mockDialogOffset;

            args.Add("x", 1);
            args.Add("y", 1);
            args.Add("time", 0.3f);
            args.Add("delay", 0.2f);
            args.Add("easeType", "spring");
            args.Add("oncompletetarget", gameObject);
            args.Add("oncomplete", "FinishShow");
            args.Add("islocal", true);
            // Grows from mockDialogOffset to full size over 0.3 s after a 0.2 s delay. FinishShow
            // is invoked by name, so renaming it breaks the callback.
            iTween.ScaleTo(gameObject, args);
        }
    }

    public void StartBattle()
    {
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
        GUIManager.ShowCommonDialog(null, true, "NoFriendConfirmDialog", null, null, 0.2f, 0, 0, -1, -1, -500);
    }

    /// <summary>
    /// Slides the view out, waits briefly, then starts the dungeon move on the party view. That
    /// keeps the coroutine off this object, which FinishHide deactivates.
    /// </summary>
    public IEnumerator StartNoFriend()
    {
        CloseViewMoveTo();

        yield return new WaitForSeconds(0.001f);

        GUIScreenStageCommon.isInTransition = true;
        GUIViewStageParty.instance.StartCoroutine(GUIViewStageParty.instance.pauseGoDungeon(0.001f));
    }

    //シーン遷移を行わない閉じるボタン 
    public void CloseView()
    {
        HideFriendGUI(0, true);
    }

    //シーン遷移を行う閉じるボタン 
    public void CloseViewMoveTo()
    {
        HideFriendGUI(0, false);
    }

    /// <summary>
    /// True shrinks the view in place; false slides it to local x -680. Either tween calls
    /// FinishHide by name. friendList is cleared even when the panel was never loaded.
    /// </summary>
    public void HideFriendGUI(float delay = 0, bool isScaleTo = true)
    {
        Hashtable args = new Hashtable();

        if (null != stageFriendPanel)
        {
            stageFriendPanel.gameObject.SetActive(false);
            DeleteiTween(gameObject);
            showFriend = false;

            if (isScaleTo) {
                //部分表示に変更する
                args.Add("x", mockDialogOffset.x);
                args.Add("y", mockDialogOffset.y);
                args.Add("time", 0.16f);
                args.Add("delay", delay);
                args.Add("easeType", "easeInSine");
                args.Add("oncompletetarget", gameObject);
                args.Add("oncomplete", "FinishHide");
                args.Add("islocal", true);
                iTween.ScaleTo(gameObject, args);
            } else if(!isScaleTo) {
                //画面外に移動させる
                args.Add("x", -680f);
                args.Add("time", 0.16f);
                args.Add("delay", delay);
                args.Add("easeType", "easeInSine");
                args.Add("oncompletetarget", gameObject);
                args.Add("oncomplete", "FinishHide");
                args.Add("islocal", true);
                iTween.MoveTo(gameObject, args);
            }
        }

        friendList.Clear();
    }


    /// <summary>
    /// Ends the transition lock and reveals the list only after the open animation has finished.
    /// </summary>
    public void FinishShow()
    {
        GUIScreenStageCommon.isInTransition = false;
        stageFriendPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates the view and notifies the stage screen; both hide paths end here.
    /// </summary>
    public void FinishHide()
    {
        gameObject.SetActive(false);
        GUIScreenStageCommon.CloseFriend();
    }

    public void UpdateFriend()
    {
        // The success and error callbacks are resolved by their method names, so they must keep
        // their current signatures and names.
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_FELLOW_LIST, this, "cbSuccessFellow", "cbErrorFellow", null);
    }

    void cbSuccessFellow()
    {
        // Replaces, rather than appends to, the current entries and rebuilds using the remembered
        // tab; a null list is handed to the error callback.
        if (masterDataManager.Instance.worldQuestData.fellowListItems != null)
        {
            friendList.Clear();
            foreach (DungeonFellowListItem fli in masterDataManager.Instance.worldQuestData.fellowListItems)
            {
                AddFriend(fli);
            }

            SetTab(tabId);
        }
        else
        {
            cbErrorFellow();
        }
    }

    /// <summary>
    /// Greys the cancel button and sets its alpha to zero, hides the go button, and turns off both
    /// colliders, so the view can no longer be closed from these buttons.
    /// </summary>
    public void DisableCloseButton()
    {
        Transform trans = panelbg.transform.Find("B0CancelButton2");
        if (trans != null)
        {
            exSprite spr = trans.gameObject.GetComponent<exSprite>();

            if (spr != null)
            {
                spr.color = new Color(0.4f, 0.4f, 0.4f, 0.0f);
            }

            GUICollider col = trans.gameObject.GetComponent<GUICollider>();
            if (col != null)
            {
                col.activeCollider = false;
            }
        }

        trans = panelbg.transform.Find("B1GoButton2");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);

            GUICollider col = trans.gameObject.GetComponent<GUICollider>();
            if (col != null)
            {
                col.activeCollider = false;
            }
        }
    }

    void cbErrorFellow()
    {

    }


    //ソートを設定する
    private void SortFriend()
    {
        if (GUIScreenStageCommon.isTutorial)
        {
            return;
        }
        // The dialog receives the displayed list. Its callback rebuilds the panel with ResetBuild,
        // then applies the chosen value through IconDisplayAtt.
        FriendCommon.ShowSortDialog(
            x => {
                PanelSet(true);
                stageFriendPanel.IconDisplayAtt(x);
            },
            friendRemoveList);
    }

    //ソートした一覧を表示する
    void PanelSet(bool reset)
    {

        Debug.Log("FriendCommon.SortName:" + FriendCommon.SortName);
        // initLocation is set before building so the panel repositions its list. A reset rebuilds
        // the current items; otherwise a full build uses FriendCommon.SortId.
        stageFriendPanel.initLocation = true;
        if (reset)
        {
            stageFriendPanel.ResetBuild(this.friendRemoveList);
        }
        else
        {
            stageFriendPanel.AllBuild(this.friendRemoveList, FriendCommon.SortId);
        }
        // The label shows the sort name stored in FriendCommon, which the sort dialog may have
        // changed.
        gsfSortName.text = FriendCommon.SortName;
    }

    void OnDestroy()
    {
        // Clears the static reference so other screens do not reach a destroyed view, and frees
        // the panel background border if it is still assigned.
        base.OnDestroy();
        instance = null;
        if (null != exsbPanelbg)
        {
            exsbPanelbg.Clear();
        }
    }
}
