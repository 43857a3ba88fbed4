/*
 * Runs the player's attacks in a puzzle battle turn and the bookkeeping at turn end. Each attack
 * kind walks the units in order, picks a living target and calls startUnitAttack with a delay that
 * grows per unit. startUnitAttack starts the attackEffect coroutine, which flies an attribute
 * light to the enemy and applies damage through setUnitAttackDamage when it lands. enemyTurn
 * records the player's HP and clears counterChecked so checkPlayerUnitCounter can compare HP once
 * per turn. turnEnd counts down unit, skill and enemy turn values before returning the sequence to
 * the turn start.
 */
using UnityEngine;
using System.Collections;

public partial class GameBattle2 : MonoBehaviour
{
	private const float _UNIT_ATTACK_INTERVAL = 0.2f;	// ユニットが順に攻撃を始める間隔
	private const float _UNIT_ATTACK_FLY_TIME = 0.45f;	// 攻撃の光が敵に届くまでの時間（着弾でダメージ）

	private int enemyTurnStartHp;		// 敵ターン開始時のプレイヤーHP（カウンターの判定用）
	/// <summary>
	/// Reset in enemyTurn; checkPlayerUnitCounter sets it on its first call, so any later call in
	/// the same turn returns false.
	/// </summary>
	private bool counterChecked;		// このターンのカウンター判定が済んだか

	//-------------------------------------------------------------------------
	// プレイヤーの攻撃

	/// <summary>
	/// パズルの通常攻撃：卵を消して攻撃力のあるユニットが、順に狙っている敵へ攻撃を飛ばす
	/// </summary>
	void playerTurn()
	{
		// Each attacking unit starts one interval after the previous one: the first waits 0 s, the
		// second 0.2 s and the third 0.4 s.
		float wait = 0.0f;
		for (int i = 0; i < unitData.Length; i++) {
			// Units with no attack, or that are sacrificed or bound, are skipped without using a
			// delay slot.
			if (unitData[i].totalAttack <= 0 || !canUnitAttack(i)) {
				continue;
			}
			// The target is chosen when the attack is queued; attackEffect checks it again after
			// the delay.
			int target = getAttackEnemyTarget();
			// With no living target the loop stops, so no later unit attacks either.
			if (target == -1) {
				break;
			}
			// クリティカル判定（基本のクリティカル率＋オートスキルのクリティカルアップ、%）
			unitData[i].critical = UnityEngine.Random.Range(0, 100) < unitData[i].criticalLot + unitData[i].skillData.autoCriticalUp;
			startUnitAttack(i, target, wait, _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL);
			wait += _UNIT_ATTACK_INTERVAL;
		}
	}

	/// <summary>
	/// 反撃：カウンターの対象を決められたユニットが、その敵へカウンター攻撃をする
	/// </summary>
	void playerUnitCounter()
	{
		float wait = 0.0f;
		for (int i = 0; i < unitData.Length; i++) {
			// autoCounterTarget holds a floor enemy index set by checkPlayerUnitCounter. It is
			// cleared whether or not the counter fires, so each counter is used at most once.
			int target = findEnemyByFloorIndex(unitData[i].skillData.autoCounterTarget);
			unitData[i].skillData.autoCounterTarget = -1;
			// An enemy that has died or left the list gives -1, and the unit is skipped.
			if (target == -1 || unitData[i].skillData.autoCounterAttack <= 0) {
				continue;
			}
			// Counters, additional attacks and continuity attacks never crit; only playerTurn
			// rolls for a critical.
			unitData[i].critical = false;
			startUnitAttack(i, target, wait, _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER);
			wait += _UNIT_ATTACK_INTERVAL;
		}
	}

	/// <summary>
	/// 追加攻撃：このターンに攻撃し、追加攻撃のオートスキルが発動したユニットがもう一度攻撃する
	/// </summary>
	void playerUnitAddAttack()
	{
		float wait = 0.0f;
		for (int i = 0; i < unitData.Length; i++) {
			// hasAddAttack requires ternAttackFlg, which startUnitAttack sets, so only units that
			// already attacked this turn qualify.
			if (!hasAddAttack(i)) {
				continue;
			}
			int target = getAttackEnemyTarget();
			if (target == -1) {
				break;
			}
			unitData[i].critical = false;
			startUnitAttack(i, target, wait, _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK);
			// 追加攻撃は1ターンに1回（clearTernEnd で100＝なしに戻る）
			unitData[i].skillData.autoAddAttackPoint = 100;
			wait += _UNIT_ATTACK_INTERVAL;
		}
	}

