/*
 * Close button handler keyed to the stage select screen's state. In the friend or party state, it
 * closes open dialogs, hides the friend, party and dungeon views, and animates the screen back to
 * the stage map. In the dungeon list state, it uses the screen's own return button instead. In
 * every state it then closes itself.
 */
using UnityEngine;

public class GuerrillaCloseDialog : CommonDialog
{
	private void PushCloseButton()
	{
		if( GUIScreenStageSelect.instance.state == StageSelectState.FRIEND ||
			GUIScreenStageSelect.instance.state == StageSelectState.PARTY )
		{
			//ダイアログが開いていれば閉じる
			GUIManager.AllCommonDialogClose();
			
			GUIScreenStageCommon.CloseFriend();
			GUIScreenStageSelect.instance.viewDic["Party"].GetComponent<GUIViewStageParty>().HideParty( true, true );

			GUIFaceIndicator.instance.ShowLocator( true, false );
			
			//ステージフェイスアイコン非表示
			GUIFace.ShowLocator( true );
			
			//BackButton Tweenを止める
			iTween tw =GUIScreenStageSelect.instance.BackButton.GetComponent<iTween>();
			
			// Any running iTween on the back button is removed first, so only the new move below
			// drives it back to y 2 over 0.5 seconds.
			if( null != tw ) GameObject.Destroy( tw );
			
			//TweenでBackButton初期位置へ
			iTween.MoveTo( GUIScreenStageSelect.instance.BackButton.gameObject,
				     		 iTween.Hash( "y", 2f, "islocal" ,true, "time", 0.5f ) );
			
			//ダンジョンリスト非表示
			if( GUIScreenStageSelect.instance.viewDic.ContainsKey("Dungeon") ){
				// The dungeon view is only looked up when it exists in viewDic, whereas the party
				// view above is read without a check.
				GUIScreenStageSelect.instance.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>().HideDungeon();
			}
			
			//BOSS撃破数とクエスト実行可能数非表示
			GUIScreenStageSelect.instance.rewardIndicator.ShowIndicator( false, 0.5f );
			
			GUIScreenStageCommon.lastStageId = -1;
			GUIScreenStageCommon.lastStageIdModifier = -1;
			
			//ステージマップアニメ始め
			GUIScreenStageSelect.instance.animSetState = StageSelectState.STAGE_MAP;
			// The animation state is set to the stage map before the area stars are reset and the
			// mask is moved to 0.
			GUIScreenStageSelect.instance.AreaStarResetZ();
			
			GUIScreenStageSelect.instance.MaskTo( 0.0f );
		}
		else if( GUIScreenStageSelect.instance.state == StageSelectState.DUNGEON_LIST )
		{
			GUIScreenStageSelect.instance.ReturnButton();
		}
		
		ClosePanel();
		
	}
}
