/*
 * Resolves the action skill of the party unit at skillSelectUnit. It reads that unit's
 * actionSkillData and branches on its Effect code to deal damage, heal, buff units, change the egg
 * and bomb board, or delay enemy attacks, calling sibling GameBattle2 helpers for each of these.
 * Damage effects first build a base figure from SkillType and either the caster's or the party's
 * stats. They then scale that figure per enemy by an attribute coefficient, and in some effects by
 * a bonus ratio, before passing it to enemySkillDamage. Every branch except single-play Effect 36
 * finishes by writing the next skill sub-sequence step into mSeqSkill, and the damage branches
 * also write mNextSeqSkill.
 */
using UnityEngine;


using System.Linq;
using System.Xml.Serialization;
using JsonFx.Json;

using System;

public partial class GameBattle2 : MonoBehaviour {

	/// <summary>
	/// Needs skillSelectUnit to be a valid unitData index. Most single-target paths treat a
	/// selectEnemy of -1 as "no target" and deal no damage, but still advance the sequence.
	/// </summary>
	private void setActionSkill(){
					// Holds an enemyList index, or -1. Branches with Target 1 read it, and
					// branches with Target 2 ignore it and walk every enemy instead.
					int selectEnemy = getTargetEnemy();
					GameObject effectDamage;
					// Delay passed to setActiveDelay for each sword effect spawned below. Branches
					// that stagger effects reset it to 0 and add bombDeleteEffectWait per unit
					// slot, while Effect 20 uses it untouched, so its value there is still 0.
					float effectWait = 0.0f;

					// unit, skillData and actionSkill are short paths into
					// unitData[skillSelectUnit]. Some branches use them and others spell out the
					// full index chain each time, and both read the same caster entry.
					gb2PlayerUnit unit = unitData[skillSelectUnit];
					gb2PlayerUnitSkillData skillData = unit.skillData;
					actionSkillMasterData actionSkill = skillData.actionSkillData;
					// Effect 0 changes nothing and ends the skill sequence straight away.
					if (actionSkill.Effect == 0) {
						
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_END;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 1) {//攻撃

						// Effect 1, plain attack. skillDamage is the base from SkillType, attr is
						// the attribute coefficient per target and type is the tribe bonus ratio.
						// All three are multiplied per enemy.
						int skillDamage = 0;
						int damage = 0;
						float attr = 1f;
						float type = 1f;

						// SkillType picks the source stat: 2 is caster attack power, 3 is caster
						// magic, 8 is the flat level point, 10 is getUnitTotalAttack and 11 is
						// getUnitTotalMagic. Any other type, including 12, leaves skillDamage at
						// 0.
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							skillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							skillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}

						// Target 1 hits only selectEnemy, and Target 2 hits every entry of
						// enemyList. Any other Target value deals no damage, yet the branch still
						// moves on to the damage-hit step.
						if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 1) {//単体
							if (selectEnemy != -1) {
								// SkillType 12 ignores skillDamage and takes Point percent of the
								// enemy's current hp in integer math. For example, hp 5000 with
								// Point 30 gives 1500, and hp 333 with Point 10 gives 3330/100 =
								// 33. No coefficient or tribe bonus applies, and the caster's own
								// attribute is passed.
								if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 12) {
									damage = enemyList [selectEnemy].hp * unitData [skillSelectUnit].skillData.actionSkillData.Point / 100;
									enemySkillDamage (skillSelectUnit, selectEnemy, damage,unitData[skillSelectUnit].attribute);
								} else {
									// An Attribute of 0 means the skill borrows the caster's own
									// attribute, both for the coefficient and for the attribute
									// passed to enemySkillDamage. A nonzero Attribute is cast to
									// MONSTER_ATTRIBUTE and used in both places instead.
									if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
										attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [selectEnemy].attribute);
										// The coefficient is stored on the caster just before each
										// enemySkillDamage call. With several targets, the caster
										// is left holding the value computed for the last enemy
										// handled.
										unitData [skillSelectUnit].setAttackCoefficient (attr);
										type = 1.0f;
										// When the skill's Tribe equals the enemy's tribe, type
										// becomes Second / _ENEMY_MIDDLE_SIZE. Otherwise it stays
										// 1, so non-matching enemies take unscaled damage.
										if (unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)enemyList [selectEnemy].tribe) {
											type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
										}
										// The cast truncates toward zero. skillDamage 1000, attr
										// 1.5 and type 1 give 1500; with type 1.25 the same inputs
										// give 1875; skillDamage 3 with attr 0.5 gives 1.
										damage = (int)(skillDamage * attr * type);
										enemySkillDamage (skillSelectUnit, selectEnemy, damage, unitData[skillSelectUnit].attribute);
									} else {
										// Same flow as the branch above, except the skill's own
										// attribute drives both the coefficient and the attribute
										// reported to enemySkillDamage.
										attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [selectEnemy].attribute);
										unitData [skillSelectUnit].setAttackCoefficient (attr);
										type = 1.0f;
										if (unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)enemyList [selectEnemy].tribe) {
											type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
										}
										damage = (int)(skillDamage * attr * type);
										enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
									}
								}
							}
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 2) {//全体
							// Each enemy gets its own coefficient and tribe check. type is reset
							// to 1 inside every pass, so a tribe bonus earned on one enemy never
							// carries over to the next.
							for (int i = 0; i < enemyList.Count(); i++) {
								if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 12) {
									damage = enemyList [i].hp * unitData [skillSelectUnit].skillData.actionSkillData.Point / 100;
									enemySkillDamage (skillSelectUnit, i, damage, unitData[skillSelectUnit].attribute);
								} else {
									if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
										attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [i].attribute);
										unitData [skillSelectUnit].setAttackCoefficient (attr);
										type = 1.0f;
										if (unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)enemyList [i].tribe) {
											type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
										}
										damage = (int)(skillDamage * attr * type);
										enemySkillDamage (skillSelectUnit, i, damage, unitData[skillSelectUnit].attribute);
									} else {
										attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [i].attribute);
										unitData [skillSelectUnit].setAttackCoefficient (attr);
										type = 1.0f;
										if (unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)enemyList [i].tribe) {
											type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
										}
										damage = (int)(skillDamage * attr * type);
										enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
									}								}
							}
						}

						// Damage branches load both fields: mSeqSkill moves to the damage-hit
						// step, and mNextSeqSkill is set to the dead check. Non-damage branches
						// write only mSeqSkill.
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 2) {//防御アップ
						// Effect 2 copies the caster's level point, skill attribute and effective
						// time onto every unit, the caster included. Any earlier defense-up values
						// are overwritten, not added to.
						int up = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						int attribute = unitData [skillSelectUnit].skillData.actionSkillData.Attribute;
						int upTurn = unitData [skillSelectUnit].skillData.actionSkillLevelEffectiveTime;
						foreach (gb2PlayerUnit pUnit in unitData) {
							pUnit.skillData.actionSkillDefUp = up;
							pUnit.skillData.actionSkillDefAttribute = attribute;
							pUnit.skillData.actionSkillDefUpTurn = upTurn;
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 3) {//卵色変化
						// With an Attribute of 0 the bomb change is skipped, but the sequence
						// still moves to the dead check.
						if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute != 0) {
							actionSkillChangeEggBom (unitData [skillSelectUnit].skillData.actionSkillData.Attribute, (int)unitData [skillSelectUnit].skillData.actionSkillData.Second, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 4) {//攻撃力アップandダメージアップ
						effectWait = 0.0f;
						// Effect 4 filter. The four clauses reduce to (Attribute is 0 or equals
						// the unit's attribute) and (Tribe is 0 or equals the unit's tribe), so 0
						// acts as a wildcard on each side. For example, Attribute 0 with Tribe 3
						// buffs every tribe-3 unit, whatever its attribute.
						for (int i = 0; i < unitData.Length; i++) {
							if ((unitData [skillSelectUnit].skillData.actionSkillData.Attribute == (int)unitData [i].attribute && unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)unitData [i].tribe) ||
							    (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0 && unitData [skillSelectUnit].skillData.actionSkillData.Tribe == (int)unitData [i].tribe) ||
							    (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == (int)unitData [i].attribute && unitData [skillSelectUnit].skillData.actionSkillData.Tribe == 0) ||
							    (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0 && unitData [skillSelectUnit].skillData.actionSkillData.Tribe == 0)) {

								// Spawns a sword effect under the unit's object, scaled and
								// centred, then leaves it inactive. The setActiveDelay coroutine
								// switches it on after effectWait.
								effectDamage = (GameObject)Instantiate(Resources.Load("Quest/SkillEffect/UnitSkillSword"));
								effectDamage.transform.parent = unitData[i].obj.transform;
								effectDamage.transform.localScale = new Vector3 (0.3f, 0.3f, 1.0f);
								effectDamage.transform.localPosition = Vector3.zero;
								effectDamage.SetActive (false);
								StartCoroutine(setActiveDelay(effectWait, effectDamage, true));

								// Both buffs are computed from the receiving unit's own baseAttack
								// and baseMagic, scaled by the caster's level point. They are
								// assigned, not added, so a second cast replaces the first rather
								// than stacking.
								unitData [i].skillData.actionSkillAtkUp = getSkillParam (unitData [i].baseAttack, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
								unitData [i].skillData.actionSkillMagUp = getSkillParam (unitData [i].baseMagic, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
								unitData [i].skillData.actionSkillAtkUpTurn = unitData [skillSelectUnit].skillData.actionSkillLevelEffectiveTime;
							}
							// effectWait grows for every slot, matched or not, so effect timing
							// follows slot position. A unit in slot 2 lights up after 2 ×
							// bombDeleteEffectWait even if slots 0 and 1 were skipped.
							effectWait += bombDeleteEffectWait;
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 5) {//バクハツ
						// Effect 5 does no work here. It only hands control to the ALL_DELETE_SET
						// step.
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ALL_DELETE_SET;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 6) {//固定回復
						// Effect 6 healing supports SkillType 3 (caster magic), 8 (flat) and 11
						// (party magic). Any other type yields 0, and the check below then skips
						// playerRecover entirely.
						int recover = 0; 
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							recover = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							recover = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//固定
							recover = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}
						if (recover > 0) {
							playerRecover (recover, false);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 7) {//カラー回復
						int recover = 0;
						// Effect 7 multiplies the heal by getEggColorNum for the skill's
						// Attribute. For example, type 8 with level point 200 and 5 matching eggs
						// heals 1000, while 0 matching eggs gives 0 and no heal call.
						int num = getEggColorNum (unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							recover = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * num;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							recover = unitData [skillSelectUnit].skillData.actionSkillLevelPoint * num;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//固定
							recover = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * num;
						}
						if (recover > 0) {
							playerRecover (recover, false);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (actionSkill.Effect == 8) {//卵強化
						if (actionSkill.Attribute != 0) {
							actionSkillEnhanceEgg (actionSkill.Attribute, skillData.actionSkillLevelPoint);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					}else if (actionSkill.Effect == 9) {//卵色変換
						// Both the source attribute and the target value in Second must be nonzero
						// for the conversion to run. The board shuffle-init step follows either
						// way.
						if (actionSkill.Attribute != 0 && actionSkill.Second != 0f) {//卵属性と目標になる卵属性を指定していなければ変換しない
							actionSkillChangeEggColor (actionSkill.Attribute, (int)actionSkill.Second, skillData.actionSkillLevelPoint);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE_INIT;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 10) {//卵ブレイブバースト
						// Effect 10 deletes first and reads playerData.actionEggDeleteNum
						// afterwards, so the multiplier is whatever that count holds once
						// attributeEggAllDelete has run. The product is stored in
						// playerData.actionSkillDamage instead of being dealt here, and an
						// unlisted SkillType leaves that field at its previous value.
						attributeEggAllDelete ((int)unitData [skillSelectUnit].skillData.actionSkillData.Second);//特定属性の卵を消す
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							// For example, SkillType 8 with level point 100 and 12 eggs removed
							// stores 1200.
							playerData.actionSkillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionEggDeleteNum;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							playerData.actionSkillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionEggDeleteNum;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							playerData.actionSkillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint * playerData.actionEggDeleteNum;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							playerData.actionSkillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionEggDeleteNum;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							playerData.actionSkillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionEggDeleteNum;
						}
						// The sequence goes to ATTACK, not the damage-hit step, and mNextSeqSkill
						// is not written by this branch.
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 11) {//卵ボムレイブバースト
						// Effect 11 mirrors Effect 10. It removes bombs with bomAllDelete and
						// scales by playerData.actionBomDeleteNum, read after the removal.
						bomAllDelete ();//ボム消去
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							playerData.actionSkillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionBomDeleteNum;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							playerData.actionSkillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionBomDeleteNum;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							playerData.actionSkillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint * playerData.actionBomDeleteNum;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							playerData.actionSkillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionBomDeleteNum;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							playerData.actionSkillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint) * playerData.actionBomDeleteNum;
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK;//ダメージ攻撃
					} else if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 12) {//攻撃+回復
						// Effect 12, attack plus heal. Base damage is built as in Effect 1, but no
						// tribe bonus applies. recover collects healing from every enemy hit.
						int skillDamage = 0;
						int damage = 0;
						int recover = 0;
						float attr = 1f;
	
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							skillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							skillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}

						if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 1) {//単体
							if (selectEnemy != -1) {
								if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
									attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [selectEnemy].attribute); 
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									// The heal uses enemySkillDamage's return value, not the
									// computed damage. For example, a return of 400 with Second at
									// level 50 adds 400 + getSkillParam(400, 50). The add happens
									// only when the computed damage is positive.
									int enemyDamage = enemySkillDamage (skillSelectUnit, selectEnemy, damage, unitData[skillSelectUnit].attribute);

									if (damage > 0) {
										recover += enemyDamage + getSkillParam (enemyDamage, (int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
									}
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [selectEnemy].attribute);
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									int enemyDamage = enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);

									if (damage > 0) {
										recover += enemyDamage + getSkillParam (enemyDamage, (int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
									}
								}
							}
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 2) {//全体
							// Healing from all enemies is summed into recover, so playerRecover
							// runs once with the total rather than once per enemy.
							for (int i = 0; i < enemyList.Count(); i++) {
								if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
									attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [i].attribute); 
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									int enemyDamage = enemySkillDamage (skillSelectUnit, i, damage, unitData[skillSelectUnit].attribute);   
									if (damage > 0) {
										recover += enemyDamage + getSkillParam (enemyDamage, (int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
									}
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [i].attribute);
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									int enemyDamage = enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
									if (damage > 0) {
										recover += enemyDamage + getSkillParam (enemyDamage, (int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
									}
								}
							}
						}

						// A total of 0, as when no target was valid or all damage was 0, skips the
						// recover call.
						if (recover > 0) {
							playerRecover (recover, false);
						}
							
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					} else if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 13) {//攻撃+ガード貫通
						// Effect 13, attack plus turn delay. Damage is computed as in Effect 12.
						// Each enemy hit then gets (int)Second added to its attack turn through
						// addAttackTurn.
						int skillDamage = 0;
						int damage = 0;
						float attr = 1f;

						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							skillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							skillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}

						if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 1) {//単体
							if (selectEnemy != -1) {
								if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
									attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [selectEnemy].attribute); 
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, unitData[skillSelectUnit].attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [selectEnemy].attribute);
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
								}
								
								// The delay is applied after the damage call and regardless of how
								// much damage was dealt, even 0.
								enemyList[selectEnemy].addAttackTurn((int)unitData[skillSelectUnit].skillData.actionSkillData.Second);
							}
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count(); i++) {
								if (unitData[skillSelectUnit].skillData.actionSkillData.Attribute == 0) {
									attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [i].attribute); 
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, unitData[skillSelectUnit].attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute, enemyList [i].attribute);
									unitData [skillSelectUnit].setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)unitData [skillSelectUnit].skillData.actionSkillData.Attribute);
								}
								
								// In the whole-field case every enemy is both damaged and delayed,
								// one after the other.
								enemyList[i].addAttackTurn((int)unitData[skillSelectUnit].skillData.actionSkillData.Second);
							}
						}
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					} else if (actionSkill.Effect == 14) {//卵種ランダム色変換
						// Effect 14 passes (int)Second as the first argument and Attribute as the
						// second, the reverse of Effect 9's order. Both must be nonzero, and the
						// shuffle-init step follows either way.
						if (actionSkill.Attribute != 0 && (int)actionSkill.Second != 0 ) {//複写元の属性を指定していなければ処理しない
							actionSkillRandomChangeEggColor ((int)actionSkill.Second, actionSkill.Attribute, skillData.actionSkillLevelPoint);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE_INIT;
					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 15) {//チャージ
						// Effect 15 charges every unit, the caster included, by the caster's level
						// point.
						for(int i = 0; i < unitData.Length; i++) {
							unitData[i].skillCharge(unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 16) {//カチカチ解除
						// Effect 16 passes the level point and (int)Second to
						// actionSkillRefreshBlock and then moves to the dead check.
						actionSkillRefreshBlock (unitData [skillSelectUnit].skillData.actionSkillLevelPoint, 
							(int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 19) {//全体ガード
						// Effect 19 sets the whole-party flag and its turn count from the caster's
						// effective time on every unit, overwriting any earlier count.
						for (int i = 0; i < unitData.Length; i++) {
							unitData [i].skillData.actionSkillAllAttack = true;
							unitData [i].skillData.actionSkillAllAttackTurn = unitData [skillSelectUnit].skillData.actionSkillLevelEffectiveTime;
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 20) {//解放
						// Effect 20 buffs only the caster. SkillType 2 sets attack, 3 sets magic,
						// 6 sets both from base stats, and 13 stores the raw level point as
						// defense. Fields a type does not touch keep their old values, and
						// actionSkillRelease is set true even for unlisted types.
						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							unitData [skillSelectUnit].skillData.actionSkillReleaseAtk = getSkillParam (unitData [skillSelectUnit].baseAttack, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							unitData [skillSelectUnit].skillData.actionSkillReleaseMag = getSkillParam (unitData [skillSelectUnit].baseMagic, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 6) {
							unitData [skillSelectUnit].skillData.actionSkillReleaseAtk = getSkillParam (unitData [skillSelectUnit].baseAttack, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
							unitData [skillSelectUnit].skillData.actionSkillReleaseMag = getSkillParam (unitData [skillSelectUnit].baseMagic, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 13) {//防御
							unitData [skillSelectUnit].skillData.actionSkillReleaseDef = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						}
						unitData [skillSelectUnit].skillData.actionSkillRelease = true;
						// effectWait is still 0 in this branch, so the caster's sword effect is
						// switched on with no stagger.
						effectDamage = (GameObject)Instantiate(Resources.Load("Quest/SkillEffect/UnitSkillSword"));
						effectDamage.transform.parent = unitData[skillSelectUnit].obj.transform;
						effectDamage.transform.localScale = new Vector3 (0.3f, 0.3f, 1.0f);
						effectDamage.transform.localPosition = Vector3.zero;
						effectDamage.SetActive (false);
						StartCoroutine(setActiveDelay(effectWait, effectDamage, true));
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 21) {//敵攻撃遅延
						// Effect 21 delays selectEnemy alone for Target 1, or every enemy for
						// Target 2, by (int)Second turns. Other Target values delay nothing.
						if(unitData [skillSelectUnit].skillData.actionSkillData.Target == 1){
							enemyList [selectEnemy].addAttackTurn ((int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
						}else if(unitData [skillSelectUnit].skillData.actionSkillData.Target == 2){
							for(int i = 0;i < enemyList.Count ; i++){
								enemyList [i].addAttackTurn ((int)unitData [skillSelectUnit].skillData.actionSkillData.Second);
							}
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 27) {//自己犠牲
						// Effect 27 buffs every unit except the caster, then marks the caster as
						// sacrificed.
						effectWait = 0.0f;
						for (int i = 0; i < unitData.Length; i++) {
							if (i != skillSelectUnit) {
								if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
									// The buffs use +=, so repeated casts stack on each recipient.
									// Each amount comes from that recipient's own base stat,
									// scaled by the caster's level point.
									unitData [i].skillData.actionSkillSacrificeAtk += getSkillParam (unitData [i].baseAttack, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
								} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
									unitData [i].skillData.actionSkillSacrificeMag += getSkillParam (unitData [i].baseMagic, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
								} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 6) {
									unitData [i].skillData.actionSkillSacrificeAtk += getSkillParam (unitData [i].baseAttack, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
									unitData [i].skillData.actionSkillSacrificeMag += getSkillParam (unitData [i].baseMagic, unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
								}
								// Recipients get a turn value of -1, while the caster's own
								// counter receives the effective time further down.
								unitData [i].skillData.actionSkillSacrificeTurn = -1;
								Debug.Log ("" + i + ":actionSkillSacrificeAtk" + unitData [i].skillData.actionSkillSacrificeAtk);
								Debug.Log ("" + i + ":actionSkillSacrificeMag" + unitData [i].skillData.actionSkillSacrificeMag);

								effectDamage = (GameObject)Instantiate(Resources.Load("Quest/SkillEffect/UnitSkillSword"));
								effectDamage.transform.parent = unitData[i].obj.transform;
								effectDamage.transform.localScale = new Vector3 (0.3f, 0.3f, 1.0f);
								effectDamage.transform.localPosition = Vector3.zero;
								effectDamage.SetActive (false);
								StartCoroutine(setActiveDelay(effectWait, effectDamage, true));
							}
							// effectWait still grows on the caster's skipped slot, leaving a gap
							// in the stagger where the caster sits.
							effectWait += bombDeleteEffectWait;
						}

						unitData [skillSelectUnit].skillData.actionSkillSacrifice = true;
						// Shows the caster's unitSacrifice object once its sacrifice flag and turn
						// are in place.
						unitData [skillSelectUnit].unitSacrifice.SetActive (true);
						unitData [skillSelectUnit].skillData.actionSkillSacrificeTurn = unitData [skillSelectUnit].skillData.actionSkillLevelEffectiveTime;

						// Runs after all sacrifice fields are set, so the hp refresh sees the
						// updated party state.
						updatePlayerHp (false);

						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (actionSkill.Effect == 29) {//列or行色変更
						// Effect 29: a Second of 1 recolours a column and 2 recolours a row, in
						// each case passing Point and the target Attribute. Any other value
						// changes nothing.
						var target = (int)actionSkill.Second;
						if (target ==1) {//列
							actionSkillColumnChangeEggColor (actionSkill.Point, actionSkill.Attribute);
						} else if (target == 2) {//行
							actionSkillRowChangeEggColor (actionSkill.Point, actionSkill.Attribute);
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (actionSkill.Effect == 30) {//ターンバフ
						// Effect 30 reads Target as a SKILL_TARGET to choose who receives the
						// turn-based magic buff.
						var target = (masterDataManager.SKILL_TARGET)actionSkill.Target;
						if (target == masterDataManager.SKILL_TARGET.SKILL_TARGET_ALL_ALLY) {//パーティー
							for (int i = 0; i < unitData.Length; i++) {
								// Every recipient gets the caster's baseMagic and the caster's
								// effective time, not its own magic.
								actionTurnPlusMagicPower (unitData [i], unit.baseMagic, skillData.actionSkillLevelEffectiveTime);
							}
						} else if (target == masterDataManager.SKILL_TARGET.SKILL_TARGET_MYSELF) {//自分
							actionTurnPlusMagicPower (unit, unit.baseMagic, skillData.actionSkillLevelEffectiveTime);
						} else if (target == masterDataManager.SKILL_TARGET.SKILL_TARGET_ALLY_NEXT) {//横２体
							// Neighbours are the adjacent array slots, each bounds-checked. A
							// caster in slot 0 buffs only slot 1, and a caster in the last slot
							// buffs only the slot before it.
							if (skillSelectUnit - 1 >= 0) {
								actionTurnPlusMagicPower (unitData [skillSelectUnit - 1], unit.baseMagic, skillData.actionSkillLevelEffectiveTime);
							}
							if (skillSelectUnit + 1 < unitData.Length) {
								actionTurnPlusMagicPower (unitData [skillSelectUnit + 1], unit.baseMagic, skillData.actionSkillLevelEffectiveTime);
							}
						}
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else if (actionSkill.Effect == 31) {//連撃
						var skillDamage = 0;
						var damage = 0;
						var attr = 1f;
						// Effect 31 level grows with use count. For example, level point 100 plus
						// Second 20 × 3 uses gives 160, and if EffectiveTime is 150 the check
						// below lowers it to 150.
						var skillLevel = skillData.actionSkillLevelPoint + ((int)actionSkill.Second) * skillData.actionSkillUseNum;
						if (skillLevel >= actionSkill.EffectiveTime) {//使用回数で威力増　スキルレベルが最大になったそこで止める
							skillLevel = actionSkill.EffectiveTime;
						}

						if (actionSkill.SkillType == 2) {//物理
							skillDamage = getSkillParam (unit.getAttackPower (), skillLevel);
						} else if (actionSkill.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unit.getMagic (), skillLevel);
						} else if (actionSkill.SkillType == 8) {//固定
							skillDamage = skillLevel;
						}else if (actionSkill.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), skillLevel);
						} else if (actionSkill.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam(getUnitTotalMagic (), skillLevel);
						}

						// The damage flow that follows matches Effect 12, without healing or tribe
						// bonus, and uses the boosted skillLevel in place of the level point.
						if (actionSkill.Target == 1) {//単体
							if (selectEnemy != -1) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						} else if (actionSkill.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count; i++) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [i].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [i].attribute);
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						}
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					} else if (actionSkill.Effect == 32) {//ぶちこむ
						var skillDamage = 0;
						var damage = 0;
						var attr = 1f;
						// Effect 32 scales with remaining hp in float math. For example, level
						// point 300 plus Second 500 × (600/1000) gives 300 + 300 = 600, and at
						// full hp it would be 800.
						var skillLevel = skillData.actionSkillLevelPoint + (int)(actionSkill.Second * ((float)playerData.hp / playerData.maxHp));
						// The 1000 cap applies to every SkillType, including flat type 8, where
						// skillLevel is itself the damage.
						if (skillLevel >= 1000) {//上限があれば増やしても無意味
							skillLevel = 1000;
						}

						if (actionSkill.SkillType == 2) {//物理
							skillDamage = getSkillParam (unit.getAttackPower (), skillLevel);
						} else if (actionSkill.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unit.getMagic (), skillLevel);
						} else if (actionSkill.SkillType == 8) {//固定
							skillDamage = skillLevel;
						}else if (actionSkill.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), skillLevel);
						} else if (actionSkill.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam(getUnitTotalMagic (), skillLevel);
						}

						if (actionSkill.Target == 1) {//単体
							if (selectEnemy != -1) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						} else if (actionSkill.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count; i++) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [i].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [i].attribute);
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						}
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					} else if (actionSkill.Effect == 33) {//怨嗟失血バフ
						var skillDamage = 0;
						var damage = 0;
						var attr = 1f;
						// Effect 33 grows as hp falls. For example, level point 1000 plus Second
						// 2000 × (1 − 250/1000) gives 1000 + 1500 = 2500, and at 0 hp it would be
						// 3000.
						var skillLevel = skillData.actionSkillLevelPoint + (int)(actionSkill.Second * (1.0f - (float)playerData.hp / playerData.maxHp));
						if (actionSkill.SkillType == 2) {//物理
							// Scaled types cap skillLevel at 4000 and flat type 8 caps at 99999.
							// The caps sit inside each branch, so an unlisted SkillType skips them
							// and leaves skillDamage at 0.
							if (skillLevel > 4000) {
								skillLevel = 4000;
							}
							skillDamage = getSkillParam (unit.getAttackPower (), skillLevel);
						} else if (actionSkill.SkillType == 3) {//魔法
							if (skillLevel > 4000) {
								skillLevel = 4000;
							}
							skillDamage = getSkillParam (unit.getMagic (), skillLevel);
						} else if (actionSkill.SkillType == 8) {//固定
							if (skillLevel > 99999) {
								skillLevel = 99999;
							}
							skillDamage = skillLevel;
						}else if (actionSkill.SkillType == 10) {//物理固定
							if (skillLevel > 4000) {
								skillLevel = 4000;
							}
							skillDamage = getSkillParam (getUnitTotalAttack(), skillLevel);
						}else if (actionSkill.SkillType == 11) {//魔法固定
							if (skillLevel > 4000) {
								skillLevel = 4000;
							}
							skillDamage = getSkillParam (getUnitTotalMagic(), skillLevel);
						}

						if (actionSkill.Target == 1) {//単体
							if (selectEnemy != -1) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [selectEnemy].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, selectEnemy, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						} else if (actionSkill.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count; i++) {
								if (actionSkill.Attribute == 0) {
									attr = getAttributeCoefficient (unit.attribute, enemyList [i].attribute); 
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, unit.attribute);
								} else {
									attr = getAttributeCoefficient ((monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute, enemyList [i].attribute);
									unit.setAttackCoefficient (attr);
									damage = (int)(skillDamage * attr);
									enemySkillDamage (skillSelectUnit, i, damage, (monsterMasterData.MONSTER_ATTRIBUTE)actionSkill.Attribute);
								}
							}
						}
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					}else if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 35) {//攻撃属性変更
						// Effect 35 always uses the caster's attribute for the coefficient and for
						// enemySkillDamage. The skill's Attribute only decides which enemies earn
						// the bonus ratio.
						int skillDamage = 0;
						int damage = 0;
						float attr = 1f;
						float type = 1f;

						if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 2) {//物理
							skillDamage = getSkillParam (unitData [skillSelectUnit].getAttackPower (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 3) {//魔法
							skillDamage = getSkillParam (unitData [skillSelectUnit].getMagic (), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 8) {//固定
							skillDamage = unitData [skillSelectUnit].skillData.actionSkillLevelPoint;
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 10) {//物理固定
							skillDamage = getSkillParam (getUnitTotalAttack(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}else if (unitData [skillSelectUnit].skillData.actionSkillData.SkillType == 11) {//魔法固定
							skillDamage = getSkillParam (getUnitTotalMagic(), unitData [skillSelectUnit].skillData.actionSkillLevelPoint);
						}

						if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 1) {//単体
							if (selectEnemy != -1) {
								attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [selectEnemy].attribute);
								unitData [skillSelectUnit].setAttackCoefficient (attr);
								type = 1.0f;
								// The bonus compares the skill's Attribute with the enemy's
								// attribute rather than its tribe. On a match, type becomes Second
								// / _ENEMY_MIDDLE_SIZE; otherwise it stays 1.
								if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == (int)enemyList [selectEnemy].attribute) {
									type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
								}
								damage = (int)(skillDamage * attr * type);
								enemySkillDamage (skillSelectUnit, selectEnemy, damage, unitData [skillSelectUnit].attribute);
							}
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count(); i++) {
								attr = getAttributeCoefficient (unitData [skillSelectUnit].attribute, enemyList [i].attribute);
								unitData [skillSelectUnit].setAttackCoefficient (attr);
								type = 1.0f;
								if (unitData [skillSelectUnit].skillData.actionSkillData.Attribute == (int)enemyList [i].attribute) {
									type = unitData [skillSelectUnit].skillData.actionSkillData.Second / _ENEMY_MIDDLE_SIZE;
								}
								damage = (int)(skillDamage * attr * type);
								enemySkillDamage (skillSelectUnit, i, damage, unitData [skillSelectUnit].attribute);
							}
						}

						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 36) {//魔人変換
						// Effect 36 writes the sequence fields only in multiplayer. In single play
						// neither field is touched here, so mSeqSkill keeps whatever value it held
						// on entry.
						if (m_IsMultiPlay) {

							mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
							mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
						}
					}else if (actionSkill.Effect == 37) {//魔人×W
						var skillDamage = 0;
						var damage = 0;
						var attr = 1f;
						var type = 1f;

						// Effect 37 takes its base from getActionSkillTypeDamage instead of the
						// inline SkillType chain. isMajinCritical is read here but never set in
						// this method.
						skillDamage = getActionSkillTypeDamage (unit);

						if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 1) {//単体
							if (selectEnemy != -1) {
								attr = getAttributeCoefficient (unit.attribute, enemyList [selectEnemy].attribute);
								unit.setAttackCoefficient (attr);
								// While isMajinCritical holds, type becomes MotionCount /
								// _ENEMY_MIDDLE_SIZE; otherwise it stays at 1 from its
								// declaration.
								if (isMajinCritical) {
									type = unit.skillData.actionSkillData.MotionCount / _ENEMY_MIDDLE_SIZE;
								}
								damage = (int)(skillDamage * attr * type);
								enemySkillDamage (skillSelectUnit, selectEnemy, damage, unit.attribute);
							}
						} else if (unitData [skillSelectUnit].skillData.actionSkillData.Target == 2) {//全体
							for (int i = 0; i < enemyList.Count(); i++) {
								attr = getAttributeCoefficient (unit.attribute, enemyList [i].attribute);
								unit.setAttackCoefficient (attr);
								if (isMajinCritical) {
									type = unit.skillData.actionSkillData.MotionCount / _ENEMY_MIDDLE_SIZE;
								}
								damage = (int)(skillDamage * attr * type);
								enemySkillDamage (skillSelectUnit, i, damage, unit.attribute);
							}
						}
						mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;

					}else if (unitData [skillSelectUnit].skillData.actionSkillData.Effect == 38) {//狂化
						effectWait = 0.0f;
						for (int i = 0; i < unitData.Length; i++) {
							// Effect 38 target filter: Target 3 covers all units, 4 covers only
							// the caster, and 5 covers the two neighbouring slots but not the
							// caster. Any other Target value passes through every unit, as 3 does.
							if (actionSkill.Target == 3) {
							}else if (actionSkill.Target == 4) {
								if (i != skillSelectUnit) {
									continue;
								}
							}else if (actionSkill.Target == 5) {
								if (skillSelectUnit - 1 != i && skillSelectUnit + 1 != i) {
									continue;
								}
							}

							// Buff amounts come from each recipient's own base stats, scaled by
							// the caster's level point. SkillType 6 sets both, and unlisted types
							// leave earlier values in place.
							if (actionSkill.SkillType == 2) {//物理
								unitData [i].skillData.actionSkillBerserkAtk = getSkillParam (unitData [i].baseAttack, skillData.actionSkillLevelPoint);
							} else if (actionSkill.SkillType == 3) {//魔法
								unitData [i].skillData.actionSkillBerserkMag = getSkillParam (unitData [i].baseMagic, skillData.actionSkillLevelPoint);
							} else if (actionSkill.SkillType == 6) {
								unitData [i].skillData.actionSkillBerserkAtk = getSkillParam (unitData [i].baseAttack, skillData.actionSkillLevelPoint);
								unitData [i].skillData.actionSkillBerserkMag = getSkillParam (unitData [i].baseMagic, skillData.actionSkillLevelPoint);
							}
							unitData [i].skillData.actionSkillBerserk = true;
							unitData [i].skillData.actionSkillBerserkChance = true;
							// An effective time of 0 or less is stored as -1; a positive value is
							// copied as the turn count.
							unitData [i].skillData.actionSkillBerserkTurn = skillData.actionSkillLevelEffectiveTime > 0 ? skillData.actionSkillLevelEffectiveTime : -1;
							Debug.Log ("" + i + ":actionSkillBerserkAtk" + unitData [i].skillData.actionSkillBerserkAtk);
							Debug.Log ("" + i + ":actionSkillBerserkMag" + unitData [i].skillData.actionSkillBerserkMag);
							Debug.Log ("" + i + ":actionSkillBerserkTurn" + unitData [i].skillData.actionSkillBerserkTurn);

							effectDamage = (GameObject)Instantiate(Resources.Load("Quest/SkillEffect/UnitSkillSword"));
							effectDamage.transform.parent = unitData[i].obj.transform;
							effectDamage.transform.localScale = new Vector3 (0.3f, 0.3f, 1.0f);
							effectDamage.transform.localPosition = Vector3.zero;
							effectDamage.SetActive (false);
							StartCoroutine(setActiveDelay(effectWait, effectDamage, true));

							// effectWait grows only for units that passed the filter, so the
							// stagger has no gaps, unlike Effects 4 and 27, which count every
							// slot.
							effectWait += bombDeleteEffectWait;
						}

						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
					} else {							
						mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_END;
					}
		}
}
