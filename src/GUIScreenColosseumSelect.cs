/*
 * Screen for picking a colosseum battle mode. It publishes itself in a static field while alive,
 * adds a header on show, and sends each button to another screen. The league button first asks the
 * API for league info and changes screen only in the success callback.
 */
using UnityEngine;

public class GUIScreenColosseumSelect : GUIScreenStageCommon
{
	public static GUIScreenColosseumSelect instance;
	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		// Cleared in OnDestroy, so other code reads null once this screen is gone.
		instance = this;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		GameObject obj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", this.gameObject);
		GUIColosseumHeader uiHeader = obj.GetComponent<GUIColosseumHeader>();
		uiHeader.SetTitle("対戦方法選択");
		uiHeader.SetActiveResult(false);
		uiHeader.SetActiveBG(true);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public void	ButtonBack()
	{
		// 闘技場トップへ
		GUIScreenColosseumTop.m_bReturnNotFromWorld = true;
		// The static flag is set just before this request so the top screen sees it.
		GUIMain.ReqScreen("UIColosseumTop", true);
	}
	
	// シェイク
	public void ButtonShake()
	{
		GUIMain.ReqScreen("UIColosseumShakeTop", true);
	}
	
	// リーグ
	public void ButtonLeague()
	{
		// Callbacks are passed as method-name strings, so renaming leagueOK or leagueFAIL silently
		// breaks them.
		APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_GET_INFO, this, "leagueOK", "leagueFAIL", null, false, false);
	}
	private void leagueOK()
	{
		GUIMain.ReqScreen("UIColosseumLeagueTop", true);
	}
	private void leagueFAIL()
	{
		// Failure only logs, and the screen stays as it is.
		Debug.Log("LeagueTop FAIL");
	}
	
	public override void OnLifeRecoverPopup(bool isOpening)
	{
		if (isOpening) {
			PMaskEnable(true, -140);
			isDialogOpen = true;
			if (commonInst.viewDic.ContainsKey("Dungeon")) {
				GUIViewStageDungeon2 utd = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				utd.ToggleNewStarEffect(false);
			}
		}
		else {
			PMaskEnable(false, -200);
			isDialogOpen = false;
			// Closing restores the star effect only while the dungeon list is the current state.
			if (commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon")) {
				GUIViewStageDungeon2 utd = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				utd.ToggleNewStarEffect(true);
			}
		}
	}
}
