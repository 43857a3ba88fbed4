/*
 * Button and UI event handlers for the battle screen, covering the skill window, battle menu, bomb
 * tutorial pages, retire and continue, the star-piece shop, friend requests, result screens and
 * sound and speed settings. Most handlers first check the sequence fields (mSeq, mSeqPlay,
 * subSeqShop, subUnitSkillConf, mSubSeq) for an expected value and then move them on, so a press
 * that comes at the wrong step does nothing. Windows open and close through windowFadeinAnim and
 * windowFadeOutAnim. Server calls go through APIAgent.Access, which is given the names of this
 * class's success and error methods as strings, so those methods must keep their names. The
 * continue path runs from ContinueWindowButtonClickHandler to either worldDungeonContinueSuccess
 * or the shop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using Random = UnityEngine.Random;
using JsonFx.Json;


public partial class GameBattle2 : MonoBehaviour {


	void ActionSkillCharge() {
	
	}


	/// <summary>
	/// Acts only while the skill-confirmation sequence is at its init step. Setting SKILL_INIT
	/// passes the chosen skill on to that sub-sequence.
	/// </summary>
	private void skillUseButtonEvent() {
		if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT) {
			subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL_INIT;
		}
	}

	/// <summary>
	/// Switches between slot 0 and slot 1 of the selected unit's auto-skill list. The background is
	/// mirrored while slot 1 is shown. Example: with index 0, a press sets index 1, flips the
	/// sprite horizontally and shows entry 1's name and description.
	/// </summary>
	public void autoSkillButtonEvent() {
		if (SW_AutoSkillViewIndex == 0) {
			SW_AutoSkillViewIndex = 1;
			SW_AutoSkillButtonBackground.flip = UIBasicSprite.Flip.Horizontally; 
		}
		else {
			SW_AutoSkillViewIndex = 0;
			SW_AutoSkillButtonBackground.flip = UIBasicSprite.Flip.Nothing;
		}//end else

		Debug.Log("u " + skillSelectUnit + "S" + SW_AutoSkillViewIndex);
		Debug.Log("C"+unitData[skillSelectUnit].skillData.autoSkillDataList.Count);

		// A negative id marks an empty slot, so the name is cleared and placeholder text is shown
		// instead. For a filled slot, keywords in the description are coloured red ("FF0000").
		if (unitData[skillSelectUnit].skillData.autoSkillDataList[SW_AutoSkillViewIndex].id >= 0)
		{
			SW_AutoSkillName.GetComponent<UILabel>().text  = unitData[skillSelectUnit].skillData.autoSkillDataList[SW_AutoSkillViewIndex].data.SkillName;
			SW_AutoSkillDescription.text  = Misc.AdjustKeywardColorForNgui(unitData[skillSelectUnit].skillData.autoSkillDataList[SW_AutoSkillViewIndex].data.SkillDescription, "FF0000");
		}else {
			SW_AutoSkillName.GetComponent<UILabel>().text  = string.Empty;
			SW_AutoSkillDescription.text = "スキルなし";
		}
	}

	/// <summary>
	/// Closes only when the skill window is in its WAIT sub-state, so presses made during other
	/// sub-steps are ignored. It returns play to the main sequence at its init sub-step and resets
	/// subUnitSkillConf to INIT for the next opening. It then fades the front mask from its current
	/// alpha down to zero.
	/// </summary>
	private void skillCloseButtonEvent() {

		if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT && subUnitSkillConf == _SUBSEQ_UNIT_SKILL_CONF.WAIT) {
			mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
			windowFadeOutAnim(skillWindowPrefabParent, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
			subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.INIT;

			StartCoroutine(FadeFrontMaskCoroutine(uiFrontMaskTexture.alpha, 0.0f, 7, null, 0, 0, 0));
		}
	}

	/// <summary>
	/// Opens only while the board is waiting for input in the SELECT sub-step. The completion
	/// callback name makes iTween call animFinishUnloadUnusedAssets once the menu has finished
	/// scaling in. The front mask is raised to 0.7 to dim the board.
	/// </summary>
	private void menuButtonEvent() {
		if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN && mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT) {
			windowFadeinAnim(menuWindowGO, "animFinishUnloadUnusedAssets");
			menuWindowUI.Init(this);	
			
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			ActiveFrontMask(true, 0.7f);
		}
	}

	/// <summary>
	/// Replaces the menu with the retire window. Passing NONE leaves mSeq unchanged when the menu
	/// finishes closing.
	/// </summary>
	private void pushBtnMenuRetire() {
		windowFadeOutAnim(menuWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		windowFadeinAnim(retireWindowGO, "");
		retireWindowUI.Init(this);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}

	/// <summary>
	/// Opens the bomb tutorial on page 0. The selected tab uses a yellow label with an "off"
	/// sprite, and the other tabs use white labels with "on" sprites. Indices 0 to 3 are used, so
	/// the array needs at least four buttons.
	/// </summary>
	private void pushBtnMenuBomb() {
		for(int i=0; i<bombTotuButtonArray.Length; i++) {
			bombTotuButtonArray[i].label.color = Util.convertColor(255.0f,255.0f,255.0f,255.0f);
		}
		bombTotuButtonArray[1].backGround.spriteName = "quest02_btn_sw_on_middle";
		bombTotuButtonArray[2].backGround.spriteName = "quest02_btn_sw_on_middle";
		bombTotuButtonArray[3].backGround.spriteName = "quest02_btn_sw_on_right";
		bombTotuButtonArray[0].label.color = Util.convertColor(255.0f,249.0f,54.0f,255.0f);
		bombTotuButtonArray[0].backGround.spriteName = "quest02_btn_sw_off_left";
		string tex_path = "Quest/Tutorial/BombTutoTexture/";
		BTU_MainTexture.mainTexture = AssetManager.LoadTexture(tex_path + "tutorial_bomb_01_Dither", 1, 1, TextureFormat.ARGB4444);
		windowFadeinAnim(bombToturialUI);
		windowFadeOutAnim(menuWindowGO);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}

	/// <summary>
	/// Closing the tutorial returns to the menu, not to the board, so the front mask stays up.
	/// </summary>
	private void BTU_CloseButtonEvent() {
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
		windowFadeOutAnim(bombToturialUI);
		windowFadeinAnim(menuWindowGO);
	}

	private void pushBtnMenuSetting() {
		windowFadeOutAnim(menuWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		windowFadeinAnim(settingWindowPrefab);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}

	/// <summary>
	/// Closes the menu and removes the front mask at once (alpha 0 and deactivated) rather than
	/// fading it.
	/// </summary>
	private void pushBtnMenuBack() {
		windowFadeOutAnim(menuWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		uiFrontMaskTexture.alpha = 0.0f;
		uiFrontMask.SetActive(false);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
	}
	
	/// <summary>
	/// The page index comes from the UI parameter string, and int.Parse throws on text that is not
	/// a number. Values outside 0 to 3 return before any sound plays or any UI changes. Example:
	/// "2" turns the third tab's label yellow, gives it the off_middle sprite and loads
	/// tutorial_bomb_03.
	/// </summary>
	private void BTU_BombTutoButtonEvent(string _param) {
		int _eventNo = int.Parse(_param);
		if(_eventNo > 3 || _eventNo < 0) {
			return;
		}
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
		for(int i=0; i<bombTotuButtonArray.Length; i++) {
			bombTotuButtonArray[i].label.color = Util.convertColor(255.0f,255.0f,255.0f,255.0f);
		}
		bombTotuButtonArray[0].backGround.spriteName = "quest02_btn_sw_on_left";
		bombTotuButtonArray[1].backGround.spriteName = "quest02_btn_sw_on_middle";
		bombTotuButtonArray[2].backGround.spriteName = "quest02_btn_sw_on_middle";
		bombTotuButtonArray[3].backGround.spriteName = "quest02_btn_sw_on_right";
		// The old texture reference is dropped before UnloadUnusedAssets, so the previous page's
		// texture counts as unused and can be freed before the next one loads.
		if(BTU_MainTexture.mainTexture != null) {
			BTU_MainTexture.mainTexture = null;
		}
		Resources.UnloadUnusedAssets();
		string tex_path = "Quest/Tutorial/BombTutoTexture/";
		bombTotuButtonArray[_eventNo].label.color = Util.convertColor(255.0f,249.0f,54.0f,255.0f);

		switch (_eventNo) {
			case 0:
				bombTotuButtonArray[_eventNo].backGround.spriteName = "quest02_btn_sw_off_left";
				BTU_MainTexture.mainTexture = AssetManager.LoadTexture(tex_path + "tutorial_bomb_01_Dither", 1, 1, TextureFormat.ARGB4444);
				break;
			case 1:
			bombTotuButtonArray[_eventNo].backGround.spriteName = "quest02_btn_sw_off_middle";
				BTU_MainTexture.mainTexture = AssetManager.LoadTexture(tex_path + "tutorial_bomb_02_Dither", 1, 1, TextureFormat.ARGB4444);
				break;
			case 2:
			bombTotuButtonArray[_eventNo].backGround.spriteName = "quest02_btn_sw_off_middle";
				BTU_MainTexture.mainTexture = AssetManager.LoadTexture(tex_path + "tutorial_bomb_03_Dither", 1, 1, TextureFormat.ARGB4444);
				break;
			case 3:
			bombTotuButtonArray[_eventNo].backGround.spriteName = "quest02_btn_sw_off_right";
				BTU_MainTexture.mainTexture = AssetManager.LoadTexture(tex_path + "tutorial_bomb_04_Dither", 1, 1, TextureFormat.ARGB4444);
				break;
		}
	}

	/// <summary>
	/// Confirms a retire. If the retire started from the continue window, that window is closed as
	/// well.
	/// </summary>
	private void pushBtnRetireYes() {
		windowFadeOutAnim(retireWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

		if ( continueWindowGO.activeSelf == true ) {
			windowFadeOutAnim(continueWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		}

		// In multiplayer the countdown is stopped and hidden. A host whose game is over reports a
		// declined continue with the current count. Any other player disconnects and opens the
		// retire dialog. Both paths then wait in MULTI_RETIRE_SYNC.
		if ( m_IsMultiPlay == true ) {
			m_CountTimerScript.SetCountTimer(0, null);
			m_CountTimerScript.gameObject.SetActive(false);

			if ( APISocketMultiCommon.IsHost() == true && m_MultiPlayMain.IsGameOver() == true ) {
				// 自分が主な場合でゲームオーバーの状態
				// そのままリタイアとして設定
				m_MultiPlayMain.Send_MULTI_CONTINUE(false, continueCount);
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_RETIRE_SYNC;
			}
			else {
				// 自分がクライアント
				// もしくはゲームオーバーの状態ではない（ループが止まっている）場合
				// マッチングサーバとの接続を切る
				m_MultiPlayMain.SelfSocketDisconnect();
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_RETIRE_SYNC;
				m_MultiPlayMain.OpenRetireDialog();
			}
		}
		else {
			RetireQuest();
		}
	}

	/// <summary>
	/// Records the retire result before anything else. In multiplayer it disconnects and loads the
	/// next scene straight away.
	/// </summary>
	public void RetireQuest() {
		GameManager.instance.GameResult = GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_RETIRE;
		
		if ( m_IsMultiPlay == true ) {
				resultState = _RESULT_STATE._RESULT_STATE_RETIRE;
			m_MultiPlayMain.SelfSocketDisconnect();
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_NONE;
			sceneLoad();
		}
		else {
			// In single play it moves to GAME_END. An endless dungeon goes through the clear
			// sequence with mIsEndlessDungeonClear set to false. Every other dungeon type sends a
			// retire result to the server.
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END;
			// エンドレスダンジョンかランダムダンジョンかノーマルダンジョンか
			if ( mIsEndlessDungeon == true ) {
				mIsEndlessDungeonClear = false;
				mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR_INIT;
			}
			else {
				resultState = _RESULT_STATE._RESULT_STATE_RETIRE;
				retireConnect();
			}
		}
	}
	
	/// <summary>
	/// Game over is recorded with the same retire result value. In multiplayer it sends a failed
	/// result with maxChainCount and waits for sync. In single play it runs the retire path.
	/// </summary>
	public void GameOverQuest() {
		GameManager.instance.GameResult = GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_RETIRE;

		if ( m_IsMultiPlay == true ) {
			resultState = _RESULT_STATE._RESULT_STATE_RETIRE;
			m_MultiPlayMain.Send_MULTI_RESULT(false, maxChainCount);
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_RETIRE_SYNC;
		}
		else {
			RetireQuest();
		}
	}
	
	
	/// <summary>
	/// Sends a retire result with the start id and empty log count and score arrays. The branches
	/// are checked in order (event, advent, guerrilla, endless, normal), so the first match wins.
	/// Only the guerrilla branch adds its dungeon id. Every branch names sceneLoad as the success
	/// method and retireConnetError as the error method.
	/// </summary>
	private void retireConnect(){
		APIAccessParameter param = new APIAccessParameter();
		param.m_nStartId				= APIAgent.Instance.StartId;
		param.m_naWorldDungeonLogCounts = new int[0];
		param.m_naWorldDungeonLogScores = new int[0];
		// 章ダンジョン
		if ( GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL) == true )
		{
			APIAgent.Instance.Access(APIAccessId.WORLD_EVENT_DUNGEON_RESULT, this, "sceneLoad", "retireConnetError", param);
		}
		// アドベントダンジョン
		else if ( GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT) == true )
		{
			APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_ADVENT_RESULT, this, "sceneLoad", "retireConnetError", param);
		}
		// ゲリラダンジョン
		else if ( mIsGuerrillaDungeon == true )
		{
			param.m_nGuerrilaDungeonId = GameManager.instance.SelectGuerrillaDungeonId;
			APIAgent.Instance.Access(APIAccessId.WORLD_GUERRILLA_DUNGEON_RESULT, this, "sceneLoad", "retireConnetError", param);
		}
		else if ( mIsEndlessDungeon == true )
		{
			// エンドレスダンジョン
			APIAgent.Instance.Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, this, "sceneLoad", "retireConnetError", param);
		}
		else
		{
			// ノーマルダンジョンの場合
			APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_RESULT, this, "sceneLoad", "retireConnetError", param);
		}
	}
	
	/// <summary>
	/// Cancels the retire. If isInContinue is set, play returns to the continue window. Otherwise
	/// the mask is cleared and the board resumes.
	/// </summary>
	private void pushBtnRetireNo() {
		windowFadeOutAnim(retireWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
		
		if ( isInContinue == true ) {
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
		}
		else {
			uiFrontMaskTexture.alpha = 0.0f;
			uiFrontMask.SetActive(false);
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
			
		}
	}
	
	/// <summary>
	/// Handles both continue-window buttons, and only during the CONTINUE sequence. All buttons are
	/// disabled first so a second tap cannot send a second request. shopGetListError and
	/// worldDungeonContinuetError turn them back on. The button is identified by its GameObject
	/// name.
	/// </summary>
	private void ContinueWindowButtonClickHandler( GameObject eventObject ) {
		
		if ( mSeq != _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE ) {
			return;
		}
		
		continueWindowUI.AllButtonEnable = false;
		string objectName = eventObject.name;
		
		// YESボタン
		if ( objectName == "YesButton" ) {
			
			// SE
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			
			// マルチプレイなら
			if ( m_IsMultiPlay == true ) {
				// Stops and hides the multiplayer countdown. A continue request is sent only if
				// the player holds at least one star piece.
				m_CountTimerScript.SetCountTimer(0, null);
				m_CountTimerScript.gameObject.SetActive(false);

				if ( masterDataManager.Instance.userDataInfo.StarPiece > 0 ) {
					m_MultiPlayMain.Send_MULTI_CONTINUE(true, continueCount);
				}
			}
			else {
				// コンティニュー通信
				if ( masterDataManager.Instance.userDataInfo.StarPiece > 0) {
					// With star pieces in hand, a continue request is sent with the current count,
					// and worldDungeonContinueSuccess handles the reply. Without them, the shop
					// list is requested so the player can buy more.
					APIAccessParameter	param		= new APIAccessParameter();
					param.m_nContinueCount			= continueCount;
					APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_CONTINUE, this, "worldDungeonContinueSuccess", "worldDungeonContinuetError", param);
				}
				else {
					APIAgent.Instance.Access(1700, this, "shopGetListSuccess", "shopGetListError");
					APIAgent.Instance.RetryTransaction();
				}
			}
		}
		// NOボタン
		else if ( objectName == "NoButton" ) {
			// Declining leads to the retire confirmation rather than retiring straight away.
			windowFadeOutAnim(continueWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			windowFadeinAnim(retireWindowGO, string.Empty);
			retireWindowUI.Init(this);	
		}
	}

	/// <summary>
	/// Hides the continue window if it is still shown, then starts the shop sequence at INIT.
	/// </summary>
	private void shopGetListSuccess()
	{
		if ( continueWindowGO.activeSelf == true ) {
			windowFadeOutAnim(continueWindowGO, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		}

		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT;
		subSeqShop = _SUBSEQ_PUZZLE_SHOP.INIT;
	}

	/// <summary>
	/// On failure the continue buttons are enabled again and the continue sequence resumes.
	/// </summary>
	private void shopGetListError() {
		continueWindowUI.AllButtonEnable = true;
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
	}
	
	/// <summary>
	/// Works only while the shop is in its SHOP sub-state. It returns to the continue window's
	/// sequence.
	/// </summary>
	private void pushBtnShopClose() {
		if ( mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT && subSeqShop == _SUBSEQ_PUZZLE_SHOP.SHOP ) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
			windowFadeOutAnim(shopUI, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
			APIAgent.Instance.RetryTransaction();
		}
	}
	
	private void pushBtnShopItem(string _itemId) {
		if ( mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT && subSeqShop == _SUBSEQ_PUZZLE_SHOP.SHOP ) {
			// Setting -1 first means that if int.Parse throws, shopItemId holds -1 rather than the
			// item chosen before.
			shopItemId = -1;
			shopItemId = int.Parse(_itemId);
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT;
			subSeqShop = _SUBSEQ_PUZZLE_SHOP.PURCHASE;
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
		}
	}

	/// <summary>
	/// Swaps the shop for the purchase-finished window, then updates the star-piece count from the
	/// purchased product id.
	/// </summary>
	private void purchaseSuccess() {
		windowFadeinAnim(shopFinishUI);
		windowFadeOutAnim(shopUI);
		// マスタの不整合防止
		masterDataManager.Instance.updateStarPieceAfterPurchase(m_oStrProductId);
	}
	
	/// <summary>
	/// Works only while the purchase sub-state is CONNECT_WAIT, then returns to the continue
	/// sequence.
	/// </summary>
	private void pushBtnShopFinishClose() {
		if ( mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT && subSeqShop == _SUBSEQ_PUZZLE_SHOP.CONNECT_WAIT ) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			windowFadeOutAnim(shopFinishUI, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
		}
	}
	
	/// <summary>
	/// A failed purchase restarts the shop at INIT.
	/// </summary>
	private void purchaseError() {
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT;
		subSeqShop = _SUBSEQ_PUZZLE_SHOP.INIT;
	}
	
	/// <summary>
	/// Both friend-request answers act only at the _GAME_FR_REQUEST step. Yes moves on to the
	/// connect step.
	/// </summary>
	private void pushBtnFriendYes() {
		if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_FR_REQUEST ) {
			mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT;
		}
	}
	
	private void pushBtnFriendNo() {
		if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_FR_REQUEST ) {
			mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_NO;
		}
	}
	
	/// <summary>
	/// Works only at the connect-wait step and ends the game-end flow with _GAME_END.
	/// </summary>
	private void pushBtnMessageBack() {
		if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT_WAIT ) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
		}
	}
	
	/// <summary>
	/// The callbacks are registered before Request so that either outcome reaches this class.
	/// </summary>
	public void friendRequest(int FriendTargetId) {
		FriendRequest Req = friendRequestUI.GetComponent<FriendRequest>();
		Req.SetRequestCallback(friendRequestSuccess, friendRequestError);
		Req.Request(FriendTargetId);
		
	}
	
	/// <summary>
	/// The message window's OK button is bound to pushBtnMessageBack, which then ends the game-end
	/// flow.
	/// </summary>
	private void friendRequestSuccess() {
		MessageWindow msg = messageWindow.GetComponent<MessageWindow>();
		msg.SetWindowMessage("フレンド申請", "フレンド申請しました。");
		msg.SetButtonMessage("OK", pushBtnMessageBack, null, null);
		windowFadeOutAnim(friendRequestUI);
		windowFadeinAnim(messageWindow);
	}
	
	/// <summary>
	/// Stores the error flag and returns to the request step, where the answer buttons work again.
	/// </summary>
	private void friendRequestError( bool Error ) {
		isFriendRequestError = Error;
		mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST;
	}
	
	/// <summary>
	/// Moves to the end of the continue animation, plays the recovery effect and then counts the
	/// continue.
	/// </summary>
	private void worldDungeonContinueSuccess() {
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE_ANIM_END;
		mSubSeq = _SUB_SEQ_GAME_END._NONE;
		
		worldDungeonContinueEffect();
		
		continueCount++;	// コンティニュー回数をカウントアップ
		
		// ResumeSave(true) runs only when nowContinue is still 0. While nowContinue stays 1, later
		// continues skip the save.
		if ( nowContinue == 0) {
			nowContinue = 1;
			ResumeSave(true);
		}
	}
	
	/// <summary>
	/// Hides the continue window at once, clears isInContinue, sets isContinueRecover and plays the
	/// game-over SpriteStudio animation once from frame 0.
	/// </summary>
	private void worldDungeonContinueEffect() {
		
		if ( continueWindowGO.activeSelf == true ) {
			continueWindowGO.SetActive(false);
		}
		
		// ゲームオーバー演出
		isInContinue = false;
		isContinueRecover = true;
		
		SsSprite gameOverSpriteStudio_SsSprite = gameOverSpriteStudio.GetComponent<SsSprite>();
		gameOverSpriteStudio_SsSprite.Animation = _ssDatabase.GetAnime("game_over02_an1_ssa");
		gameOverSpriteStudio_SsSprite.AnimFrame = 0.0f;
		gameOverSpriteStudio_SsSprite.Play();
		gameOverSpriteStudio_SsSprite.PlayCount = 1;
		
		//HPのHP表記位置を戻す
		iTween.Stop(hpAllRecSprite);
		Util.SetLocalY(hpAllRecSprite.transform, _PUZZLE_SCALE_WIDTH);

		iTween.MoveTo(hpAllRecSprite, 
			          iTween.Hash( "y", 103.0f, 
			          	           "time", 0.3f,
									   "delay", 0.2f, "islocal", true,
	                                "easetype", iTween.EaseType.linear));
		
		hpAllRecSprite.GetComponent<SpriteAnimCont>().Delay = 0.0f;
		hpAllRecSprite.GetComponent<SpriteAnimCont>().fadeInStart();
		
		unitHpBarUisp.depth = 26;
		// HP and the recover value are both set to maxHp, and the bar target is 1.0, a full bar.
		playerData.hp = playerData.maxHp;
		playerData.recover = playerData.maxHp;
		playerData.hpTargetValue = 1.0f;
		
		// 10000ダメージ対策
		playerData.playerHpState = _PLAYER_HP_STATE._RECOVER;
		
		// プレイヤーのスキルのコンティニュー処理
		foreach (gb2PlayerUnit itemIEnum in unitData) {
			// リカバーをかける
			itemIEnum.recoverStatus();
		}
		
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CONTINUE_RECOVER, false, false, 3);
	}
	
	/// <summary>
	/// A failed continue request enables the buttons again and returns to the continue sequence.
	/// </summary>
	private void worldDungeonContinuetError() {
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
		continueWindowUI.AllButtonEnable = true;
	}
	
	/// <summary>
	/// Acts only while the EXP level-up result is waiting. It hides the OK button and moves on to
	/// the gold step.
	/// </summary>
	private void resultOkButtonEvent() {
		if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT ) {
			buttonFadeOutAnim(resultOkButton);
			mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_INIT;
		}
	}
	
	private void pushBtnScore() {
		if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GOTO_NEXT_SCENE_BTN ) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
			mSubSeq = _SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_INIT;
		}
	}
	
	private void pushBtnGPNext() {
		// In the second tutorial, the tutorial result helper's step is checked instead of mSubSeq.
		// Both cases move on to the friend-request init step.
		if ( GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2 ) {
			if ( guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_END ) {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
				mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_INIT;
			}
		}
		else {
			if ( mSubSeq == _SUB_SEQ_GAME_END._GAME_GACHA_PT_WAIT ) {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
				mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_INIT;
			}
		}
	}
	
	
	// ------------------------------------------------------------------------
	// 設定
	// ------------------------------------------------------------------------
	
	private void pushBtnSettingClose() {
		// Closing settings returns straight to the board and removes the mask. Back (below)
		// returns to the menu and keeps the mask.
		windowFadeOutAnim(settingWindowPrefab, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		uiFrontMaskTexture.alpha = 0.0f;
		uiFrontMask.SetActive(false);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
	}
	
	private void pushBtnSettingBack() {
		windowFadeOutAnim(settingWindowPrefab, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		windowFadeinAnim(menuWindowGO);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3);
	}

	
	/// <summary>
	/// The On handlers play a confirm sound and the Off handlers play none.
	/// </summary>
	private void BgmOnButtonEvent() {
		OptButtonChange(BgmOnButton, BgmOffButton, ClientDataMgr.DATA_ID.OPTION_BGM, 1);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}
	
	private void BgmOffButtonEvent() {
		OptButtonChange(BgmOnButton, BgmOffButton, ClientDataMgr.DATA_ID.OPTION_BGM, 0);
	}
	
	private void SeOnButtonEvent() {
		OptButtonChange(SeOnButton, SeOffButton, ClientDataMgr.DATA_ID.OPTION_SE, 1);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}
	
	private void SeOffButtonEvent() {
		OptButtonChange(SeOnButton, SeOffButton, ClientDataMgr.DATA_ID.OPTION_SE, 0);
	}
	
	/// <summary>
	/// onOff 1 shows the On sprites as selected and 0 shows the Off sprites. Any other value
	/// changes no sprites but is still stored. Both the BGM and SE settings are reapplied whichever
	/// id changed. Each button needs "Background" and "TextSprite" children.
	/// </summary>
	private void OptButtonChange(GameObject onButton, GameObject offButton, ClientDataMgr.DATA_ID id, int onOff) {
		if (onOff == 1) {
			onButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "quest_btn_sw_off_left";
			onButton.transform.FindChild("TextSprite").GetComponent<UISprite>().spriteName = "quest_on";
			offButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "quest_btn_sw_on_right";
			offButton.transform.FindChild("TextSprite").GetComponent<UISprite>().spriteName = "quest_off";
		}
		else if (onOff == 0) {
			onButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "quest_btn_sw_on_left";
			onButton.transform.FindChild("TextSprite").GetComponent<UISprite>().spriteName = "quest_on_01";
			offButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "quest_btn_sw_off_right";
			offButton.transform.FindChild("TextSprite").GetComponent<UISprite>().spriteName = "quest_off_01";
		}
		ClientDataMgr.SetClientData(id, onOff);
		GameSoundManager.Instance.changeBGMSetting();
		GameSoundManager.Instance.changeSESetting();
	}
	
	/// <summary>
	/// The parameter is a step added to the stored speed, and the result is clamped to 0 to 2.
	/// Example: stored 2 plus "1" gives 3, which is clamped to 2. "0" reapplies the current speed
	/// without a sound. The new value is saved at once.
	/// </summary>
	private void PuzzleSpeedButtonEvent(string _speed) {
		int nowSpeed = ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.PUZZLE_SPEED);
		int addSpeed = int.Parse(_speed);
		if(addSpeed != 0) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
		}
		nowSpeed += addSpeed;
		if(nowSpeed <= 0) {
			nowSpeed = 0;
		}
		else if(nowSpeed >= 2) {
			nowSpeed = 2;
		}
		SetPuzzleSpeed(nowSpeed);
		ClientDataMgr.SetClientData(ClientDataMgr.DATA_ID.PUZZLE_SPEED, nowSpeed);
		ClientDataMgr.SaveAll();
	}
	
	/// <summary>
	/// Maps 0, 1 and 2 to slow, normal and quick drop, move and delete-effect speeds and the
	/// matching switch sprite. Other values change nothing. Collider defaults to false, so button
	/// calls hide the guard collider.
	/// </summary>
	private void SetPuzzleSpeed(int Speed, bool Collider = false) {
		switch ( Speed ) {
		case 0:
			puzzleDropSpped = _PUZZLE_DROP_SPD_SLOW;
			puzzleMoveSpped = _PUZZLE_MOVE_SPD_SLOW;
			puzzleDeleteEffectSpped = _PUZZLE_DELETE_EFFECT_SPD_SLOW;
			PuzzleSpeedSwitch.GetComponent<UISprite>().spriteName = "quest_volume_01";
			break;
		case 1:
			puzzleDropSpped = _PUZZLE_DROP_SPD_NOMAL;
			puzzleMoveSpped = _PUZZLE_MOVE_SPD_NOMAL;
			puzzleDeleteEffectSpped = _PUZZLE_DELETE_EFFECT_SPD_NOMAL;
			PuzzleSpeedSwitch.GetComponent<UISprite>().spriteName = "quest_volume_02";
			break;
		case 2:
			puzzleDropSpped = _PUZZLE_DROP_SPD_QUICK;
			puzzleMoveSpped = _PUZZLE_MOVE_SPD_QUICK;
			puzzleDeleteEffectSpped = _PUZZLE_DELETE_EFFECT_SPD_QUICK;
			PuzzleSpeedSwitch.GetComponent<UISprite>().spriteName = "quest_volume_03";
			break;
		}
		
		PuzzleSpeedGuardCollider.SetActive(Collider);
	}
	
	
	/// <summary>
	/// The window is shown at zero scale and grows to full size over 0.2 s with an overshoot ease.
	/// iTween calls the named method on this component's GameObject when the scaling ends.
	/// </summary>
	public void windowFadeinAnim(GameObject _gameobject, string _callbackName="") {
		
		_gameobject.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		_gameobject.SetActive(true);

		iTween.ScaleTo(_gameobject, iTween.Hash("x",1.0f, 
			                                    "y",1.0f,
			                                    "time", 0.2f, "islocal", true,
	                                            "easetype", iTween.EaseType.easeOutBack,
												"onComplete",_callbackName,
												"onCompleteTarget",this.gameObject));
	}

	/// <summary>
	/// Called by name as the menu fade-in's completion callback.
	/// </summary>
	private void animFinishUnloadUnusedAssets() { 
		Resources.UnloadUnusedAssets(); 
		Debug.Log("## call Resources.UnloadUnusedAssets()"); 
	}

	/// <summary>
	/// Null windows and windows that are already inactive are ignored. Otherwise the window shrinks
	/// to zero over animTime, and the coroutine below waits the same time before deactivating it.
	/// Every call in this class passes or defaults to NONE, so none of them change mSeq here.
	/// </summary>
	public void windowFadeOutAnim(GameObject _gameobject, _SEQ_PUZZLE _seq=_SEQ_PUZZLE._SEQ_PUZZLE_NONE) {
		
		if(_gameobject == null) {
			return;
		}
		
		if(_gameobject.activeSelf == true) {
			float animTime = 0.2f;
			
			_gameobject.SetActive(true);
			iTween.ScaleTo(_gameobject, iTween.Hash("x", 0.0f,
			                                        "y", 0.0f,
				                                    "time", animTime, "islocal", true,
		                                            "easetype", iTween.EaseType.linear));
		
			StartCoroutine(fadeOutAnimFinish(_gameobject, animTime, _seq));
		}
	}
	
	/// <summary>
	/// If _seq is not NONE, mSeq is set to it only after the delay, which would overwrite any
	/// change the caller made in the meantime.
	/// </summary>
	private IEnumerator fadeOutAnimFinish(GameObject _gameobject, float _delayTime, _SEQ_PUZZLE _seq=_SEQ_PUZZLE._SEQ_PUZZLE_NONE) {
		yield return new WaitForSeconds(_delayTime);

		if(_seq != _SEQ_PUZZLE._SEQ_PUZZLE_NONE) {
			mSeq = _seq;
		}
		
		_gameobject.SetActive(false);
	}
	
	/// <summary>
	/// The window starts 640 units to the right and slides to x 0 with an overshoot ease, after an
	/// optional delay.
	/// </summary>
	private void windowSlideinAnim(GameObject _gameobject, float _time=0.5f, float _delay=0.0f){
		_gameobject.transform.localPosition = new Vector3(640f, 0.0f, 0.0f);
		_gameobject.SetActive(true);

		iTween.MoveTo(_gameobject, iTween.Hash("x" , 0.0f,
		                                       "time", _time,
											   "delay",_delay,
		                                       "islocal", true,
											   "easetype", iTween.EaseType.easeOutBack));
	}
		
}
