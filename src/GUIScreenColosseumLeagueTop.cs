/*
 * Drives the colosseum league top screen: it caches the player's attack and defence parties,
 * builds the header and point or rank panels, and routes button presses to other screens, web
 * dialogs and server requests. Awake copies both parties into five-slot arrays, and _UpdateParty
 * repeats that copy later through the static UpdateParty. ShowGUI then builds the shared UI,
 * handles a first visit or a return from a replay or revenge battle, and draws the history badge.
 * Update keeps the badge in step with the new defence count. A history request leads to
 * CB_HistorySuccess, which loads the history view and may open a detail view when coming back from
 * a replay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GUIScreenColosseumLeagueTop : GUIScreenStageCommon
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy and DestroyOwn, so the static UpdateParty and
    /// DestroyOwn do nothing while no screen exists.
    /// </summary>
    public static GUIScreenColosseumLeagueTop instance = null;
    public static bool s_bIsPartyAtk = false;
    public static Vector2 s_vThumbnailHold = new Vector2();
    public static float s_fHoldCounter = 0f;
    public static bool s_bCallDLG = false;

    private GameObject goUPClip;
    private DrawClip csUPClip;

    private GameObject goDWClip;
    private DrawClip csDWClip;

    const int BadgeNumMin = 0;
    const int BadgeNumMax = 99;

    public GUIViewColosseumLeagueTop pViewComment = null;

    [SerializeField] GameObject goGrayButton = null;
    [SerializeField] GameObject goBlueButton = null;
    [SerializeField] GameObject goTotalRewardWindow = null;
    [SerializeField] GUIColosseumPt uiColosseumPtTotal = null;
    [SerializeField] GameStringsFont gsfTotalPointRest = null;
    [SerializeField] GameObject goOldRankingWindow = null;
    [SerializeField] GUIColosseumRank uiColosseumRankOld = null;
    [SerializeField] GUIColosseumPt uiColosseumPtOld = null;
    [SerializeField] GameObject goTotalRest = null;
    [SerializeField] GameObject goAlreadyGet = null;


    /// <summary>
    /// Five slots per party; a null slot counts as empty in IsPartyEmpty and is passed on unchanged
    /// by GetMonsterParty.
    /// </summary>
    private MonsterData[] pPartyDataATK = new MonsterData[5];
    private MonsterData[] pPartyDataDEF = new MonsterData[5];

    private ColosseumLeagueInfo pDATA;

    /// <summary>
    /// Static, so the manager party refresh in Awake runs only for the first screen created while
    /// the static state lives; later screens read the parties as they already are.
    /// </summary>
    private static bool isFirst = true;

    private bool isReplayed = false;
    private bool isDialogOpen = false;
    private GameObject goBattleHistory;

    /// <summary>
    /// Last count drawn on the history badge; Update compares against it so the badge is redrawn
    /// only when the count changes.
    /// </summary>
    private int BadgeNum = 0;
    /// <summary>
    /// Remembers the badge base after it is hidden, because GameObject.Find cannot find it again
    /// once it is inactive.
    /// </summary>
    private GameObject HiddenBadgeBase = null;


    public static void DestroyOwn()
    {
        print("GUIScreenColosseumLeagueTop.DestroyOwn!!!!"+instance);
        // Destroying the game object also triggers OnDestroy, and the reference is cleared here as
        // well so later static calls see no screen.
        if(instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    protected override void Awake()
    {

        // Refresh both party lists in the manager before they are read below.
        if(isFirst)
        {
            //-------------------------- 妖精初期化処理 --------------------------
            //-------------使用妖精初期化
            MonsterManager.UpdateMonsterPartyAtack();
            MonsterManager.UpdateMonsterPartyDefence();
            //-------------------------------------------------
            isFirst = false;
        }

        // Base setup runs before instance and pDATA are set.
        base.Awake();   // ※※ GUIScreenStageCommon.Awake
        instance = this;
        pDATA = masterDataManager.Instance.colosseumQuestData.leagueInfo;

        userMonsterPartyData _UserMonsterPartyData = null;
        MonsterData _MonsterData = null;


        //-------------------------- 妖精情報取得 --------------------------
        //-------------攻撃
        List<MonsterParty> _aMonsterParty = MonsterManager.GetMonsterPartyAtack();
        // Assumes the list has at least one entry and that monsterData holds at least five; if the
        // first party or its monster list is null, the arrays keep their current contents.
        if (_aMonsterParty[0] != null)
        {
            List<MonsterData> aMonsterData = _aMonsterParty[0].monsterData;
            if (aMonsterData != null)
            {
                pPartyDataATK[0] = aMonsterData[0];
                pPartyDataATK[1] = aMonsterData[1];
                pPartyDataATK[2] = aMonsterData[2];
                pPartyDataATK[3] = aMonsterData[3];
                pPartyDataATK[4] = aMonsterData[4];
            }
        }

        //-------------防衛
        List<MonsterParty> _aMonsterPartyDef = MonsterManager.GetMonsterPartyDefence();
        if (_aMonsterPartyDef[0] != null)
        {
            List<MonsterData> aMonsterDataDef = _aMonsterPartyDef[0].monsterData;
            if (aMonsterDataDef != null)
            {
                pPartyDataDEF[0] = aMonsterDataDef[0];
                pPartyDataDEF[1] = aMonsterDataDef[1];
                pPartyDataDEF[2] = aMonsterDataDef[2];
                pPartyDataDEF[3] = aMonsterDataDef[3];
                pPartyDataDEF[4] = aMonsterDataDef[4];
            }
        }

    }

    void OnDestroy()
    {
        // Afterwards, each serialized UI reference that is assigned has its game object passed to
        // Util.ex2dGoClear.
        base.OnDestroy();
        instance = null;

        if (goGrayButton != null) {
            GameObject targetObject = goGrayButton.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (goBlueButton != null) {
            GameObject targetObject = goBlueButton.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (goTotalRewardWindow != null) {
            GameObject targetObject = goTotalRewardWindow.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (uiColosseumPtTotal != null) {
            GameObject targetObject = uiColosseumPtTotal.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (gsfTotalPointRest != null) {
            GameObject targetObject = gsfTotalPointRest.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (goOldRankingWindow != null) {
            GameObject targetObject = goOldRankingWindow.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (uiColosseumRankOld != null) {
            GameObject targetObject = uiColosseumRankOld.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (uiColosseumPtOld != null) {
            GameObject targetObject = uiColosseumPtOld.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (goTotalRest != null) {
            GameObject targetObject = goTotalRest.gameObject;
            Util.ex2dGoClear(targetObject);
        }
        if (goAlreadyGet != null) {
            GameObject targetObject = goAlreadyGet.gameObject;
            Util.ex2dGoClear(targetObject);
        }
    }


    public override void ShowGUI()
    {
        // Reset before base.ShowGUI so the shared party list flag starts clear.
        GUIScreenPartyBase.listSEPlayed = false;

        base.ShowGUI();

        SetCommonUI();

        Debug.Log("ShowGUI : Return from Revenge ????? : "+GUIScreenColosseumLeagueConfirm.IsRevenged);
        // The tutorial flag being set means this is not the first visit; only then are replay and
        // revenge returns handled.
        if (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_TOP))
        {
            // Returning from a replay: the mode is cleared, isReplayed tells CB_HistorySuccess to
            // open the detail view, and history is fetched.
            if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY)
            {
                GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_NONE;
                
                Debug.Log("IsRevenged OFF 2 !!!!!");
                GUIScreenColosseumLeagueConfirm.IsRevenged = false;
                isReplayed = true;
                ButtonHistory();

                Debug.Log("Return from Replay or !!!!!");
            } 
            else if (GameManager.instance.IsColosseumRevenge || GUIScreenColosseumLeagueConfirm.IsRevenged)
            {
                GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_NONE;

                Debug.Log("IsRevenged OFF 3 !!!!!");
                GameManager.instance.IsColosseumRevenge = false;
                GUIScreenColosseumLeagueConfirm.IsRevenged = true;
                isReplayed = false;
                ButtonHistory();

                Debug.Log("Return from Revenge !!!!!");
            } 
        } else
        {
            // First visit: the flag is saved at once so the tutorial page opens only this time.
            ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_TOP,true);
            ClientDataMgr.SaveAll();
            // 初回はここでチュートリアルのURLに飛ばす
            WebViewShow();
        }


        // Draw the badge here as well because Update only redraws when the count differs from
        // BadgeNum, which starts at 0; a count of 0 is handled here.
        UpdateBadge("HISTORY_BADGE_BASE", "HISTORY_BADGE_NUM",
            masterDataManager.Instance.colosseumQuestData.GetNewDefenseNum());

        MonsterManager.UpdateMonsterData();
    }

    protected override void Update()
    {
        base.Update();

        // Polled every frame; the redraw happens only on a change, for example 2 to 3.
        int Badge = masterDataManager.Instance.colosseumQuestData.GetNewDefenseNum();
        if(BadgeNum != Badge)
        {
            BadgeNum = Badge;
            UpdateBadge("HISTORY_BADGE_BASE", "HISTORY_BADGE_NUM", BadgeNum);
        }
    }

    /// <summary>
    /// With no argument the defence array is checked; returns true only when all five slots are
    /// null.
    /// </summary>
    private bool IsPartyEmpty(bool _isAtk = false)
    {
        MonsterData[] aMonsterData;
        if (_isAtk)
        {
            aMonsterData = pPartyDataATK;
        }
        else
        {
            aMonsterData = pPartyDataDEF;
        }
        // Fixed bound of five matches the array size set at declaration.
        for (int j = 0; j < 5; j++)
        {
            if (aMonsterData[j] != null)
            {
                return false;
            }
        }
        return true;
    }

    public static void UpdateParty()
    {
        if(instance != null)
        {
            instance._UpdateParty();
        }
    }

    /// <summary>
    /// Same copy as in Awake, followed by refreshing the gray button, since a party change can make
    /// the defence party empty or filled.
    /// </summary>
    private void _UpdateParty()
    {
        //-------------------------- 妖精情報取得 --------------------------
        //-------------攻撃
        List<MonsterParty> _aMonsterParty = MonsterManager.GetMonsterPartyAtack();
        if (_aMonsterParty[0] != null)
        {
            List<MonsterData> aMonsterData = _aMonsterParty[0].monsterData;
            if (aMonsterData != null)
            {
                pPartyDataATK[0] = aMonsterData[0];
                pPartyDataATK[1] = aMonsterData[1];
                pPartyDataATK[2] = aMonsterData[2];
                pPartyDataATK[3] = aMonsterData[3];
                pPartyDataATK[4] = aMonsterData[4];
            }
        }

        //-------------防衛
        List<MonsterParty> _aMonsterPartyDef = MonsterManager.GetMonsterPartyDefence();
        if (_aMonsterPartyDef[0] != null)
        {
            List<MonsterData> aMonsterDataDef = _aMonsterPartyDef[0].monsterData;
            if (aMonsterDataDef != null)
            {
                pPartyDataDEF[0] = aMonsterDataDef[0];
                pPartyDataDEF[1] = aMonsterDataDef[1];
                pPartyDataDEF[2] = aMonsterDataDef[2];
                pPartyDataDEF[3] = aMonsterDataDef[3];
                pPartyDataDEF[4] = aMonsterDataDef[4];
            }
        }

        // Gray button shows exactly when the defence party has no monster.
        goGrayButton.SetActive(IsPartyEmpty());

    }

    /// <summary>
    /// Expects every serialized reference used below to be assigned; none is null-checked here.
    /// </summary>
    private void SetCommonUI()
    {
        //コモンS
        GameObject goHeader = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", gameObject);
        GUIColosseumHeader csHeader = goHeader.GetComponent<GUIColosseumHeader>();
        csHeader.SetTitle("ランキング戦");
        csHeader.SetActiveResult(true);
        csHeader.SetActiveBG(true);
        csHeader.HideLocator(false);
        csHeader.ShowLocator(true, 0f);

        goGrayButton.SetActive(IsPartyEmpty());
        // The league is in its ranking period only when OpenStatus is OPEN_RANKING. The blue
        // button and the old ranking window show outside that period, and the total reward window
        // shows inside it.
        var IsPeriodOnGoing = masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING;
        goBlueButton.SetActive(!IsPeriodOnGoing);

        // latestPoint receives the rank and latestRank receives the league point. The names are
        // used as they stand: latestPoint goes to the rank display and latestRank to the point
        // display.
        var latestPoint = masterDataManager.Instance.colosseumQuestData.leagueHeader.RankInfo.Latest.Rank;
        var latestRank = masterDataManager.Instance.colosseumQuestData.leagueHeader.RankInfo.Latest.LeaguePoint;
        var totalPoint = masterDataManager.Instance.colosseumQuestData.leagueHeader.SumWinLeaguePoint;
        var totalPointRest = masterDataManager.Instance.colosseumQuestData.leagueHeader.NeedWinLeaguePoint;
        
        //データが送られてこない場合
        if(masterDataManager.Instance.colosseumQuestData.leagueHeader.RankInfo.Latest.Status == ProfilePlayDataLeagueInfo.STATUS.NO_ENTRY)
        {
            uiColosseumRankOld.SetRankOutText("ー");
            latestPoint = -1;
        }

        goTotalRewardWindow.SetActive(IsPeriodOnGoing);
        goOldRankingWindow.SetActive(!IsPeriodOnGoing);

        uiColosseumPtOld.SetNum(latestRank);
        uiColosseumRankOld.SetNum(latestPoint);
        uiColosseumPtTotal.SetNum(totalPoint);
        // N0 adds group separators with no decimals in the current culture, for example 12345
        // becomes 12,345 pt.
        gsfTotalPointRest.text = totalPointRest.ToString("N0") + " pt";

        // A remaining need of zero or less swaps the remaining-points object for the
        // already-collected object.
        var IsTotalRestNone = totalPointRest <= 0;
        goTotalRest.SetActive(!IsTotalRestNone);
        goAlreadyGet.SetActive(IsTotalRestNone);
    }

    public void ButtonBack()
    {
        // Both flags are set before the screen request so the colosseum top treats the return as
        // coming from inside the colosseum, not from the world map.
        GUIScreenColosseumTop.m_bReturnNotFromWorld = true;
        GUIScreenStageCommon.isFromWorld = false;
        GUIMain.ReqScreen("UIColosseumTop");
    }

    void Btn_BackToWorld()
    {
        CMDCommonDialogYNC.SetAllText(
            "ワールドに戻りますか?",
            "はい", String.Empty, String.Empty);
        // Button index 0 is the yes answer; any other index closes the dialog without navigating.
        GUIMain.ShowCommonDialog((int i) =>
        {
            if (i == 0)
            {
                GUIMain.ConnectReqScreenWorldSelect();
            }
        }, "CommonDialogYN");
    }

    public void ButtonWebLogo()
    {
        CMDWebWindow.SetAlertText(String.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", String.Empty, "CANCEL", String.Empty);
        CMDWebWindow.title = "称号一覧";
        CMDWebWindow.url = APIAgent.Instance.GetUrlForColosseumLeague_Logo();
        GUIMain.ShowCommonDialog(null, "CMDWebWindow");
    }

    public void ButtonWebPrize()
    {
        CMDWebWindow.SetAlertText(String.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", String.Empty, "CANCEL", String.Empty);
        CMDWebWindow.title = "報酬一覧";
        CMDWebWindow.url = APIAgent.Instance.GetUrlForColosseumLeague_Prize();
        GUIMain.ShowCommonDialog(null, "CMDWebWindow");
    }

    /// <summary>
    /// Server responses call CB_HistorySuccess or CB_HistoryError by name on this component, so
    /// renaming those methods breaks the callbacks.
    /// </summary>
    public void ButtonHistory()
    {
        APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY, this, "CB_HistorySuccess", "CB_HistoryError");
    }

    public void ButtonHelp()
    {
        // 遊び方webに飛ばす
        CMDWebWindow.SetAlertText(String.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", String.Empty, "CANCEL", String.Empty);
        CMDWebWindow.title = "遊び方";
        CMDWebWindow.url = APIAgent.Instance.GetUrlForColosseumLeague_Help();
        GUIMain.ShowCommonDialog(null, "CMDWebWindow");
    }
    public void ButtonWebRanking()
    {
        {
            // Asks for the current ranking list; the dialog opens only on success, in
            // CallBackRankingSuccess.
            APIAccessParameter pAccessParameter = new APIAccessParameter();
            pAccessParameter.m_nColosseumRankingType = ColosseumQuestData.RANKING_TYPE.CURRENT;
            APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST, this, "CallBackRankingSuccess", "CallBackFaild", pAccessParameter);
        }
    }

    void CallBackRankingSuccess()
    {
        // The view path must be set before the dialog opens, because the dialog reads it from the
        // static field.
        EndlessDialog.viewName = "Stage/Dungeon/BattleColosseum/Dialog/Ranking/View";
        GUIMain.ShowCommonDialog((int param) => { }, "BattleColosseumRankingDialog");
    }

    void CallBackFaild()
    {

    }

    /// <summary>
    /// Both parties are checked; if either has no monster at all, an alert is shown instead of
    /// moving to league selection.
    /// </summary>
    public void ButtonLeagueSelect()
    {
        bool bEquipDef = IsPartyEmpty(true);       // 攻撃パーティチェック
        bool bEquipAtk = IsPartyEmpty();       // 防衛パーティチェック

        if (bEquipAtk || bEquipDef)
        {
            FriendCommonDialog.MainColor = Color.white;
            FriendCommonDialog.CloseMessage = "OK!";
            FriendCommonDialog.MainTitle = "コロシアム：リーグ戦確認";
            FriendCommonDialog.MainMessage = "先にパーティを設定してください。";
            GUIMain.ShowCommonDialog(null, "FriendCommonDialog");
        }
        else
        {//あるなら遷移
            GUIMain.ReqScreen("UIColosseumLeagueSelect");
        }
	}

    void CB_HistorySuccess()
    {
        //戦歴表示
        if (goBattleHistory == null)
        {
            // Loaded only once per screen. It is parented to this screen's parent, so it sits
            // beside the screen rather than inside it. If the view already exists, nothing happens
            // and isReplayed keeps its value.
            goBattleHistory = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueHistorySelectView", transform.parent.gameObject);
            if (isReplayed)
            {
                GUIViewColosseumLeagueHistorySelect _script = goBattleHistory.GetComponent<GUIViewColosseumLeagueHistorySelect>();
                if (_script != null)
                {
                    // A null argument is passed to open the detail view after a replay, and the
                    // flag is cleared only when the view script exists.
                    _script.ShowDetail(null);
                    isReplayed = false;
                }
            }
        }
    }

    void CB_HistoryError()
    {
    }

    public override void OnLifeRecoverPopup(bool isOpening)
    {
        if (isOpening)
        {
            // The mask depth is -140 while the popup is open and -200 after it closes.
            PMaskEnable(true, -140);
            isDialogOpen = true;

            // ガチャの星を消す
            if (commonInst.viewDic.ContainsKey("Dungeon"))
            {
                GUIViewStageDungeon2 csRoot = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                csRoot.ToggleNewStarEffect(false);
            }
        }
        else
        {
            PMaskEnable(false, -200);
            isDialogOpen = false;

            // ガチャの星を出す
            if (commonInst.state == StageSelectState.DUNGEON_LIST)
            {
                if (commonInst.viewDic.ContainsKey("Dungeon"))
                {
                    GUIViewStageDungeon2 csRoot = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                    csRoot.ToggleNewStarEffect(true);
                }
            }
        }
    }

    /// <summary>
    /// Always returns a new list of five entries, nulls included; the MonsterData objects
    /// themselves are the ones held in the arrays.
    /// </summary>
    public MonsterParty GetMonsterParty(bool bIsAtk = false)
    {
        MonsterData[] aMonsterData = null;
        if (bIsAtk)
            aMonsterData = pPartyDataATK;
        else
            aMonsterData = pPartyDataDEF;

        MonsterParty _MonsterParty = new MonsterParty();
        _MonsterParty.monsterData = new List<MonsterData>();

        for (int i = 0; i < 5; i++)
        {
            _MonsterParty.monsterData.Add(aMonsterData[i]);
        }
        return _MonsterParty;
    }

    public void WebViewShow()
    {
        // isDialogOpen is set before the tutorial page opens, and the close callback passed in
        // does nothing.
        isDialogOpen = true;
        OpenWeb
        (
        APIAgent.Instance.GetUrlForColosseumLeague_Tutorial(),
        "防御パーティの設定について",
        (num) => { }
        );
    }

    private void OpenWeb(string url, string title, Action<int> action)
    {
        CMDWebWindow.SetAlertText(String.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", String.Empty, "CANCEL", String.Empty);
        CMDWebWindow.title = title;
        CMDWebWindow.url = url;
        // The callback receives the pressed button index from the common dialog.
        GUIMain.ShowCommonDialog(action, "CMDWebWindow");
    }
    public void Destroy2()
    {
        base.OnDestroy();
        DestroyImmediate(gameObject);
    }


    /// <summary>
    /// Clamps the count to 0..99 before formatting. For example, 150 shows as "99", and -3 becomes
    /// "0", which hides the badge.
    /// </summary>
    private void UpdateBadge(string InBadgeBase, string InBadgeName, int InBadgeNum)
    {
        InBadgeNum = Mathf.Clamp(InBadgeNum, BadgeNumMin, BadgeNumMax);
        UpdateBadge(InBadgeBase, InBadgeName, InBadgeNum.ToString());
    }

    private void UpdateBadge(string InBadgeBase, string InBadgeName, string InBadgeNum)
    {
        // An empty string or "0" hides the badge base. Any other value shows it again and sets the
        // number text.
        if( InBadgeNum == string.Empty || InBadgeNum == "0")
        {
            // GameObject.Find searches by name across the scene and returns only active objects, so
            // the hidden base is kept to be shown again.
            var Base = GameObject.Find(InBadgeBase);
            if(null != Base)
            {
                HiddenBadgeBase = Base;
                Base.SetActive(false);
            }
        }
        else
        {
            // The base is shown again only if the cached object is the one named here, so a base
            // hidden for another badge stays hidden.
            if ((null != HiddenBadgeBase) && (HiddenBadgeBase.name == InBadgeBase))
            {
                HiddenBadgeBase.SetActive(true);
            }
            // Finds the number object by name each call; the text changes only if the object is
            // active and has a GameStringsFont.
            var Object = GameObject.Find(InBadgeName);
            if ((null != Object) && (Object.gameObject))
            {
                var Font = Object.gameObject.GetComponent<GameStringsFont>();
                if (null != Font)
                {
                    Font.text = InBadgeNum;
                }
            }
        }
    }
}
