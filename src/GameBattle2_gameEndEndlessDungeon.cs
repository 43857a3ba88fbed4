/*
 * Runs the closing steps of an endless dungeon run: a chain of tap handlers and a coroutine that
 * plays the stage label, skill and capture effects. The handlers advance the shared step value
 * mSubSeq one stage at a time, and each acts only when mSubSeq holds its own wait value. The
 * stages run from the result animation, to the ranking, to the FR ranking, to the result button,
 * to the reward and then to _GAME_END. ViewStageLabelByEndlessDungeon yields across several
 * frames. It can borrow and apply an active skill and copy egg constant skills to every unit, then
 * pauses the game while it runs the capture or skill effects, waits whenever activeSkillBreakCount
 * is positive, shows the stage names and finally picks the next mSubSeq. The shared fields read
 * and written here include mSubSeq, maintainedActiveSkillIndex, processingCatchableIndex,
 * activeSkillBreakCount and isGamePause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	// アニメ終了後
	public void pushAnimEndEndlessDungeonResult() {
		// Each handler acts only in its own wait step, so taps at other times do nothing and the
		// result steps always run in order.
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_ANIM_WAIT) {
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RANKING_INIT;
		}
	}
	
	private void pushBtnEndlessDungeonRankingClose(int idx) {
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RANKING_WAIT) {
			// The OK sound plays only when the step actually advances, so a tap in any other step
			// stays silent.
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_INIT;
		}
	}
	
	private void pushBtnEndlessDungeonFrRankingClose(int idx) {
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_WAIT) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			// The reward step starts only through the next button below.
			CMDEndlessDungeonResult.instance.ChangeEnd();
			// From here, pushBtnEndlessDungeonResultNextButton is the only handler in this file
			// whose check matches.
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_BTN_WAIT;
		}
	}
	
	private void pushBtnEndlessDungeonResultNextButton(int idx) {
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_BTN_WAIT) {
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_REWARD_INIT;
		}
	}
	
	private void pushBtnEndlessDungeonRewardClose(int idx) {
		// Unlike the other handlers, this one plays no sound before it moves straight to
		// _GAME_END.
		if(this.mSubSeq == _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_REWARD_WAIT) {
			this.mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
		}
	}

	/// <summary>
	/// Coroutine that must be started with StartCoroutine, because it waits with yield on timers,
	/// single frames and child coroutines. It leaves mSubSeq unchanged only when the capture path
	/// on a stage that is not a boss stage matches neither evolution check at the end.
	/// </summary>
	private IEnumerator ViewStageLabelByEndlessDungeon() {
		GameObject label;
		UILabel labelSpt;
		BoxCollider bc;
		bool isFirstLeft = true;
		bool hideBindOrParalyze = false;
		
		float posX = 150.0f;
		float wait = 0.6f;
		float moveTime = 2.5f;
		
		// ステージナンバー表示
		label = (GameObject)GameObject.Instantiate(Resources.Load("Quest/StageLabel")); 
		// The parent is set before the local values so that rotation, scale and position are
		// relative to GamePanel and not to the world.
		label.transform.parent = this.GamePanel.transform;
		label.transform.localRotation = Quaternion.Euler(90, 0, 0);
		label.transform.localScale = Vector3.one;
		label.transform.localPosition = new Vector3(-10.0f, 0, 0);
		labelSpt = label.GetComponent<UILabel>();
		labelSpt.text = "成長確認";
				
		// 外した状態が発動中の時は、ここでスキルを借りてくる
		if(true == bIsSkillIconActive) {
			// A negative maintainedActiveSkillIndex means no skill is held, so the skill is taken
			// from the unit being captured.
			if(0 > this.maintainedActiveSkillIndex) {
				// キャプチャー中は、先頭キャラからスキルを借りてくる
				this.activeSkillObjBackup = Instantiate(this.unitData[this.processingCatchableIndex].skillData.activeObj);
				// The active object is instantiated as a separate backup, while the action data is
				// read straight from the capturing unit's skill data.
				this.sharedActiveSkillInfo = this.unitData[this.processingCatchableIndex].skillData.actionSkillData;
			
				// After either branch, maintainedActiveSkillIndex is zero or more, and the egg
				// loop below reads eggConstantSkills from this unit.
				this.maintainedActiveSkillIndex = this.processingCatchableIndex;
			}
			else {
				// 代償によってリーダー交代した場合には、最優先で下取り
				this.sharedActiveSkillInfo = this.unitData[this.maintainedActiveSkillIndex].skillData.activeObj.GetComponent<ActiveSkillIconController>().ActionSkillData;
			}
			// The same apply-and-animate pair runs again after the restoration below, that time
			// with sharedActiveSkillInfo cleared.
			applyActiveSkill();
			updateActiveSkillWithAnimation();
			
			// パーティ全員から継承する恒常スキルを適用
			foreach(gb2PlayerUnit ud in this.unitData){
				// Egg関連スキルがあった場合、パーティ全員で書き換え
				int saveSkillID = ud.skillData.passiveSkill1Id;
				// The held unit's three egg constant skills are copied to every unit; codes 51 to
				// 55 set a color, any other positive code turns that slot off, and zero or less
				// leaves the unit as it is.
				if(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[0] > 0){
					// The flag is set before the switch, and the default case clears it again. For
					// example, code 53 leaves the flag true with green, while code 60 leaves it
					// false.
					ud.createEggConstant1 = true;
					
					switch(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[0]){
					case 51:
						ud.skillData.passiveSkill1Id = saveSkillID;
						ud.createEggConstant1Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE;
						break;
					case 52:
						ud.skillData.passiveSkill1Id = saveSkillID;
						ud.createEggConstant1Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED;
						break;
					case 53:
						ud.skillData.passiveSkill1Id = saveSkillID;
						ud.createEggConstant1Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN;
						break;
					case 54:
						ud.skillData.passiveSkill1Id = saveSkillID;
						ud.createEggConstant1Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW;
						break;
					case 55:
						ud.skillData.passiveSkill1Id = saveSkillID;
						ud.createEggConstant1Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE;
						break;
					default:
						ud.createEggConstant1 = false;
						break;
					}
				}
				
				// Slot 2 follows the same rules as slot 1, reading eggConstantSkills[1].
				saveSkillID = ud.skillData.passiveSkill2Id;
				if(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[1] > 0){
					ud.createEggConstant2 = true;
					
					switch(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[1]){
					case 51:
						ud.skillData.passiveSkill2Id = saveSkillID;
						ud.createEggConstant2Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE;
						break;
					case 52:
						ud.skillData.passiveSkill2Id = saveSkillID;
						ud.createEggConstant2Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED;
						break;
					case 53:
						ud.skillData.passiveSkill2Id = saveSkillID;
						ud.createEggConstant2Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN;
						break;
					case 54:
						ud.skillData.passiveSkill2Id = saveSkillID;
						ud.createEggConstant2Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW;
						break;
					case 55:
						ud.skillData.passiveSkill2Id = saveSkillID;
						ud.createEggConstant2Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE;
						break;
					default:
						ud.createEggConstant2 = false;
						break;
					}
				}
				
				// Slot 3 follows the same rules, reading eggConstantSkills[2].
				saveSkillID = ud.skillData.passiveSkill3Id;
				if(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[2] > 0){
					ud.createEggConstant3 = true;
					
					switch(this.unitData[this.maintainedActiveSkillIndex].eggConstantSkills[2]){
					case 51:
						ud.skillData.passiveSkill3Id = saveSkillID;
						ud.createEggConstant3Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE;
						break;
					case 52:
						ud.skillData.passiveSkill3Id = saveSkillID;
						ud.createEggConstant3Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED;
						break;
					case 53:
						ud.skillData.passiveSkill3Id = saveSkillID;
						ud.createEggConstant3Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN;
						break;
					case 54:
						ud.skillData.passiveSkill3Id = saveSkillID;
						ud.createEggConstant3Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW;
						break;
					case 55:
						ud.skillData.passiveSkill3Id = saveSkillID;
						ud.createEggConstant3Color = monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE;
						break;
					default:
						ud.createEggConstant3 = false;
						break;
					}
				}
			}
			
			if(0 <= this.maintainedActiveSkillIndex) {
				// Resetting to -1 before the restoration marks that no skill is held, so a later
				// pass borrows again.
				this.maintainedActiveSkillIndex = -1;
				
				// Waits until childSkillRestoration finishes before the skill info is cleared and
				// applied once more.
				yield return StartCoroutine(childSkillRestoration());
				sharedActiveSkillInfo = null;
				applyActiveSkill();
				updateActiveSkillWithAnimation();
			}
		}
		
		// フォアグラウンドで、BREAKスキルなどによるスキル再演出中であれば延長＆ハンドラ待機
		while(0 < this.activeSkillBreakCount) {
			// Yields one frame per check, so this loop polls until the count drops to zero; if it
			// never does, the coroutine stays here.
			yield return null;
		}
		
		// メッセージ表示のためPAUSEステータスをセット
		// 照準として一番上に表示するオブジェクトを作成
		if(null != this.labelOnTop) {
			// The previous marker is destroyed first, so only one labelOnTop object exists at a
			// time.
			Destroy(this.labelOnTop);
		}
		this.labelOnTop = Instantiate(Resources.Load("Prefab/where_am_I")) as GameObject;
		this.labelOnTop.transform.parent = this.GamePanel.transform;
		this.labelOnTop.transform.position = Vector3.zero;
		this.labelOnTop.transform.localScale = Vector3.one;
		// The pause lasts through the 0.3 s wait and the 0.8 s wait below, until isGamePause is
		// cleared after them.
		isGamePause = true;
		
		pauseButtonControl.setShowOutNG(true);

		// Waits 0.3 s, half of wait.
		yield return new WaitForSeconds(wait / 2.0f);
		
		// 背景のボカシ演出
		windowSpriteAnimation(this.gayLayer, _TEXTURE_ANIME._FADEIN, 0.25f, false, 0.8f, _SUB_SEQ_GAME_MAIN._GAME_MAIN_NONE, 0.0f);
		
		if(true == bIsSkillIconActive) {
			// bSkillView is set together with the slide of the release panel to local y 390 over
			// 0.4 s.
			bSkillView = true;
			iTween.MoveTo(this.outSkillInfoReleasePanel.gameObject, iTween.Hash("position", new Vector3(0.0f, 390.0f, 0.0f),
			                                                                    "time", 0.4f,
			                                                                    "delay", 0.0f,
			                                                                    "islocal", true,
			                                                                    "easetype", iTween.EaseType.easeOutExpo));
		}
		
		// A capture index of zero or more runs the capture path; otherwise the active skill effect
		// plays.
		if(this.processingCatchableIndex >= 0) {
			//--キャプチャー時間とターン処理
			this.turnAttackList.Clear();
			// Counts living enemies only: with three enemies and one dead, enemyAttackNum is 2.
			int enemyAttackNum = 0;
			for(int i = 0; i < this.enemyList.Count; i++) {
				if(!enemyList[i].death) {
					enemyAttackNum++;
				}
				if(bIsBurstCapture && !enemyList[i].death) {
					// captureEnemy gets living enemies only, and only during a burst capture.
					captureEnemy.Add(enemyList[i]);
				}
				
				// バインド状態のキャラがいれば、キャプチャー演出の中に割り込ませる
				if(0 < enemyList[i].badStatusBindTern) {
					// Bind is tested before paralysis, so an enemy with both starts just one icon
					// coroutine; these coroutines are not awaited and run alongside the capture.
					hideStatusAbnormalIconType();
					StartCoroutine(ShowStatusAbnormalIcon(enemyList[i]));
					hideBindOrParalyze = true;
				}
				else if(0 < enemyList[i].badStatusParalysisTern) {
					hideStatusAbnormalIconType();
					StartCoroutine(ShowStatusAbnormalIcon(enemyList[i]));
					hideBindOrParalyze = true;
				}
			}
			this.turnAttackList.TrimExcess();
			
			// A burst capture takes every living enemy at once, but only if at least one is alive.
			if(bIsBurstCapture && captureEnemy.Count > 0) {
				// The living-enemy count is passed on to the burst capture or, on the other path,
				// to each enemy's catchable check.
				BurstCapture(enemyAttackNum);
			} else {
				foreach(gb2Enemy enemy in this.enemyList) {
					enemy.checkCatchableState(processingCatchableIndex, enemyAttackNum);
				}
			}
			
			foreach(gb2EnemyAttackData data in this.turnAttackList) {
				// Runs once for each entry now in turnAttackList; an empty list shows no counters.
				showTurnCounter(data.enemyAttackData, 999);
			}
			
			if(gb2TurnAttackCounter!=null) {
				// The counter update is skipped when gb2TurnAttackCounter is null.
				TurnCounterUpdate(enemyAttackNum);
			}
			
			// キャプチャー開始
			StartCoroutine(gameCatchEnemy());
			// gameCatchEnemy is started without waiting, so the time counter stops at once while
			// the capture plays.
			pauseButtonControl.stopTimeCounter();
		} else {
			ActiveSkillEffect();
		}
		
		//--名前非表示
		foreach(gb2PlayerUnit unit in unitData) {
			// Every unit's attack label is hidden on both paths.
			unit.attackLabel.UnitAttackLabel.SetActive(false);
		}
		
		if(true == bIsNpcBattle) {
			// In NPC battles the name label flag is cleared, so the two label moves below are
			// skipped.
			isViewEnemyNameLabelActive = false;
		}
		
		//--演出表示中はHPゲージを含むユニットUI関連を非表示にする
		if(this.viewEnemyNameLabelObj != null) {
			if(isViewEnemyNameLabelActive) {
				if(NpcCutin.gameObject.activeSelf == false) {
					iTween.MoveTo(viewEnemyNameLabelObj, iTween.Hash("y", 400.0f,
					                                                 "time", 0.2f,
					                                                 "delay", 0.8f,
					                                                 "islocal", true,
					                                                 "easetype", iTween.EaseType.easeOutExpo));
					
					iTween.MoveTo(phraseObj, iTween.Hash("y", 300.0f,
					                                     "time", 0.2f,
					                                     "delay", 0.8f,
					                                     "islocal", true,
					                                     "easetype", iTween.EaseType.easeOutExpo));
				}
			}
		}
		
		// The game stays paused through this 0.8 s, which matches the delay of the label moves
		// above.
		yield return new WaitForSeconds(0.8f);
		
		// From here on the game runs unpaused while the remaining effects play.
		isGamePause = false;
		
		if(this.processingCatchableIndex < 0) {
			// バインド状態のキャラがいれば、演出の中に割り込ませる
			if(existsBindOrParalyzeEnemy() == true){
				hideStatusAbnormalIconType();
				// Unlike the capture path, this waits for all status icons to finish before going
				// on.
				yield return StartCoroutine(ShowStatusAbnormalIconALL());
				hideBindOrParalyze = true;
			}
			
			if(0 < this.activeSkillBreakCount) {
				while(0 < this.activeSkillBreakCount) {
					yield return null;
				}
				
				// バインドしていなければ、キャラフェードインアニメを強制的に見せる
				if(hideBindOrParalyze == false) {
					// The restoration runs only when no bind or paralysis icon was shown on this
					// pass.
					yield return StartCoroutine(StatusNAbnormalIconRestoration());
				}
			} else {
				if(hideBindOrParalyze == false) {
					yield return StartCoroutine(ActiveSkillEffect());
				}
			}
		}
		
		if(0 < this.activeSkillBreakCount) {
			while(0 < this.activeSkillBreakCount) {
				yield return null;
			}
			
			// パーティ変更が使用可能か否かの判定表示を強制的に見せる
			if(bIsShowChangePartyState == true){
				// After a skill break, the party change state is shown whether or not bind icons
				// were shown.
				setPartyChangeState(bIsChangePartyThisTurn);
			}
		}else{
			// バインドしていなければ、演出の中でパーティ変更が使用可能か否かの判定表示を見せる
			if(hideBindOrParalyze == false) {
				if(bIsShowChangePartyState == true){
					setPartyChangeState(bIsChangePartyThisTurn);
				}
			}
		}
		
		//--ステージ名表示
		if(this.progressStage.curStage >= this.progressStage.stageList.Length) {
			// Clamps to the last index: with 5 stages and curStage 7, curStage becomes 4.
			this.progressStage.curStage = this.progressStage.stageList.Length - 1;	// 最大ステージには到達しているはず
		}
		
		// 選択している2つのステージ情報
		StageManager._StageInfo stageInfoLeft = this.progressStage.stageList[this.progressStage.curStage].stageInfo;
		// On the first stage both sides show the left info; otherwise the stage placed higher on
		// the map goes to the left.
		StageManager._StageInfo stageInfoRight = StageManager._StageInfo._INVALID;
		if(0 < this.progressStage.curStage) {
			stageInfoRight = this.progressStage.stageList[this.progressStage.curStage - 1].stageInfo;
			
			// プレビュー中を前面に表示するので、不正な値であれば、順番を入れ替える
			if(StageManager._StageInfo._INVALID == stageInfoRight){
				// An invalid previous stage is swapped to the right side, so the valid current
				// stage stays in front.
				stageInfoRight = stageInfoLeft;
				stageInfoLeft = this.progressStage.stageList[this.progressStage.curStage - 1].stageInfo;
			}
			else {
				if(this.progressStage.stageList[this.progressStage.curStage - 1].pos.y > this.progressStage.stageList[this.progressStage.curStage].pos.y) {
					// The previous stage moves to the left only when its map y is greater than the
					// current stage's.
					stageInfoLeft = this.progressStage.stageList[this.progressStage.curStage - 1].stageInfo;
					stageInfoRight = this.progressStage.stageList[this.progressStage.curStage].stageInfo;
				}
			}
		}

		foreach(GameObject obj in comOrBossStageNames) {
			// All names are hidden first, so only the chosen one or two stay visible; if both
			// sides are the same, one name shows.
			obj.SetActive(false);
		}
		// Stage info is used as an index, so comOrBossStageNames needs one entry for every value,
		// including _INVALID.
		comOrBossStageNames[(int)stageInfoLeft].SetActive(true);
		comOrBossStageNames[(int)stageInfoRight].SetActive(true);
		
		// 通常エリアのステージ名終了 or 進化Processing中は何もしない
		if(!(StageManager._ON_STAGE_SITUATION._BOSS == this.progressStage.checkTreatmentDistributionAfterPassingThroungCurrentStageCall() &&
		     StageManager._STAGE_CLEAR_ALREADY_STATUS._UNPROCESSED == this.progressStage.checkStageClearAlreadyByConnectionCurrentStageCall() &&
		     StageManager._STAGE_CLEAR_ALREADY_STATUS._PROCESSING != this.progressStage.checkStageClearAlreadyByConnectionCurrentStageCall())) {
			// Runs in every case except a _BOSS situation whose clear status is _UNPROCESSED.
			gameStoryStageLabelView(false);
		}
		
		// The release coroutine is started without waiting, so the step choice below happens in
		// the same frame.
		StartCoroutine(outSkillIconRelease(null));
		
		// bLastBoss is checked first and overrides both the capture check and the boss check that
		// follow.
		if(bLastBoss) {
			//--ボス撃破通知(ラスト)
			mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR_INIT;
		} else {
			// Only a capture on a stage that is not a boss stage can lead to the sealed material
			// step; if no branch matches, mSubSeq is left unchanged.
			if(this.progressStage.bossStageCall() == false && this.processingCatchableIndex >= 0) {
				// getPresentStageMeetKind内で自動的にStageInfo._PROCESSINGに変更するので
				// 最初に進化素材取得が可能かのチェックを行う
				if(this.progressStage.getCannotGetFirstReversePermission()) {
					//--ボス撃破通知(中間の進化)
					mSubSeq = _SUB_SEQ_GAME_END._GAME_KNOCK_EVENT_BOSS_MAIN;
				} else if(this.progressStage.getPresentStageMeetKind() == StageManager._ON_STAGE_SITUATION._EVOLUTION_MATERIAL) {
					//--中間封印された進化素材獲得
					mSubSeq = _SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_INIT;
				}  else {
					//--全クリアでBG表示しない
				}
			} else {
				//--ボス撃破通知
				mSubSeq = _SUB_SEQ_GAME_END._GAME_KNOCK_EVENT_BOSS_MAIN;
			}
		}
	}
}