	/// <summary>
	/// 連続攻撃：連続攻撃のオートスキルを持つユニットが、最大攻撃回数まで毎ターン追撃する
	/// </summary>
	void playerUnitContinuityAttack()
	{
		float wait = 0.0f;
		for (int i = 0; i < unitData.Length; i++) {
			if (!hasContinuityAttack(i)) {
				continue;
			}
			int target = getAttackEnemyTarget();
			if (target == -1) {
				break;
			}
			unitData[i].critical = false;
			// The count rises before the attack. With continuityMaxAttackNum 2, counts 0 and 1
			// pass hasContinuityAttack, and the third check finds 2 and stops.
			unitData[i].skillData.continuityAttackNumCount++;
			startUnitAttack(i, target, wait, _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_CONTINUITY_ATTACK);
			wait += _UNIT_ATTACK_INTERVAL;
		}
	}

	/// <summary>
	/// 敵ターンにダメージを受けていれば、カウンターを持つユニットに反撃の対象（最後に攻撃した敵）を決める。
	/// 1ターンに1回だけ true になる。
	/// </summary>
	private bool checkPlayerUnitCounter()
	{
		if (counterChecked) {
			return false;
		}
		counterChecked = true;
		// Damage is detected only as HP lower than at enemyTurn. A defeated player (hp 0), or
		// unchanged or healed HP, gives no counter.
		if (playerData.hp <= 0 || playerData.hp >= enemyTurnStartHp) {
			return false;
		}
		// actEnemy must index a living enemy. Its floor index is stored rather than its list
		// index, so the counter looks the enemy up again through findEnemyByFloorIndex.
		if (actEnemy < 0 || actEnemy >= enemyList.Count || enemyList[actEnemy].death) {
			return false;
		}
		int attacker = enemyList[actEnemy].indexInFloorEnemyList;
		bool ret = false;
		for (int i = 0; i < unitData.Length; i++) {
			// Silenced units get no counter. A magic counter is chosen over a plain counter, so
			// each unit sets only one of the two targets.
			if (!canUnitAttack(i) || unitData[i].badStatusSilenceTern > 0) {
				continue;
			}
			if (unitData[i].skillData.autoMagicCounter) {
				unitData[i].skillData.autoMagicCounterTarget = attacker;
				ret = true;
			} else if (unitData[i].skillData.autoCounterAttack > 0) {
				unitData[i].skillData.autoCounterTarget = attacker;
				ret = true;
			}
		}
		return ret;
	}

	public bool checkPlayerUnitAddAttack()
	{
		// Without a living target no extra attack could run, so the unit checks are skipped.
		if (getAttackEnemyTarget() == -1) {
			return false;
		}
		for (int i = 0; i < unitData.Length; i++) {
			if (hasAddAttack(i)) {
				return true;
			}
		}
		return false;
	}

	private bool checkPlayerUnitContinuityAttack()
	{
		if (getAttackEnemyTarget() == -1) {
			return false;
		}
		for (int i = 0; i < unitData.Length; i++) {
			if (hasContinuityAttack(i)) {
				return true;
			}
		}
		return false;
	}

	private bool canUnitAttack(int _unit)
	{
		// A unit in its sacrifice state, or with bind turns left, cannot attack.
		return !unitData[_unit].skillData.actionSkillSacrifice && unitData[_unit].badStatusBindTern <= 0;
	}

	private bool hasAddAttack(int _unit)
	{
		// autoAddAttackPoint は追加攻撃のオートスキルが発動したターンだけ100以外（その%で攻撃）
		return canUnitAttack(_unit) && unitData[_unit].ternAttackFlg && unitData[_unit].totalAttack > 0
			&& unitData[_unit].skillData.autoAddAttackPoint != 100;
	}

