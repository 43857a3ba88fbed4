/*
 * Runs the player's side of a battle frame by frame. It animates the HP gauge and HP number toward
 * their target values, and fires auto skills whose trigger is the number of drops cleared in a
 * puzzle turn. It also steps through the attack, recovery and boss-message sequences. Each
 * sequence is a switch on its own state field and moves at most one step per call, so it must be
 * called every frame until it hands control back by setting mSeq or mSeqSkill. playerAttackMain
 * calls bossMessageFanc while a boss death is pending, and bossMessageFanc calls setEnemyDeadAnime
 * for flagged bosses once its fade-out ends. Fields such as playerData, enemyList, moveWait,
 * bossMessageFlg and weakDeadCount carry state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using System;

public partial class GameBattle2 : MonoBehaviour
{
	//HPゲージアニメーション処理
	void hpGaugeAnim ()
	{
		// Each branch eases two values on its own: the gauge fill hpPresentValue (a 0 to 1
		// fraction) toward hpTargetValue, and the shown number hpCount toward hp. The state drops
		// back to _NOMAL only when both have arrived.
		switch (playerData.playerHpState) {
		case _PLAYER_HP_STATE._DMAGE:	//被ダメージ
			// A target below zero is clamped so the drain stops at an empty bar instead of chasing
			// a negative fill.
			if (playerData.hpPresentValue > playerData.hpTargetValue) {
				if (playerData.hpTargetValue < 0) {
					playerData.hpTargetValue = 0;
				}
								
				// The bar drains 0.2 of its full length per second whatever the hit size, so
				// falling from 0.8 to 0.3 takes 2.5 seconds.
				float val = 0.2f * Time.deltaTime;
				playerData.hpPresentValue -= val;
				// Clamping makes the equality check below reachable; an overshoot would leave
				// present below target, the outer test would fail, and the sound channel would
				// never be stopped.
				if (playerData.hpPresentValue < playerData.hpTargetValue) {
					playerData.hpPresentValue = playerData.hpTargetValue;
				}
				unitHpBarRedUisp.fillAmount = playerData.hpPresentValue;
				if (playerData.hpPresentValue == playerData.hpTargetValue) {//ダメージ用のSEが鳴ったてる場合のみ止める
					GameSoundManager.Instance.stopSeChannel(1);
				}
			
				// Only the red bar's fill moves while taking damage, and its value picks the main
				// bar's sprite: at or below 0.25 the first sprite, at or below 0.5 the second,
				// otherwise the third. For example, 0.4 selects quest_ui2_02.
				if (unitHpBarRedUisp.fillAmount <= 0.25f) {
					unitHpBarUisp.spriteName = "quest_ui2_03";
				} else if (unitHpBarRedUisp.fillAmount <= 0.5f) {
					unitHpBarUisp.spriteName = "quest_ui2_02";
				} else {
					unitHpBarUisp.spriteName = "quest_ui2_01";
				}	
			
			}
			
			// The number falls at twice the damage per second, so any hit counts down in about
			// half a second; damage 300 drops 600 per second. The comparisons truncate hpCount to
			// int.
			if (playerData.hp < (int)playerData.hpCount) {
				float num = playerData.damage * Time.deltaTime * 2;
				playerData.hpCount -= num;
				if (playerData.hp > (int)playerData.hpCount) {
					playerData.hpCount = playerData.hp;
				}
				
				playerCurrentHpNum.text = ((int)(playerData.hpCount)).ToString ();
			}
			if (playerData.hp >= (int)playerData.hpCount) {
				playerCurrentHpNum.font = playerHpFont;
			}
			
			// The exact hp text is written at the end so no truncated float value stays on screen.
			if (playerData.hpPresentValue <= playerData.hpTargetValue && playerData.hp >= (int)playerData.hpCount) {
				playerCurrentHpNum.font = playerHpFont;
				playerCurrentHpNum.text = playerData.hp.ToString ();
				playerData.playerHpState = _PLAYER_HP_STATE._NOMAL;
				
			}
			break;
		case _PLAYER_HP_STATE._RECOVER:	//回復
			if (playerData.hpPresentValue < playerData.hpTargetValue) {
				// The target is capped at 1 so recovery never fills past a full bar.
				if (playerData.hpTargetValue > 1) {
					playerData.hpTargetValue = 1;
				}
				
				// With isContinueRecover set, the bar moves twice as fast, while the number below
				// moves three times slower.
				if (isContinueRecover) {
					playerData.hpPresentValue += 0.5f * Time.deltaTime;
				} else {
					playerData.hpPresentValue += 0.25f * Time.deltaTime;
				}
				
				
				if (playerData.hpPresentValue > playerData.hpTargetValue) {
					playerData.hpPresentValue = playerData.hpTargetValue;
				}
				
				// The main and red bars are set to the same fill so the red one stays hidden. The
				// white bar runs 20% ahead but is capped at the target; present 0.5 with target
				// 0.55 gives 0.6, which is clamped to 0.55.
				unitHpBarUisp.fillAmount = playerData.hpPresentValue;
				unitHpBarRedUisp.fillAmount = playerData.hpPresentValue;
				unitHpBarWhiteUisp.fillAmount = playerData.hpPresentValue * 1.2f;
				if (unitHpBarWhiteUisp.fillAmount >= playerData.hpTargetValue) {
					unitHpBarWhiteUisp.fillAmount = playerData.hpTargetValue;
				}
				// The cure effect's x follows the bar's edge: a fill of 0 puts it at -275, and a
				// full bar puts it at HP_GAUGE_X_SCALE - 275.
				float posX = (HP_GAUGE_X_SCALE * playerData.hpPresentValue) - 275f;
				
				gaugeCureEffect.SetActive(true);
				Util.SetLocalX(gaugeCureEffect.transform, posX);
				
				//回復家庭終了時
				if (playerData.hpPresentValue == playerData.hpTargetValue) {
					// Emission stops at once, and the object is switched off one second later so
					// particles already out can finish.
					gaugeCureEffect.GetComponent<ParticleSystem>().Stop();
					StartCoroutine(setActiveDelay(1f, gaugeCureEffect,false));
					GameSoundManager.Instance.stopSeChannel(1);
				}
				
				if (unitHpBarRedUisp.fillAmount <= 0.25f) {
					unitHpBarUisp.spriteName = "quest_ui2_03";
				} else if (unitHpBarRedUisp.fillAmount <= 0.5f) {
					unitHpBarUisp.spriteName = "quest_ui2_02";
				} else {
					unitHpBarUisp.spriteName = "quest_ui2_01";
				}
			}
			
			
			if (playerData.hp > playerData.hpCount) {
				float num = 0;
				
				if (isContinueRecover) {
					// With recover 200 and no continuing recovery, the number rises 300 per second
					// and arrives in about 0.67 seconds.
					num = playerData.recover * Time.deltaTime * 0.5f;
				} else {
					num = playerData.recover * Time.deltaTime * 1.5f;
					
				}
				
				playerData.hpCount += num;
				if (playerData.hp < playerData.hpCount) {
					playerData.hpCount = playerData.hp;
				}
				playerCurrentHpNum.text = ((int)(playerData.hpCount)).ToString ();
			}
			
			
			// Clearing isContinueRecover here makes the next recovery start at the normal rate.
			if (playerData.hpPresentValue >= playerData.hpTargetValue && playerData.hp <= playerData.hpCount) {
				playerData.playerHpState = _PLAYER_HP_STATE._NOMAL;
				isContinueRecover = false;
			}
			break;
		}
		
		// 回復量表示
		if (hpRecoveryValue > hpRecoveryValueCountUp) {
			float num = hpRecoveryValue * Time.deltaTime * 1.5f;
			hpRecoveryValueCountUp += num;
			if (hpRecoveryValue <= hpRecoveryValueCountUp) {
				hpRecoveryValueCountUp = hpRecoveryValue;
			}
			uIHpRecoveryLabel.GetComponent<UILabel>().text = "+" + ((int)(hpRecoveryValueCountUp)).ToString ();
		} 	
	}
	
	//*******************************************************
	//自動スキル(パズル消す)チェック
	//*******************************************************
	void puzzleSkillCheck ()
	{
		// A unit fires only after passing every guard: no sacrifice lock, no bind, no silence, a
		// puzzle skill present, enough drops cleared this turn, and its counter not already at its
		// full effective turn.
		for (int i = 0; i < unitData.Length; i++) {
			//スキルロック中は自動スキルのチェックをしない
		
			if (unitData [i].skillData.actionSkillSacrifice) {
				continue;
			}
	
			//バインド攻撃中は自動スキル発動しない
			if (unitData [i].badStatusBindTern > 0) {
				continue;
			}
			//沈黙状態中は自動スキル発動しない。
			if (unitData [i].badStatusSilenceTern > 0) {
				continue;
			}
			
			if (unitData [i].skillData.puzzleSkillData == null) {
				continue;
			}
						
			//締めのタイミング(Lv)で消したドロップと条件数の確認。
			int _dropIndex = unitData [i].skillData.puzzleSkillData.PuzzleAttribute;
			int _num = 0;
			
			Debug.Log("Attribute " + _dropIndex);
			
			
			// An attribute index outside the array counts drops of every kind. With counts
			// {3,0,5}, attribute -1 gives 8, while attribute 2 gives 5.
			if (_dropIndex < 0 || _dropIndex >= turnDeleteEggNum.Length) {
				for(int j = 0; j < turnDeleteEggNum.Length; j++) {
					_num += turnDeleteEggNum[j];	
				}
			}
		    else {
				_num = turnDeleteEggNum[_dropIndex];				
		    }
			

			if (_num < unitData [i].skillData.puzzleSkillData.PuzzleNum) {
				continue;
			}
			
			//締Lvが効果時間まで達していると再発動させない。
			if (unitData [i].skillData.puzzleSkillEffectiveTurn == unitData [i].skillData.puzzleSkillData.EffectiveTurn) {
				continue;
			}
			
			autoSkillMasterData _sd = unitData [i].skillData.puzzleSkillAutoSkillData;
			//1ターン目で締めがエフェクト時間起動した場合バフをかける
			//パズル攻略が有効になっているかのチェック
			if (unitData [i].skillData.puzzleSkillEffectiveTurn <= 0) {
				
				_setAutoSkillParam(i, _sd, true, stageNo);
				_setAutoSkillParamRecover(i, _sd, true);			
				_setAutoSkillAttack(i, _sd, true);
				_setAutoSkillAddAttack(i, _sd, true);
				_setAutoSkillDefense(i, _sd, true);
				_setAutoSkillHitDamage(i, _sd, true);
				_lotAutoSkillDamageDefense(i, _sd, true);
				_checkAutoSkillInstantDeathGuard(i, _sd, true);
				_checkAutoSkillKonjou(i, _sd, true);
				_checkAutoSkillRefresh(i, _sd, true);
				_checkAutoSkillBossKiller(i, _sd, true);
				_lotAutoSkillBlockDefense(i, _sd, true);
				_lotAutoSkillBadStatusDefense(i, _sd, true);
				// updatePlayerHp runs after all the setters have applied the skill's parameters.
				updatePlayerHp(false);
			}

			unitData [i].skillData.puzzleSkillEffectiveTurn = unitData [i].skillData.puzzleSkillData.EffectiveTurn;
	
			// The shown name comes from the effect when there is one. Otherwise it falls back to
			// SkillName passed through getStringSubstring with "Lv". Names collect in
			// puzzleSkillNameList.
			string _skillname = getAutoSkillName(_sd.Effect);
			if(string.Empty == _skillname) {
				_skillname = getStringSubstring(_sd.SkillName, "Lv");
			}
			puzzleSkillNameList.Add(_skillname);
			//パズル消去演出
			initPuzzleSkillStartEffect(i);
		}
	}

	/// <summary>
	/// Steps one state per call. The later states branch on _type again, so the same _type must be
	/// passed on every call for the whole run.
	/// </summary>
	void playerAttackMain (_UNIT_ATTACK_TYPE _type)
	{
		switch (m_seq_player_attack) {
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT:
			SkillChargeEffectStop();
			// In multiplayer, each early break leaves the state at INIT, so the sync checks are
			// retried on the next frame. When another player's attack is due, the puzzle sequence
			// goes back to selection instead.
			if (m_IsMultiPlay)				//マルチプレイ
			{
				//他人の攻撃タイミングなら待つ
				if (m_MultiPlayMain.WaitPlayerAttackTimer()) {
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
					break;
				}

				//次ターンデータが揃っているかを判定し
				if (m_MultiPlayMain.Sync_MULTI_FINISH_PUZZLE() == false) {
					break;
				}
				
				//攻撃タイミングを確認
				if (m_MultiPlayMain.IsPlayerAttackTiming() == false) {
					break;
				}
				
				
			}

			for (int i = 0; i < unitData.Length; i++) {
				unitData [i].unitThumTex.GetComponent<UITexture>().depth = 10;
				unitData [i].eggLightSprite.depth = 11;
			}
			
			// Resetting attackDamageCount starts each attack's per-enemy count from zero.
			for (int i = 0; i < enemyList.Count; i++) {
				enemyList [i].attackDamageCount = 0;
			}

			unitAttackEffectClear ();
			// Auto-skill attack bonuses are only set up for a normal attack; the other attack
			// types skip them.
			if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL) {		//通常or追加攻撃の場合
				setAutoSkillAttack ();
			}

			attackUnitNum = 0;
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK;
			break;
			
		// The attack routine for _type is called once, and the state moves on right away. The next
		// state does the waiting.
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK:
			if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL) {
				playerTurn ();
				
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER) {
				playerUnitCounter ();
				
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK) {
				playerUnitAddAttack ();
				
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_CONTINUITY_ATTACK) {
				playerUnitContinuityAttack ();
				
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ACTION_SKILL) {
				
				
				//プレイヤー スキル攻撃エフェクト
				setActionSkillAttack ();
				
			}
		
			m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_EFFECT;
			break;
			
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_EFFECT:
		
			// The effect step waits until the unit-state check reports no unit still attacking.
			if (checkUnitState(gb2PlayerUnit._UNIT_STATE._UNIT_STATE_ATTACK) == 0) 
			{	//攻撃側の待機が終わったら			
				// The wait is 0.3 seconds if any enemy took damage and 0 otherwise, so an attack
				// with no damage moves straight on.
				totalDamageDrawWait = 0f;
				
				for(int i = 0; i < enemyList.Count; i++)
				{	//敵キャラの総ダメージ数が1以上なら総ダメージ数表示待ちを行う
					if(enemyList[i].totalDamage > 0)
					{
						totalDamageDrawWait = 0.3f;
						//敵キャラへのダメージ表示演出
						StartCoroutine(enemyTotalDamageUpdate(i, 0.3f));
					}
				}
				
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DAMAGE;
			}
			
			
			break;
			
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DAMAGE:
		
			// The countdown starts from the 0.3 set above, and this state holds until it runs out.
			totalDamageDrawWait -= Time.deltaTime;
			if(totalDamageDrawWait > 0)
			{	//ダメージ表示が終わるまで待つ
				break;
			}
			
			if (checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_DAMAGE) == 0)
			{	//全敵キャラのダメージ状態が終わったら
				
				//攻撃ラベル非表示
				for(int i = 0; i < unitData.Length;i++)
				{
					if(unitData[i].attackLabel.UnitAttackLabel.gameObject.activeSelf)
					{
						// Any running tween is stopped before the new move, so the two don't fight
						// over the unit. The unit then slides back to its dPosition y.
						iTween.Stop(unitData[i].obj);
						iTween.MoveTo( unitData[i].obj, iTween.Hash(
							"y", unitData[i].dPosition.y,
							"time", bombDeleteEffectWait,
							"delay", 0.2f,
							"islocal", true,
							"easetype", iTween.EaseType.linear
							));
						unitData[i].attackLabel.UnitAttackLabel.GetComponent<SpriteAnimCont>().Delay = 0.2f;
						unitData[i].attackLabel.UnitAttackLabel.GetComponent<SpriteAnimCont>().fadeOutStart();
					}
					if(unitData[i].atkEffectiveness.activeSelf)
					{
					unitData[i].atkEffectiveness.GetComponent<SpriteAnimCont>().Delay = 0.2f;
					unitData[i].atkEffectiveness.GetComponent<SpriteAnimCont>().fadeOutStart();

					}
				}
				//コンボラベル非表示					
				if(comboLabelSprite.gameObject.activeSelf)
				{
					comboNumLabel.GetComponent<SpriteAnimCont>().Delay = 0.2f;
					comboNumLabel.GetComponent<SpriteAnimCont>().fadeOutStart();
					comboLabelSprite.GetComponent<SpriteAnimCont>().Delay = 0.2f;
					comboLabelSprite.GetComponent<SpriteAnimCont>().fadeOutStart();
				}

				if (m_IsMultiPlay) {		//マルチプレイ
					//死亡判定(マルチプレイ版：何もしない)
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END;
				} else {
					//死亡判定
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK;
				}

				
				
				
			}
			
			break;
			
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK:

			// With no enemies left, the dead check is skipped.
			if (enemyList.Count <= 0) {		//すでに敵がいない場合
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_END;
				break;
			}
			// Each enemy whose damageHit returns true is handled. bossMessageFlg is not cleared in
			// this loop, so once a boss is flagged, every later pass picks the message state.
			for(int i = 0; i < enemyList.Count(); i++) {
				if (enemyList[i].damageHit())
				{
					if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER && !guiTutorialQuestResult.EnemyAttack)
					{
							// In the tutorial's recovery step, before the enemy attacks, a killed
							// enemy is revived with 1 instead of dying.
							enemyList[i].revival(1);
					}
					else if (enemyList[i].bossFlg)
					{
						bossMessageFlg = true;
						enemyList[i].bossMessageFlg = true;
					}
					else
					{
						enemyList[i].setDeadEffect();
						// weakDeadCount counts kills of enemies whose attackDamageWeakCount is
						// above zero.
						if (enemyList[i].attackDamageWeakCount > 0)
						{
							weakDeadCount++;
						}
						GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._ENEMY_DEAD, false, false, 3 );
					}
				}
				if (bossMessageFlg)
				{
					mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_INIT;
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_MESSAGE;
				}
				else
				{
					// moveWait is counted down in DEAD_END, and only after death and item-drop
					// effects finish.
					moveWait = bombDeleteEffectWait;
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_END;
				}
			}
			break;
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_MESSAGE:

			// bossMessageFanc returns true only at the end of its fade-out, so this state repeats
			// every frame until then.
			if (bossMessageFanc())
			{
				moveWait = 0.2f;
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_END;
				mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_NONE;
			}
			break;
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_END:
			// The death animation is driven every frame while this state lasts.
			mainEnemyDeadAnime();
			if (checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_DEAD) == 0 
				&& checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_ITEM_DROP) == 0) 
			{	//敵キャラの死亡エフェクト、ドロップアイテム出現エフェクトが終わった
				// The wait runs down only once no enemy is still dying or dropping an item.
				moveWait -= Time.deltaTime;

				if (moveWait <= 0) {
					int _deadCount = 0;
					// The loop walks backward so RemoveAt doesn't shift indices still to be
					// visited. enemyDelete takes the index before the list entry is removed.
					for(int i = enemyList.Count - 1; i >= 0; i--) {	//配列削除
						if (enemyList[i].state == gb2Enemy._ENEMY_STATE._ENEMY_STATE_NONE) {
							enemyDelete(i);
							enemyList.RemoveAt(i);
							_deadCount++;
						}
					}
					
					
					if(_deadCount > 0)
					{
						enemyTargetChange();
						changeEnemyPosition();
					
						// The skill reset and check run once per removed enemy, so three kills
						// mean three passes.
						for(int i = 0; i < _deadCount; i++)
						{
							//敵を倒した時のスキルの初期化
							initAutoSkillEnemyDead();
							//敵を倒した時のスキルアニメをかける
							masterDataManager.AUTO_SKILL_EFFECT _anime;
							checkAutoSkillEnemyDead(out _anime);
						}
						// The boss music fades to battle music only when the list is empty and
						// boss music is the track playing.
						if (enemyList.Count == 0 && GameSoundManager.Instance.playingBgm == GameSoundManager._SOUND_BGM._SOUND_BGM_BOSS)
						{//ボスを倒した
							StartCoroutine(BGMFadeOutToChange(GameSoundManager.Instance.bgmVol, GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE));
						}
					}
					else
					{
						// With no enemy removed, the music volume is set back to full.
						GameSoundManager.Instance.changeBGMVolume(1f);
					}
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_MOVE;

				}
			}
			break;


		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_MOVE:		//敵キャラの前詰め移動待ち

			if (checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_MOVE) == 0) {	//全敵キャラの前詰め状態が終わったら

				// Counter and added attacks wait one more second before ending.
				if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER || _type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK) {
					attackEndWait = 1.0f;
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END_WAIT;
				}
				else {
					m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END;
				}
			}
			
			

			break;
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END_WAIT:
			attackEndWait -= Time.deltaTime;
			if (attackEndWait <= 0) {
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END;
			}
			break;
		case _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_END:	//終了

			// The next main sequence depends on which attack ran.
			if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL) {	//通常攻撃
				addScoreEggTurn ();
				//チュートリアル1ステップ中かつ攻撃ステップならチュートリアル1終了ダイアログ表示
				if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ATTACK)
				{
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_1;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
				}
				else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_ATTACK)
				{
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_1;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
				}
				else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_ATTACK)
				{
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_1;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
				}
				else
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_ADD_ATTACK_CHECK;
				}
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER) {	//反撃
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_COUNTER_CHECK;
				subCounter = _SUBSEQ_COUNTER.CHECK;
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK) {//ターン追加攻撃
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_CONTINUITY_ATTACK_CHECK;
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_CONTINUITY_ATTACK) {//連続攻撃
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_POISN_DAMAGE_CHECK;
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ACTION_SKILL) {	//スキル攻撃
				// A magic-counter action skill passes on to the auto-skill refresh check; any
				// other action skill ends the skill subsequence.
				if (autoSkillStartEffectType == (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER)
				{
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_REFRESH_CHECK;
				}
				else
				{
					mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_END;
				}
			} else if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NONE) {	//マルチプレイ
				//シーケンスがSEQ_PLAYER_ATTACK_INIT,SEQ_PLAYER_ATTACK_END以外になると
				//SEQ_PLAYER_ATTACK_INITを通ってマルチプレイ同期がスルーされてしまうので
				//SEQ_PLAYER_ATTACK_INITは通らないようにします。
				//元に戻します
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
				
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_NEXT_STAGE_CHECK;
				
			}
			break;
			
		}
		
	}

	//プレイヤー回復メイン
	void playerRecoverMain ()
	{
		switch (m_seq_player_recover) {
		case _SEQ_PLAYER_RECOVER._SEQ_PLAYER_RECOVER_CHECK:
			// Any positive recovery point goes to the recovery step. This method never leaves END,
			// so a new run needs the field set back to CHECK.
			recoverEggDeletePoint = recoverEggDeleteRecover ();
			if (recoverEggDeletePoint > 0) {
				m_seq_player_recover = _SEQ_PLAYER_RECOVER._SEQ_PUZZLE_RECOVER;
			} else {
				m_seq_player_recover = _SEQ_PLAYER_RECOVER._SEQ_PLAYER_RECOVER_END;
			}
			
			break;
		case _SEQ_PLAYER_RECOVER._SEQ_PUZZLE_RECOVER:
			// The recovery points counted in the check step are applied here, one frame later.
			playerRecover (recoverEggDeletePoint, true);
			m_seq_player_recover = _SEQ_PLAYER_RECOVER._SEQ_PLAYER_RECOVER_END;
			break;
		case _SEQ_PLAYER_RECOVER._SEQ_PLAYER_RECOVER_END:	//終了
			break;
		}
	}

	//ボスの演出関数
	bool bossMessageFanc ()
	{
		// The states run INIT, FADEIN, MESSAGE, FADEOUT. Nothing in this method moves MESSAGE on
		// to FADEOUT.
		switch (mSubSeqBossMessage)
		{
		case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_INIT :
			if( enemyList.Count > 0)
			{
				// The id is padded to four digits, so enemyId 37 loads monster_0037. The first
				// enemy in the list supplies the picture.
				string monsterImageName = "Images/QuestMonster/monster_" + string.Format("{0:0000}", enemyList[0].enemyId);
				Texture texture = AssetManager.LoadTexture(monsterImageName);
				pickUpBossTex.GetComponent<UITexture>().mainTexture = texture;
				pickUpBossTexFrame.GetComponent<UITexture>().mainTexture = texture;
			}
			
			List<string> text = new List<string>();
			// A boss floor with no end message (the tutorial's sets none) has no text to show either.
			if ((masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_BOSS
				|| masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)BattleFloorList.FLOOR_TYPE.FLOOR_TYPE_EVENT_TRESPASSING_BOSS_LAST)	//ボス戦闘とファイナル戦闘の時のみ表示
				&& !string.IsNullOrEmpty(masterDataManager.Instance.battleData.battleFloorLists[stageNo].EndMessage))
			{
				string _str = Misc.AdjustReturnKeyWord(masterDataManager.Instance.battleData.battleFloorLists[stageNo].EndMessage);
				Debug.Log("battleFloorMessage.Message = " + _str);
				text.Add(_str); 
			}
			else
			{
				foreach (BattleFloorMessage battleFloorMessage in masterDataManager.Instance.battleData.battleFloorLists[stageNo].EndMessages)
				{
					Debug.Log("battleFloorMessage.Message = " + battleFloorMessage.Message);
					text.Add(battleFloorMessage.Message); 
				}
			}
			// With no text, the fade-in and message are skipped and the method goes straight to
			// FADEOUT.
			if (0 == text.Count)
			{
				Debug.Log("End None Message Err!!! # FloorId = " + masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorId);
				mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEOUT;
			}
			else
			{
				mtManager.setMessageText(masterDataManager.Instance.battleData.battleFloorLists[stageNo].EndName,text, bossMessageText, "bossMessageFinish");
				ActiveFrontMask(true,0f);
				pickUpBoss.SetActive(true);
				// The boss picture starts fully transparent, and its frame stays hidden until the
				// fade-in ends.
				pickUpBossTex.GetComponent<UITexture>().alpha = 0;
				pickUpBossTexFrame.SetActive(false);
				allUnitBindEffectDestroy();
				allUnitSilenceEffectDestroy();
				mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEIN;
			}
			break;

		case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEIN:
			//フェードイン処理
			if (!uiFrontMask.activeSelf)
			{
				uiFrontMask.SetActive(true);
			}
			// There are two phases: the mask rises 1 per second until it passes 0.7, then the boss
			// picture rises 2 per second until it passes 1. After that, the mask is snapped to
			// exactly 0.7.
			if (uiFrontMaskTexture.alpha <= 0.7f)
			{
				uiFrontMaskTexture.alpha += Time.deltaTime;
			}
			else if (pickUpBossTex.GetComponent<UITexture>().alpha <= 1.0f)
			{
				pickUpBossTex.GetComponent<UITexture>().alpha += Time.deltaTime * 2;
			}
			else
			{
				uiFrontMaskTexture.alpha = 0.7f;
				pickUpBossTexFrame.SetActive(true);
				pickUpBossTexFrame.GetComponent<UITexture>().alpha = 1f; 	
				// The message box starts at zero width and grows to full width over
				// bombDeleteEffectWait.
				bossMessageObject.transform.localScale = new Vector3(0f,1f,1f);
				bossMessageObject.SetActive(true);
				iTween.ScaleTo(bossMessageObject, iTween.Hash(
					"x", 1f,
					"time", bombDeleteEffectWait*1.0f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
					));
				mtManager.startMessage();
				mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE;
			}
			break;

		case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE:
			// The frame fades at 3 per second, about a third of a second, and then is switched
			// off.
			if (pickUpBossTexFrame.activeSelf && pickUpBossTexFrame.GetComponent<UITexture>().alpha >= 0)
			{
				pickUpBossTexFrame.GetComponent<UITexture>().alpha -= Time.deltaTime * 3;
			}
			else
			{
				pickUpBossTexFrame.SetActive(false);
			}
			break;
		case _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEOUT:

			//フェードアウト処理
			if (pickUpBossTex.GetComponent<UITexture>().alpha >= 0)
			{
				if (!uiFrontMask.activeSelf)
				{
					uiFrontMask.SetActive(true);
				}
				uiFrontMaskTexture.alpha -= Time.deltaTime * 1.5f;
				pickUpBossTex.GetComponent<UITexture>().alpha -= Time.deltaTime * 1.5f;
			}
			else
			{
				uiFrontMask.SetActive(false);
				bossMessageObject.SetActive(false);
				pickUpBoss.SetActive(false);
				
				// Bosses flagged during the dead check only die here, with the boss death
				// animation.
				for(int i = 0; i < enemyList.Count(); i++)
				{
					if (enemyList[i].bossMessageFlg)
					{
						enemyList[i].setDeadEffect();
						setEnemyDeadAnime(i);
						if (enemyList[i].attackDamageWeakCount > 0)
						{
							weakDeadCount++;
						}
					}
				}
				GameSoundManager.Instance.changeBGMVolume(0.5f);
				GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_AROUSAL_BOSS_DEAD, false, false, 3 );
				bossMessageFlg = false;
				// True is returned once, with bossMessageFlg cleared, so the next dead check
				// starts without a pending boss.
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// The three boss materials are shared fields, so each call overwrites their texture and
	/// properties. HasProperty skips any property a material's shader lacks.
	/// </summary>
	void setEnemyDeadAnime(int _enemy)
	{
		////エフェクトが龍が開始になる瞬間はボスだけ消さなければいけないので
		////ボスの消すマテリアルを用意している。
		if (bossDeadMaterial1.HasProperty("_efcPos"))
		{
			bossDeadMaterial1.SetFloat("_efcPos", enemyList[_enemy].bossDeleteEffectVal);
		}
		if (bossDeadMaterial2.HasProperty("_efcPos"))
		{
			bossDeadMaterial2.SetFloat("_efcPos", enemyList[_enemy].bossDeleteEffectVal);
		}

		if (bossDeadMaterial1.HasProperty("_slopeLevel"))
		{
			bossDeadMaterial1.SetFloat("_slopeLevel", 18f);
		}
		if (bossDeadMaterial2.HasProperty("_slopeLevel"))
		{
			bossDeadMaterial2.SetFloat("_slopeLevel", 18f);
		}

		//ボスの死亡エフェクト
		enemyList[_enemy].bossDeadAnime = (GameObject)Instantiate(bossDeadSpriteStudioAnime);
		enemyList[_enemy].bossDeadAnime.transform.parent = enemyPanel.transform;
		enemyList[_enemy].bossDeadAnime.transform.localPosition = new Vector3(
			enemyList[_enemy].getLocalPos().x - 320f,
			enemyList[_enemy].getLocalPos().y + 180f,
			0
		);
		enemyList[_enemy].bossDeadAnime.transform.localScale = new Vector3(1f, 1f, 1f);
		
		string monsterImageName = "Images/QuestMonster/monster_" + string.Format("{0:0000}", enemyList[_enemy].enemyId);
		Texture texture = AssetManager.LoadTexture(monsterImageName);
		
		bossDeadMaterial1.mainTexture = texture;
		bossDeadMaterial2.mainTexture = texture;
		bossDeadMaterial3.mainTexture = texture;
		// The animation starts from frame 0 and is set to one play. The enemy object is hidden, so
		// only the animation is seen.
		enemyList[_enemy].bossDeadAnime.GetComponent<SsSprite>().Animation = _ssDatabase.GetAnime("BossDead_ssa");
		enemyList[_enemy].bossDeadAnime.GetComponent<SsSprite>().AnimFrame = 0;
		enemyList[_enemy].bossDeadAnime.GetComponent<SsSprite>().Play();
		enemyList[_enemy].bossDeadAnime.GetComponent<SsSprite>().PlayCount = 1;
		enemyList[_enemy].bossDeadAnime.SetActive(true);
		enemyList[_enemy].obj.SetActive(false);
		
	}
	
}
