/*
 * Evaluates each party unit's automatic skills at separate battle phases and records the results
 * as flags and numbers on each unit's skillData or on shared battle fields. Each phase has a
 * driver that walks unitData and skips any unit flagged actionSkillSacrifice or with bind or
 * silence turns left. The per-skill drivers roll each skill's Rate and pass the skill and the roll
 * to an underscored handler, which acts only on the Effect codes it recognises. While a unit's
 * puzzle skill is active, its attached auto skill goes through the same handler with the roll
 * forced to true. Before-puzzle and enemy-dead skills use an init/check pair built on per-skill
 * completed flags. The HP checks stop at the first qualifying unit and update beforeHp and
 * autoSkillName.
 */
using UnityEngine;
using System;
using System.Linq;

public partial class GameBattle2 : MonoBehaviour {

	/// <summary>
	/// Adds recovery bonuses per attribute slot. Effects 5 and 7 index autoRecoverEgg and
	/// autoRecoverBom by Attribute; attribute 0 has no bomb slot and is skipped. Neither branch
	/// checks _use.
	/// </summary>
	private void _setAutoSkillParamRecover(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		if(_data.Effect == 5){
			int attrIndex = _data.Attribute;
			// Egg recovery scales magic plus 500, but bomb recovery below scales bare magic. Both
			// use +=, so several skills on one attribute slot stack.
			unitData[_unitIndex].skillData.autoRecoverEgg[attrIndex] += getSkillParam(unitData[_unitIndex].getMagic() + 500, _data.Point);
		}
		if(_data.Effect == 7){
			int attrIndex = _data.Attribute;
			if(attrIndex != 0)
				unitData[_unitIndex].skillData.autoRecoverBom[attrIndex] += getSkillParam(unitData[_unitIndex].getMagic(), _data.Point);
		}
	}

