/*
 * Runs the colosseum league-select screen on top of the shared stage screen base. Awake stores the
 * static instance and sets the API indicator off, and OnDestroy clears the instance and sets it
 * back on, so the two work as a pair. Each ShowGUI rebuilds the view and header from prefabs under
 * this object. A life-recover popup toggles a mask, the shared isDialogOpen flag and the dungeon
 * view's new-star effect.
 */
using System;
using System.Linq.Expressions;

public class GUIScreenColosseumLeagueSelect : GUIScreenStageCommon
{
    GUIViewColosseumLeagueSelect cView;
    GUIColosseumHeader cHeader;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after destruction, and
    /// a second instance would overwrite it.
    /// </summary>
    public static GUIScreenColosseumLeagueSelect instance;
    public GUIScreenColosseumLeagueSelect()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        instance = this;

        APIAgent.Instance.SetIndicatorOff(true);
    }

    public void OnDestroy()
    {
        base.OnDestroy();
        instance = null;

        APIAgent.Instance.SetIndicatorOff(false);
    }

    void SetCommonUI()
    {
        GUIFaceIndicator.instance.HideLocator(false);
        GUIFace.HideLocator(false);

        // When the league-select GUI is not loaded, the existing view and header stay as they are.
        if (GUIManager.IsLoadedGUI("UIColosseumLeagueSelect") == true)
        {
            if (cView != null)
            {
                // Destroying the previous copy first stops repeated ShowGUI calls from stacking
                // views.
                UnityEngine.Object.Destroy(cView.gameObject);
            }

            var viewObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueSelectView", this.gameObject);
            cView = viewObject.GetComponent<GUIViewColosseumLeagueSelect>();

            if (cHeader != null)
            {
                UnityEngine.Object.Destroy(cHeader.gameObject);
            }

            var headerObject = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", this.gameObject);
            cHeader = headerObject.GetComponent<GUIColosseumHeader>();
            cHeader.SetTitle("ランキング戦");
            cHeader.SetActiveResult(true);
            cHeader.SetActiveBG(true);
            // The header is hidden before it is shown, so each rebuild replays its show call with
            // 0.5f.
            cHeader.HideLocator(false, null);
            cHeader.ShowLocator(true, 0.5f);
        }
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
        // ロケーター設定
        SetCommonUI();
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    protected override void Update()
    {
        base.Update();
    }

    public void UIReturn()
    {
        GUIMain.BackScreen(true);
    }

    void Btn_BackToWorld()
    {
        CMDCommonDialogYNC.SetAllText("ワールドに戻りますか?", "はい", string.Empty, string.Empty);
        GUIMain.ShowCommonDialog((int returnValue) =>
        {
            // Only a dialog result of 0 requests the world select screen, and any other result
            // leaves this screen open.
            if (returnValue == 0)
            {
                GUIMain.ConnectReqScreenWorldSelect();
            }
        }, "CommonDialogYN", true);
    }

    public override void OnLifeRecoverPopup(bool isOpening)
    {
        if (isOpening)
        {
            PMaskEnable(true, -140f);
            GUIScreenStageCommon.isDialogOpen = true;

            // The key is checked before indexing, so a missing Dungeon view is skipped instead of
            // throwing.
            if (commonInst.viewDic.ContainsKey("Dungeon"))
            {
                GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                dungeon.ToggleNewStarEffect(false);
            }
        }
        else
        {
            PMaskEnable(false, -200f);
            GUIScreenStageCommon.isDialogOpen = false;

            // The star effect comes back only in the dungeon list state, so closing the popup in
            // any other state leaves it off.
            if (commonInst.state == StageSelectState.DUNGEON_LIST &&
                commonInst.viewDic.ContainsKey("Dungeon"))
            {
                GUIViewStageDungeon2 dungeon = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                dungeon.ToggleNewStarEffect(true);
            }
        }
    }
}