	private bool hasContinuityAttack(int _unit)
	{
		// Unlike hasAddAttack, this does not require a positive totalAttack, because its damage
		// comes from continuityAttackDamage.
		return canUnitAttack(_unit) && unitData[_unit].ternAttackFlg
			&& unitData[_unit].skillData.continuityAttackNumCount < unitData[_unit].skillData.continuityMaxAttackNum;
	}

	private int findEnemyByFloorIndex(int _floorIndex)
	{
		// -1 is the no-target value written into autoCounterTarget, so any negative index returns
		// at once.
		if (_floorIndex < 0) {
			return -1;
		}
		for (int i = 0; i < enemyList.Count; i++) {
			// Both the death flag and hp are checked, and the list index of the first match is
			// returned.
			if (enemyList[i].indexInFloorEnemyList == _floorIndex && !enemyList[i].death && enemyList[i].hp > 0) {
				return i;
			}
		}
		return -1;
	}

	private void startUnitAttack(int _unit, int _enemy, float _delay, _UNIT_ATTACK_TYPE _type)
	{
		monsterMasterData.MONSTER_ATTRIBUTE attribute = unitData[_unit].attribute;
		// An auto skill can replace the unit's own attribute for both the light's look and the
		// damage calculation.
		if (unitData[_unit].skillData.autoChangeAttackAttribute != monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
			attribute = unitData[_unit].skillData.autoChangeAttackAttribute;
		}
		// ternAttackFlg records that the unit attacked this turn, which gates additional and
		// continuity attacks.
		unitData[_unit].ternAttackFlg = true;
		unitData[_unit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_ATTACK;
		StartCoroutine(attackEffect(_unit, _enemy, _delay, _type, attribute));
	}

	/// <summary>
	/// ユニットの攻撃演出：_delay 秒後に属性の光をユニットから敵へ飛ばし、着弾でダメージを与えて
	/// ユニットを攻撃後の光を消す状態に戻す
	/// </summary>
	private IEnumerator attackEffect(int _unit, int _enemy, float _delay, _UNIT_ATTACK_TYPE _type, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		yield return new WaitForSeconds(_delay);

		// 待つ間に敵が倒れたり並びが変わったりしていれば、生きている敵を狙い直す
		if (_enemy < 0 || _enemy >= enemyList.Count || enemyList[_enemy].death) {
			_enemy = getAttackEnemyTarget();
		}
		if (_enemy == -1) {
			// With nothing left to hit, the unit still goes to its fade-out state instead of
			// staying in the attack state.
			unitData[_unit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_LIGHT_FADE_OUT;
			yield break;
		}

		gb2AttackEffect attack = new gb2AttackEffect();
		attack.unit = _unit;
		attack.enemy = _enemy;
		attack.state = gb2AttackEffect._ATTACK_EFFECT_STATE._ATTACK_EFFECT_STATE_ATTACK;
		// createUnitAttackLight returns null when no prefab exists for the attribute; the entry is
		// still added and the attack continues.
		attack.attackEffect = createUnitAttackLight(unitData[_unit].getWorldPos(), enemyList[_enemy].getWorldPos(), _attribute);
		attackEffectList.Add(attack);

		// 突き刺す感覚　移動-->静止-->移動
		iTween.MoveTo(unitData[_unit].obj, iTween.Hash("y", unitData[_unit].dPosition.y + 25, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(unitData[_unit].obj, iTween.Hash("y", unitData[_unit].dPosition.y + 10, "time", 0.1f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));

		// Damage waits the same 0.45 s the light takes to fly, so the hit matches the light's
		// arrival.
		yield return new WaitForSeconds(_UNIT_ATTACK_FLY_TIME);

		attack.state = gb2AttackEffect._ATTACK_EFFECT_STATE._ATTACK_EFFECT_STATE_FINISH;
		// Checked again after the flight because an earlier hit may have killed the enemy. A dead
		// enemy takes no damage, but the unit still resets below.
		if (_enemy < enemyList.Count && !enemyList[_enemy].death) {
			// Action-skill attacks go through enemySkillDamage with the skill's own attack value,
			// skipping the calculation in setUnitAttackDamage.
			if (_type == _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ACTION_SKILL) {
				enemySkillDamage(_unit, _enemy, unitData[_unit].skillData.actionSkillAttack, _attribute);
			} else {
				setUnitAttackDamage(_unit, _enemy, _type, _attribute);
			}
		}

		// ユニット リアクション 復帰
		unitData[_unit].powerChargeAlpha = 0.0f;
		unitData[_unit].powerChargeCount = 0.0f;
		unitData[_unit].state = gb2PlayerUnit._UNIT_STATE._UNIT_STATE_LIGHT_FADE_OUT;
	}

	/// <summary>
	/// 攻撃の種類ごとのダメージを、属性相性・敵の防御とバリアで補正して与える（クリティカルは setEnemyDamage が揺らす）
	/// </summary>
	private void setUnitAttackDamage(int _unit, int _enemy, _UNIT_ATTACK_TYPE _type, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		gb2PlayerUnit unit = unitData[_unit];
		int damage;
		switch (_type) {
		case _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_COUNTER:
			damage = unit.skillData.autoCounterAttack;
			break;
		case _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ADD_ATTACK:
			// For example, totalAttack 300 with autoAddAttackPoint 50 gives 150; integer division
			// drops any remainder.
			damage = unit.totalAttack * unit.skillData.autoAddAttackPoint / 100;
			break;
		case _UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_CONTINUITY_ATTACK:
			damage = unit.skillData.continuityAttackDamage;
			break;
		default:
			damage = unit.totalAttack;
			break;
		}

		// 属性相性（有利なら1.5倍）
		float coefficient = getAttributeCoefficient(_attribute, enemyList[_enemy].attribute);
		// Any coefficient above 1 marks the hit as strong; a coefficient of 1 or less counts as
		// normal.
		unit.unitAttackCoefficient = (coefficient > 1.0f) ? gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_STRONG
			: gb2PlayerUnit._UNIT_ATTACK_COEFFICIENT._UNIT_ATTACK_COEFFICIENT_NORMAL;
		// The cast truncates: 150 at 1.5 gives 225, and 151 at 1.5 gives 226.
		damage = (int)(damage * coefficient);
		// 防御補正（貫通なら無視）
		if (!unit.skillData.autoPenetration) {
			// The enemy's defense is recalculated for this turn just before it is subtracted.
			enemyList[_enemy].calcTernDefense();
			damage -= enemyList[_enemy].getTernDefense();
		}
		// 攻撃を受けたときバリア最終ダメージを割合カット
		if (enemyList[_enemy].aiBarrierAttackTern > 0) {
			// The cut is damage × aiBarrierAttackPoint / _ENEMY_MIDDLE_SIZE, truncated, and it is
			// taken from the damage left after defense.
			damage -= (int)(((float)damage * (float)enemyList[_enemy].aiBarrierAttackPoint) / _ENEMY_MIDDLE_SIZE);
		}
		// Every hit does at least 1 damage, even when defense and barrier reduce it to zero or
		// below.
		if (damage <= 0) {
			damage = 1;
		}

		// 全体攻撃なら生きている敵すべてへ
		if (unit.skillData.autoAllAttack > 0 || unit.skillData.actionSkillAllAttack) {
			for (int i = 0; i < enemyList.Count; i++) {
				if (!enemyList[i].death) {
					setEnemyDamage(_unit, i, damage, _attribute, true);
					enemyList[i].attackDamageCount++;
				}
			}
		} else {
			setEnemyDamage(_unit, _enemy, damage, _attribute, true);
			enemyList[_enemy].attackDamageCount++;
		}
		// The hit sound plays once per call, even when an all-attack damages several enemies.
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._PLAYER__NOMAL_ATTACK_1, false, false, 3);
	}

	/// <summary>
	/// 属性の攻撃の光を出し、ユニットと敵の中間の少し上から敵へ飛ばす
	/// </summary>
	private GameObject createUnitAttackLight(Vector3 _startPos, Vector3 _targetPos, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
	{
		_EFFECT effect;
		GameSoundManager._SOUND_SE se;
		switch (_attribute) {
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
			effect = _EFFECT._EFFECT_ATTACK_WATER;	se = GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_WATER;	break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
			effect = _EFFECT._EFFECT_ATTACK_WIND;	se = GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_LIGHT;	break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
			effect = _EFFECT._EFFECT_ATTACK_LIGHT;	se = GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_THUNDER;	break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
			effect = _EFFECT._EFFECT_ATTACK_DARK;	se = GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_DARK;	break;
		default:
			// Every attribute not listed above falls back to the fire effect and sound.
			effect = _EFFECT._EFFECT_ATTACK_FIRE;	se = GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ATTACK_FIRE;	break;
		}
		// The sound plays even when the effect object cannot be created.
		GameSoundManager.Instance.playSE(se, false, false, 3);
		// A missing effect array, an index past its end or an empty slot gives null instead of
		// throwing.
		if (effectObj == null || (int)effect >= effectObj.Length || effectObj[(int)effect] == null) {
			return null;
		}
		GameObject light = (GameObject)Instantiate(effectObj[(int)effect], _startPos, Quaternion.identity);
		Vector3[] path = new Vector3[2];
		// Worked example: from (0,0) to (2,4) the path passes (1, 2.5) and ends at (2, 3.8); z is
		// always 0.
		path[0] = new Vector3((_startPos.x + _targetPos.x) / 2.0f, (_startPos.y + _targetPos.y) / 2.0f + 0.5f, 0);
		path[1] = new Vector3(_targetPos.x, _targetPos.y - 0.2f, 0);
		iTween.MoveTo(light, iTween.Hash("path", path, "time", _UNIT_ATTACK_FLY_TIME, "islocal", true, "easetype", iTween.EaseType.linear));
		return light;
	}

	//-------------------------------------------------------------------------
	// 敵のダメージ表示・死亡演出

	/// <summary>
	/// _wait 秒後に敵の合計ダメージを表示する。マルチプレイでは攻撃番号 _attackIndex ごとの合計を出す。
	/// </summary>
	public IEnumerator enemyTotalDamageUpdate(int _enemy, float _wait, int _attackIndex = -1)
	{
		yield return new WaitForSeconds(_wait);
		if (_enemy < 0 || _enemy >= enemyList.Count) {
			yield break;
		}
		// totalDamageUpdate runs first. When an attack index is given, the label is then
		// overwritten with that attack's total and hidden when the total is 0.
		enemyList[_enemy].totalDamageUpdate();
		if (_attackIndex >= 0 && enemyList[_enemy].totalDamageLabel != null) {
			int damage = enemyList[_enemy].GetDamageViewTotalDamage(_attackIndex);
			enemyList[_enemy].totalDamageLabel.text = damage.ToString();
			enemyList[_enemy].totalDamageLabel.gameObject.SetActive(damage > 0);
		}
		// The label is hidden and the total reset 0.6 s later.
		StartCoroutine(setEnemyTotalDamageFadeOut(_enemy, 0.6f));
	}

	/// <summary>
	/// _delay 秒表示した敵の合計ダメージを消し、次の攻撃のために合計を0に戻す
	/// </summary>
	private IEnumerator setEnemyTotalDamageFadeOut(int _enemy, float _delay)
	{
		if (_enemy < 0 || _enemy >= enemyList.Count) {
			yield break;
		}
		// The enemy is captured before the wait, so changes to the list during the wait don't
		// redirect the reset to another enemy.
		gb2Enemy enemy = enemyList[_enemy];
		yield return new WaitForSeconds(_delay);
		if (enemy.totalDamageLabel != null) {
			enemy.totalDamageLabel.gameObject.SetActive(false);
		}
		enemy.totalDamage = 0;
	}

	/// <summary>
	/// 毎フレーム：ボスの消える演出（setEnemyDeadAnime で出したもの）の消え具合を進める
	/// </summary>
	private void mainEnemyDeadAnime()
	{
		for (int i = 0; i < enemyList.Count; i++) {
			if (enemyList[i].bossDeadAnime == null) {
				continue;
			}
			// The value rises by frame time and stops at 1, so the effect completes in about one
			// second.
			enemyList[i].bossDeleteEffectVal = Mathf.Min(1.0f, enemyList[i].bossDeleteEffectVal + Time.deltaTime);
			// The shader value is written only to materials that have an _efcPos property.
			if (bossDeadMaterial1.HasProperty("_efcPos")) {
				bossDeadMaterial1.SetFloat("_efcPos", enemyList[i].bossDeleteEffectVal);
			}
			if (bossDeadMaterial2.HasProperty("_efcPos")) {
				bossDeadMaterial2.SetFloat("_efcPos", enemyList[i].bossDeleteEffectVal);
			}
		}
	}

	//-------------------------------------------------------------------------
	// 敵ターン・ターン終了

	/// <summary>
	/// 敵ターンの開始：敵の攻撃の順番を先頭に戻し、ダメージの判定のためにHPを覚えて攻撃へ
	/// </summary>
	private void enemyTurn()
	{
		enemyAttackTernNum = 0;
		enemyTurnStartHp = playerData.hp;
		// Clearing counterChecked lets checkPlayerUnitCounter judge once during this enemy turn.
		counterChecked = false;
		for (int i = 0; i < unitData.Length; i++) {
			// enemySkillHit is cleared for every unit at the start of each enemy turn.
			unitData[i].enemySkillHit = false;
		}
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK;
	}

	/// <summary>
	/// ターン終了：スキルチャージ、ユニットのターンの値と状態異常、スキル効果のターンを進め、次のターンへ
	/// </summary>
	public void turnEnd()
	{
		// Skill charge runs first. Then each unit's turn values, per-turn skill values,
		// puzzle-skill turns and action-skill buffs advance, in that order.
		turnCount++;
		unitSkillChargeTurnEnd();
		for (int i = 0; i < unitData.Length; i++) {
			gb2PlayerUnit unit = unitData[i];
			unit.turnEnd();
			unit.skillData.clearTernEnd();
			unit.skillData.puzzleSkillTurnEnd();
			actionSkillTurnEnd(unit);
		}
		for (int i = 0; i < enemyList.Count; i++) {
			gb2Enemy enemy = enemyList[i];
			// Enemy buff, barrier and bad-status turns count down and stop at 0, and both icons
			// are refreshed afterwards.
			if (enemy.aiAtkTern > 0) enemy.aiAtkTern--;
			if (enemy.aiDefTern > 0) enemy.aiDefTern--;
			if (enemy.aiBarrierAttackTern > 0) enemy.aiBarrierAttackTern--;
			if (enemy.aiBarrierSkillTern > 0) enemy.aiBarrierSkillTern--;
			if (enemy.badStatusBindTern > 0) enemy.badStatusBindTern--;
			if (enemy.badStatusParalysisTern > 0) enemy.badStatusParalysisTern--;
			enemy.setEnemyAttackDefIcon();
			enemy.setEnemySkillDefIcon();
		}
		// 最大HPは次のターンの開始（turnStart）でオートスキルをかけ直してから計算し直す
		mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TURN_START;
	}

	/// <summary>
	/// アクションスキルのバフのターンを1つ進め、切れたバフを元に戻す
	/// </summary>
	private void actionSkillTurnEnd(gb2PlayerUnit _unit)
	{
		gb2PlayerUnitSkillData sd = _unit.skillData;
		// A buff with N turns left is cleared on the Nth turnEnd: 2 becomes 1 and the buff stays,
		// 1 becomes 0 and it is cleared. A counter already at 0 is never decremented, so an effect
		// set without turns stays.
		if (sd.actionSkillAtkUpTurn > 0 && --sd.actionSkillAtkUpTurn == 0) {
			sd.actionSkillAtkUp = 0;
			sd.actionSkillMagUp = 0;	// 攻撃力アップ（効果4）は魔力アップも同じターン数で持つ
		}
		if (sd.actionSkillDefUpTurn > 0 && --sd.actionSkillDefUpTurn == 0) {
			sd.actionSkillDefUp = 0;
		}
		if (sd.actionSkillMagUpTurn > 0 && --sd.actionSkillMagUpTurn == 0) {
			sd.actionSkillMagUp = 0;
		}
		if (sd.actionSkillAllAttackTurn > 0 && --sd.actionSkillAllAttackTurn == 0) {
			sd.actionSkillAllAttack = false;
		}
		if (sd.actionSkillSacrificeTurn > 0 && --sd.actionSkillSacrificeTurn == 0) {
			sd.actionSkillSacrifice = false;
			// checkSacrifice is called only after the sacrifice flag is already false.
			_unit.checkSacrifice();
		}
		if (sd.actionSkillBerserkTurn > 0 && --sd.actionSkillBerserkTurn == 0) {
			sd.actionSkillBerserk = false;
			sd.actionSkillBerserkChance = false;
		}
	}
}