	/// <summary>
	/// Attack-phase driver, skipped entirely in the first tutorial mode. Sacrificed, bound or
	/// silenced units contribute nothing, so those statuses suppress every passive of the unit for
	/// this phase.
	/// </summary>
	private void setAutoSkillAttack(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return;
		}
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				// Random.Range with ints returns 0 to 99, so Rate 30 succeeds for 30 of the 100
				// values (0 to 29). Rate 100 or more always succeeds, and Rate 0 or less skips the
				// roll and always counts as used. Every driver below repeats this roll.
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				// The roll is only passed on. Each effect branch decides whether to honour it, and
				// several ignore it.
				_setAutoSkillAttack(i, master, use);
			}
			// Runs after all listed skills, so a puzzle skill's assignment-style effects override
			// those of the regular skills.
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_setAutoSkillAttack(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}

	private void _setAutoSkillAttack(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		// Effect 6 ignores the roll. It counts eggs removed this turn that were bombs (bomType
		// other than PZL_NONE) and share the skill's attribute according to equalAttribute.
		if(_data.Effect == 6){
			int eggCnt = 0;
			for(int i = 0; i < deleteEggInfoList.Count(); i++){
				if(deleteEggInfoList[i].bomType != gb2Puzzle._PZL_BOM_TYPE.PZL_NONE){
					if(equalAttribute(deleteEggInfoList[i].type, (monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute)){
						eggCnt++;
					}
				}	
			}
			// One matching bomb egg is enough. The bonus is the same no matter how many match.
			if(eggCnt > 0){
				autoSkillEnhanceAttackAll(_data, _unitIndex, _data.Point);
			}
		}
		
		// Effect 9 needs every removed egg to be the egg type of the skill's attribute. An empty
		// deleteEggInfoList leaves allEqualType true, so it triggers.
		if(_data.Effect == 9){
			bool allEqualType = true;
			gb2Puzzle._PZL_TYPE type = getMonsterAttributeEggType((monsterMasterData.MONSTER_ATTRIBUTE)_data.Attribute);
			for(int i = 0; i < deleteEggInfoList.Count(); i++){
					if(type != deleteEggInfoList[i].type){
						allEqualType = false;
						break;
					}
			}
			if(allEqualType){
				autoSkillEnhanceAttackAll(_data, _unitIndex, _data.Point);
			}
		}

		// Effect 48 compares the current combo with Second. For example, Second 5 fires at a combo
		// of 5 or more, and the roll is ignored.
		if(_data.Effect == 48){
			if(pzlCombo >= _data.Second){
				autoSkillEnhanceAttackAll(_data, _unitIndex, _data.Point);
			}
		}

		//攻撃パズルが無く、通常攻撃が有る場合
		if(_data.Effect == 10 && unitData[_unitIndex].attackPzl <= 0 && _use){
			// Applies only when the unit has no attack puzzle and the roll succeeded. It adds full
			// attack power plus the getSkillParam bonus, and accumulates, so two such skills on
			// one unit add twice.
			int attackPower = unitData[_unitIndex].getAttackPower();
			unitData[_unitIndex].skillData.autoNoEggAttack += attackPower + getSkillParam(attackPower, _data.Point);
		}
	}

	/// <summary>
	/// Same skip rules, tutorial gate and roll as setAutoSkillAttack, feeding
	/// _setAutoSkillAddAttack.
	/// </summary>
	private void setAutoSkillAddAttack(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return;
		}
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_setAutoSkillAddAttack(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_setAutoSkillAddAttack(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}

	private void _setAutoSkillAddAttack(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		//攻撃補正
		if(_data.Effect == 16 && _use){
			// Assignment, not addition, so when several effect-16 skills succeed, the last one
			// processed wins.
			unitData[_unitIndex].skillData.autoAddAttackPoint = _data.Point;
		}
		//連続攻撃
		if(_data.Effect == 36 && _use){
			// Second holds the hit count and is cast to int, so any fraction is dropped.
			unitData[_unitIndex].skillData.continuityMaxAttackNum = (int)_data.Second;
			// Per-hit damage is a percentage of attack power. For example, attack 1200 with Point
			// 30 gives 1200 * 30 / 100 = 360.
			unitData[_unitIndex].skillData.continuityAttackDamage = unitData[_unitIndex].getAttackPower() * _data.Point / 100;
		}
	}

	/// <summary>
	/// Unlike the attack drivers, this one has no tutorial gate.
	/// </summary>
	private void setAutoSkillDefense(){
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_setAutoSkillDefense(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_setAutoSkillDefense(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _setAutoSkillDefense(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		//防御力増加
		if(_data.Effect == 2){
			// Effect 2 ignores the roll. Each call appends one entry per effect-2 skill, carrying
			// attribute and tribe so the bonus can be matched to particular targets. Nothing in
			// this method removes entries.
			AutoTargetDefenseData targetData = new AutoTargetDefenseData();
			targetData.attribute = _data.Attribute;
			targetData.tribe = _data.Tribe;
			targetData.defensePoint = _data.Point;
			unitData[_unitIndex].skillData.autoTargetDefenseList.Add(targetData);
		}

	}

	private void setAutoSkillHitDamage(){
		// While the enemy attacks first, no counter effects are rolled at all.
		if(enemyFirstAttack){
			return;
		}
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_setAutoSkillHitDamage(i, master, use);
				}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_setAutoSkillHitDamage(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _setAutoSkillHitDamage(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		// Repeats the driver's guard so a direct call with the puzzle skill still honours
		// enemyFirstAttack.
		if(enemyFirstAttack){
			return;
		}

		if(_data.Effect == 12 && _use){
			int attackPower = unitData[_unitIndex].getAttackPower();
			// Counter damage accumulates across skills as attack power plus its getSkillParam
			// bonus.
			unitData[_unitIndex].skillData.autoCounterAttack += attackPower + getSkillParam(attackPower, _data.Point);
			// Shared by the whole battle, so it holds the name of the last skill that fired here
			// or in any other handler that writes it.
			autoSkillName = _data.SkillName;
		}
		if(_data.Effect == 41 && _use){
			// Only raises the flag. Damage for the magic counter is not computed here.
			unitData[_unitIndex].skillData.autoMagicCounter = true;
			autoSkillName = getStringSubstring(_data.SkillName, "Lv");
		}
	}

	//敵の攻撃を受ける前にダメージ計算する
	private void lotAutoSkillDamageDefense(){
		// Same skip rules and roll as the other drivers, no tutorial gate.
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_lotAutoSkillDamageDefense(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_lotAutoSkillDamageDefense(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _lotAutoSkillDamageDefense(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		//ダメージ軽減
		if(_data.Effect == 13 && _use){
			// autoDefensePoint2 keeps the smallest Point seen. For example, at 80, a skill with 50
			// lowers it to 50, and a later one with 60 leaves it. The battle flag is raised only
			// when a value is lowered.
			if(unitData[_unitIndex].skillData.autoDefensePoint2 > _data.Point){
				unitData[_unitIndex].skillData.autoDefensePoint2 = _data.Point;
				bAutoSkillDamageDefense = true;
			}
		}
	}

	//ダメージ補正で使われるのが確定しているため、ダメージ補正を事前に計算する
	private void checkAutoSkillInstantDeathGuard(){
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_checkAutoSkillInstantDeathGuard(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_checkAutoSkillInstantDeathGuard(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _checkAutoSkillInstantDeathGuard(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		
		//瀕死時、生存できたとき効果発生
		if(_data.Effect == 28){
			// Keeps the minimum Point the same way as effect 13, but ignores the roll.
			if(unitData[_unitIndex].skillData.autoDefensePoint1 > _data.Point){
				unitData[_unitIndex].skillData.autoDefensePoint1 = _data.Point;
			}
			// Set whenever an effect-28 skill is present, even when its Point did not lower the
			// stored value.
			bAutoSkillInstantDeathGuard = true;
		}
	}

	//敵の攻撃で死亡する場合に根性を発生する
	private void checkAutoSkillKonjou(){
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_checkAutoSkillKonjou(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_checkAutoSkillKonjou(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _checkAutoSkillKonjou(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		// Raises only a battle-wide flag, so any one unit's success enables it for the whole
		// party.
		if(_data.Effect == 51 && _use){
			bAutoSkillKonjou = true;
		}
	}
	
	//パズルに影響を与える
	private void checkAutoSkillRefresh(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return;
		}
		// A defeated player gets no puzzle refresh.
		if(playerData.hp <= 0){
			return;
		}
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_checkAutoSkillRefresh(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_checkAutoSkillRefresh(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _checkAutoSkillRefresh(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		
		//パズルリフレッシュ効果
		if(_data.Effect == 24){
			// Effect 24 ignores the roll. Its attribute and count are shared fields, so the last
			// effect-24 skill processed decides them.
			eggAppearRefresh = true;
			eggAppearRefreshAttribute = _data.Attribute;
			eggAppearRefreshAttributeNum = (int)_data.Second;
			// Attribute is shifted to a zero-based index, so attribute 1 writes slot 0. This
			// branch needs Attribute to be at least 1.
			eggAppearRefreshLot[_data.Attribute-1] = _data.Point;
		}
	}

	//ボスキラー
	private void checkAutoSkillBossKiller(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return;
		}
		//ボス戦でない場合は無効
		if(!checkBossFloor()){
			return;
		}
		// Reached only on boss floors, outside the first tutorial mode.
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_checkAutoSkillBossKiller(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_checkAutoSkillBossKiller(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _checkAutoSkillBossKiller(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		//ボス戦でない場合は無効
		if(!checkBossFloor()){
			return;
		}

		// Effect 27 ignores the roll. Target selects recipients: 3 is every unit, 4 the owner, 5
		// the neighbours in unitData order.
		if(_data.Effect == 27){
			//全員
			if(_data.Target == 3){
				for(int i = 0; i < unitData.Length; i++){
					autoSkillEnhance2(_data, i);
				}
			}
			//自分
			else if(_data.Target == 4){
				autoSkillEnhance2(_data, _unitIndex);
			}
			//その横のみキャラ
			else if(_data.Target == 5){
				// Neighbours are bounds-checked, so unit 0 boosts only index 1 and the last unit
				// only its left neighbour.
				if(_unitIndex-1 >= 0){
					autoSkillEnhance2(_data, _unitIndex-1);
				}
				if(_unitIndex+1 < unitData.Length){
					autoSkillEnhance2(_data, _unitIndex+1);
				}
			}
			// Counts every effect-27 activation, including Target values that boosted nobody.
			bossKillerEffect++;
		}
	}

	//敵の攻撃を受ける前にダメージ計算する
	private void lotAutoSkillBlockDefense(){
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_lotAutoSkillBlockDefense(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_lotAutoSkillBlockDefense(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _lotAutoSkillBlockDefense(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		// Raises only the shared block flag. Which unit owned the skill is not recorded.
		if(_data.Effect == 14 && _use){
			autoSkillBlockGuard = true;
		}
		
	}

	//バッドステータス防御発動による補助魔法無効
	//状態異常系で使われるのが確定している場合は事前に判定する
	private void lotAutoSkillBadStatusDefense(){
		// Same skip rules and roll as the other drivers. Effects 38, 39, 40 and 49 follow one
		// pattern: set the shared start type and name, then set a defense flag on the targets.
		for(int i = 0; i < unitData.Length; i++){
			if(unitData[i].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[i].badStatusBindTern > 0){
				continue;
			}
			if(unitData[i].badStatusSilenceTern > 0){
				continue;
			}
			for(int j = 0; j < unitData[i].skillData.autoSkillDataList.Count; j++){
				autoSkillMasterData master = unitData[i].skillData.autoSkillDataList[j].data;
				if(master == null){
					continue;
				}
				bool use;
				if(master.Rate > 0){
					int ram = UnityEngine.Random.Range(0, 100);
					if(ram < master.Rate){
						use = true;
					}
					else{
						use	= false;
					}
				}
				else{
					use = true;
				}
				_lotAutoSkillBadStatusDefense(i, master, use);
			}
			if(unitData[i].skillData.puzzleSkillEffectiveTurn > 0){
				_lotAutoSkillBadStatusDefense(i, unitData[i].skillData.puzzleSkillAutoSkillData, true);
			}
		}
	}
	
	private void _lotAutoSkillBadStatusDefense(int _unitIndex, autoSkillMasterData _data, bool _use)
	{
		if(_data == null){
			return;
		}
		//バインド防御
		if(_data.Effect == 38 && _use){
			// The shared effect type and name are overwritten by each succeeding skill, so the
			// last one processed is what remains.
			autoSkillStartEffectType = _data.Effect;
			autoSkillName = _data.SkillName;

			//全員
			if(_data.Target == 3){
				for(int i = 0; i < unitData.Length; i++){
					unitData[i].skillData.autoSkillBindDefense = true;
				}
			}
			//自分
			else if(_data.Target == 4){
				unitData[_unitIndex].skillData.autoSkillBindDefense = true;
			}
			//その横のみキャラ
			else if(_data.Target == 5){
				if(_unitIndex-1 >= 0){
					unitData[_unitIndex-1].skillData.autoSkillBindDefense = true;
				}
				if(_unitIndex+1 < unitData.Length){
					unitData[_unitIndex+1].skillData.autoSkillBindDefense = true;
				}
			}
		}
		//沈黙防御
		if(_data.Effect == 39 && _use){
			autoSkillStartEffectType = _data.Effect;
			autoSkillName = _data.SkillName;

			//全員
			if(_data.Target == 3){
				for(int i = 0; i < unitData.Length; i++){
					unitData[i].skillData.autoSkillSilenceDefense = true;
				}
			}
			//自分
			else if(_data.Target == 4){
				unitData[_unitIndex].skillData.autoSkillSilenceDefense = true;
			}
			//その横のみキャラ
			else if(_data.Target == 5){
				if(_unitIndex-1 >= 0){
					unitData[_unitIndex-1].skillData.autoSkillSilenceDefense = true;
				}
				if(_unitIndex+1 < unitData.Length){
					unitData[_unitIndex+1].skillData.autoSkillSilenceDefense = true;
				}
			}
		}

		//状態異常防御
		if(_data.Effect == 40 && _use){
			autoSkillStartEffectType = _data.Effect;
			autoSkillName = _data.SkillName;
			
			//全員
			if(_data.Target == 3){
				for(int i = 0; i < unitData.Length; i++){
					unitData[i].skillData.autoSkillAllBadStatusDefense = true;
				}
			}
			//自分
			else if(_data.Target == 4){
				unitData[_unitIndex].skillData.autoSkillAllBadStatusDefense = true;
			}
			//その横のみキャラ
			else if(_data.Target == 5){
				if(_unitIndex-1 >= 0){
					unitData[_unitIndex-1].skillData.autoSkillAllBadStatusDefense = true;
				}
				if(_unitIndex+1 < unitData.Length){
					unitData[_unitIndex+1].skillData.autoSkillAllBadStatusDefense = true;
				}
			}
		}
		//毒防御
		if(_data.Effect == 49 && _use){
			autoSkillStartEffectType = _data.Effect;
			autoSkillName = _data.SkillName;
			
			//全員
			if(_data.Target == 3){
				for(int i = 0; i < unitData.Length; i++){
					unitData[i].skillData.autoSkillPoiznDefense = true;
				}
			}
			//自分
			else if(_data.Target == 4){
				unitData[_unitIndex].skillData.autoSkillPoiznDefense = true;
			}
			//その横のみキャラ
			else if(_data.Target == 5){
				if(_unitIndex-1 >= 0){
					unitData[_unitIndex-1].skillData.autoSkillPoiznDefense = true;
				}
				if(_unitIndex+1 < unitData.Length){
					unitData[_unitIndex+1].skillData.autoSkillPoiznDefense = true;
				}
			}
		}
	}

	/// <summary>
	/// パズル手順前のスキル発動
	/// </summary>
	private bool initAutoSkillBeforePuzzle(){
		// Must run before checkAutoSkillBeforePuzzle each time, since the check skips any skill
		// already marked completed. Returns false in the first tutorial mode without resetting
		// anything.
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			gb2PlayerUnitSkillData skillData = unitData[unitIndex].skillData;
			for(int skillIndex = 0; skillIndex < skillData.autoSkillDataList.Count; skillIndex++){
				skillData.autoSkillDataList[skillIndex].beforePuzzleCompleted = false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Finds the first pending enemy-delay skill for which checkAutoSkillEnemyDelay agrees, and
	/// reports it through effectType. This method only reads beforePuzzleCompleted and never sets
	/// it.
	/// </summary>
	private bool checkAutoSkillBeforePuzzle(out masterDataManager.AUTO_SKILL_EFFECT effectType){
		bool effect = false;
		effectType = masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_NONE;

		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return effect;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			gb2PlayerUnit unit = unitData[unitIndex];
			gb2PlayerUnitSkillData skillData = unit.skillData;
			if(unit.badStatusBindTern > 0){
				continue;
			}
			if(unit.badStatusSilenceTern > 0){
				continue;
			}
			if(skillData.actionSkillSacrifice){
				continue;
			}
			for(int skillIndex = 0; skillIndex < skillData.autoSkillDataList.Count; skillIndex++){
				// A completed skill is skipped before the found-check below, so it cannot end the
				// scan.
				if(skillData.autoSkillDataList[skillIndex].beforePuzzleCompleted){
					//すでに処理済み
					continue;
				}
				if(skillData.autoSkillDataList[skillIndex].data == null){
					continue;
				}
				if(skillData.autoSkillDataList[skillIndex].data.Effect == (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_DELAY){
					//敵ディレイ
					if(checkAutoSkillEnemyDelay()){
						effectType = masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_DELAY;
					}
				}
				// break leaves only the inner loop. Later units break at their first pending
				// non-null skill because effectType is already set, so the result stays the first
				// match.
				if(effectType != masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_NONE){
					effect = true;
					break;
				}
			}
		}

		return effect;
	}
	
	/// <summary>
	/// Only ENEMY_DELAY is handled; any other effect type returns false.
	/// </summary>
	private bool autoSkillBeforePuzzle(masterDataManager.AUTO_SKILL_EFFECT effectType){
		bool effect = false;
		switch(effectType){
			case masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_DELAY:
			//敵ディレイ
			if(autoSkillEnemyDelay()){
				effect = true;
			}
			break;
		}
		return effect;
	}

	/// <summary>
	/// 敵を倒した時のスキル発動
	/// </summary>
	private bool initAutoSkillEnemyDead(){
		// Resets enemyDeadCompleted on every skill, including those of bound or silenced units, in
		// the same way as initAutoSkillBeforePuzzle.
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			gb2PlayerUnitSkillData skillData = unitData[unitIndex].skillData;
			for(int skillIndex = 0; skillIndex < skillData.autoSkillDataList.Count; skillIndex++){
				skillData.autoSkillDataList[skillIndex].enemyDeadCompleted = false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Mirrors checkAutoSkillBeforePuzzle for the kill-turn-shorten effect and reports the first
	/// pending match.
	/// </summary>
	private bool checkAutoSkillEnemyDead(out masterDataManager.AUTO_SKILL_EFFECT effectType){
		bool effect = false;
		effectType = masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_NONE;
		
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return effect;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			gb2PlayerUnit unit = unitData[unitIndex];
			gb2PlayerUnitSkillData skillData = unit.skillData;
			if(unit.badStatusBindTern > 0){
				continue;
			}
			if(unit.badStatusSilenceTern > 0){
				continue;
			}
			if(skillData.actionSkillSacrifice){
				continue;
			}
			for(int skillIndex = 0; skillIndex < skillData.autoSkillDataList.Count; skillIndex++){
				if(skillData.autoSkillDataList[skillIndex].enemyDeadCompleted){
					//すでに処理済み
					continue;
				}
				if(skillData.autoSkillDataList[skillIndex].data == null){
					continue;
				}
				if(skillData.autoSkillDataList[skillIndex].data.Effect == (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_KILL_TURN_SHORTEN){
					//敵討伐ターン短縮
					if(checkAutoSkillEnemyKillTurnShorten()){
						effectType = masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ENEMY_KILL_TURN_SHORTEN;
					}
				}
				if(effectType != masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_NONE){
					effect = true;
					break;
				}
			}
		}
		return effect;
	}

	/// <summary>
	/// Fires once, at the moment HP first drops below full. For example, with maxHp 1000 and
	/// beforeHp 1000, hp 850 returns true and stores 850. Further calls return false until
	/// checkAutoSkillHpMaxParam puts beforeHp back to full.
	/// </summary>
	private bool checkAutoSkillHpFewParam(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			//行動不能
			if(unitData[unitIndex].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[unitIndex].badStatusBindTern > 0){
				continue;
			}
			if(unitData[unitIndex].badStatusSilenceTern > 0){
				continue;
			}
			gb2PlayerUnitAutoSkillData autoSkillData = null;
			// A null lookup means the unit has no such skill, and the loop moves on.
			autoSkillData = unitData[unitIndex].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MIN_POWER);
			if(autoSkillData != null){
				if(beforeHp == playerData.maxHp && playerData.hp < playerData.maxHp){
					beforeHp = playerData.hp;
					autoSkillName = getStringSubstring(autoSkillData.data.SkillName, "Lv");

					return true;
				}
			}
		}
		return false;
	}

	private bool checkAutoSkillHpMaxParam(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			//行動不能
			if(unitData[unitIndex].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[unitIndex].badStatusBindTern > 0){
				continue;
			}
			if(unitData[unitIndex].badStatusSilenceTern > 0){
				continue;
			}
			gb2PlayerUnitAutoSkillData autoSkillData = null;
			autoSkillData = unitData[unitIndex].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAX_POWER);
			if(autoSkillData != null){
				// The counterpart of the check above: fires when HP returns to full after having
				// been below it, and stores maxHp back into beforeHp.
				if(beforeHp != playerData.maxHp && playerData.hp == playerData.maxHp){
					beforeHp = playerData.hp;
					autoSkillName = getStringSubstring(autoSkillData.data.SkillName, "Lv");

					return true;
				}
			}
		}
		return false;
	}
	
	//プレイヤーのHP以上、自己スキル効果
	private bool checkAutoSkillHpUpperParam(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		// Returns true for the first qualifying unit only, so later units' names never reach
		// autoSkillName.
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			//行動不能
			if(unitData[unitIndex].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[unitIndex].badStatusBindTern > 0){
				continue;
			}
			if(unitData[unitIndex].badStatusSilenceTern > 0){
				continue;
			}
			gb2PlayerUnitAutoSkillData autoSkillData = null;
			autoSkillData = unitData[unitIndex].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_CONST_UPPER_POWER);
			//HP以上
			if(autoSkillData != null){
				// The float cast keeps the fraction. For example, 450 / 1000 gives 0.45 rather
				// than 0, scaled by _ENEMY_MIDDLE_SIZE before comparison with Second. Fires when
				// that scaled ratio is at least Second.
				if(autoSkillData.data.Second <= (float)playerData.hp / playerData.maxHp * _ENEMY_MIDDLE_SIZE){
					// Attribute 0 and Tribe 0 act as wildcards. Otherwise the skill must match the
					// owning unit's own attribute and tribe.
					if(autoSkillData.data.Attribute == 0 || autoSkillData.data.Attribute == (int)unitData[unitIndex].attribute){
						if(autoSkillData.data.Tribe == 0 || autoSkillData.data.Tribe == (int)unitData[unitIndex].tribe){
							beforeHp = playerData.hp;
							autoSkillName = autoSkillData.data.SkillName;
							
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	//プレイヤーのHP以下、自己スキル効果
	private bool checkAutoSkillHpLowerParam(){
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1){
			return false;
		}
		for(int unitIndex = 0; unitIndex < unitData.Length; unitIndex++){
			//行動不能
			if(unitData[unitIndex].skillData.actionSkillSacrifice){
				continue;
			}
			if(unitData[unitIndex].badStatusBindTern > 0){
				continue;
			}
			if(unitData[unitIndex].badStatusSilenceTern > 0){
				continue;
			}
			gb2PlayerUnitAutoSkillData autoSkillData = null;
			autoSkillData = unitData[unitIndex].skillData.GetAutoSkillDataFromId(masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_CONST_LOWER_POWER);
			//HP以下
			if(autoSkillData != null){
				// Mirror of the upper check: fires when the scaled HP ratio is at most Second,
				// using the same wildcard rules.
				if(autoSkillData.data.Second >= (float)playerData.hp / playerData.maxHp * _ENEMY_MIDDLE_SIZE){
					if(autoSkillData.data.Attribute == 0 || autoSkillData.data.Attribute == (int)unitData[unitIndex].attribute){
						if(autoSkillData.data.Tribe == 0 || autoSkillData.data.Tribe == (int)unitData[unitIndex].tribe){
							beforeHp = playerData.hp;
							autoSkillName = autoSkillData.data.SkillName;
							
							return true;
						}
					}
				}
			}
		}
		return false;
	}
}
