/*
 * Per-frame sub-state machines drive the battle flow between puzzle turns: the move to the next
 * stage, enemy and boss entrances, the pre-boss message, the boss-killer check, pre-puzzle auto
 * skills, follow-up attacks and poison damage. Each method switches on its own sub-state field and
 * advances it when an animation frame, a timer, a finished effect or an asset-load callback
 * allows. It hands control back by assigning mSeq. Several paths set bossKillerEndNextSeq first
 * and then jump to the boss-killer check, so BossKillerSeq knows where to resume. seqWaitTime is
 * shared by the boss-killer and poison timers, and autoSkillStartEffectType must be set before
 * initAutoSkillStartEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameBattle2 : MonoBehaviour
{
	// 次のステージへステージステータスを更新状態管理 //////////////////////////////////////
	enum _SUBSEQ_NEXT_STAGE_ANIM
	{
		INIT,
		FUNC,
		BOSS,
		BOSS_TRESPASSING_INIT,
		BOSS_TRESPASSING_FUNC,
		/// <summary>
		/// Holding state while a boss banner loads. NextStageMoveAnimSeq has no case for it, so
		/// frames pass with no work until the load callback sets BOSS or BOSS_TRESPASSING_INIT.
		/// </summary>
		WAIT,
	};
	
	// 敵パズル演出時の状態用 /////////////////////////////////////////////////////////////////
	private enum _SUBSEQ_ENEMY_APPEARANCE
	{
		/// <summary>
		/// In WAIT, EnemyAppearanceSeq only hides intro sprites whose animations have finished and
		/// never changes the sub-state itself. FUNC returns here once the enemies have finished
		/// appearing.
		/// </summary>
		WAIT,
		FUNC,
	}
	
	// ボスキラー状態用 ///////////////////////////////////////////////////////////////////////
	enum _SUBSEQ_BOSS_KILLER
	{
		/// <summary>
		/// Entry state: every path that hands over to the boss-killer check leaves this sub-state
		/// at CHECK, and FUNC resets it to CHECK when done.
		/// </summary>
		CHECK,
		EFFECT_WAIT,
		EFFECT_INIT,
		EFFECT,
		FUNC,
	};
	
	// 自動主人公攻撃前スキル発動演出状態用 ////////////////////////////////////////////////////
	enum _SUBSEQ_AUTO_SKILL_BEFORE
	{
		INIT,
		CHECK,
		FUNC,
	};

	// バフ付与フィーバー状態用 ///////////////////////////////////////////////////////////////
	enum _SUBSEQ_ADD_ATTACK_EFFECT
	{
		INIT,
		EFFECT,
		ATTACK,
	};
	
	// 追撃攻撃演出用状態 ///////////////////////////////////////////////////////////////
	enum _SUBSEQ_CONTINUITY_ATTACK
	{
		INIT,
		ATTACK,
	};
	
	// 毒ダメージ用状態 ///////////////////////////////////////////////////////////////
	enum _SUBSEQ_POISN_DAMAGE
	{
		CHECK,
		WAIT, 
		POISN,
		POISN_WAIT,
	};

	// ボス前メッセージ
	private enum _SEQ_SUB_BOSS_MESSGE
	{
		_SEQ_SUB_BOSS_MESSAGE_INIT,
		_SEQ_SUB_BOSS_MESSAGE_FADEIN,
		/// <summary>
		/// BossMessageSeq never leaves this state by itself; while here it only fades out the boss
		/// icon frame.
		/// </summary>
		_SEQ_SUB_BOSS_MESSAGE,
		_SEQ_SUB_BOSS_MESSAGE_FADEOUT,
		/// <summary>
		/// Set after the fade-out. No case matches it, so BossMessageSeq does nothing until
		/// something sets INIT again, as the world-boss path in NextStageMoveAnimSeq does.
		/// </summary>
		_SEQ_SUB_BOSS_NONE = -1,
	};

	// 次のステージに進んだ際のアニメーションシーケンス
	void NextStageMoveAnimSeq()
	{
		// INIT plays out the dungeon-start banner. FUNC picks a route by floor type. The boss
		// routes load a banner asynchronously and park in WAIT, and the BOSS and trespassing
		// states wait on banner frames before spawning enemies.
		switch (subSeqNextStageAnim)
		{
			//-----------------------------------------------
		case _SUBSEQ_NEXT_STAGE_ANIM.INIT:		// 初期化処理
			// Between frames 20 and 74 the names fade in at 3 per second. Example: at 60 fps each
			// frame adds about 0.05, so alpha reaches 1 after about 20 frames. Only stageNameText
			// is tested, and both texts are clamped together.
			if (20 <= dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame && dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame < 75)
			{
				stageNameText.GetComponent<GameStringsFont>().alpha += 3.0f * Time.deltaTime;
				dungeonNameText.GetComponent<GameStringsFont>().alpha += 3.0f * Time.deltaTime;
				if (stageNameText.GetComponent<GameStringsFont>().alpha >= 1.0f) {
					stageNameText.GetComponent<GameStringsFont>().alpha = 1.0f;
					dungeonNameText.GetComponent<GameStringsFont>().alpha = 1.0f;
				}
			}
			// From frame 75 both texts fade out at the same rate. There is no lower clamp here;
			// the texts are deactivated once the banner finishes.
			if (75 <= dungeonStartSpriteStudio.GetComponent<SsSprite>().AnimFrame)
			{
				stageNameText.GetComponent<GameStringsFont>().alpha -= 3.0f * Time.deltaTime;
				dungeonNameText.GetComponent<GameStringsFont>().alpha -= 3.0f * Time.deltaTime;
			}
			
			// Setting enemyAppearStart here makes the normal-floor branch of FUNC spawn enemies on
			// its first frame, without waiting for floor-number frame 40.
			if (dungeonStartSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished() == true)
			{
				dungeonStartSpriteStudio.SetActive(false);
				stageNameText.SetActive(false);
				dungeonNameText.SetActive(false);
				enemyAppearStart = true;
				subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.FUNC;
			}
			
			break;
			//-----------------------------------------------  
		case _SUBSEQ_NEXT_STAGE_ANIM.FUNC:
			
			// Floor types 2, 3, 4 and FLOOR_TYPE_ADVENT_BOSS take the boss intro; it only starts
			// once the map controller is in NONE, so the intro is retried each frame until then.
			if(masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS ||
			   masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS ||
			   masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_WORLD_BOSS ||
			   masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS)
			{
				// Until the map controller reports NONE this branch does nothing, so FUNC is
				// re-run every frame, and the mask fades at the end of FUNC keep advancing
				// meanwhile.
				if(mapController.state == gb2MapController._MAP_STATE._MAP_STATE_NONE)
				{
					// ゲーム中の場合はスキルチャージエフェクトを消す
					SkillChargeEffectStop();
					GameSoundManager.Instance.stopBGM();
				    // The callback runs when the banner prefab has loaded. It parents the banner
				    // under headerPanel2 before setting local position and scale, so both are in
				    // the panel's space. It then moves the sub-state to BOSS.
				    StartCoroutine(AssetManager.St_LoadGameObjectAsync("Quest/NormalBoss/BossBattleSpriteStudio", "BossBattleSpriteStudio", (obj) => {
				        bossBattleStartSpriteStudio = (GameObject)Instantiate(obj);
                    
                        SsSprite ss = bossBattleStartSpriteStudio.GetComponent<SsSprite>();
                        bossBattleStartSpriteStudio.transform.parent = headerPanel2.transform;
                        bossBattleStartSpriteStudio.transform.localPosition = new Vector3(-310.0f, 215.0f, -50.0f);
                        bossBattleStartSpriteStudio.transform.localScale = new Vector3(1, 1, 1);
                    
                        // The frame is reset to 0 and the banner plays once, so the BOSS state's
                        // frame-95 check counts from the start of this banner.
                        ss.AnimFrame = 0;
                        ss.Play();
                        ss.PlayCount = 1;
                        bossBattleStartSpriteStudio.SetActive(true);
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BOSS_START);
                        subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.BOSS;
                    }));

				    // Advent dungeons also load the lightning animation and set isLoadedWeather
				    // when it arrives.
				    if(GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
				    {
				        StartCoroutine(AssetManager.St_LoadGameObjectAsync("BattleMapData/Rain/LightningSpAnim", "LightningSpAnim", (obj) => {
				            isLoadedWeather = true;
                        
                            GameObject lightningSpAnim = (GameObject)Instantiate(obj);
                        }));
				    }
					// Switching to WAIT stops FUNC from entering this branch again on the next
					// frame and starting a second banner load.
					subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.WAIT;
				}
			}
			else if(masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS_LAST)
			{
				// 侵入ボスの場合Quest/NormalBoss/BossBattleSpriteStudio変更後敵出現はなし 
				if(mapController.state == gb2MapController._MAP_STATE._MAP_STATE_NONE)
				{
					SkillChargeEffectStop();
					GameSoundManager.Instance.stopBGM();
				    // Same load as the boss branch, but at x -304, and the callback moves on to
				    // BOSS_TRESPASSING_INIT instead of BOSS.
				    StartCoroutine(AssetManager.St_LoadGameObjectAsync("Quest/NormalBoss/BossBattleSpriteStudio", "BossBattleSpriteStudio", (obj) => {
                        bossBattleStartSpriteStudio = (GameObject)Instantiate(obj);
                    
                        SsSprite ss = bossBattleStartSpriteStudio.GetComponent<SsSprite>();
                        bossBattleStartSpriteStudio.transform.parent = headerPanel2.transform;
                        bossBattleStartSpriteStudio.transform.localPosition = new Vector3(-304.0f, 215.0f, -50.0f);
                        bossBattleStartSpriteStudio.transform.localScale = new Vector3(1, 1, 1);
                    
                        ss.AnimFrame = 0;
                        ss.Play();
                        ss.PlayCount = 1;
                        bossBattleStartSpriteStudio.SetActive(true);
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BOSS_START);
                        subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.BOSS_TRESPASSING_INIT;
                    }));

				    // WAIT prevents a repeated load while the callback is pending.
				    subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.WAIT;
				}
			}
			else
			{
				// On the first stage of the first tutorial, enemies spawn at once, with no wait
				// for the floor-number animation.
				if (stageNo == 0 && GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
				{
					enemyAppearStart = true;
				}
				// Otherwise spawning waits until the floor-number animation reaches frame 40,
				// unless INIT already raised the flag.
				if(floorNumSpriteStudio.GetComponent<SsSprite>().AnimFrame >= 40.0f && !enemyAppearStart)
				{
					enemyAppearStart = true;
				}
				if(enemyAppearStart)
				{
					// The flag is cleared before spawning so the next stage starts with it false.
					// The sub-state goes back to INIT for the next stage, and mSeq moves to the
					// enemy-appearance wait.
					enemyAppearStart = false;
					setStageEnemy(stageNo,null);
					nomalEnemyAppearance();
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_APPEARANCE_WAIT;
					subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;
				}
			}
			// Each active mask gains 0.4 alpha per second on every FUNC frame, whichever branch
			// ran. Going from 0 to 1 takes about 2.5 seconds. No clamp is applied here.
			if (enemyBackMask.activeSelf)
			{
				enemyBackMask.GetComponent<UITexture>().alpha += 0.4f * Time.deltaTime;
			}
			if (enemyFrontMask.activeSelf)
			{
				enemyFrontMask.GetComponent<UITexture>().alpha += 0.4f * Time.deltaTime;
			}
			if (uiFrontMask.activeSelf)
			{
				uiFrontMaskTexture.alpha += 0.4f * Time.deltaTime;

			}
			break;
			//-----------------------------------------------
		
		case _SUBSEQ_NEXT_STAGE_ANIM.BOSS:
			// Nothing happens until the boss banner reaches frame 95; after that the whole block
			// runs in one frame.
			if(bossBattleStartSpriteStudio.GetComponent<SsSprite>().AnimFrame >= 95)
			{
				if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
				{
					if(guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL)
					{
						guiTutorialQuestResult.BossApear = true;
					}
				}
				
				// The boss BGM starts here for types 2, 3, 7 and FLOOR_TYPE_ADVENT_BOSS; type 4
				// waits and starts it when the boss message fades out.
				if(	masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS ||
					masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS ||
					masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_TEMPLE_BOSS_START ||
					masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_ADVENT_BOSS)
				{
					// Boss BGM uses the battle's boss track and intro flag from battleInfo before
					// playBGM switches to the boss slot.
					GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.BossBgm, masterDataManager.Instance.battleData.battleInfo.BossBgmIntroFlg);
					GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
                }
				
				// Boss enemies are created only now, after the banner, for every floor type that
				// reaches BOSS.
				setStageEnemy(stageNo,null);
				
				// FLOOR_TYPE_BOSS and FLOOR_TYPE_AREA_BOSS use the normal appearance animation.
				// Other types show their enemies instantly and go straight to messages or the
				// boss-killer check, without EnemyAppearanceSeq.
				if(masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS ||
				 	masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_AREA_BOSS)
				{
					nomalEnemyAppearance();
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_APPEARANCE_WAIT;
					subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;
				}
				else
				{
					// Each enemy's body, HP gauge, shadow and attack-turn label are enabled
					// directly, because no appearance animation will do it.
					for(int i = 0; i < enemyList.Count; i++)
					{
						enemyList[i].obj.SetActive(true);
						enemyList[i].hpGaugeObj.SetActive(true);
						enemyList[i].enemyShadow.SetActive(true);
						enemyList[i].enemyAttackTurnLabel.SetActive(true);
					}
					changeTargetAnim(getTargetEnemy());
					//次のステージがイベントボス, ピックアップボスの場合、
					//ボスメッセージがあればメッセージ表示, メッセージ終了後にボスキラー確認
					//ボスメッセージがなければボスキラー確認
					if(masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_WORLD_BOSS)
					{
						// Enemy-list Floor values are compared with stageNo + 1, so they count
						// from 1 while stageNo counts from 0. Example: stageNo 2 matches Floor 3.
						// If several enemies match, the last match's icon is the one left on both
						// textures.
						for(int j = 0; j < masterDataManager.Instance.battleData.battleEnemyLists.Length; j++)
						{
							if(masterDataManager.Instance.battleData.battleEnemyLists[j].Floor == stageNo+1)
							{
								// The MonsterId is zero-padded to four digits, so id 57 gives
								// "Images/QuestMonster/monster_0057".
								string monsterIconPath = "Images/QuestMonster/monster_" + string.Format("{0:0000}", masterDataManager.Instance.battleData.battleEnemyLists[j].MonsterId);
								Texture monsterIconTex = AssetManager.LoadTexture(monsterIconPath,1,1,TextureFormat.ARGB4444);
								pickUpBossTex.GetComponent<UITexture>().mainTexture = monsterIconTex;
								pickUpBossTexFrame.GetComponent<UITexture>().mainTexture = monsterIconTex;
							}
						}
						
						List<string> messageList = new List<string>();
						foreach (BattleFloorMessage message in masterDataManager.Instance.battleData.battleFloorLists[stageNo].StartMessages)
						{
							Debug.Log("battleFloorMessage.Message = " + message.Message);
							messageList.Add(message.Message);
						}

						// With no start messages the boss-message sequence is skipped, and the
						// boss-killer check resumes at the enemy first-attack check.
						if(messageList.Count == 0)
						{
							Debug.Log(" None Message Err!!! # FloorId = " + masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorId);
							bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
							mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
							subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;
						}
						else
						{
							// The floor's start name and messages are handed to mtManager, and
							// BossMessageSeq is started from INIT so it draws the pick-up boss and
							// then plays the text.
							mtManager.setMessageText(masterDataManager.Instance.battleData.battleFloorLists[stageNo].StartName, messageList, bossMessageText, "bossMessageFinish");
							mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_BOSS_MESSAGE;
							mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_INIT;
							subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;		
						}
					}
					else
					{
						// ボスキラー確認へ回す
						bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
						subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;
					}
				}
			}
			break;
			//-----------------------------------------------
		case _SUBSEQ_NEXT_STAGE_ANIM.BOSS_TRESPASSING_INIT:
			// The trespassing boss waits for banner frame 90 before the warning animation starts.
			if(bossBattleStartSpriteStudio.GetComponent<SsSprite>().AnimFrame >= 90)
			{
			
				// Event-normal dungeons also show the floor's start message once, with a space
				// appended, using the 3.75 and 2.75 timings, and show bossMessageObject.
				if(GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
				{
					eventBossWarnigSSAnim = ((GameObject)Instantiate(Resources.Load("Quest/Event/SSAnim/EventBossWarning_1"))).GetComponent<SsSprite>();
					BattleFloorList [] battleFloor = masterDataManager.Instance.battleData.battleFloorLists;
					mtManager.ShowOneTimeMessage(battleFloor[stageNo].StartName, battleFloor[stageNo].StartMessage + " ", 3.75f, 2.75f);
					bossMessageObject.SetActive(true);
				}
				else
				{
					eventBossWarnigSSAnim = ((GameObject)Instantiate(Resources.Load("Quest/Event/SSAnim/EventBossWarning_1"))).GetComponent<SsSprite>();
				}

				// The warning animation is placed under headerPanel2 in that panel's local
				// coordinates.
				eventBossWarnigSSAnim.transform.parent = headerPanel2.transform;
				eventBossWarnigSSAnim.transform.localPosition = new Vector3(-320,245, 1);
				eventBossWarnigSSAnim.transform.localScale = new Vector3(1,1,1);
				eventBossWarnigSSAnim.gameObject.SetActive(true);
				
				string eventBossIconPath = "Images/QuestMonster/monster_" + string.Format("{0:0000}", eventBossMonsterId);

				// Every material in eventBossMatArray gets the boss icon named by
				// eventBossMonsterId, loaded once per material.
				for(int i=0; i<eventBossMatArray.Length; i++)
				{
					eventBossMatArray[i].mainTexture = AssetManager.LoadTexture(eventBossIconPath,1,1,TextureFormat.ARGB4444);
				}

				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EVENT_DUNGEON_6);
				subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.BOSS_TRESPASSING_FUNC;
			}
			break;
			//-----------------------------------------------
		case _SUBSEQ_NEXT_STAGE_ANIM.BOSS_TRESPASSING_FUNC:
			// From warning frame 290, the masks are turned off and uiFrontMaskTexture depth is set
			// to 25. The enemies are then created and shown directly. This block repeats on each
			// frame while the frame stays at 290 or above.
			if(eventBossWarnigSSAnim.GetComponent<SsSprite>().AnimFrame >= 290)
			{
				enemyBackMask.SetActive(false);
				enemyFrontMask.SetActive(false);
				uiFrontMaskTexture.depth = 25;
				uiFrontMask.SetActive(false);
				setStageEnemy(stageNo,null);
				for(int i = 0; i < enemyList.Count; i++)
				{
					enemyList[i].obj.SetActive(true);
					enemyList[i].hpGaugeObj.SetActive(true);
					enemyList[i].enemyShadow.SetActive(true);
					enemyList[i].enemyAttackTurnLabel.SetActive(true);
				}
			}
			// When the warning finishes, both animations are destroyed, the intrusion-boss BGM
			// starts, and control goes to the boss-killer check with the usual first-attack resume
			// point.
			if(eventBossWarnigSSAnim.GetComponent<SsSprite>().IsAnimationFinished() == true)
			{
				Object.Destroy(eventBossWarnigSSAnim);
				Object.Destroy(bossBattleStartSpriteStudio);
				
				GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.IntrusionBossBgm, masterDataManager.Instance.battleData.battleInfo.IntrusionBossBgmIntroFlg);
				GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
				bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
				subSeqNextStageAnim = _SUBSEQ_NEXT_STAGE_ANIM.INIT;
			
			}
			break;
		}
	}
	
	// 敵がパズルに登場した際のアニメーションシーケンス
	void EnemyAppearanceSeq()
	{
		// WAIT only tidies up the intro sprites. FUNC waits for the enemies' appearance animations
		// and then chooses the next main sequence.
		switch (subSeqEnemyAppearance)
		{
			//-----------------------------------------------
		case _SUBSEQ_ENEMY_APPEARANCE.WAIT:
			// Each intro sprite is hidden independently once its own animation has finished; the
			// sub-state is not changed here.
			if (floorNumSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished() == true)
			{
				hierarchyNumLabel.SetActive(false);
				floorNumSpriteStudio.SetActive(false);
			}
			if (dungeonStartSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished() == true)
			{
				dungeonStartSpriteStudio.SetActive(false);
				stageNameText.SetActive(false);
				dungeonNameText.SetActive(false);
			}
			
			break;
			//-----------------------------------------------
		case _SUBSEQ_ENEMY_APPEARANCE.FUNC:
			// Continues only when checkEnemyState gives 0 for both the appearance and the
			// appearance-HP-animation states, meaning no enemy is still mid-entrance.
			if (checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_APPEARANCE_HP_ANIM) == 0
			    && checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_APPEARANCE) == 0)
			{
				// At the start step of the first tutorial, control passes to the tutorial wait
				// instead of the boss-killer check.
				if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_START)
				{
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_1;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
					
				}
				else
				{
					// 敵登場アニメーション完了後敵攻撃初回チェックへ
					bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
				}
				// Reset so the next stage's appearance starts again in WAIT.
				subSeqEnemyAppearance = _SUBSEQ_ENEMY_APPEARANCE.WAIT;
			}
			break;
		}
	}
	
	// ボス前メッセージ
	void BossMessageSeq()
	{
		switch (mSubSeqBossMessage)
		{
			//-----------------------------------------------
			case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_INIT:
				// Runs for a single frame. It shows the front mask and the pick-up boss with its
				// icon invisible and its frame hidden, and removes all bind and silence effects.
				ActiveFrontMask(true);
				pickUpBoss.SetActive(true);
				pickUpBossTex.GetComponent<UITexture>().alpha = 0;
				pickUpBossTexFrame.SetActive(false);
				allUnitBindEffectDestroy();
				allUnitSilenceEffectDestroy();
				
				mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEIN;
			break;
			//-----------------------------------------------
			case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEIN:
				if(!uiFrontMask.activeSelf)
				{
					uiFrontMask.SetActive(true);
				}
				
				// Two-phase fade. The mask rises at 1 per second until it passes 0.7, taking about
				// 0.7 seconds from 0. Then the boss icon rises at 2 per second until it passes 1.
				// Finally the mask is clamped to 0.7 and the message opens.
				if(uiFrontMaskTexture.alpha <= 0.7f)
				{
					uiFrontMaskTexture.alpha += Time.deltaTime;
				}
				else if(pickUpBossTex.GetComponent<UITexture>().alpha <= 1)
				{
					pickUpBossTex.GetComponent<UITexture>().alpha += Time.deltaTime * 2.0f;
				}
				else
				{
					uiFrontMaskTexture.alpha = 0.7f;
					pickUpBossTexFrame.SetActive(true);
					pickUpBossTexFrame.GetComponent<UITexture>().alpha = 1.0f;
					
					// The message box starts at zero width and is tweened to full width over 0.15
					// seconds before mtManager begins the text.
					bossMessageObject.transform.localScale = new Vector3(0.0f,1,1);
					bossMessageObject.SetActive(true);
					
					
					iTween.ScaleTo(bossMessageObject, iTween.Hash("x", 1.0f, "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
					mtManager.startMessage();
					
					mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE;
				}
			break;
			//-----------------------------------------------
			case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE:
				// The icon frame fades at 3 per second and is deactivated once its alpha drops
				// below 0.
				if(pickUpBossTexFrame.activeSelf && pickUpBossTexFrame.GetComponent<UITexture>().alpha >= 0)
				{
					pickUpBossTexFrame.GetComponent<UITexture>().alpha -= Time.deltaTime * 3.0f;
				}
				else
				{
					pickUpBossTexFrame.SetActive(false);
				}
			break;
			//-----------------------------------------------
			case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEOUT:
				// The mask and boss icon both fade at 1.5 per second until the icon's alpha is
				// negative. Then the boss BGM starts and the message elements are hidden.
				if(pickUpBossTex.GetComponent<UITexture>().alpha >= 0)
				{
					if(!uiFrontMask.activeSelf)
					{
						uiFrontMask.SetActive(true);
					}
					uiFrontMaskTexture.alpha -= Time.deltaTime * 1.5f;
					pickUpBossTex.GetComponent<UITexture>().alpha -= Time.deltaTime * 1.5f;
				}
				else
				{
					GameSoundManager.Instance.setBossBattleBgm(masterDataManager.Instance.battleData.battleInfo.BossBgm, masterDataManager.Instance.battleData.battleInfo.BossBgmIntroFlg);
					GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS);
					uiFrontMask.SetActive(false);
					bossMessageObject.SetActive(false);
					pickUpBoss.SetActive(false);
					// ボスキラー確認へ回す
					bossKillerEndNextSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
					// After the message, control resumes at the boss-killer check with the
					// first-attack resume point. The sub-state goes to NONE so this method stays
					// idle.
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK;
					mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_NONE;
				}
			break;
		}
	}
	
	// ボスキラー確認からボスキラー終了までの状態シーケンス
	void BossKillerSeq()
	{
		// CHECK either jumps straight to bossKillerEndNextSeq or runs a short wait, the start
		// effect and the boss-killer action, then jumps there and rearms CHECK.
		switch (subSeqBossKiller)
		{
		case _SUBSEQ_BOSS_KILLER.CHECK:
				// Only a value of exactly 1 triggers the effect; any other value leaves the
				// sub-state at CHECK and resumes the saved sequence.
				if (bossKillerEffect == 1)		// ボスキラーなら演出前待機へ
				{
					// With the wait at 0, EFFECT_WAIT moves on in the first frame with a positive
					// deltaTime, so the effect starts one frame later.
					seqWaitTime = 0.0f;
					subSeqBossKiller = _SUBSEQ_BOSS_KILLER.EFFECT_WAIT;
				}
				else
				{
					mSeq = bossKillerEndNextSeq;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_BOSS_KILLER.EFFECT_WAIT:
				seqWaitTime -= Time.deltaTime;
				if (seqWaitTime < 0.0f)
				{
					subSeqBossKiller = _SUBSEQ_BOSS_KILLER.EFFECT_INIT;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_BOSS_KILLER.EFFECT_INIT:
				// The effect type is assigned before initAutoSkillStartEffect, the same order used
				// for types 16 and 36 further down.
				autoSkillStartEffectType = 27;
				initAutoSkillStartEffect();		// 自動スキル発動演出初期化
				subSeqBossKiller = _SUBSEQ_BOSS_KILLER.EFFECT;
			break;
			//-----------------------------------------------
		case _SUBSEQ_BOSS_KILLER.EFFECT:
				// The boss-killer action's own sequence is rearmed to INIT only after the start
				// effect reports completion.
				if (mainAutoSkillStartEffect() == true)
				{
					m_seq_bossKiller = _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_INIT;
					subSeqBossKiller = _SUBSEQ_BOSS_KILLER.FUNC;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_BOSS_KILLER.FUNC:
				// Once autoSkillBossKiller reports completion, control returns to the saved
				// sequence and CHECK is rearmed for the next use.
				if (autoSkillBossKiller())
				{
					mSeq = bossKillerEndNextSeq;
					subSeqBossKiller = _SUBSEQ_BOSS_KILLER.CHECK;
				}
			break;
		}
	}
	
	// 自動主人公攻撃前スキル発動演出状態シーケンス
	void AutoSkillBeforePazzleSeq()
	{
		// CHECK and FUNC alternate, so each skill found by checkAutoSkillBeforePuzzle is played in
		// turn. When none is left, puzzle selection starts and the sub-state is reset to INIT.
		switch (subAutSkillBefore)
		{
		case _SUBSEQ_AUTO_SKILL_BEFORE.INIT:
				// スキル発動演出用の情報をセット
				if (initAutoSkillBeforePuzzle() == true)
				{
					subAutSkillBefore = _SUBSEQ_AUTO_SKILL_BEFORE.CHECK;
				}
				else
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_AUTO_SKILL_BEFORE.CHECK:
				// スキルチェック
				if (checkAutoSkillBeforePuzzle(out autoSkillBeforePuzzleEffect) == true)
				{
					subAutSkillBefore = _SUBSEQ_AUTO_SKILL_BEFORE.FUNC;
				}
				else
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
					subAutSkillBefore = _SUBSEQ_AUTO_SKILL_BEFORE.INIT;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_AUTO_SKILL_BEFORE.FUNC:
				// スキル演出
				if (autoSkillBeforePuzzle(autoSkillBeforePuzzleEffect) == true)
				{
					subAutSkillBefore = _SUBSEQ_AUTO_SKILL_BEFORE.CHECK;
				}
			break;
		}
	}
	
	// バフ付与フィーバー状態シーケンス
	void AddAttackEffectSeq()
	{
		// The start effect of type 16 plays first. Then the player attack sequence is rearmed to
		// INIT and the add-attack is run.
		switch (subAddAttack)
		{
		case _SUBSEQ_ADD_ATTACK_EFFECT.INIT:
				autoSkillStartEffectType = 16;
				initAutoSkillStartEffect();

				subAddAttack = _SUBSEQ_ADD_ATTACK_EFFECT.EFFECT;
			break;
			//-----------------------------------------------
		case _SUBSEQ_ADD_ATTACK_EFFECT.EFFECT:
				if(mainAutoSkillStartEffect())
				{
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
					subAddAttack = _SUBSEQ_ADD_ATTACK_EFFECT.ATTACK;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_ADD_ATTACK_EFFECT.ATTACK:
				// Called every frame while in ATTACK; this method itself never leaves ATTACK.
				playerAttackMain(_UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK);
			break;
		}
	}
	
	// 追撃攻撃演出状態シーケンス
	void ContinuityAttackSeq()
	{
		switch (subConAttack)
		{
		case _SUBSEQ_CONTINUITY_ATTACK.INIT:
				// If no player unit gets a follow-up attack, control passes straight to the
				// poison-damage check.
				if (checkPlayerUnitContinuityAttack())
				{
					// Effect type 36 is initialised, and the player attack sequence is rearmed
					// before the continuity attack runs in ATTACK.
					autoSkillStartEffectType = 36;
					initAutoSkillStartEffect();
					
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
					subConAttack = _SUBSEQ_CONTINUITY_ATTACK.ATTACK;
				}
				else
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_POISN_DAMAGE_CHECK;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_CONTINUITY_ATTACK.ATTACK:
				playerAttackMain(_UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_CONTINUITY_ATTACK);
			break;
		}
	}
	
	// 毒ダメージ演出状態シーケンス
	void PoisnDamageSeq()
	{
		switch (subPoisnDamage)
		{
		case _SUBSEQ_POISN_DAMAGE.CHECK:
				// 毒チェック
				bool check = false;
				// The loop stops at the first unit with poison turns left.
				for (int i = 0; i < unitData.Length; i++)
				{
					if (unitData[i].badStatusPoisnTern > 0)
					{
						check = true;
						break;
					}
				}
				
				// 毒前の敵ラストチェック処理
				if (check == true)
				{
					// 最終ボスだった場合は 主人公が回復して、ダメージで死亡した時だけ死亡状態になるので、最後だけイレギュラー処理を入れる
					if(enemyList.Count <= 0 &&
						stageNo >= masterDataManager.Instance.battleData.battleInfo.FloorMax - 1)
					{
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_AUTO_SKILL_RECOVER_CHECK;
						subPoisnDamage = _SUBSEQ_POISN_DAMAGE.CHECK;
					}
					else
					{
						// A 0.3-second pause comes before the damage is applied.
						seqWaitTime = 0.3f;
						subPoisnDamage = _SUBSEQ_POISN_DAMAGE.WAIT;
					}
				}
				else
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_AUTO_SKILL_RECOVER_CHECK;
					subPoisnDamage = _SUBSEQ_POISN_DAMAGE.CHECK;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_POISN_DAMAGE.WAIT:
				seqWaitTime -= Time.deltaTime;
				
				if (seqWaitTime < 0.0f)
				{
					subPoisnDamage = _SUBSEQ_POISN_DAMAGE.POISN;
				}
			break;
			//-----------------------------------------------
		case _SUBSEQ_POISN_DAMAGE.POISN:
				// 毒状態ダメージセット
				int poisonDamageSum = 0;
				
				// poisnDamage is summed over every unit, not only the poisoned ones, and applied
				// as one hit. Example: 10, 0 and 25 give 35.
				for (int i = 0; i < unitData.Length; i++)
				{
					poisonDamageSum += unitData[i].poisnDamage;
				}
			
				enemyAttackDamage(-1,poisonDamageSum);
				
				// A one-second wait runs before the HP check, so the damage can be shown first.
				seqWaitTime = 1.0f;
		
				subPoisnDamage = _SUBSEQ_POISN_DAMAGE.POISN_WAIT;
			break;
			//-----------------------------------------------
		case _SUBSEQ_POISN_DAMAGE.POISN_WAIT:
				seqWaitTime -= Time.deltaTime;
				if (seqWaitTime < 0.0f)
				{
					// HP at or below 0 hands over to PlayerDeadSeq; either way the sub-state is
					// reset to CHECK for the next turn.
					if (playerData.hp <= 0)
					{
						PlayerDeadSeq();
					}
					else
					{
						mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_AUTO_SKILL_RECOVER_CHECK;
					}
					subPoisnDamage = _SUBSEQ_POISN_DAMAGE.CHECK;
				}
			break;
		}
	}
}
