/*
 * Closes this dialog and, when the stage-select screen is in friend or party selection, first
 * winds that screen back to the stage map. It closes every common dialog, hides the friend, party,
 * dungeon and summon views, slides the back button away, hides the reward indicator, clears the
 * remembered stage ids and fades the mask. From the dungeon list it runs the screen's
 * return-button handler instead. Every path ends in ClosePanel.
 */
using UnityEngine;

/// <summary>
/// ゲームに付属する設定やステータス表示、ポップアップの確認等を行うクラスを宣言しています
/// </summary>
public class AdventBossEscapeDialog : CommonDialog 
{
	private void PushCloseButton() {
		// どのタイミングで開いても確実に閉じる
		if(GUIScreenStageSelectWeek.instance.state == StageSelectState.FRIEND
			|| GUIScreenStageSelectWeek.instance.state == StageSelectState.PARTY)
		{
			GUIManager.AllCommonDialogClose();
			GUIScreenStageCommon.CloseFriend();
			GUIScreenStageSelectWeek.instance.viewDic["Party"].GetComponent<GUIViewStageParty>().HideParty(true, true);
			GUIFaceIndicator.instance.ShowLocator(true, false);
			GUIFace.ShowLocator(true);
			
			// Any iTween already on the back button is destroyed first, so only the new move
			// drives its position.
			iTween itw;
			if((itw = GUIScreenStageSelectWeek.instance.BackButton.GetComponent<iTween>()) != null)
			{
				GameObject.Destroy(itw);
			}
			iTween.MoveTo(GUIScreenStageSelectWeek.instance.BackButton.gameObject,iTween.Hash("y",2f, "islocal",true, "time",0.5f));
			
			if(GUIScreenStageSelectWeek.instance.viewDic.ContainsKey("Dungeon")) {
				GUIScreenStageSelectWeek.instance.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>().HideDungeon();
			}
			GUIScreenStageCommon.summon = false;
			if(GUIScreenStageSelectWeek.instance.viewDic.ContainsKey("Summon"))
			{
				GUIScreenStageSelectWeek.instance.viewDic["Summon"].GetComponent<GUIViewStageSummon>().HideDungeon();
			}
			
			GUIScreenStageSelectWeek.instance.rewardIndicator.ShowIndicator(false, 0.5f);
			
			// Both remembered stage ids are reset to -1 before the animation state is switched to
			// STAGE_MAP.
			GUIScreenStageCommon.lastStageId=-1;
			GUIScreenStageCommon.lastStageIdModifier=-1;
			GUIScreenStageSelectWeek.instance.animSetState=StageSelectState.STAGE_MAP;
			GUIScreenStageSelectWeek.instance.AreaStarResetZ();
			GUIScreenStageSelectWeek.instance.MaskTo(0f, true);
			if(GUIScreenStageSelectWeek.instance.cloudscript!=null)
			{
				GUIScreenStageSelectWeek.instance.cloudscript.gameObject.SetActive(true);	//雲アニメーションシーケンサを隠している場合は表示する
			}
		}
		
		else if(GUIScreenStageSelectWeek.instance.state == StageSelectState.DUNGEON_LIST) {
			GUIScreenStageSelectWeek.instance.ReturnButton();
		}
		
		// Runs after either branch, and also when the screen is in none of the checked states.
		ClosePanel(true);
	}
}
