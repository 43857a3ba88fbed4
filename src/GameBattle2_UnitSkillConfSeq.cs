/*
 * Runs the per-call sub-state machines for the puzzle battle's automatic skill phases (auto
 * recover, counter, HP-triggered effects, egg refresh), the enemy info overlay, the unit skill
 * window and the in-battle shop. Each method switches on its own sub-state field and advances it
 * at most one step per call, then hands control on by assigning mSeq. They share seqWaitTime as a
 * countdown reduced by Time.deltaTime, and autoSkillStartEffectType, which is set before
 * initAutoSkillStartEffect; mainAutoSkillStartEffect is then polled until it returns true. Shop
 * purchases finish through named callbacks that set subSeqShop.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
using System.Linq;


public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Auto-recover phase. Every path out of this method sets subAutoRecover back to CHECK, so the
	/// next entry starts by recomputing the heal.
	/// </summary>
	private void AutoSkillRecoverSeq()
	{
		switch (subAutoRecover) {
		case _SUBSEQ_AUTO_RECOVER.CHECK:
			// The amount is kept in a field because RECOVER, or the delayed callback in
			// EFFECT_INIT, reads it on a later call.
			autoSkillRecoverPoint = autoSkillEggDeleteRecover();
			if (autoSkillRecoverPoint > 0) {
				// With no enemies left on the last floors, the heal is skipped. For example, with
				// FloorMax 5, stageNo 4 or more goes straight to the enemy turn.
				if (enemyList.Count <= 0 &&
					stageNo >= masterDataManager.Instance.battleData.battleInfo.FloorMax - 1) {
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
					subAutoRecover = _SUBSEQ_AUTO_RECOVER.CHECK;
				} else {
					subAutoRecover = _SUBSEQ_AUTO_RECOVER.EFFECT_INIT;
				}
			} else {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
				subAutoRecover = _SUBSEQ_AUTO_RECOVER.CHECK;
			}
			break;
			
		case _SUBSEQ_AUTO_RECOVER.EFFECT_INIT:
			if (enemyList.Count <= 0) {
				// With the enemy list empty, the effect, heal and labels run 0.7 seconds later in
				// a coroutine while mSeq moves on at once. The lambda reads autoSkillRecoverPoint
				// when it runs, not when it is scheduled.
				StartCoroutine(WaitCoroutine(0.7f, () => {
					autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_RECOVER;
					initAutoSkillStartEffect();
					mainAutoSkillStartEffect();
					playerRecover(autoSkillRecoverPoint, true);
					
					for (int i = 0; i < unitData.Length; i++) {
						if (unitData[i].skillData.autoRecoverPoint > 0) {
							unitData[i].setUnitRecoverLabelPoint(unitData[i].skillData.autoRecoverPoint);
						}
					}
				}
					               ));
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
				subAutoRecover = _SUBSEQ_AUTO_RECOVER.CHECK;
			} else {
				// With enemies present, the effect is only initialized here and is then polled in
				// EFFECT_RECOVER before the heal is applied.
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_RECOVER;
				initAutoSkillStartEffect();
				subAutoRecover = _SUBSEQ_AUTO_RECOVER.EFFECT_RECOVER;
			}

			break;
			
		case _SUBSEQ_AUTO_RECOVER.EFFECT_RECOVER:
			if (mainAutoSkillStartEffect()) {
				subAutoRecover = _SUBSEQ_AUTO_RECOVER.RECOVER;
			}
			break;
			
		case _SUBSEQ_AUTO_RECOVER.RECOVER:
			// The party is healed by the summed amount, and each unit with a positive
			// autoRecoverPoint shows its own share on its label.
			playerRecover(autoSkillRecoverPoint, true);
			for (int i = 0; i < unitData.Length; i++) {
				if (unitData[i].skillData.autoRecoverPoint > 0) {
					unitData[i].setUnitRecoverLabelPoint(unitData[i].skillData.autoRecoverPoint);
				}
			}
			// One second hold so the heal labels can be seen before the enemy turn.
			seqWaitTime = 1.0f;
			subAutoRecover = _SUBSEQ_AUTO_RECOVER.RECOVER_WAIT;
			break;
			
		case _SUBSEQ_AUTO_RECOVER.RECOVER_WAIT:
			seqWaitTime -= Time.deltaTime;
			// Leaves only once the countdown is below zero. At 60 frames per second, the 1.0 set
			// in RECOVER runs out after about 61 calls.
			if (seqWaitTime < 0) {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
				subAutoRecover = _SUBSEQ_AUTO_RECOVER.CHECK;
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Counter phase. If checkPlayerUnitCounter is false, control goes to the refresh check.
	/// Otherwise, after a one-second wait, a unit with a pending magic counter is routed into the
	/// skill sequence; without one, the counter attack effect plays and then drives
	/// playerAttackMain.
	/// </summary>
	private void CounterCheck()
	{
		switch (subCounter) {
		case _SUBSEQ_COUNTER.CHECK:
			if (checkPlayerUnitCounter()) {
				seqWaitTime = 1;
				subCounter = _SUBSEQ_COUNTER.EFEECT_WAIT;
			} else {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_REFRESH_CHECK;
			}
			break;
			
		case _SUBSEQ_COUNTER.EFEECT_WAIT:
			seqWaitTime -= Time.deltaTime;
			
			if (seqWaitTime < 0) {
				subCounter = _SUBSEQ_COUNTER.EFFECT_INIT;
			}
			break;
			
		case _SUBSEQ_COUNTER.EFFECT_INIT:
			bool attFlag = false;
			// Picks the lowest-index unit whose autoMagicCounterTarget is 0 or more and makes it
			// skillSelectUnit for UnitSkillConfSeq.
			for (int j = 0; j < unitData.Length; j++) {
				if (unitData[j].skillData.autoMagicCounterTarget >= 0) {
					skillSelectUnit = j;
					attFlag = true;
					break;
				}
			}
			
			if (attFlag) {
				// AOE_HEAL here is the marker that SKILL_INIT in UnitSkillConfSeq checks to tell
				// this counter path apart from a skill the player picked.
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_AOE_HEAL;
				seqWaitTime = 0.8f;
				subCounter = _SUBSEQ_COUNTER.EFFECT_INIT_WAIT;
			} else {
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_COUNTER;
				subCounter = _SUBSEQ_COUNTER.COUNTER_EFFECT;
			}
			
			// Runs after the type is set in either branch, because the init uses the current
			// autoSkillStartEffectType.
			initAutoSkillStartEffect();
			break;
			
		case _SUBSEQ_COUNTER.EFFECT_INIT_WAIT:
			seqWaitTime -= Time.deltaTime;
			
			if (seqWaitTime < 0) {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT;
				subCounter = _SUBSEQ_COUNTER.CHECK;
				// Entering at SKILL_INIT skips the confirmation window, so the skill fires
				// directly for the unit chosen above.
				subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL_INIT;
			}
			break;
			
		case _SUBSEQ_COUNTER.COUNTER_EFFECT:
			if (mainAutoSkillStartEffect()) {
				// The player attack sequence is reset to INIT so that playerAttackMain starts a
				// fresh counter attack.
				m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_INIT;
				subCounter = _SUBSEQ_COUNTER.COUNTER;
			}
			break;
			
		case _SUBSEQ_COUNTER.COUNTER:
			// This state changes neither subCounter nor mSeq itself, so each call keeps driving
			// playerAttackMain with the counter type.
			playerAttackMain(_UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER);
			break;
		}
	}
	
	/// <summary>
	/// HP-triggered effects, checked in priority order: few, max, upper, lower, then the
	/// boss-killer flag. The first match picks the effect type, and every match shares the same
	/// wait, effect and autoSkillBossKiller path. With no match, the current HP is recorded in
	/// beforeHp and the player turn begins.
	/// </summary>
	private void HpPowerCheck()
	{
		switch (subHpCheck) {
		case _SUBSEQ_HP_CHECK.CHECK:
			if (checkAutoSkillHpFewParam()) {
				// A zero wait makes EFEECT_WAIT last one call: 0 minus any positive deltaTime is
				// below zero on the next call.
				seqWaitTime = 0;
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_POWER_UP;
				subHpCheck = _SUBSEQ_HP_CHECK.EFEECT_WAIT;
			} else if (checkAutoSkillHpMaxParam()) {
				seqWaitTime = 0;
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_CHANGE_COLOR_AED;
				subHpCheck = _SUBSEQ_HP_CHECK.EFEECT_WAIT;
			} else if (checkAutoSkillHpUpperParam()) {
				seqWaitTime = 0;
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_FURIOUS;
				subHpCheck = _SUBSEQ_HP_CHECK.EFEECT_WAIT;
			} else if (checkAutoSkillHpLowerParam()) {
				seqWaitTime = 0;
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_DESPERATION;
				subHpCheck = _SUBSEQ_HP_CHECK.EFEECT_WAIT;
			} else if (bossKillerEffect == 1) {
				// Moving bossKillerEffect from 1 to 2 means this branch matches once, until
				// something sets it back to 1.
				bossKillerEffect++;
				seqWaitTime = 0;
				autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_DEMON_KILLER;
				subHpCheck = _SUBSEQ_HP_CHECK.EFEECT_WAIT;
			} else {
				beforeHp = playerData.hp;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_TERN;
			}
			break;
			
		case _SUBSEQ_HP_CHECK.EFEECT_WAIT:
			seqWaitTime -= Time.deltaTime;
			
			if (seqWaitTime < 0) {
				subHpCheck = _SUBSEQ_HP_CHECK.EFFECT_INIT;
			}
			break;
			
		case _SUBSEQ_HP_CHECK.EFFECT_INIT:
			initAutoSkillStartEffect();
			subHpCheck = _SUBSEQ_HP_CHECK.POWER_EFFECT;
			break;
			
		case _SUBSEQ_HP_CHECK.POWER_EFFECT:
			if (mainAutoSkillStartEffect()) {
				// m_seq_bossKiller is reset so autoSkillBossKiller starts from INIT. POWER polls
				// it until it returns true.
				m_seq_bossKiller = _SEQ_AUTO_BOSS_KILLER._SEQ_AUTO_BOSS_KILLER_INIT;
				subHpCheck = _SUBSEQ_HP_CHECK.POWER;
			}
			break;
			
		case _SUBSEQ_HP_CHECK.POWER:
			if (autoSkillBossKiller()) {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_TERN;
			}
			break;
		}
	}
	
	/// <summary>
	/// Egg refresh. It fires only when eggAppearRefresh is set and the count of eggs of
	/// eggAppearRefreshAttribute is at or below eggAppearRefreshAttributeNum; for example, 2 eggs
	/// against a threshold of 3 triggers it, but 4 does not. Every other case goes on to the
	/// shuffle check.
	/// </summary>
	private void RefreshCheck()
	{
		switch (subRefresh) {
		case _SUBSEQ_REFRESH.CHECK:
			if (eggAppearRefresh) {
				int colorNum = getEggColorNum(eggAppearRefreshAttribute);
				if (colorNum <= eggAppearRefreshAttributeNum) {
					seqWaitTime = 0;
					subRefresh = _SUBSEQ_REFRESH.EFEECT_WAIT;
				} else {
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
				}
			} else {
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
			}
			break;
			
		case _SUBSEQ_REFRESH.EFEECT_WAIT:
			seqWaitTime -= Time.deltaTime;
			
			if (seqWaitTime < 0) {
				subRefresh = _SUBSEQ_REFRESH.EFFECT_INIT;
			}
			break;
			
		case _SUBSEQ_REFRESH.EFFECT_INIT:
			autoSkillStartEffectType = GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_PAINT_YELLOW;
			initAutoSkillStartEffect();
			subRefresh = _SUBSEQ_REFRESH.REFRESH_EFFECT;
			break;
			
		case _SUBSEQ_REFRESH.REFRESH_EFFECT:
			if (mainAutoSkillStartEffect()) {
				// The refresh sequence is reset to INIT before REFRESH polls autoSkillRefresh.
				m_seq_refresh = _SEQ_AUTO_REFRESH._SEQ_AUTO_REFRESH_INIT;
				subRefresh = _SUBSEQ_REFRESH.REFRESH;
			}
			break;
			
		case _SUBSEQ_REFRESH.REFRESH:
			if (autoSkillRefresh()) {
				// Clearing the flag stops the refresh from firing again until it is set anew. The
				// sub-state is also reset, so the next entry starts at CHECK.
				eggAppearRefresh = false;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
				subRefresh = _SUBSEQ_REFRESH.CHECK;
			}
			break;
		}
	}

	/// <summary>
	/// Enemy info overlay. It fades the front mask up to 0.7 alpha at 7 per second (about 0.1 s),
	/// waits for a touch, then fades the mask out, hides it and returns to the puzzle or the
	/// tutorial.
	/// </summary>
	private void EnemyDescriptionSeq()
	{
		switch (subEnemyDescription) {
		case _SUBSEQ_ENEMY_DESCRIPTION.INIT:
			if (uiFrontMaskTexture.alpha <= 0.7f) {
				uiFrontMaskTexture.alpha += Time.deltaTime * 7.0f;
			} else {
				uiFrontMaskTexture.alpha = 0.7f;
				subEnemyDescription = _SUBSEQ_ENEMY_DESCRIPTION.FUNC;
			}
			break;

		case _SUBSEQ_ENEMY_DESCRIPTION.FUNC:
			// A touchStart of -1000 on either axis counts as no touch, so only a real touch closes
			// the overlay.
			if(touchStart.x != -1000 && touchStart.y != -1000)
			{
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_OUT, false, false);
				subEnemyDescription = _SUBSEQ_ENEMY_DESCRIPTION.END;
			}
			break;

		case _SUBSEQ_ENEMY_DESCRIPTION.END:
			// The fade-out continues while alpha is still 0 or more. The mask is hidden and the
			// sequence chosen only on the call after that.
			if (uiFrontMaskTexture.alpha >= 0.0f) {
				uiFrontMaskTexture.alpha -= Time.deltaTime * 7.0f;
			} else {
				uiFrontMask.SetActive(false);
				
				if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
				   guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_INFO)
				{
					// In the first tutorial's enemy-info step, control passes to the tutorial
					// result sequence instead of fading the detail window out.
					guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_1_2;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
				}
				else
				{
					windowFadeOutAnim(enemyDetailWindowParent, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
				}
				
				// Reset so the next time the overlay opens, it fades in from INIT again.
				subEnemyDescription = _SUBSEQ_ENEMY_DESCRIPTION.INIT;
			}
			break;
		}
	}
	
	/// <summary>
	/// Unit skill window and skill use. INIT fills the window for skillSelectUnit and leaves it in
	/// WAIT. SKILL_INIT spends the skill and starts its effect. SKILL_EFFECT and SKILL then hand
	/// each call to skillEffectAnim and skillMain.
	/// </summary>
	private void UnitSkillConfSeq()
	{
		switch (subUnitSkillConf) {
		case _SUBSEQ_UNIT_SKILL_CONF.INIT:
			// An index outside unitData cancels the window and restarts the puzzle play
			// sub-sequence from INIT.
			if (skillSelectUnit < 0 || skillSelectUnit >= unitData.Length) {
				mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
				mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
				subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.INIT;
			} else {
				if (unitData[skillSelectUnit].skillData.actionSkillData != null) {
					puzzleBgInVisible();
					
					skillWindowPrefabParent.transform.localPosition = Vector3.zero;
					skillWindowPrefab.transform.localPosition = Vector3.zero;
					// The parent takes the unit's position and the child is offset by its
					// negative. For example, a unit at (120,-40,0) gives the child (-120,40,0), so
					// with an unscaled, unrotated parent the window stays at the origin.
					skillWindowPrefabParent.transform.localPosition = unitData[skillSelectUnit].obj.transform.localPosition;


					Vector3 parentPos = skillWindowPrefabParent.transform.localPosition;
					Vector3 pos = skillWindowPrefab.transform.localPosition;

					pos += -parentPos;

					skillWindowPrefab.transform.localPosition = pos;

					windowFadeinAnim(skillWindowPrefabParent, "animFinishUnloadUnusedAssets");
					SW_buttonUse.SetActive(true);
					int rareNum = masterDataManager.Instance.getMonsterMasterData(unitData[skillSelectUnit].monsterID).Rare;
					SW_RareNumLabel.GetComponent<UILabel>().text = rareNum.ToString();
					SW_RareSprite.GetComponent<UISprite>().spriteName = GameBattle2Constant.instance.getRareSpriteName(rareNum);
					SW_RareSprite.GetComponent<UISprite>().MakePixelPerfect();
					SW_RareSprite.transform.localScale = new Vector3(SW_RareSprite.transform.localScale.x * 0.8f, SW_RareSprite.transform.localScale.y * 0.8f, 1.0f);
					
					SW_tribeIcon.GetComponent<UISprite>().spriteName = GameBattle2Constant.instance.getTribeSpriteName((int)unitData[skillSelectUnit].tribe);
					SW_tribeName.GetComponent<UILabel>().text = masterDataManager.Instance.monsterTribeName[(int)unitData[skillSelectUnit].tribe];
					SW_Attribute.GetComponent<UISprite>().spriteName = GameBattle2Constant.instance.getAttributeSpriteName((int)unitData[skillSelectUnit].attribute);
					SW_hpNum.GetComponent<UILabel>().text = unitData[skillSelectUnit].getHp().ToString();
					SW_atkNum.GetComponent<UILabel>().text = unitData[skillSelectUnit].getAttackPower().ToString();
					SW_magicNum.GetComponent<UILabel>().text = unitData[skillSelectUnit].getMagic().ToString();
					SW_monsterName.GetComponent<UILabel>().text = masterDataManager.Instance.getMonsterMasterData(unitData[skillSelectUnit].battlePlayerMonsterItem.MonsterId).MonsterName;
					SW_ActionSkillName.GetComponent<UILabel>().text = unitData[skillSelectUnit].skillData.actionSkillData.SkillName;
					SW_ActionSkillDescription.text = Misc.AdjustKeywardColorForNgui(unitData[skillSelectUnit].skillData.actionSkillData.SkillDescription);
					SW_skillUnitTex.GetComponent<UITexture>().mainTexture = unitData[skillSelectUnit].thumUnitTexture;
					
					// Effect values 6 and 7 select the second button sprite set and title; all
					// other values use the first set.
					switch (unitData[skillSelectUnit].skillData.actionSkillData.Effect) {
					case 6:
					case 7:
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_skill_btn_02";
						SW_ButtonUseBackgroundLight.GetComponent<UISprite>().spriteName = "quest02_skill_btn_02_1";
						SW_buttonUseTitle.GetComponent<UILabel>().text = "回復スキルを使う";
						break;
					
					default:
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_skill_btn_01";
						SW_ButtonUseBackgroundLight.GetComponent<UISprite>().spriteName = "quest02_skill_btn_01_1";
						SW_buttonUseTitle.GetComponent<UILabel>().text = "アクションスキルを使う";
						break;
					}
					
					// Button states are checked in order: already used, sealed (effect 34 or
					// silence turns remaining), effect 21 in multiplayer, fully charged (charge 0
					// or less), then still charging. Only the charged branch enables the button,
					// and only the multiplayer branch plays no sound.
					if (!checkUseActionSkill(skillSelectUnit)) {
						SW_turnParent.SetActive(false);
						SW_buttonUseTitle.SetActive(true);
						SW_buttonUseTitle.GetComponent<UILabel>().text = "アクションスキル使用済";
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_menu_btn_no_use_skill";
						SW_ButtonUseBackgroundLight.SetActive(false);
						SW_buttonUse.GetComponent<UIButton>().isEnabled = false;
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN, false, false);
					} else if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 34 || unitData[skillSelectUnit].badStatusSilenceTern > 0) {
						SW_turnParent.SetActive(false);
						SW_buttonUseTitle.SetActive(true);
						SW_buttonUseTitle.GetComponent<UILabel>().text = "封印されている";
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_menu_btn_no_use_skill";
						SW_ButtonUseBackgroundLight.SetActive(false);
						SW_buttonUse.GetComponent<UIButton>().isEnabled = false;
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN, false, false);
					} else if (m_IsMultiPlay && unitData[skillSelectUnit].skillData.actionSkillData.Effect == 21) {
						SW_turnParent.SetActive(false);
						SW_buttonUseTitle.SetActive(true);
						SW_buttonUseTitle.GetComponent<UILabel>().text = "使用不可";
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_menu_btn_no_use_skill";
						SW_ButtonUseBackgroundLight.SetActive(false);
						SW_buttonUse.GetComponent<UIButton>().isEnabled = false;
					} else if (unitData[skillSelectUnit].skillData.actionSkillCharge <= 0) {
						SW_turnParent.SetActive(false);
						SW_buttonUseTitle.SetActive(true);
						SW_ButtonUseBackgroundLight.SetActive(true);
						SW_ButtonUseBackgroundLight.GetComponent<UnitLightAnim>().animStart();
						SW_buttonUse.GetComponent<UIButton>().isEnabled = true;
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN, false, false);
					} else {
						SW_turnParent.SetActive(true);
						// While charging, the remaining charge count is shown in place of the
						// button title.
						SW_actionSkillTurnNumText.GetComponent<UILabel>().text = unitData[skillSelectUnit].skillData.actionSkillCharge.ToString();
						SW_buttonUseTitle.SetActive(false);
						SW_buttonUseBackground.GetComponent<UISprite>().spriteName = "quest02_menu_btn_no_use_skill";
						SW_ButtonUseBackgroundLight.SetActive(false);
						SW_buttonUse.GetComponent<UIButton>().isEnabled = false;
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN, false, false);
					}

					// The auto-skill toggle appears only when there are exactly two auto skills
					// and the second has a positive id.
					if (unitData[skillSelectUnit].skillData.autoSkillDataList.Count == 2 &&
						unitData[skillSelectUnit].skillData.autoSkillDataList[1].id > 0) {
						SW_AutoSkillButton.SetActive(true);
					} else {
						SW_AutoSkillButton.SetActive(false);
					}
					// The view index and flip are reset, so each opening shows the first auto
					// skill.
					SW_AutoSkillViewIndex = 0;
					SW_AutoSkillButtonBackground.flip = UIBasicSprite.Flip.Nothing;
					if (unitData[skillSelectUnit].skillData.autoSkillDataList[0] != null &&
						unitData[skillSelectUnit].skillData.autoSkillDataList[0].id >= 0) {
						SW_AutoSkillName.GetComponent<UILabel>().text = unitData[skillSelectUnit].skillData.autoSkillDataList[0].data.SkillName;
						SW_AutoSkillDescription.text = Misc.AdjustKeywardColorForNgui(unitData[skillSelectUnit].skillData.autoSkillDataList[0].data.SkillDescription);
					} else {
						SW_AutoSkillName.GetComponent<UILabel>().text = string.Empty;
						SW_AutoSkillDescription.text = "スキルなし";
					}
					
					if (unitData[skillSelectUnit].skillData.puzzleSkillData != null) {
						SW_PuzzleSkillName.GetComponent<UILabel>().text = unitData[skillSelectUnit].skillData.puzzleSkillData.SkillName;
						SW_PuzzleSkillDescription.text = Misc.AdjustKeywardColorForNgui(unitData[skillSelectUnit].skillData.puzzleSkillData.SkillDescription);
					} else {
						SW_PuzzleSkillName.GetComponent<UILabel>().text = string.Empty;
						SW_PuzzleSkillDescription.text = "アビリティなし";
					}
					
					//チュートリアル用
					if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
					   guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_SELECT)
					{
						// Moving the tutorial step forward and disabling close makes the player
						// use the skill. SKILL_INIT enables close again and moves the step once
						// more.
						guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_CONF;
						SW_buttonClose.GetComponent<UIButton>().isEnabled = false;
					}
					else if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
					        guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_SELECT)
					{
						guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_CONF;
						SW_buttonClose.GetComponent<UIButton>().isEnabled = false;
					}
					
					
					// The mask starts fully transparent black so that WAIT can fade it in.
					uiFrontMaskTexture.alpha = 0.0f;
					uiFrontMaskTexture.color = Util.convertColor(0.0f, 0.0f, 0.0f, 0.0f);
					// WAIT only fades the mask toward 0.7 at 5 per second and turns the mask on at
					// the cap. This method never moves out of WAIT itself.
					subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.WAIT;
				} else {
					skillSelectUnit = -1;
					mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
				}
			}

			break;


		case _SUBSEQ_UNIT_SKILL_CONF.WAIT:
			if (uiFrontMaskTexture.alpha < 0.7f) {
				uiFrontMaskTexture.alpha += Time.deltaTime * 5.0f;
			} else {
				uiFrontMask.SetActive(true);
				uiFrontMaskTexture.alpha = 0.7f;
			}

			break;

		case _SUBSEQ_UNIT_SKILL_CONF.SKILL_INIT:
			//チュートリアル用
			if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
			   guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_CONF)
			{
				SW_buttonClose.GetComponent<UIButton>().isEnabled = true;
				guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_USE;
			}
			else if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
			   guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_CONF)
			{
				SW_buttonClose.GetComponent<UIButton>().isEnabled = true;
				guiTutorialQuestResult.pzlTutorial1Step = GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_USE;
			}
			
			// Both the use count and the battle-wide skillCount go up before the effect plays, for
			// a window use and a counter-triggered use alike.
			unitData[skillSelectUnit].skillData.actionSkillUseNum++;
			skillCount++;
			
			// A skill the player picked clears its charge and closes the window. A
			// counter-triggered use (AOE_HEAL) keeps its charge and clears the unit's counter
			// fields, so CounterCheck will not pick the same unit again.
			if (autoSkillStartEffectType != GameBattle2Constant._AUTO_SKILL_START_EFFECT_TYPE._AUTO_SKILL_START_EFFECT_TYPE_AOE_HEAL) {
				unitData[skillSelectUnit].clearSkillCharge();
				windowFadeOutAnim(skillWindowPrefabParent, _SEQ_PUZZLE._SEQ_PUZZLE_NONE);
			} else {
				unitData[skillSelectUnit].skillData.autoMagicCounterTarget = -1;
				unitData[skillSelectUnit].skillData.autoMagicCounter = false;
			}

			if (m_IsMultiPlay) {
				// In multiplayer, one ACTION command with the skill id and monster id is sent for
				// this use.
				List<APISocketParameterMultiCommandList> lstPrm = new List<APISocketParameterMultiCommandList> ();
				APISocketParameterMultiCommandList prm = new APISocketParameterMultiCommandList ();
				prm.command.categoryType = APISocketMultiCommand.CATEGORY_TYPE.ACTION;
				prm.command.categoryId = unitData[skillSelectUnit].skillData.actionSkillData.SkillID;
				prm.command.monsterId = unitData[skillSelectUnit].monsterID;
				lstPrm.Add (prm);
				m_MultiPlayMain.Send_MULTI_COMMAND (lstPrm);
			}

			subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL_EFFECT;
			// The skill animation sub-sequence is reset so skillEffectAnim starts from its init
			// step.
			mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_INIT;
			break;
			
		case _SUBSEQ_UNIT_SKILL_CONF.SKILL_EFFECT:
			skillEffectAnim();
			break;
			
		case _SUBSEQ_UNIT_SKILL_CONF.SKILL:
			skillMain();
			
			break;
		}
	}
	
	/// <summary>
	/// Shop sub-sequence. INIT may offer the first-sale item through a dialog. SHOP_INIT fills
	/// prices and fades the shop in. PURCHASE sends the chosen item's request. The idle states wait
	/// for callbacks or for outside code to change subSeqShop.
	/// </summary>
	private void ShopSeq()
	{
		switch (subSeqShop) {
		case _SUBSEQ_PUZZLE_SHOP.INIT:
			// 初回のみの購入ならダイアログ出して
			ShopData shopData = masterDataManager.Instance.shopData;
			if(shopData.IsFirstSaleValid)
			{
				// OK buys the first-sale product, through the store when IsUseStorePurchase is set
				// and through API 1701 otherwise. Any other button goes on to the normal shop.
				GUIMain.ShowCommonDialog((iButton) =>
			                         {
					if (iButton == (int)GUIDialogFit3.FIT3_SELECT_BTN.OK)
					{
						if(APIAgent.Instance.IsUseStorePurchase)
						{
							// The callbacks are given as method-name strings together with this.
							// purchaseShopSuccess_First and purchaseShopError below carry those
							// names.
							APIAgent.Instance.AccessPurchase(shopData.shopStarPieceUserDataForFirst.ProductId, this, "purchaseShopSuccess_First", "purchaseShopError");
						}
						else
						{
							APIAccessParameter prmApi = new APIAccessParameter();
							prmApi.m_nShopAssetIdForPurchase = shopData.shopStarPieceUserDataForFirst.ShopAssetId;
							APIAgent.Instance.Access(1701, this, "purchaseShopSuccess_First", "purchaseShopError", prmApi);				
						}
					}
					else
					{
						subSeqShop = _SUBSEQ_PUZZLE_SHOP.SHOP_INIT;
					}
				}, "ShopFirstDialog");	
				// INIT_WAIT does nothing, so the flow stays there until the dialog button or a
				// purchase callback sets subSeqShop.
				subSeqShop = _SUBSEQ_PUZZLE_SHOP.INIT_WAIT;
			}
			else
			{
				subSeqShop = _SUBSEQ_PUZZLE_SHOP.SHOP_INIT;
			}
			break;
		case _SUBSEQ_PUZZLE_SHOP.INIT_WAIT:
			break;
		
		case _SUBSEQ_PUZZLE_SHOP.SHOP_INIT:
			ShopData data = masterDataManager.Instance.shopData;
			// shopGameObjArray is indexed by the same i, so it needs at least as many entries as
			// shopStarPieceUserDataArray.
			for(int i = 0; i < data.shopStarPieceUserDataArray.Length; i++)
			{
				//データセット
				shopGameObjArray[i].itemPriceText.GetComponent<UILabel>().text = ("" + data.shopStarPieceUserDataArray[i].Price);
			}
		
			//ウィンドウフェード
			windowFadeinAnim(shopUI, "");
			
			// SHOP does nothing here; the shop stays open until subSeqShop is set to PURCHASE or
			// another state.
			subSeqShop = _SUBSEQ_PUZZLE_SHOP.SHOP;
			break;
			
		case _SUBSEQ_PUZZLE_SHOP.SHOP:
			break;
			
		case _SUBSEQ_PUZZLE_SHOP.PURCHASE:
			if(APIAgent.Instance.IsUseStorePurchase)
			{
				// shopItemId chooses the product. The product id is also kept in m_oStrProductId.
				m_oStrProductId = masterDataManager.Instance.shopData.shopStarPieceUserDataArray[shopItemId].ProductId;
				APIAgent.Instance.AccessPurchase(m_oStrProductId, this, "purchaseSuccess", "purchaseError");
			}
			else
			{
				APIAccessParameter prmApi = new APIAccessParameter();
				prmApi.m_nShopAssetIdForPurchase = masterDataManager.Instance.shopData.shopStarPieceUserDataArray[shopItemId].ShopAssetId;
				
				APIAgent.Instance.Access(1701, this, "purchaseSuccess", "purchaseError", prmApi);	
			}
			// The request is sent once; CONNECT_WAIT then idles until purchaseSuccess or
			// purchaseError changes the state.
			subSeqShop = _SUBSEQ_PUZZLE_SHOP.CONNECT_WAIT;		
			
			break;
			
		case _SUBSEQ_PUZZLE_SHOP.CONNECT_WAIT:
			break;
			
		case _SUBSEQ_PUZZLE_SHOP.CANCEL:
			break;	
		}
	}
	/// <summary>
	/// After a first-sale purchase succeeds, a confirmation dialog opens. Any button resumes the
	/// battle through the continue sequence and resets the shop to INIT for its next opening.
	/// </summary>
	private void purchaseShopSuccess_First()
	{
		GUIMain.ShowCommonDialog((iButton) =>
		{
			// 初期化
			mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
			subSeqShop = _SUBSEQ_PUZZLE_SHOP.INIT;
		}, "ShopFirstConfirmDialog");	
	}
	/// <summary>
	/// A failed purchase, or any error routed here, falls back to the normal shop list, so the
	/// player can still buy items.
	/// </summary>
	private void purchaseShopError()
	{
		subSeqShop = _SUBSEQ_PUZZLE_SHOP.SHOP_INIT;
	}
	
	
	
}
