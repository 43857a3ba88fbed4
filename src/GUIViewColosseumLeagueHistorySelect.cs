/*
 * Shows a popup of league battle history. ShowGUI scales the view in, puts clip masks on the top
 * and bottom borders, and loads a list panel with a hidden part template. It then fills the header
 * in one of two ways: with defense results gathered while the player was away (login mode), or
 * with attack or defense win/loss totals picked by a two-tab control. The list itself is built
 * only after FinishShow marks the window's opening sequence as finished; from then on, tab presses
 * rebuild it. Item buttons route to ShowDetail, which opens a detail dialog, and Update destroys
 * the view once the screen leaves the two colosseum top screens.
 */
using System;
using UnityEngine;

public class GUIViewColosseumLeagueHistorySelect : GUICommonMultiViewAppend
{
    // cache
    private static GUIViewColosseumLeagueHistorySelect instance;
    [SerializeField]
    private bool m_is_login = false;

    [SerializeField]
    private GUIColosseumLeagueHistorySelectPanel m_select_panel = null;

    [SerializeField]
    private exSpriteFont m_spfont_windowtitle = null;
    public string m_str_windowtitle = "リーグ戦績";

    [SerializeField]
    private GUITripleTab m_triple_tab = null;
    [SerializeField]
    private string m_str_tab_left = "";
    [SerializeField]
    private string m_str_tab_right = "";
    [SerializeField]
    private exSpriteFont m_spfont_tab_left = null;
    [SerializeField]
    private exSpriteFont m_spfont_tab_left_active = null;
    [SerializeField]
    private exSpriteFont m_spfont_tab_right = null;
    [SerializeField]
    private exSpriteFont m_spfont_tab_left_right = null;

    /// <summary>
    /// True selects the attack side (tab id 0) and false the defense side (tab id 1); Awake sets it
    /// false when the confirm screen reports a revenge, and ActionTab updates it on each tab press.
    /// </summary>
    private bool m_triple_tab_left = true;

    [SerializeField]
    private GameStringsFont gsfCurrentTitle = null;
    [SerializeField]
    private GameStringsFont gsfWinTotalNum = null;
    [SerializeField]
    private GameStringsFont gsfLoseTotalNum = null;
    [SerializeField]
    private GameStringsFont gsfWinNum = null;
    [SerializeField]
    private GameStringsFont gsfLoseNum = null;
    [SerializeField]
    private GameStringsFont gsfLogWindowText = null;


    [SerializeField]
    private GameObject m_gobje_log = null;

    [SerializeField]
    private GameStringsFont gsfAttackedCount = null;
    [SerializeField]
    private GameStringsFont spfMovePointWinNum = null;
    [SerializeField]
    private GameStringsFont spfMovePointLoseNum = null;

    [SerializeField]
    private GUIColosseumPt uiColosseumPt = null;


    private GameObject goSelect;
    private GameObject goParts;

    /// <summary>
    /// The clip objects made by SetDrawClip; they stay null if SetDrawClip fails, and
    /// SetIndividuals and FinishShow read their transforms without a check.
    /// </summary>
    private GameObject csUPClip;
    private GameObject csDownClip;

    [SerializeField]
    private GameObject _TopBorder = null;
    [SerializeField]
    private GameObject _BottomBorder = null;

    //for時間差でウィンドウ表示
    private bool m_window_finish_open = false;

    public static Vector2 s_vThumbnailDragin = new Vector2(); 

    /// <summary>
    /// ShowHistory sets this on a second instance before that instance's ShowGUI runs, so
    /// SetCommonUI then applies SetIndividuals to it.
    /// </summary>
    public bool m_with_individuals = false;
    /// <summary>
    /// Clearing the static after the destroy makes a second call do nothing.
    /// </summary>
    public static void DestroyOwn()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    /// <summary>
    /// Relies on csUPClip and csDownClip, so it is only valid after SetCommonUI has created them;
    /// it hides the tab bar and moves the whole view to local z -300.
    /// </summary>
    public void SetIndividuals()
    {
        m_triple_tab.transform.gameObject.SetActive(false);
        Util.SetLocalZ(transform, -300f);

        Util.SetLocalZ(csUPClip.transform, 0f);
        Util.SetLocalZ(csDownClip.transform, 0f);
    }

