/*
 * Battle-side support for the battle controller: it resolves automatic skill buffs, damage
 * reductions and recovery from cleared puzzle pieces, counts cleared pieces by color, and applies
 * and shows damage to enemies. Buff requests pass through autoSkillEnhanceAll or the other entry
 * points into checkSkillTarget and then _autoSkillEnhance, which add to each unit's skillData
 * totals. Clear counts from autoSkillEggDeleteCount and turnDeleteEggCount are later read by
 * autoSkillEggDeleteRecover and the score-egg methods. Damage goes from enemySkillDamage either to
 * a multiplayer command or into setEnemyDamage, which updates totals, the HP gauge and hit
 * effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml; // 7800以降新規
using JsonFx.Json;

public partial class GameBattle2 : MonoBehaviour
{
	/// <summary>
	/// Returns true when the current floor is a boss-like floor, or when no enemies are left and
	/// the next floor is one. Each index is bounds-checked against battleFloorLists first. Example:
	/// stageNo 3, enemyList empty, floor 4 of type _FLOOR_TYPE_BOSS gives true even if floor 3 is
	/// an ordinary floor.
	/// </summary>
	private bool checkBossFloor()
	{
		// The next floor only counts once every enemy on the current floor is gone, so a boss
		// floor can be detected ahead of the floor change.
		if (enemyList.Count <= 0 && (stageNo + 1) >= 0 && (stageNo + 1) < masterDataManager.Instance.battleData.battleFloorLists.Length) {
			if (masterDataManager.Instance.battleData.battleFloorLists [stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_BOSS_TRIBE ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_BOSS_COINBACK ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_BOSS_TOWER ||
				// 7500追加
				masterDataManager.Instance.battleData.battleFloorLists[stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_MULTICOM_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS_S ||
				// 7500
				masterDataManager.Instance.battleData.battleFloorLists[stageNo + 1].FloorType == GameBattle2._FLOOR_TYPE_RECOVERY ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo + 1].FloorType == (int)GameBattle2._ENEMY_TYPE.SCOREBOSS
				) {
				return true;
			}
		}
		// The current floor is checked whatever the enemy count, against the same set of floor
		// types as above.
		if (stageNo >= 0 && stageNo < masterDataManager.Instance.battleData.battleFloorLists.Length) {
			if (masterDataManager.Instance.battleData.battleFloorLists [stageNo].FloorType == GameBattle2._FLOOR_TYPE_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo].FloorType == GameBattle2._FLOOR_TYPE_BOSS_COINBACK ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo].FloorType == GameBattle2._FLOOR_TYPE_BOSS_TOWER ||
				masterDataManager.Instance.battleData.battleFloorLists [stageNo].FloorType == GameBattle2._FLOOR_TYPE_BOSS_TRIBE ||
			    // 7500追加
				masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == GameBattle2._FLOOR_TYPE_MULTICOM_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == GameBattle2._FLOOR_TYPE_MULTIRAID_BOSS_S ||
			    // 7500
				masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == GameBattle2._FLOOR_TYPE_RECOVERY ||
				masterDataManager.Instance.battleData.battleFloorLists[stageNo].FloorType == (int)GameBattle2._ENEMY_TYPE.SCOREBOSS
				) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 防御スキルのダメージ軽減値計算
	/// </summary>
	/// <returns>The skill defense damage.</returns>
	/// <param name="enemy">対象エネミー</param>
	/// <param name="damage">ダメージ</param>
	int getSkillDefenseDamage(int enemy, int damage)
	{
		// The result starts at the incoming damage, and each defense category below adds
		// getSkillParam(damage, val) to it, so the categories stack additively.
		int resultDamage = damage;

		// A negative enemy index skips every reduction and returns the damage unchanged; it also
		// keeps enemyList from being indexed with -1.
		if(enemy < 0){
			return resultDamage;
		}

		// Within one category only the lowest percentage across all units is used, starting from
		// 100, so the strongest single unit's value wins and values from different units do not
		// add.
		int val = 100;	//軽減値%
		//自動防御
		//・ダメージを受ける時、条件を満たすならダメージ軽減
		if(enemyList[enemy].getTernAttack() >= playerData.maxHp){
			for(int i=0; i<unitData.Length; i++){
				if(val > unitData[i].skillData.autoDefensePoint1){
					val = unitData[i].skillData.autoDefensePoint1;
				}
			}

			// getSkillParam is always called once the threshold is met, even when no unit lowered
			// val below 100.
			resultDamage += getSkillParam(damage, val);
		}

		val = 100;
		for(int i=0; i<unitData.Length; i++){
			for(int j=0; j<unitData[i].skillData.autoTargetDefenseList.Count; j++){
				// An entry matches on exact attribute and tribe, or uses 0 as a wildcard for
				// either field, so an entry with both fields 0 applies to every enemy.
				if((unitData[i].skillData.autoTargetDefenseList[j].attribute == (int)enemyList[enemy].attribute
					&& unitData[i].skillData.autoTargetDefenseList[j].tribe == (int)enemyList[enemy].tribe
				) || (unitData[i].skillData.autoTargetDefenseList[j].attribute == 0
						&& unitData[i].skillData.autoTargetDefenseList[j].tribe == (int)enemyList[enemy].tribe
				) || (unitData[i].skillData.autoTargetDefenseList[j].attribute == (int)enemyList[enemy].attribute
						&& unitData[i].skillData.autoTargetDefenseList[j].tribe == 0
				) || (unitData[i].skillData.autoTargetDefenseList[j].attribute == 0
						&& unitData[i].skillData.autoTargetDefenseList[j].tribe == 0)){
					if(val > unitData[i].skillData.autoTargetDefenseList[j].defensePoint){
						val = unitData[i].skillData.autoTargetDefenseList[j].defensePoint;
					}
				}
			}
		}
		// The targeted-defense result is added even when no entry matched and val is still 100.
		resultDamage += getSkillParam(damage, val);

		//ダメージを受ける度、条件を満たすならダメージ軽減
		val = 100;
		// This per-hit reduction takes no condition on the enemy or the damage; only the smallest
		// autoDefensePoint2 across units counts.
		for(int i=0; i<unitData.Length; i++){
			if(val > unitData[i].skillData.autoDefensePoint2){
				val = unitData[i].skillData.autoDefensePoint2;
			}
		}
		resultDamage += getSkillParam(damage, val);

		//アクティブスキル防御
		val = 100;
		// Active-skill defense only counts for units whose defense-up still has turns left;
		// actionSkillDefAttribute 0 applies to every enemy attribute.
		int _tempVal = 100;
		foreach (var item in this.unitData)
		{
			if (item.skillData.actionSkillDefUpTurn > 0)
			{
				if (item.skillData.actionSkillDefAttribute == 0 || item.skillData.actionSkillDefAttribute == (int)enemyList[enemy].attribute)
				{
					_tempVal = item.skillData.actionSkillDefUp;
				}
				if (_tempVal < val)
				{
					val = _tempVal;
				}
			}
		}
		// Fourth and last category, added in the same way as the three before it.
		resultDamage += getSkillParam(damage, val);
		
		Debug.Log("damage + " + resultDamage);

		return resultDamage;
	}

	/// <summary>
	/// 全体強化
	/// </summary>
	void autoSkillEnhanceAll(autoSkillMasterData _data, int _skillerIndex)
	{
		// The amount used is the skill's own Point value from its master data.
		this.autoSkillEnhanceAll(_data, _skillerIndex, _data.Point);
	}

	/// <summary>
	/// 全体強化
	/// </summary>
	void autoSkillEnhanceAll(autoSkillMasterData _data, int _skillerIndex, int _percent)
	{
		// Picks the receivers from the skill's Target: every unit, only the skill's owner, or the
		// units directly left and right of it in unitData. Any other Target value changes nothing.
		if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_ALL_ALLY)
		{	
			for(int i=0; i<unitData.Length; i++){
				this.autoSkillEnhance(_data, i, _percent);
			}
		}
		else if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_MYSELF){
			this.autoSkillEnhance(_data, _skillerIndex, _percent);
		}
		else if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_ALLY_NEXT){
			// Neighbors are bounds-checked, so a unit at either end of the party buffs only its
			// one neighbor.
			if(_skillerIndex - 1 >= 0)
			{
				this.autoSkillEnhance(_data, _skillerIndex - 1, _percent);
			}
			
			if(_skillerIndex + 1 < unitData.Length)
			{
				this.autoSkillEnhance(_data, _skillerIndex + 1, _percent);
			}
		}
	}

	/// <summary>
	/// Applies the buff only if the unit passes the skill's attribute and tribe filter in
	/// checkSkillTarget.
	/// </summary>
	void autoSkillEnhance(autoSkillMasterData _data, int _unit, int _percent)
	{
		if(this.checkSkillTarget(_data, (int)unitData[_unit].attribute, (int)unitData[_unit].tribe)){
			this._autoSkillEnhance(_data.SkillType, _unit, _percent);
		}
	}

	/// <summary>
	/// Unlike autoSkillEnhance this variant skips the attribute and tribe filter and always uses
	/// the skill's Point.
	/// </summary>
	void autoSkillEnhance2(autoSkillMasterData _data, int _unit)
	{
		this._autoSkillEnhance(_data.SkillType, _unit, _data.Point);
	}

	/// <summary>
	/// The extra percentage is added to a base of 100. Example: _percentPlus 20 gives 120, while 0
	/// or a negative value gives 100 or less and returns without changes.
	/// </summary>
	void autoSkillEnhancePercent(autoSkillMasterData _data, int _unit, int _percentPlus)
	{
		int _percent = 100 + _percentPlus;
		if(_percent <= 100){	return;	}
		this._autoSkillEnhance(_data.SkillType, _unit, _percent);
	}

	/// <summary>
	/// Adds getSkillParam of the unit's base stat to the matching auto bonus field, based on the
	/// skill type. Combined types apply the same percentage to each stat they name, and unknown
	/// types change nothing. The base stats are not changed, so repeated calls add up in the bonus
	/// fields.
	/// </summary>
	private void _autoSkillEnhance(int _skillType, int _unit, int _percent)
	{
		if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_HP){		//HP強化
			unitData[_unit].skillData.autoParamHp += getSkillParam(unitData[_unit].baseHp, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_ATK){		//ATK強化
			unitData[_unit].skillData.autoParamAtk += getSkillParam(unitData[_unit].baseAttack, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_MAG) {		//MAG強化
			unitData[_unit].skillData.autoParamMag += getSkillParam(unitData[_unit].baseMagic, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_HP_ATK){		// HP＋ATK強化
			unitData[_unit].skillData.autoParamHp += getSkillParam(unitData[_unit].baseHp, _percent);
			unitData[_unit].skillData.autoParamAtk += getSkillParam(unitData[_unit].baseAttack, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_HP_MAG) {		// HP＋MAG強化
			unitData[_unit].skillData.autoParamHp += getSkillParam(unitData[_unit].baseHp, _percent);
			unitData[_unit].skillData.autoParamMag += getSkillParam(unitData[_unit].baseMagic, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_ATK_MAG) {		// ATK＋MAG強化
			unitData[_unit].skillData.autoParamAtk += getSkillParam(unitData[_unit].baseAttack, _percent);
			unitData[_unit].skillData.autoParamMag += getSkillParam(unitData[_unit].baseMagic, _percent);
		} else if(_skillType == (int)masterDataManager.SKILL_TYPE.SKILL_TYPE_HP_ATK_MAG) {		// HP＋ATK＋MAG強化
			unitData[_unit].skillData.autoParamHp += getSkillParam(unitData[_unit].baseHp, _percent);
			unitData[_unit].skillData.autoParamAtk += getSkillParam(unitData[_unit].baseAttack, _percent);
			unitData[_unit].skillData.autoParamMag += getSkillParam(unitData[_unit].baseMagic, _percent);
		}
	}
	
	/// <summary>
	/// Uses the same target rules as autoSkillEnhanceAll but sets the attack multiplier directly,
	/// without the checkSkillTarget filter.
	/// </summary>
	void autoSkillEnhanceAttackAll(autoSkillMasterData _data, int _skillerIndex, int _percent)
	{
		if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_ALL_ALLY)
		{	
			for(int i=0; i<unitData.Length; i++){
				this._autoSkillAttackEnhance(i, _percent);
			}
		}
		else if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_MYSELF){
			this._autoSkillAttackEnhance(_skillerIndex, _percent);
		}
		else if(_data.Target == (int)masterDataManager.SKILL_TARGET.SKILL_TARGET_ALLY_NEXT){
			if(_skillerIndex - 1 >= 0)
			{
				this._autoSkillAttackEnhance(_skillerIndex - 1, _percent);
			}
		
			if(_skillerIndex + 1 < unitData.Length)
			{
				this._autoSkillAttackEnhance(_skillerIndex + 1, _percent);
			}
		}
	}

	/// <summary>
	/// autoParamAtkUp is a percentage where 100 or less means no boost. The first boost replaces
	/// it, and later boosts add only their excess over 100. Example: 100 then 130 gives 130, and a
	/// further 120 gives 150.
	/// </summary>
	private void _autoSkillAttackEnhance(int _unit, int _percent)
	{
		Debug.Log( "_autoSkillAttackEnhance target=" + _unit + " " + _percent + "%");
		if (this.unitData[_unit].skillData.autoParamAtkUp > 100)
		{
			this.unitData[_unit].skillData.autoParamAtkUp += _percent - 100;
		}
		else
		{
			this.unitData[_unit].skillData.autoParamAtkUp = _percent;
		}
	}

	void autoSkillChangeAttackAttribute(autoSkillMasterData _data, int _targetUnit)
	{
		// チュートリアルなら終了
		if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			return;
		}

		// Only a unit whose attribute equals the skill's Attribute is affected; its new attack
		// attribute comes from the skill's Second value.
		if (_data.Attribute == (int)unitData[_targetUnit].attribute)
		{
			unitData[_targetUnit].skillData.autoChangeAttackAttribute = (monsterMasterData.MONSTER_ATTRIBUTE)(int)_data.Second;
		}
	}


	/// <summary>
	/// 生成毎の抽選値を作る
	/// </summary>
	void setCreateEggColorLot()
	{
		// Rebuilds the weight for each piece color and their sum, lotMax, from eggAppearLotBase
		// plus a share of each color's eggAppearUp. lotMax is reset first so the total is never
		// counted twice.
		lotMax = 0;

		for (int i=0;i<this.eggAppearLot.Length;i++)
		{
			this.eggAppearLot[i] = eggAppearLotBase + (int)((20 * this.eggAppearUp[i]) / _ENEMY_MIDDLE_SIZE);

			// Negative weights are raised to 1 before being summed.
			if (this.eggAppearLot[i] < 0)
			{
				this.eggAppearLot[i] = 1;
			}

			lotMax += this.eggAppearLot[i];
		}
	}

	/// <summary>
	/// ユニットの属性種族数を取得
	/// </summary>
	int getAttributeVarietyCount()
	{
		// Counts distinct attributes in the party. Example: red, red and blue units give 2.
		int _count = this.unitData.Select( x => x.attribute ).Distinct().Count();

		return _count;
	}

	/// <summary>
	/// ユニットの属性種族数を取得
	/// </summary>
	int getTribeVarietyCount()
	{
		// Counts distinct tribes in the party in the same way.
		int _count = this.unitData.Select( x => x.tribe ).Distinct().Count();

		return _count;
	}

	/// <summary>
	/// スキルの対象にチェックがいくつついているか
	/// </summary>
	/// <returns>The auto skill enhance target count.</returns>
	int getAutoSkillEnhanceTargetCount(autoSkillMasterData _data)
	{
		// Counts the units that pass checkSkillTarget for this skill. A skill with no attribute or
		// tribe filter counts the whole party.
		int _count = 0;

		for (int i=0;i<this.unitData.Length;i++)
		{
			if (this.checkSkillTarget(_data, (int)this.unitData[i].attribute, (int)this.unitData[i].tribe))
			{
				_count++;
			}
		}

		return _count;
	}


	/// <summary>
	/// Filter rules: with both Attribute and Tribe set, either one matching is enough. With only
	/// Attribute set, the unit's attribute may match Attribute or Second. With only Tribe set, the
	/// unit's tribe may match Tribe or Second. With neither set, every unit matches. Example:
	/// Attribute 2, Tribe 0, Second 3 accepts units of attribute 2 or 3.
	/// </summary>
	bool checkSkillTarget(autoSkillMasterData _data, int _unitAttribute, int _unitTribe)
	{
		bool _result = false;

		if (_data.Attribute != 0 && _data.Tribe != 0)
		{
			if (_data.Attribute == _unitAttribute || _data.Tribe == _unitTribe)
			{
				_result = true;
			}
		}
		else if (_data.Attribute != 0 && _data.Tribe == 0)
		{
			if (_data.Attribute == _unitAttribute || (int)_data.Second == _unitAttribute)
			{
				_result = true;
			}
		}
		else if (_data.Attribute == 0 && _data.Tribe != 0)
		{
			if (_data.Tribe == _unitTribe || (int)_data.Second == _unitTribe)
			{
				_result = true;
			}
		}
		else	//同時指定なし
		{
			_result = true;
		}

		return _result;
	}

	/// <summary>
	/// 宝箱コードのリカバー
	/// </summary>
	int recoverEggDeleteRecover()
	{
		// Plain sum of every unit's recover stat, with no skill involved.
		int _recover = 0;

		for(int i=0;i<unitData.Length;i++){
			_recover += unitData[i].recover;
		}

		return _recover;
	}

	/// <summary>
	/// 宝箱コードリカバーのスキル
	/// </summary>
	/// <returns>The delete recover.</returns>
	int autoSkillEggDeleteRecover(){
		// Totals the recovery from piece-clearing skills and also records each unit's share in
		// autoRecoverPoint. It reads the per-color clear counts filled by autoSkillEggDeleteCount.
		int _recover = 0;

		//誰もいなければリカバーなし
		if(!this.checkPlayerRecover()){
			return _recover;
		}

		// autoRecoverPoint is cleared for every unit before anything is added, so it holds only
		// this call's recovery.
		for(int i=0;i<unitData.Length;i++){
			// 回復個数クリア
			unitData[i].skillData.autoRecoverPoint = 0;

			//タマゴのときのリカバリ
			if(unitData[i].skillData.autoRecoverEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE] > 0){
				// The ATTRIBUTE_NONE slot is unconditional recovery and does not need any piece
				// cleared.
				_recover += unitData[i].skillData.autoRecoverEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE];
				unitData[i].skillData.autoRecoverPoint += unitData[i].skillData.autoRecoverEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE];
			}
			
			// ドロップの色と属性がマッチしているドロップを消したときにダメージ
			for(int j=1;j<7;j++){
				// For slots 1 to 6, recovery is granted only when that slot has both a clear count
				// and a recovery value. Normal pieces and bomb pieces use separate arrays.
				if(unitData[i].skillData.autoDeleteEgg[j] > 0 && unitData[i].skillData.autoRecoverEgg[j] > 0){
					_recover += unitData[i].skillData.autoRecoverEgg[j];
					unitData[i].skillData.autoRecoverPoint += unitData[i].skillData.autoRecoverEgg[j];
				}
				if(unitData[i].skillData.autoDeleteBom[j] > 0 && unitData[i].skillData.autoRecoverBom[j] > 0){
					_recover += unitData[i].skillData.autoRecoverBom[j];
					unitData[i].skillData.autoRecoverPoint += unitData[i].skillData.autoRecoverBom[j];
				}
			}
		}

		// 7100 ドレインタッチ
		if (GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			// Drain touch is not used in the tutorial. Units with null skillData are skipped here.
			for(int i=0;i<unitData.Length;i++){
				// スキルが壊れていたら継続
				if (unitData[i].skillData == null)
				{
					continue;
				}

				// 色と属性がマッチドロップを消した数だけ回復
				for(int j=1;j<7;j++){
					// A unit gains drainTouchDamage times draintTouchPoint, cut to an int, once if
					// any slot from 1 to 6 had pieces cleared. The break keeps it from being added
					// once per color. Example: 200 × 0.1 adds 20.
					if (unitData[i].skillData.draintTouchPoint > 0f)
					{
						if(unitData[i].skillData.autoDeleteEgg[j] > 0 || unitData[i].skillData.autoDeleteBom[j] > 0){
							unitData[i].skillData.autoRecoverPoint += (int)(unitData[i].skillData.drainTouchDamage * unitData[i].skillData.draintTouchPoint);
							_recover += (int)(unitData[i].skillData.drainTouchDamage * unitData[i].skillData.draintTouchPoint);
							break;
						}
					}
				}
			}
		}

		return _recover;
	}

	/// <summary>
	/// スキル宝箱消したときの色情報を取得
	/// </summary>
	/// <param name="_pzlType">パズルタイプ</param>
	/// <param name="_num">数</param>
	void autoSkillEggDeleteCount(gb2Puzzle._PZL_TYPE _pzlType, gb2Puzzle._BOM_TYPE _bomType, int _num){
		// The same count is added to every unit's counters, so each unit sees the party-wide
		// clears by color. Normal pieces go to autoDeleteEgg and any other bomb type goes to
		// autoDeleteBom. Piece types outside the five colors are ignored.
		for(int i=0;i<unitData.Length;i++){
			switch(_pzlType){
				// 赤
				case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
					if(_bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL){
						unitData[i].skillData.autoDeleteEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED] += _num;
					}else{
						unitData[i].skillData.autoDeleteBom[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED] += _num;
					}
					break;
				// 青
				case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
					if(_bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL){
						unitData[i].skillData.autoDeleteEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE] += _num;
					}else{
						unitData[i].skillData.autoDeleteBom[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE] += _num;
					}
					break;
				// 黄色
				case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
					if(_bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL){
						unitData[i].skillData.autoDeleteEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW] += _num;
					}else{
						unitData[i].skillData.autoDeleteBom[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW] += _num;
					}
					break;
				// 緑
				case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
					if(_bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL){
						unitData[i].skillData.autoDeleteEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN] += _num;
					}else{
						unitData[i].skillData.autoDeleteBom[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN] += _num;
					}
					break;
				// 紫
				case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
					if(_bomType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL){
						unitData[i].skillData.autoDeleteEgg[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE] += _num;
					}else{
						unitData[i].skillData.autoDeleteBom[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE] += _num;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Adds to the per-color clear count for this turn and to the overall eggDeleteMaxNum total.
	/// Piece types other than the five colors change neither.
	/// </summary>
	void turnDeleteEggCount(gb2Puzzle._PZL_TYPE _pzlType, int _num){

		switch(_pzlType){
			// 赤
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED] += _num;
				// ドロップ個数加算
				this.eggDeleteMaxNum += _num;
			break;
			// 青
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE] += _num;
				// ドロップ個数加算
				this.eggDeleteMaxNum += _num;
			break;
			// 黄色
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW] += _num;
				// ドロップ個数加算
				this.eggDeleteMaxNum += _num;
			break;
			// 緑
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN] += _num;
				// ドロップ個数加算
				this.eggDeleteMaxNum += _num;
			break;
			// 紫
			case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE] += _num;
				// ドロップ個数加算
				this.eggDeleteMaxNum += _num;
			break;
		}
	}
	
	/// <summary>
	/// スコアEGGの色該当数
	/// </summary>
	/// <returns>The next score.</returns>
	/// <param name="_attribute">属性</param>
	int getScoreEggDeleteCount(monsterMasterData.MONSTER_ATTRIBUTE _attribute){
		// Returns this turn's clear count for one color; attributes without a case give 0.
		int _num = 0;
		switch(_attribute){
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
				// _numにパズル数を加算
				_num = turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED];
				Debug.Log("_PZL_TYPE_RED============:" + turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED]);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
				// _numにパズル数を加算
				_num = turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE];
				Debug.Log("_PZL_TYPE_BLUE===========:" + turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE]);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
				// _numにパズル数を加算
				_num = turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW];
				Debug.Log("_PZL_TYPE_YELLOW=========:" + turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW]);
				// Yellow's per-turn count is set back to 0 once it has been read here.
				turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW] = 0;
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
				// _numにパズル数を加算
				_num = turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN];
				Debug.Log("_PZL_TYPE_GREEN==========:" + turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN]);
				break;
			case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
				// _numにパズル数を加算
				_num = turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE];
				Debug.Log("_PZL_TYPE_PURPLE=========:" + turnDeleteEggNum[(int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE]);
				break;
		}
		return _num;
	}

	/// <summary>
	/// スコアEGGのターン数管理
	/// </summary>
	void addScoreEggTurn(){
		// 赤
		addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED);
		// 青
		addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE);
		// 黄
		addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW);
		// 緑
		addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN);
		// 紫
		addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE);

		Debug.Log("_SCORE_EGG_DELETE_TYPE_STRONG======:" + scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_STRONG]);
		Debug.Log("_SCORE_EGG_DELETE_TYPE_WEAK========:" + scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_WEAK]);
		Debug.Log("_SCORE_EGG_DELETE_TYPE_NORMAL======:" + scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_NORMAL]);
	}

	/// <summary>
	/// Adds a color's clear count to the strong, weak or normal bucket, based on how that color's
	/// party units fare against the enemy.
	/// </summary>
	void addScoreEggAttribute(monsterMasterData.MONSTER_ATTRIBUTE _attribute){
		// The coefficient is found first, so each color's count goes into exactly one bucket.
		gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT unitAttackCoefficient = this.getScoreUnitAttackCoefficient(_attribute);
		if(unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_STRONG){
			scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_STRONG] += getScoreEggDeleteCount(_attribute);
		}
		else if(unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_WEAK){
			scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_WEAK] += getScoreEggDeleteCount(_attribute);
		}
		else{
			//攻撃属性がNORMAL　もしくは　ユニットの属性と該当エネミー以外
			scoreEggDeleteTypeNum[(int)GameBattle2._SCORE_EGG_DELETE_TYPE._SCORE_EGG_DELETE_TYPE_NORMAL] += getScoreEggDeleteCount(_attribute);
		}
	}

	/// <summary>
	/// Starts at NORMAL and takes the first value from a matching unit. After that it changes only
	/// from WEAK to STRONG, so STRONG beats WEAK regardless of order. If no unit has the color,
	/// NORMAL is returned.
	/// </summary>
	gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT getScoreUnitAttackCoefficient(monsterMasterData.MONSTER_ATTRIBUTE _attribute){
		gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT _unitAttackCoefficient = gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;
		for(int i=0; i<unitData.Length; i++)
		{
			//指定色気のユニットの属性取得
			if(unitData[i].attribute == _attribute)
			{
				//パーティ内のユニットとエネミーの属性関係を取得(弱点：2/耐性：0.5/等倍：1)
				if(_unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL)
				{
					_unitAttackCoefficient = unitData[i].unitAttackCoefficient;
				}
				else if(_unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_WEAK
				        && unitData[i].unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_STRONG)
				{
					_unitAttackCoefficient = unitData[i].unitAttackCoefficient;
				}
			}
		}
		return _unitAttackCoefficient;
	}

	/// <summary>
	/// カウンター対象を返す
	/// </summary>
	int getTargetEnemy()
	{
		// スキル「魔法カウンター」発動で
		if (this.skillSelectUnit >= 0 && this.skillSelectUnit < this.unitData.Length)
		{
			// 対象者がおり
			if (this.unitData[this.skillSelectUnit].skillData.autoMagicCounterTarget >= 0 && this.enemyList.Count > this.unitData[this.skillSelectUnit].skillData.autoMagicCounterTarget)
			{
				// 対象者が生きていれば
				int _magicEnemy = -1;
				// The stored counter target is compared with indexInFloorEnemyList, not with
				// positions in enemyList, so a position is looked up here. When no live entry has
				// that floor index, the normal targeting below is used.
				for(int i=0; i < this.enemyList.Count; i++)
				{
					if (this.unitData[this.skillSelectUnit].skillData.autoMagicCounterTarget == this.enemyList[i].indexInFloorEnemyList)
					{
						_magicEnemy = i;
						break;
					}
				}
				if (_magicEnemy >= 0)
				{
					// 対象者を攻撃する
					return _magicEnemy;
				}
			}
		}

		// Otherwise the first enemy marked attackTarget is chosen. Index 0 is the fallback even
		// when no enemy is marked.
		for(int i=0; i < this.enemyList.Count(); i++)
		{
			if(this.enemyList[i].attackTarget)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// アクティブスキルによるダメージ
	/// </summary>
	/// <returns>The skill damage.</returns>
	/// <param name="_unit">スキル発動ユニット</param>
	/// <param name="_enemy">対象エネミー</param>
	/// <param name="_damage">ダメージ値</param>
	int enemySkillDamage(int _unit, int _enemy, int _damage, monsterMasterData.MONSTER_ATTRIBUTE _attribute){
		// Penetration skips the enemy's defense. Otherwise the enemy's turn defense is
		// recalculated and then subtracted.
		int _modDamage;
		// パズル用なので乱数おまけはいらない
		
		//防御補正をかける
		if(unitData[_unit].skillData.autoPenetration){
			_modDamage = _damage;
		}else{
			enemyList[_enemy].calcTernDefense();
			_modDamage = _damage - enemyList[_enemy].getTernDefense();
		}
		// 攻撃を受けたときバリア最終ダメージを割合カット
		if (enemyList[_enemy].aiBarrierSkillTern > 0)
		{
			// An active enemy barrier removes a proportion of the damage set by
			// aiBarrierSkillPoint relative to _ENEMY_MIDDLE_SIZE.
			_modDamage -= (int)(((float)_modDamage * (float)enemyList[_enemy].aiBarrierSkillPoint) / _ENEMY_MIDDLE_SIZE);
		}
		
		// Damage never drops below 1. Example: 50 damage against 60 defense gives -10, which
		// becomes 1.
		if(_modDamage <= 0){
			_modDamage = 1;
		}
		
		// In multiplayer, except for the drag wind multi effect, damage is not applied locally. It
		// is added to the unit's attack label and sent as a multi command with the target index
		// and monster id.
		if(m_IsMultiPlay == true && autoSkillStartEffectType != (int)GameBattle2._SAUTO_SKILL_EFFECT_TYPE._AUTO_SKILL_EFFECT_TYPE_DRAG_WIND_MULTI)
		{
			// ダメージ加算
			unitData[_unit].totalAttack += _modDamage;
			unitData[_unit].attackLabel.setAttackDamage(unitData[_unit].totalAttack, false);
			
			// アタックエフェクト
			this.powerChargeLight(_unit);
			StartCoroutine(this.setActiveDelay(this.puzzleDeleteEffectSpped, unitData[_unit].unitChargeEffect, true));

			//コマンドを送信
			List<APISocketParameterMultiCommandList> cmdList = new List<APISocketParameterMultiCommandList>();
			APISocketParameterMultiCommandList command = new APISocketParameterMultiCommandList();
			command.command.attack = _modDamage;
			command.command.targetIndex = _enemy;
			command.command.monsterId = unitData[_unit].monsterID;
			cmdList.Add(command);
			this.m_MultiPlayMain.Send_MULTI_COMMAND(cmdList);
		}
		else
		{
			//エネミーに対してダメージ処理
			this.setEnemyDamage(_unit, _enemy, _modDamage, _attribute, false);
			
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._PLAYER__NOMAL_ATTACK_1);
			
			//合計ダメージ取得
			enemyList[_enemy].totalDamageUpdate();
			StartCoroutine(setEnemyTotalDamageFadeOut(_enemy, 0.6f));
		}

		return _modDamage;
	}

	/// <summary>
	/// エネミー死亡処理
	/// </summary>
	/// <param name="_enemy">_enemy.</param>
	void enemyDamageHit(int _enemy){
		// The rest runs only when damageHit reports true. In the tutorial's skill-use step the
		// enemy is revived with 1 HP. A boss only gets its message flags set. Other enemies get
		// the death effect and sound.
		if(enemyList[_enemy].damageHit()){

			// ボス死亡処理
			if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_USE){
				//ゴブリンロードを体力１で復活
				enemyList[_enemy].revival(1);
			}else if(enemyList[_enemy].bossFlg){
                bossMessageFlg = true;
                enemyList[_enemy].bossMessageFlg = true;
			}
			else{
				//おおお死んでしまいましたー
				//エフェクト表示
				this.enemyList[_enemy].setDeadEffect();
				
				// 弱点ダメージでの討伐の場合
				if (this.enemyList[_enemy].attackDamageWeakCount > 0)
				{
					this.weakDeadCount++;
				}

				//エネミー死亡効果音
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._ENEMY_DEAD);
			}
		}
	}

	/// <summary>
	/// エネミーにダメージを与える
	/// </summary>
	/// <param name="_unit">_unit.</param>
	///	<param name="_enemy">_enemy.</param>
	///	<param name="_damage">_damage.</param>
	public void setEnemyDamage(int _unit, int _enemy, int _damage, monsterMasterData.MONSTER_ATTRIBUTE _attribute, bool _maxDamageUpdate)
	{
		// _unit -1 marks damage dealt by another player in multiplayer. It is kept out of the
		// local total and out of the per-user damage record.
		if(_unit != -1)
		{
			this.enemyList[_enemy].totalDamage += _damage;
		}

		if(_unit != -1 && m_IsMultiPlay == true)
		{
			//マルチの場合はユーザーごとのダメージをエネミークラスに保存しておく
			this.enemyList[_enemy].SetMultiPlayerDamage(APIAgent.Instance.userId, _damage);
		}

		Debug.Log("#### setEnemyDamage #### : enemyList[" + _enemy + "].totalDamage = " + this.enemyList[_enemy].totalDamage);
		// attackDamageCount includes every hit, including hits from other players.
		this.attackDamageCount += _damage;
		// maxDamageVal tracks the highest per-enemy running total, not the largest single hit, and
		// only when the caller asks for it.
		if(_maxDamageUpdate && this.maxDamageVal < (int)this.enemyList[_enemy].totalDamage)
		{
			this.maxDamageVal = (int)this.enemyList[_enemy].totalDamage;
		}

		// The result log counts only damage the gauge can still absorb. The gauge is read before
		// setHpGaugeDamage lowers it. Example: gauge 30 and damage 50 add 30.
		if(this.enemyList[_enemy].hpGauge > 0)
		{
			resultLogEnemyDamage += _damage;
			if(this.enemyList[_enemy].hpGauge < _damage){
				resultLogEnemyDamage -= _damage - this.enemyList[_enemy].hpGauge;
			}
		}

		this.enemyList[_enemy].setDamageEffect();
		this.enemyList[_enemy].setHpGaugeDamage(_damage);

		// Damage from other players creates a floating damage label from the prefab; local hits
		// refresh the enemy's running total instead.
		if(_unit == -1 && m_IsMultiPlay == true)
		{
			//自分以外の人からダメージを受けたときの処理　＝　他のプレイヤーがダメージを与えたときの処理
			this.enemyList[_enemy].damageUpdate(_damage, _attribute, (GameObject)GameObject.Instantiate(this.enemyTotalDamagePrefab));
		}
		//マルチプレイでアタックラベルを更新する必要はない
		else
		{
			//合計ダメージ取得
			this.enemyList[_enemy].totalDamageUpdate();
		}

		// 自分以外の人からダメージを受けたときは以下の処理を実行しない
		if (_unit == -1)
		{
			return;
		}


		//クリティカル判定
		if(this.unitData[_unit].critical){
			this.enemyList[_enemy].setDamageShake(10);
			mapController.setMapDamage();

			this.enemyList[_enemy].attackDamageCriticalCount++;
		}

		//攻撃の相性エフェクト表示
		this.unitData[_unit].unitDamageEffect.transform.position = (Vector3)enemyList[_enemy].getWorldPos();
		this.unitData[_unit].unitDamageEffect.SetActive(true);
		StartCoroutine(unitDamageEffectDelete(_unit));

		//攻撃の相性ゲージ色変換
		if(this.unitData[_unit].unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_STRONG){
			this.particleAnimatorColorChange(_unit, Color.red);
			this.enemyList[_enemy].attackDamageStrongCount++;
		}else if(this.unitData[_unit].unitAttackCoefficient == gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_WEAK){
			this.particleAnimatorColorChange(_unit, Color.blue);
			this.enemyList[_enemy].attackDamageWeakCount++;
		}else{
			this.particleAnimatorColorChange(_unit, Color.white);
		}
	}

	void particleAnimatorColorChange(int _unit, Color _color){
		// Finds the "Shockwave" child of the unit's damage effect, sets every color key to one
		// color, and assigns the array back through the colorAnimation setter.
		ParticleAnimator particleAnimator = unitData[_unit].unitDamageEffect.transform.FindChild("Shockwave").GetComponent<ParticleAnimator>();
		Color[] colorAnimation = particleAnimator.colorAnimation;
		
		for(int i=0;i<colorAnimation.Length;i++){
			colorAnimation[i] = _color;
		}
		particleAnimator.colorAnimation = colorAnimation;
	}

	/// <summary>
	/// 攻撃の相性エフェクトを削除する
	/// </summary>
	/// <returns>The damage effect delete.</returns>
	IEnumerator unitDamageEffectDelete(int _unit){
		// Hides the matchup effect 0.3 seconds after setEnemyDamage shows it.
		yield return new WaitForSeconds(0.3f);
		unitData[_unit].unitDamageEffect.SetActive(false);
	}

	/// <summary>
	/// ユニットのスキルイベント
	/// </summary>
	/// <param name="_unit">ユニットのアタックip</param>
	public void unitSkillEvent(string _unit)
	{
		// Called with the unit index as a string, which int.Parse converts; text that is not a
		// number makes it throw. Nothing happens when the player has no HP or while the skill
		// window is open.
		Debug.Log( "******************** " + _unit );
		if (this.playerData.hp <= 0)
		{
			return;
		}
		if(this.skillWindowPrefabParent.activeSelf)
		{
			return;
		}
		// Selection is only accepted during the puzzle-select sub-sequence.
		if(this.mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN && this.mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT)
		{
			this.skillSelectUnit = int.Parse(_unit);
			
			// During the tutorial's skill steps only one specific unit may be picked; any other
			// pick returns with skillSelectUnit already set.
			if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && this.guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_SELECT)
			{
				//回復ドロップ選択中は選択させない
				if(this.skillSelectUnit != 4){
					return;
				}
			}
			else if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && this.guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_SELECT)
			{
				//回復ドロップ選択中は選択させない
				if(this.skillSelectUnit != 3){
					return;
				}
			}
			
			// A unit with an active skill and no bind turns opens the skill confirmation sequence.
			// Otherwise the selection is cleared to -1.
			if(unitData[this.skillSelectUnit].skillData.actionSkillId > 0 && unitData[this.skillSelectUnit].badStatusBindTern <= 0)
			{
				this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT;
				this.subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.INIT;
			}
			else
			{
				this.skillSelectUnit = -1;
			}
		}
	}

	/// <summary>
	/// ユニットのスキル発動イベント
	/// </summary>
	/// <param name="_unit">ユニットのアタックip</param>
	public void skillUseEvent(string _unit)
	{
		// Confirms use of the skill chosen through unitSkillEvent. It is blocked when the player
		// has no HP and in the tutorial.
		Debug.Log("??????????????????? " + _unit);
		if (this.playerData.hp <= 0)
		{
			return;
		}
		if(GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
		{
			return;
		}
		// Use is accepted during puzzle select or while the confirmation sequence is at INIT or
		// WAIT.
		if( 
			(this.mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_MAIN && this.mSeqPlay == _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_SELECT)
			|| (this.mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT && (int)this.subUnitSkillConf == (int)_SUBSEQ_UNIT_SKILL_CONF.INIT)
			|| (this.mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT && this.subUnitSkillConf == _SUBSEQ_UNIT_SKILL_CONF.WAIT)
		)
		{
			int _idx = int.Parse(_unit);

			// The given index must equal the unit already chosen. With no selection, or a
			// different unit, nothing changes.
			if (this.skillSelectUnit < 0)
			{
				return;
			}
			else
			{
				if (this.skillSelectUnit != _idx)
				{
					return;
				}
			}
			// The skill also needs its charge at 0 or below. If so, the confirmation sequence
			// moves to SKILL_INIT; if not, the selection is cleared.
			if(unitData[this.skillSelectUnit].skillData.actionSkillId > 0 && unitData[this.skillSelectUnit].badStatusBindTern <= 0 && unitData[this.skillSelectUnit].skillData.actionSkillCharge <= 0)
			{
				this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT;
				this.subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL_INIT;
			}
			else
			{
				this.skillSelectUnit = -1;
			}
		}
	}


}
