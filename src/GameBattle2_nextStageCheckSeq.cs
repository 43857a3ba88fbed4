/*
 * Moves the battle between floors through a sub-state machine kept in subSeqNextStageCheck, and
 * checks it again on each call. CHECK waits until enemyList is empty, then frees and caches
 * textures. SET waits out a short delay, advances stageNo and picks one of several paths: game
 * clear after the last floor, a boss awakening, an intruding event boss, the first tutorial floor,
 * or a normal floor. The boss paths go through later states that wait on timer or on sprite
 * animation frames before handing control to another mSeq. These states share timer,
 * eventBossEnemySet and stageNo with the rest of the class.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Set back to false in TRESPASSING_INIT and set to true in TRESPASSING_END, so setStageEnemy
	/// runs only once for each intruding-boss entrance.
	/// </summary>
	private bool eventBossEnemySet = false;

	/// <summary>
	/// Advances one step of the next-floor sub-sequence. Timers count down or up by Time.deltaTime,
	/// so their values are in seconds only if this is called once per frame. Every exit to
	/// _SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK sets bossKillerEndNextSeq first, which names the
	/// sequence that follows.
	/// </summary>
	private void nextStageCheckSeq()
	{
		switch (subSeqNextStageCheck)
		{
		case _SUBSEQ_NEXT_STAGE_CHECK.CHECK:
			if (enemyList.Count == 0)
			{
				// Delay before SET advances the floor. SET subtracts Time.deltaTime on each call,
				// so at 60 fps 0.15 s lasts about nine calls.
				deadEnemyWalkWaitTime = 0.15f;

				// ウォークで使ったカットイン等のリソースを解放
				if(stageNo >= 0)
				{
					if (enemyTextureDict != null)
					{
						enemyTextureDict.Clear();
					}

					Resources.UnloadUnusedAssets();

				}
				// Called with stageNo before SET increments it, so leaving floor 0 passes 2.
				enemyTextureCache(stageNo + 2);

				// floorFirstTurn is set to false whenever CHECK finds enemies still alive, and set
				// to true after a clear. turnKillCount therefore grows only for floors that were
				// emptied before CHECK ever saw a living enemy on them.
				if(floorFirstTurn)
					turnKillCount++;
				Debug.Log("turnKillCount = " + turnKillCount + " floorFirstTurn = " + floorFirstTurn);
				floorFirstTurn = true;

				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.SET;
			}
			else
			{
				floorFirstTurn = false;
				// Enemies remain, so the sub-state stays at CHECK and the puzzle goes back to
				// select init after the boss-killer check.
				bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
			}
			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.SET:
			// The test comes before the subtraction, so the floor advances one call after the
			// timer reaches zero.
			if (deadEnemyWalkWaitTime <= 0.0f)
			{
				++stageNo;
				this.enemyAppearStart=false;
				// All floors are cleared. For example, with FloorMax 3, clearing index 2 makes
				// stageNo 3 and takes this path.
				if (stageNo >= masterDataManager.Instance.battleData.battleInfo.FloorMax)
				{
					// In the first tutorial, once its skill step is finished, control passes to
					// the tutorial result flow instead of the normal clear.
					if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_END)
					{
						GameSoundManager.Instance.setBgmNextVol(0.3f);
						guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_1;

						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
					}
					else
					{
						GameSoundManager.Instance.stopBGM();
						GameSoundManager.Instance.stopAllSE();

						// ファンファーレ
						GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_CLEAR_FANFARE, false, false, 3 );
						
						// The coroutine started by that name is stopped and the volume set back to
						// 1, so the fanfare and the delayed clear BGM play at full volume.
						StopCoroutine("BGMFadeOutToChange");
						GameSoundManager.Instance.changeBGMVolume(1);

						// finの後くらいから
						StartCoroutine( delaySoundBgm( 3.6f, GameSoundManager._SOUND_BGM._SOUND_BGM_STAGE_CLEAR ) );

						// stageNo has already been incremented, so stageNo - 1 is the floor just
						// cleared.
						getExp( masterDataManager.Instance.battleData.battleFloorLists[stageNo - 1].FloorExp );

						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END;
						// Reset so a later floor check starts from CHECK again.
						subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;

                        if (mIsEndlessDungeon)
                        {
                            mIsEndlessDungeonClear = true;
                        }
                        if (m_IsMultiPlay)
                        {
                            m_MultiPlayMain.Send_MULTI_RESULT(true, maxChainCount);
                        }

						// The _SEQ_PUZZLE_GAME_END sequence starts from its clear-init sub-step.
						mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR_INIT;
					}
				}
				else if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AROUSAL_BOSS || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_AROUSAL_BOSS)
				{
					// 覚醒ボス時の変身シーン
					GameSoundManager.Instance.stopBGM();
					
					// マテリアルのテクスチャを切り替え
					// 変身前
					string monsterTextureName = "Images/QuestMonster/monster_"+string.Format("{0:0000}", beforeArousalMonsterId);
					// The id is padded to four digits, so id 12 gives "monster_0012". The texture
					// is loaded once and shared by all materials in the array.
					Texture texture = AssetManager.LoadTexture (monsterTextureName, 1, 1);
					foreach(Material _material in arousalBeforeMonsterMaterialArray)
					{
						_material.mainTexture = texture;
					}

					// 変身後
					monsterTextureName = "Images/QuestMonster/monster_"+string.Format("{0:0000}", afterArousalMonsterId);
					texture = AssetManager.LoadTexture (monsterTextureName, 1, 1);
					foreach(Material _material in arousalAfterMonsterMaterialArray)
					{
						_material.mainTexture = texture;
					}

					// 変身用カットイン
					monsterTextureName = "Quest/ArousalBoss/Image/bossAwakeEnemey_"+string.Format("{0:0000}", afterArousalMonsterId);
					foreach(Material _material in arousalMaterialArray)
					{
						_material.mainTexture = AssetManager.LoadTexture (monsterTextureName, 1, 1);
					}

					// BOSS_AROUSAL_INIT adds to timer and waits until it passes 1.25 s.
					timer = 0.0f;
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL_INIT;
				}
				else if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS)
				{
					// 侵入イベントボス時の登場シーン
					GameSoundManager.Instance.stopBGM();

					// 背景のSSAnim
					eventBossWarnigSSAnim = ((GameObject)MonoBehaviour.Instantiate(Resources.Load("Quest/Event/SSAnim/EventBossWarning_1"))).GetComponent<SsSprite>();
					// The parent is set before the local position and scale, so those values are
					// relative to headerPanel2.
					eventBossWarnigSSAnim.transform.parent = headerPanel2.transform;
					eventBossWarnigSSAnim.transform.localPosition = new Vector3(-320.0f, 245.0f, 1.0f);
					eventBossWarnigSSAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					// Both warning sprites stay inactive until TRESPASSING_INIT turns them on
					// after 1 s.
					eventBossWarnigSSAnim.gameObject.SetActive(false);

					BattleFloorList[] _battleFloorListArray = masterDataManager.Instance.battleData.battleFloorLists;
					mtManager.ShowOneTimeMessage(_battleFloorListArray[stageNo].StartName, _battleFloorListArray[stageNo].StartMessage + " ", 3.75f, 2.75f);

					// ステージ開始時のセリフを表示
					bossMessageObject.SetActive (true);

					// マテリアルのテクスチャを切り替え
					string monsterTextureName = "Images/QuestMonster/monster_"+string.Format("{0:0000}", eventBossMonsterId);
					foreach(Material _material in eventBossMatArray)
					{
						_material.mainTexture = AssetManager.LoadTexture (monsterTextureName, 1, 1);
					}

					// 「！」のSSAnim
					eventBossWarnigExclamationSSAnim = ((GameObject)MonoBehaviour.Instantiate(Resources.Load("Quest/Event/SSAnim/EventBossWarning_2"))).GetComponent<SsSprite>();
					eventBossWarnigExclamationSSAnim.transform.parent = headerPanel2.transform;
					eventBossWarnigExclamationSSAnim.transform.localPosition = new Vector3(-293.0f, 245.0f, -1.0f);
					eventBossWarnigExclamationSSAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					eventBossWarnigExclamationSSAnim.gameObject.SetActive(false);
					
					// TRESPASSING_INIT adds to this timer from zero.
					timer = 0.0f;
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.TRESPASSING_INIT;
				}
				else if (stageNo == 0 && GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
				{
					// The first tutorial floor uses fixed labels and goes straight to the start
					// animation without the floor counter.
					dungeonStartSpriteStudio.SetActive(true);
					stageNameText.GetComponent<GameStringsFont>().text = "チュートリアル";
					dungeonNameText.GetComponent<GameStringsFont>().text = "試練の洞窟";
					stageNameText.SetActive(true);
					dungeonNameText.SetActive(true);

					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_STAGE_START, false, false, 3);
					mapController.longWalk = false;
					mapController.state = gb2MapController._MAP_STATE._MAP_STATE_MOVE;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_NEXT_STAGE_START_ANIM;
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;
				}
				else
				{
					// On an awakening-boss quest the shown total is one less than FloorMax. For
					// example, FloorMax 5 shows "/4".
					if(isArousalBoss)
					{
						floorMax = masterDataManager.Instance.battleData.battleInfo.FloorMax - 1;
					}
					else
					{
						floorMax = masterDataManager.Instance.battleData.battleInfo.FloorMax;
					}

					headerStageMaxNumText.GetComponent<UILabel>().text = floorMax.ToString();
					// stageNo counts from zero, so the label shows stageNo + 1.
					headerStageNumText.GetComponent<UILabel>().text = (stageNo + 1).ToString();

                    if (mIsEndlessDungeon)
                    {
                        // Endless dungeons show their floor label through this coroutine instead
                        // of the counter animation below.
                        StartCoroutine(ViewStageLabelByEndlessDungeon());
                    }
                    else
                    {
                        floorNumSpriteStudio.SetActive(true);
                        floorNumSpriteStudio.GetComponent<SsSprite>().Animation = _ssDatabase.GetAnime("light01_an1_ssa");
						floorNumSpriteStudio.GetComponent<SsSprite>().AnimFrame = 0.0f;
                        floorNumSpriteStudio.GetComponent<SsSprite>().Play();
                        floorNumSpriteStudio.GetComponent<SsSprite>().PlayCount = 1;
                        hierarchyNumLabel.GetComponent<UILabel>().text = "BATTLE  " + (stageNo + 1).ToString() + "/" + floorMax;

                        // The label widens from x scale 0 to 1 over 0.2 s, waits 1.7 s, then
                        // shrinks to 0 over 0.2 s.
                        hierarchyNumLabel.transform.localScale = new Vector3(0, 1, 1);
                        hierarchyNumLabel.SetActive(true);
                        iTween.ScaleTo(hierarchyNumLabel, iTween.Hash("x", 1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(hierarchyNumLabel, iTween.Hash("x", 0f, "y", 0f, "time", 0.2f, "delay", 1.7f, "islocal", true, "easetype", iTween.EaseType.linear));
                    }

					// Grants the previous floor's experience when the new floor is entered. Floor
					// 0 has no previous floor.
					if (stageNo >= 1)
                        getExp( masterDataManager.Instance.battleData.battleFloorLists[stageNo - 1].FloorExp );
                    // Reset first so only the boss floor types listed next get the long walk.
                    mapController.longWalk = false;
					if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_WORLD_BOSS || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_TEMPLE_BOSS_START || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS_LAST || masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS)
					{
						mapController.longWalk = true;
					}
					mapController.state = gb2MapController._MAP_STATE._MAP_STATE_MOVE;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_NUM_COUNT, false, false, 3);
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_NEXT_STAGE_START_ANIM;
					// The start animation sequence begins at its FUNC sub-step.
					subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.FUNC;
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;
				}
			}
			else
			{
				deadEnemyWalkWaitTime -= Time.deltaTime;
				if (deadEnemyWalkWaitTime < 0.0f)
					deadEnemyWalkWaitTime = 0.0f;
			}
			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL_INIT:
			timer += Time.deltaTime;
			// Once 1.25 s have passed, a white mask fills the screen at full alpha. The activeSelf
			// check means this setup happens only once.
			if(timer > 1.25f)
			{
				// フェードアウト
				if(uiFrontMask.activeSelf == false)
				{
					uiFrontMask.SetActive(true);
					uiFrontMaskTexture.color = Util.convertColor(255,255,255,255);
					uiFrontMaskTexture.alpha = 1.0f;
				}
				
				if(uiFrontMaskTexture.alpha >= 0.0f)
				{
					// Alpha falls 4.0 per second, so the fade lasts about 0.25 s. The else branch
					// runs on the first call after alpha goes below zero.
					uiFrontMaskTexture.alpha -= Time.deltaTime * 4.0f;
				}
				else
				{
					uiFrontMaskTexture.alpha = 0.0f;
					
					
					// ボスBGMの再生
					if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_AROUSAL_BOSS)
					{
						// 変身演出シーン
						GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_AROUSAL_BOSS, false, false, 3 );

						// On an advent awakening floor the boss BGM starts 13 s later through a
						// coroutine. Other awakening floors lower the volume to 0.3 and start it
						// at once.
						GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.SuperBossBgm, masterDataManager.Instance.battleData.battleInfo.SuperBossBgmIntroFlg);
						
						StartCoroutine( delaySoundBgm( 13f, GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS ) );
					}
					else
					{
						GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_BOSS_AROUSAL, false, false, 3 );

						GameSoundManager.Instance.changeBGMVolume(0.3f);
						GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.SuperBossBgm, masterDataManager.Instance.battleData.battleInfo.SuperBossBgmIntroFlg);

						GameSoundManager.Instance.playBGM( GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS );
					}
					
					// The volume lowered here is set back to 1 in BOSS_AROUSAL_END or
					// BOSS_ADVENT_AROUSAL_END.
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL;
				}
			}
			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL:
			// Turned on once and kept on until BOSS_AROUSAL_END destroys it.
			if(bossAwakeAnimationParent.activeSelf == false)
			{
				bossAwakeAnimationParent.SetActive(true);
			}
			
			// モンスターのアニメーションが終了したら
			if(bossAwakeMonsterSSAnim.GetComponent<SsSprite>().AnimFrame >= 260)
			{
				// ボス情報だけは先に解除する
				setStageEnemy(stageNo, null);
				
				for(int i = 0; i < enemyList.Count; i++)
				{
					// The enemies set up by setStageEnemy are shown together with their HP gauge,
					// shadow and attack-turn label.
					enemyList[i].obj.SetActive(true);
					enemyList[i].hpGaugeObj.SetActive(true);
					enemyList[i].enemyShadow.SetActive(true);
					enemyList[i].enemyAttackTurnLabel.SetActive(true);
				}
				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL_END;
			}
			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_AROUSAL_END:
			//カットイン削除
			if(bossAwakeBgSSAnim.GetComponent<SsSprite>().IsAnimationFinished())
			{
				// The whole awakening cut-in hierarchy is removed once its background sprite has
				// finished.
				Destroy(bossAwakeAnimationParent);
				
				// 超獣神ボスの進化演出
				if (masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_AROUSAL_BOSS)
				{
					// 進化演出シーンへ
					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_INIT;
					
				}
				else
				{
					GameSoundManager.Instance.changeBGMVolume(1);

					// Ordinary awakening bosses end here and move to the enemy first-attack check.
					// The front mask stays on only along the advent path.
					bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
					
					uiFrontMask.SetActive(false);
					

					subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;
				}
			}

			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_INIT:
			// Runs in a single call with no waiting. It shows the advent effect sprites and hides
			// the enemies until STEP2.
			bossAwakeSpBgSSAnimParent.SetActive(true);
			bossAwakeSpMainSSAnimParent.SetActive(true);
			bossAwakeSPSetSSAnimParent.SetActive(true);
			bossAwakeSP.SetActive(true);
			
			for(int i = 0; i < enemyList.Count; i++)
			{
				enemyList[i].obj.SetActive(false);
				enemyList[i].hpGaugeObj.SetActive(false);
				enemyList[i].enemyShadow.SetActive(false);
				enemyList[i].enemyAttackTurnLabel.SetActive(false);
			}
			
			for(int i = 0; i < unitData.Length; i++)
			{
				// Each party unit's thumbnail is copied into both effect materials at the same
				// index. bossAwakeSpUnitMatArray must have at least unitData.Length entries.
				bossAwakeSpUnitMatArray[i].buddyMatNonColorAddAlpha.mainTexture = unitData[i].thumUnitTexture;
				bossAwakeSpUnitMatArray[i].buddyMatNonColorMixAlpha.mainTexture = unitData[i].thumUnitTexture;
			}
			subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_STEP1;
			break;
			
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_STEP1:
			// モンスターが吸収されきったら
			if(bossAwakeSPSetSSAnim.GetComponent<SsSprite>().AnimFrame >= 54)
			{
				// 仲間情報をOFF
				for(int i = 0; i < unitData.Length; i++)
				{
					// The party units are hidden between frame 54 and frame 183.
					unitData[i].obj.SetActive(false);
				}

				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_STEP2;
			}
			break;
		
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_STEP2:
			// 仲間たちが放出されてきったら
			if(bossAwakeSPSetSSAnim.GetComponent<SsSprite>().AnimFrame >= 183)
			{
				// 仲間情報をON
				for(int i = 0; i < unitData.Length; i++)
				{
					// Once frame 183 is reached, the party units are shown again.
					unitData[i].obj.SetActive(true);
				}
				
				// モンスターをON
				for(int i = 0; i < enemyList.Count; i++)
				{
					// The enemies hidden in BOSS_ADVENT_AROUSAL_INIT come back together with their
					// HP gauge, shadow and attack-turn label.
					enemyList[i].obj.SetActive(true);
					enemyList[i].hpGaugeObj.SetActive(true);
					enemyList[i].enemyShadow.SetActive(true);
					enemyList[i].enemyAttackTurnLabel.SetActive(true);
				}
				
				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_END;
			}
			break;
			
		case _SUBSEQ_NEXT_STAGE_CHECK.BOSS_ADVENT_AROUSAL_END:
			// アニメーションが終了したら
			if(bossAwakeSpBgSSAnim.GetComponent<SsSprite>().IsAnimationFinished())
			{
				// 余分なパーツを削除する
				Destroy(bossAwakeSpBgSSAnimParent);
				// The sprite parents that BOSS_ADVENT_AROUSAL_INIT turned on are destroyed once
				// the background animation has finished.
				Destroy(bossAwakeSpMainSSAnimParent);
				Destroy(bossAwakeSPSetSSAnimParent);

				// 音を通常にする
				GameSoundManager.Instance.changeBGMVolume(1);

				bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
				
				// On the advent path the white mask stays active through every step and is hidden
				// only here.
				uiFrontMask.SetActive(false);
				
				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;
			}
			break;
		case _SUBSEQ_NEXT_STAGE_CHECK.TRESPASSING_INIT:
			timer += Time.deltaTime;
			
			// After 1 s a thunder SE plays, with a second SE 0.1 s later through a coroutine.
			if(timer > 1.0f)
			{
				// 落雷SE
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_EVENT_DUNGEON_3, false, false, 3 );
				StartCoroutine( delaySoundSE( 0.1f, GameSoundManager._SOUND_SE._SOUND_SE_EVENT_DUNGEON_6, false) );
				
				// 背景＋モンスター
				eventBossWarnigSSAnim.gameObject.SetActive(true);
				
				// ！
				eventBossWarnigExclamationSSAnim.gameObject.SetActive(true);
				// The flag is cleared so that TRESPASSING_END sets up the enemies once.
				eventBossEnemySet = false;
				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.TRESPASSING_END;
			}
			break;

		case _SUBSEQ_NEXT_STAGE_CHECK.TRESPASSING_END:
			// Once frame 290 is reached, the stage enemies are set up a single time.
			if(!eventBossEnemySet && eventBossWarnigSSAnim.GetComponent<SsSprite>().AnimFrame >= 290)
			{
				// AnimFrame stays at 290 or above on later calls, so without the flag
				// setStageEnemy would run again on each one.
				eventBossEnemySet = true;
				setStageEnemy(stageNo, null);
				
				for(int i = 0; i < enemyList.Count; i++)
				{
					enemyList[i].obj.SetActive(true);
					enemyList[i].hpGaugeObj.SetActive(true);
					enemyList[i].enemyShadow.SetActive(true);
					enemyList[i].enemyAttackTurnLabel.SetActive(true);
				}
			}

			// This check is separate from the frame-290 one, so both can fire in the same call.
			if(eventBossWarnigSSAnim.GetComponent<SsSprite>().IsAnimationFinished())
			{
				// 「！」のSSAnimを削除
				Destroy(eventBossWarnigSSAnim);
				Destroy(eventBossWarnigExclamationSSAnim);
				
				// ボス戦BGM
				GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.IntrusionBossBgm, masterDataManager.Instance.battleData.battleInfo.IntrusionBossBgmIntroFlg);
				GameSoundManager.Instance.playBGM( GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS );
				// From here the battle continues like the other boss entrances: the boss-killer
				// check first, then the enemy first-attack check.
				bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
				subSeqNextStageCheck = _SUBSEQ_NEXT_STAGE_CHECK.CHECK;
			}
			break;
		}
	}
}