    /// <summary>
    /// Places a DrawClip on one edge of the border's box collider and returns it, or null if there
    /// is no BoxCollider, the load fails or there is no DrawClip component. Example: a border at
    /// world y 2 with extents.y 0.5 gives baseSize 1.5 (lower edge) for CLIP_UP and 2.5 (upper
    /// edge) for CLIP_DW.
    /// </summary>
    private GameObject SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize)
    {
        GameObject goClip = null;
        BoxCollider BorderCollider = BorderObject.collider as BoxCollider;
        if(BorderCollider == null)
        {
            return null;
        }
        goClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        if(goClip == null)
        {
            return null;
        }
        Util.SetLocalZ(goClip.transform, 0f);
        DrawClip drawClip = goClip.GetComponent<DrawClip>();
        if(drawClip == null)
        {
            return null;
        }
        float UpDown = (state == DrawClip.STATE.CLIP_UP)? -1f:1f;
        float baseSize = BorderCollider.transform.position.y + BorderCollider.extents.y * UpDown;
        drawClip.SetUpUDRLParam(state, baseSize, zoffset, zsize);
        return goClip;
    }
    
    /// <summary>
    /// The revenge flag is read and reset here, so it picks the defense tab for one opening only.
    /// </summary>
    protected override void Awake()
    {
        instance = this;
        base.Awake();
        m_window_finish_open = false;

        if (GUIScreenColosseumLeagueConfirm.IsRevenged) {
            m_triple_tab_left = false;
            GUIScreenColosseumLeagueConfirm.IsRevenged = false;
        }

        m_triple_tab.startTabId = m_triple_tab_left ? 0 : 1;
        m_triple_tab.CallBackClass = this.gameObject;
        m_triple_tab.MethodToInvoke = "ActionTab";

        m_spfont_tab_left.text = m_str_tab_left;
        m_spfont_tab_left_active.text = m_str_tab_left;
        m_spfont_tab_right.text = m_str_tab_right;
        m_spfont_tab_left_right.text = m_str_tab_right;

        // Zero scale keeps the view invisible until SetCommonUI sets the scale back to 1.
        transform.position = new UnityEngine.Vector3(0, 0, -200);
        transform.localScale = new UnityEngine.Vector3(0, 0, 0);
    }

    protected void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Both fields are static, so they are shared by every instance; oldData lets ShowDetail reopen
    /// the last item when it is called without an argument.
    /// </summary>
    private static string title = "防御戦歴詳細";
    private static ColosseumLeagueHistoryItem oldData;

    /// <summary>
    /// Runs on every ShowGUI and rebuilds the clips, panel and template from scratch.
    /// </summary>
    private void SetCommonUI()
    {
        transform.localScale = new UnityEngine.Vector3(1, 1, 1);

        csUPClip = SetDrawClip(_TopBorder, DrawClip.STATE.CLIP_UP, -5f, 20f);
        csDownClip = SetDrawClip(_BottomBorder, DrawClip.STATE.CLIP_DW, -5f, 20f);

        if (m_with_individuals)
        {
            SetIndividuals();
        }


        // Objects from an earlier ShowGUI are destroyed first, so repeated calls do not stack
        // panels.
        if (goParts != null)
        {
            Destroy(goParts);
        }
        if (goSelect != null)
        {
            Destroy(goSelect);
        }
        if (m_select_panel != null)
        {
            m_select_panel = null;
        }

        if (goSelect != null)
        {
            Destroy(goSelect);
        }
        if (goParts != null)
        {
            Destroy(goParts);
        }
        if (m_select_panel != null)
        {
            m_select_panel = null;
        }
        goSelect = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueHistorySelectListPanel", this.gameObject);
        goParts = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueHistorySelectListParts", this.gameObject);
        m_select_panel = goSelect.GetComponent<GUIColosseumLeagueHistorySelectPanel>();
        m_select_panel.SetParentListView2(this.gameObject);

        // 枠
        m_select_panel.TopBorder = this._TopBorder;
        m_select_panel.BottomBorder = this._BottomBorder;

        Util.SetLocalZ(m_select_panel.transform, -1f);

        // If several children are named ListPart, the last one found becomes the template.
        foreach (Transform _item in goParts.transform)
        {
            if (_item.gameObject.name == "ListPart")
            {
                m_select_panel.selectParts = _item.gameObject;
            }
        }
        // Routes the template button's taps to a method named ShowDetail on the panel object.
        GUICollider _select = goParts.transform.FindChild("ListPart/Button").GetComponent<GUICollider>();
        if (_select != null)
        {
            _select.CallBackClass = goSelect;
            _select.MethodToInvoke = "ShowDetail";
        }
        goSelect.GetComponent<GUIColosseumLeagueHistorySelectPanel>().GUIViewColosseumHistory = this;

        // Registers the panel as the first list of the multi-view base.
        multilistViewObject[0] = goSelect;

        m_triple_tab.startTabId = m_triple_tab_left ? 0 : 1;
        m_triple_tab.CallBackClass = this.gameObject;
        m_triple_tab.MethodToInvoke = "ActionTab";
        goParts.SetActive(false);

        // attackMax is the number of history items; the point value gets the PLUS colour only when
        // it is above 0, so 0 and negative values use DEFAULT.
        if (m_is_login)
        {
            m_triple_tab.gameObject.SetActive(false);
            m_gobje_log.SetActive(true);
            ColosseumLeagueUnknownHistory leagueData = masterDataManager.Instance.colosseumQuestData.info.UnknownLeagueHistoryDefense;
            int attackMax = leagueData.History.Items.Length;
            int retPointRelease = leagueData.ResultPoint;

            // 取得情報の表示
            gsfAttackedCount.text = attackMax.ToString() + "人";
            uiColosseumPt.SetNum(retPointRelease, retPointRelease > 0 ? GUIColosseumNum.COLOR_TYPE.PLUS : GUIColosseumNum.COLOR_TYPE.DEFAULT);
        }
        else
        {
            m_triple_tab.gameObject.SetActive(true);
            ColosseumLeagueSummaryHistory leagueSummaryHistory = masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory;
            // The per-side counts follow the current tab, while the totals below are the same for
            // both sides.
            if (m_triple_tab_left)
            {
                gsfCurrentTitle.text = "攻撃";
                gsfWinNum.text = leagueSummaryHistory.AttackWinCount.ToString();
                gsfLoseNum.text = leagueSummaryHistory.AttackLoseCount.ToString();
            }
            else
            {
                gsfCurrentTitle.text = "防御";
                gsfWinNum.text = leagueSummaryHistory.DefenseWinCount.ToString();
                gsfLoseNum.text = leagueSummaryHistory.DefenseLoseCount.ToString();
            }
            gsfWinTotalNum.text = leagueSummaryHistory.SummaryWinCount.ToString();
            gsfLoseTotalNum.text = leagueSummaryHistory.SummaryLoseCount.ToString();

            // The newest-item limit and the day limit from the summary are set in red via
            // rich-text colour tags.
            gsfLogWindowText.text = "※戦歴は最新<color=#FF0000>" + leagueSummaryHistory.ListNewLimit + "件</color>まで表示されます\n" +
                "※<color=#FF0000>" + leagueSummaryHistory.ListDayLimit + "日</color>以内の戦歴が表示されます";
        }
        m_spfont_windowtitle.text = m_str_windowtitle;
        // Only the header is filled here; the list is built later in FinishShow.
        ShowDialog();
        BarrierObject.SetActive(true);
    }


    public override void ShowGUI()
    {
        Debug.Log("## View ShowGui!!!!");
        base.ShowGUI();
        SetCommonUI();
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    /// <summary>
    /// Checked every frame, so any change of GUIMain.gUIScreen to a name other than these two
    /// removes the view.
    /// </summary>
    protected override void Update()
    {
        // ※自分以外の画面遷移でdestroy
        base.Update();

        if (GUIMain.gUIScreen != "UIColosseumLeagueTop" &&
            GUIMain.gUIScreen != "UIColosseumTop"
            )
        {
            Debug.Log("#### Destroyed " + gameObject.name + " by Screen Changed!");
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The tab control calls this through MethodToInvoke with the pressed tab object. A name of
    /// "tab1" selects attack and any other name selects defense; in both cases _select is goParts,
    /// so the early return happens only when goParts is null.
    /// </summary>
    private void ActionTab(GameObject go)
    {
        GameObject _select = null;

        string _id = go.name;
        switch (_id)
        {
            case "tab1":
                {
                    m_triple_tab_left = true;
                    _select = goParts;
                    break;
                }

            case "tab2":
            default:
                {
                    m_triple_tab_left = false;
                    _select = goParts;
                    break;
                }
        }

        if (_select == null)
        {
            return;
        }

        foreach (Transform _item in _select.transform)
        {
            if (_item.gameObject.name == "ListPart")
            {
                m_select_panel.selectParts = _item.gameObject;
            }
        }

        // Keeping startTabId in step means the next SetCommonUI reopens on the same side.
        m_triple_tab.startTabId = m_triple_tab_left ? 0 : 1;

        //ウィンドウが表示完了していないときはスルー
        if(m_window_finish_open == false)
        {
            return;
        }
        // Past the open check, the header and the list are rebuilt from the newly chosen side's
        // data.
        if (m_triple_tab_left)
        {
            gsfCurrentTitle.text = "攻撃";
            gsfWinNum.text = masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.AttackWinCount.ToString();
            gsfLoseNum.text = masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.AttackLoseCount.ToString();

            m_select_panel.AllBuild(masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.AttackHistory);
        }
        else
        {
            gsfCurrentTitle.text = "防御";
            gsfWinNum.text = masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.DefenseWinCount.ToString();
            gsfLoseNum.text = masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.DefenseLoseCount.ToString();

            m_select_panel.AllBuild(masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.DefenseHistory);
        }
    }

    private void DeleteiTween(GameObject go)
    {
        iTween iT = go.GetComponent<iTween>();
        if (null != iT)
        {
            Destroy(iT);
        }
    }

    /// <summary>
    /// A null argument falls back to the last item shown by any instance; a null argument with no
    /// earlier item returns without opening anything.
    /// </summary>
    public void ShowDetail(ColosseumLeagueHistoryItem data = null)
    {
        if (data == null && oldData != null)
        {
            data = oldData;
        }
        else if (data == null)
        {
            return;
        }
        oldData = data;

        title = "防御戦歴詳細";
        if (data.IsAttackFlg)
        {
            title = "攻撃戦歴詳細";
        }

        GUIMain.ShowCommonDialog(
            (int x) => { },
            "BattleColosseumLeagueHistoryDetailDialog",
            true
        );

        // Expects BattleColosseumLeagueHistoryDetailDialog.instance to be set once
        // ShowCommonDialog returns.
        BattleColosseumLeagueHistoryDetailDialog.instance.SetData(data, title);
    }

    /// <summary>
    /// The sprite is sized to 90% of the icon texture, e.g. a 128×128 texture gives 115.2×115.2;
    /// nothing is resized when there is no exSprite or the texture is null.
    /// </summary>
    private void ChangeMonsterIcon(GameObject obj, int monster_id)
    {
        exSprite target_tex = obj.GetComponent<exSprite>();
        if (target_tex != null)
        {
            Texture ui_tex = MonsterManager.SetMonsterIconTexture(obj.renderer.material, monster_id);
            if (ui_tex != null)
            {
                target_tex.width = ui_tex.width * 0.9f;
                target_tex.height = ui_tex.height * 0.9f;
            }
        }
    }

    /// <summary>
    /// Loads a second copy of this view beside this one and flags it so that its own SetCommonUI
    /// applies SetIndividuals.
    /// </summary>
    private void ShowHistory()
    {
        // ページ構築
        GameObject uiObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueHistorySelectView", transform.parent.gameObject);
        uiObj.name = "WithIndividuals";
        GUIViewColosseumLeagueHistorySelect viewReport = uiObj.GetComponent<GUIViewColosseumLeagueHistorySelect>();
        viewReport.m_with_individuals = true;

        GUICollider collider = uiObj.transform.FindChild("Back").GetComponent<GUICollider>();
        if (collider != null)
        {
            // The Back button calls CloseSubView on the new copy, not on this view.
            collider.CallBackClass = uiObj;
            collider.MethodToInvoke = "CloseSubView";
        }
    }


    /// <summary>
    /// Only starts the hide; FinishHide destroys the object afterwards.
    /// </summary>
    public void CloseView()
    {
        HideDialog();
    }

    public void CloseSubView()
    {
        HideDialog();
    }
    public void ButtonActionReplay()
    {
        Debug.Log("act replay");
    } 
    public void ButtonActionRevenge()
    {
        Debug.Log("act revenge");
    }

    //バトルウィンドウ表示一連の動作終了
    public void FinishShow()
    {
        // 歴史表示のゲート解除
        Util.SetLocalZ(this.csUPClip.transform, -20f);
        Util.SetLocalZ(this.csDownClip.transform, -20f);

        // リストパネルが、テキスト項目の表示前に生成されてしまう場合に備え、リストパネルの表示はテキスト項目と同期させる
        this.m_window_finish_open = true;
        // With m_window_finish_open now true, ActionTab rebuilds the list on later tab presses;
        // this first build uses the same source SetCommonUI used for the header.
        if (this.m_is_login)
        {
            m_select_panel.AllBuild(masterDataManager.Instance.colosseumQuestData.info.UnknownLeagueHistoryDefense.History);
        }
        else
        {
            if (m_triple_tab_left)
            {
                m_select_panel.AllBuild(masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.AttackHistory);
            }
            else
            {
                m_select_panel.AllBuild(masterDataManager.Instance.colosseumQuestData.leagueSummaryHistory.DefenseHistory);
            }
        }
    }
    //詳細ウィンドウ表示一連の動作終了
    public void FinishDetailShow()
    {
    }

    //表示を消すことが完了
    public void FinishHide()
    {
        // ページ表示が完了後に、このページを削除する
        UnityEngine.Object.Destroy(this.gameObject);
    }

}
