/*
 * Turns the acting enemy's drawn AI action into battle state and picks the next step of the enemy
 * action sub-sequence by writing mSeqEnemyAct, which later steps read. It also plays the
 * travelling effects for bind, silence, poison and block changes. Each effect spawns
 * effectObj[10], moves it with iTween for 0.4s and, on completion, calls a method on this object
 * with a string parameter ("unit,enemy" or an egg index), which is parsed back to apply the status
 * or block. The enemySkillHit flags on unitData are reset by setEnemyAction and read by
 * getUnitSkillTarget, and checkBlockNum limits block-changing actions against maxBlock.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
	/*!
	@brief 敵のアクションを抽出
	*/
	private void setEnemyAction()
	{
        // The action type selects the branch below, and the target code picks who is affected: 6
        // means one random enemy, 4 means every enemy, and any other value means the acting enemy
        // itself.
        int action_type = enemyList[actEnemy].getActionType();
        int action_target = enemyList[actEnemy].getActionTarget();

        // nBlock only takes checkBlockNum's result inside the comparisons and is not read
        // afterwards.
        int nBlock;
        Debug.Log("EnemyAI: actType=" + action_type);
        /*	ページ４★	*/
        enemyList[actEnemy].aiAttackNum = 1;
        // These per-action fields are set back to their defaults before each action, so a block
        // count, type, life or special flag from an earlier action cannot carry over. Only action
        // 6 changes the single-hit attack count that was set just above.
        enemyList[actEnemy].aiBlockNum = 0;
        enemyList[actEnemy].aiBlockType = 0;
        enemyList[actEnemy].aiBlockSpecial = false;
        enemyList[actEnemy].aiBlockLife = 0;

        //EnemySkillHitFlagをリセットする
        for (int cnt2 = 0; cnt2 < unitData.Length; cnt2++)
        {
            // Clearing every unit's hit flag lets getUnitSkillTarget choose among all units again
            // during this action.
            unitData[cnt2].enemySkillHit = false;
        }

        //通常攻撃(1)
        if (action_type == 1)
        {
            // Each branch that ends in NORMAL_ATTACK prepares the attack value with
            // calcTernAttack, except action 7, which sets the value directly.
            enemyList[actEnemy].calcTernAttack();
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
        }
        //スタート(2)
        //ラウンド開始(18)
        else if (action_type == 2 || action_type == 18)
        {
            // If the board already holds maxBlock or more live DROP_MAX or SPECIAL_BLOCK pieces,
            // the block change gives way to a normal attack. For example, with maxBlock 5 and 5
            // such pieces, the enemy attacks instead.
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                // The drawn target count is used as the number of pieces to change. The block type
                // is 1 when the action's target attribute is 0 and 3 for any other attribute.
                enemyList[actEnemy].aiBlockNum = enemyList[actEnemy].aiLotTargetNum;

                if (enemyList[actEnemy].getActionTargetAttribute() == 0)
                {
                    //ダメージ攻撃
                    enemyList[actEnemy].aiBlockType = 1;
                }
                else
                {
                    //回復攻撃
                    enemyList[actEnemy].aiBlockType = 3;
                }

                // The block-change lottery step then spends aiBlockNum, aiBlockType and the other
                // fields reset above.
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }

        }
        //攻撃
        else if (action_type == 3)
        {
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                // Unlike types 2 and 18, type 3 also prepares an attack value when it changes
                // blocks.
                enemyList[actEnemy].calcTernAttack();
                enemyList[actEnemy].aiBlockNum = enemyList[actEnemy].aiLotTargetNum;

                if (enemyList[actEnemy].getActionTargetAttribute() == 0)
                {
                    //ダメージ攻撃
                    enemyList[actEnemy].aiBlockType = 1;
                }
                else
                {
                    //回復攻撃
                    enemyList[actEnemy].aiBlockType = 3;
                }

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }

        }
        //溜め攻撃(4)
        else if (action_type == 4)
        {
            enemyList[actEnemy].calcTernAttack();

            // Charged attack: attack + attack * aiLotPointNum / _ENEMY_MIDDLE_SIZE, truncated to
            // int. A point equal to _ENEMY_MIDDLE_SIZE doubles the attack, and half of it adds
            // 50%.
            enemyList[actEnemy].setTernAttack(enemyList[actEnemy].getTernAttack() +
                (int)((float)enemyList[actEnemy].getTernAttack() * (float)enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE));

            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
        }
        //自分の溜め攻撃
        else if (action_type == 5)
        {
            // Type 5 only stores the drawn charge and ends without attacking. enemyAttackDamage
            // later clears aiChargePoint.
            enemyList[actEnemy].aiChargePoint = enemyList[actEnemy].aiLotPointNum;
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        }
        //複数回攻撃(6)
        else if (action_type == 6)
        {
            //AI上は抽選数が攻撃回数になる
            enemyList[actEnemy].aiAttackNum = enemyList[actEnemy].aiLotTargetNum;
            // The attack count is set from the drawn count before calcTernAttack runs, so each hit
            // uses the same prepared value.
            enemyList[actEnemy].calcTernAttack();

            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
        }
        //プレイヤーのHP依存攻撃(7)
        else if (action_type == 7)
        {
            // Set from the player's current HP and not from calcTernAttack: hp * aiLotPointNum /
            // _ENEMY_MIDDLE_SIZE. A point equal to _ENEMY_MIDDLE_SIZE gives an attack equal to the
            // player's current HP.
            enemyList[actEnemy].setTernAttack((int)((float)playerData.hp *	//プレイヤーの現在のHP * (
                (float)enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE));

            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
        }
        //固定ダメージ攻撃(8)
        else if (action_type == 8)
        {
            enemyList[actEnemy].calcTernAttack();
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
        }
        //かばう（攻撃アップ）(9)
        else if (action_type == 9)
        {
            // Random.Range with int bounds excludes the upper bound, so the chosen index runs from
            // 0 to Count-1 and can be the acting enemy itself. The buff values overwrite any
            // earlier ones and are not added to them.
            if (action_target == 6)
            {
                //ランダムターゲット
                int target = UnityEngine.Random.Range(0, enemyList.Count);
                enemyList[target].aiAtkUpPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[target].aiAtkTern = enemyList[actEnemy].aiLotTimeNum;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            else if (action_target == 4)
            {
                //全員にかばう
                for (int cnt = 0; cnt < enemyList.Count; cnt++)
                {
                    enemyList[cnt].aiAtkUpPoint = enemyList[actEnemy].aiLotPointNum;
                    enemyList[cnt].aiAtkTern = enemyList[actEnemy].aiLotTimeNum;
                }
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            else
            {
                enemyList[actEnemy].aiAtkUpPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[actEnemy].aiAtkTern = enemyList[actEnemy].aiLotTimeNum;
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
        }
        //かばう（防御アップ）(10)
        else if (action_type == 10)
        {
            // Same selection as type 9, but the drawn point and duration go to the defence-up
            // fields.
            if (action_target == 6)
            {
                //ランダムターゲット
                int target = UnityEngine.Random.Range(0, enemyList.Count);
                enemyList[target].aiDefUpPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[target].aiDefTern = enemyList[actEnemy].aiLotTimeNum;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            else if (action_target == 4)
            {
                //全員にかばう
                for (int cnt = 0; cnt < enemyList.Count; cnt++)
                {
                    enemyList[cnt].aiDefUpPoint = enemyList[actEnemy].aiLotPointNum;
                    enemyList[cnt].aiDefTern = enemyList[actEnemy].aiLotTimeNum;
                }
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            else
            {
                enemyList[actEnemy].aiDefUpPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[actEnemy].aiDefTern = enemyList[actEnemy].aiLotTimeNum;
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
        }
        //HP回復(14)
        else if (action_type == 14)
        {

            if (action_target == 6)
            {
                //ランダムターゲット
                int target = UnityEngine.Random.Range(0, enemyList.Count);
                // The amount is a share of the target's own maxHp, while the share comes from the
                // acting enemy's drawn point. The product is computed in float and truncated.
                int recover = (int)((float)enemyList[target].maxHp * enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE);
                enemyList[target].hpRecover(recover);

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            else
            {
                int recover = (int)((float)enemyList[actEnemy].maxHp * enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE);
                enemyList[actEnemy].hpRecover(recover);

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
            
        }
        //HP回復（全員）(15)
        else if (action_type == 15)
        {
            int recover = 0;

            //全員回復
            for (int cnt = 0; cnt < enemyList.Count; cnt++)
            {
                // Each enemy recovers the same share of its own maxHp, so enemies with more HP
                // recover larger amounts.
                recover = (int)((float)enemyList[cnt].maxHp * enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE);
                enemyList[cnt].hpRecover(recover);
            }

            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        }
        //そこにいるだけ(16)
        else if (action_type == 16 || action_type == 32)
        {
            // Types 16 and 32 both request egg change type 2. Only 32 also prepares an attack
            // value.
            enemyList[actEnemy].aiEggChangeType = 2;
            if (action_type == 32)
            {
                enemyList[actEnemy].calcTernAttack();
            }
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EGG_CHANGE;
        }
        //たまご増加ブロック(Drop MAX)(17)
        else if (action_type == 17 || action_type == 30)
        {
            // Types 17 and 30 request egg change type 1. Only 30 also prepares an attack value.
            enemyList[actEnemy].aiEggChangeType = 1;
            if (action_type == 30)
            {
                enemyList[actEnemy].calcTernAttack();
            }
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EGG_CHANGE;
        }
        //特殊攻撃
        else if (action_type == 19)
        {
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                enemyList[actEnemy].aiBlockNum = enemyList[actEnemy].aiLotTargetNum;

                if (enemyList[actEnemy].getActionTargetAttribute() == 0)
                {
                    //ダメージ攻撃
                    enemyList[actEnemy].aiBlockType = 1;
                }
                else
                {
                    //回復攻撃
                    enemyList[actEnemy].aiBlockType = 3;
                }

                // This flag makes effectEndChangeBlock call setPuzzleSpecialBlock instead of
                // setPuzzleBlock for each changed piece.
                enemyList[actEnemy].aiBlockSpecial = true;
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }
        }
        //スキル効果消去
        else if (action_type == 20)
        {
            // Only the sequence step is chosen here. No enemy field is changed.
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_ASSIST_CANCEL;
        }
        //拘束
        else if (action_type == 21 || action_type == 27)
        {
            // Type 27 is the bind that also prepares an attack value, and type 21 binds only.
            if (action_type == 27)
            {
                enemyList[actEnemy].calcTernAttack();
            }
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_BIND;
        }
        //ブロック変化(氷漬け)
        else if (action_type == 22)
        {
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                enemyList[actEnemy].aiBlockNum = enemyList[actEnemy].aiLotTargetNum;

                if (enemyList[actEnemy].getActionTargetAttribute() == 0)
                {
                    //ダメージ攻撃
                    enemyList[actEnemy].aiBlockType = 1;
                }
                else
                {
                    //回復攻撃
                    enemyList[actEnemy].aiBlockType = 3;
                }

                // The drawn point becomes the life that effectEndChangeBlock passes to
                // setPuzzleBlock.
                enemyList[actEnemy].aiBlockLife = enemyList[actEnemy].aiLotPointNum;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }

        }
        //ブロック変化(噛み砕き)
        else if (action_type == 23)
        {
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                enemyList[actEnemy].calcTernAttack();
                enemyList[actEnemy].aiBlockNum = enemyList[actEnemy].aiLotTargetNum;

                if (enemyList[actEnemy].getActionTargetAttribute() == 0)
                {
                    //ダメージ攻撃
                    enemyList[actEnemy].aiBlockType = 1;
                }
                else
                {
                    //回復攻撃
                    enemyList[actEnemy].aiBlockType = 3;
                }

                // Like type 22, but an attack value is also prepared in the block branch.
                enemyList[actEnemy].aiBlockLife = enemyList[actEnemy].aiLotPointNum;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }

        }
        //防御
        else if (action_type == 24)
        {
            // Defend writes no field here and simply ends the action.
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        }
        //バリア（通常防御）
        else if (action_type == 25)
        {
            if (action_target == 6)
            {
                //ランダムターゲット
                int target = UnityEngine.Random.Range(0, enemyList.Count);
                // A barrier sets point and duration, refreshes the icon, and sets a 1-second wait
                // so the action ends through END_WAIT instead of END.
                enemyList[target].aiBarrierAttackPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[target].aiBarrierAttackTern = enemyList[actEnemy].aiLotTimeNum;
                enemyList[target].setEnemyAttackDefIcon();

                enemySkillEffectWait = 1f;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
            }
            else if (action_target == 4)
            {
                //全員にバリア
                for (int cnt = 0; cnt < enemyList.Count; cnt++)
                {
                    enemyList[cnt].aiBarrierAttackPoint = enemyList[actEnemy].aiLotPointNum;
                    enemyList[cnt].aiBarrierAttackTern = enemyList[actEnemy].aiLotTimeNum;
                    enemyList[cnt].setEnemyAttackDefIcon();
                }

                enemySkillEffectWait = 1f;
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
            }
            else
            {
                enemyList[actEnemy].aiBarrierAttackPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[actEnemy].aiBarrierAttackTern = enemyList[actEnemy].aiLotTimeNum;
                enemyList[actEnemy].setEnemyAttackDefIcon();

                enemySkillEffectWait = 1f;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
            }
        }
        //バリア（スキル防御）
        else if (action_type == 26)
        {
            if (action_target == 6)
            {
                //ランダムターゲット
                int target = UnityEngine.Random.Range(0, enemyList.Count);
                // Same as the attack barrier of type 25, but it writes the skill-barrier fields
                // and the skill-defence icon.
                enemyList[target].aiBarrierSkillPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[target].aiBarrierSkillTern = enemyList[actEnemy].aiLotTimeNum;
                enemyList[target].setEnemySkillDefIcon();

                enemySkillEffectWait = 1f;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
            }
            else if (action_target == 4)
            {
                //全員にバリア
                for (int cnt = 0; cnt < enemyList.Count; cnt++)
                {
                    enemyList[cnt].aiBarrierSkillPoint = enemyList[actEnemy].aiLotPointNum;
                    enemyList[cnt].aiBarrierSkillTern = enemyList[actEnemy].aiLotTimeNum;
                    enemyList[cnt].setEnemySkillDefIcon();
                }

                enemySkillEffectWait = 1f;
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;

            }
            else
            {
                enemyList[actEnemy].aiBarrierSkillPoint = enemyList[actEnemy].aiLotPointNum;
                enemyList[actEnemy].aiBarrierSkillTern = enemyList[actEnemy].aiLotTimeNum;
                enemyList[actEnemy].setEnemySkillDefIcon();

                enemySkillEffectWait = 1f;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
            }
        }
        //沈黙
        else if (action_type == 28 || action_type == 29)
        {
            // Types 28 and 29 both go to the silence step, which is not split further here.
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_SILENT;
        }
        //にらみ
        else if (action_type == 31)
        {
            if ((nBlock = checkBlockNum()) >= maxBlock)
            {
                enemyList[actEnemy].calcTernAttack();
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                // Glare ignores the drawn count: target code 1 changes 6 pieces and any other code
                // changes 8, always with block type 4.
                if (action_target == 1)
                {
                    enemyList[actEnemy].aiBlockNum = 6;
                }
                else
                {
                    enemyList[actEnemy].aiBlockNum = 8;
                }

                enemyList[actEnemy].aiBlockType = 4;

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT;
            }

        }
        //確率攻撃
        else if (action_type == 33)
        {
            // Range(0, 100) yields 0 to 99, so aiLotTimeNum acts as a percent chance here. For
            // example, 30 succeeds for 30 of the 100 values, 0 or less never succeeds, and 100 or
            // more always does.
            int rand = UnityEngine.Random.Range(0, 100);

            if (rand < enemyList[actEnemy].aiLotTimeNum)
            {
                enemyList[actEnemy].calcTernAttack();

                enemyList[actEnemy].setTernAttack(enemyList[actEnemy].getTernAttack() +
                    (int)((float)enemyList[actEnemy].getTernAttack() * (float)enemyList[actEnemy].aiLotPointNum / _ENEMY_MIDDLE_SIZE));

                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            }
            else
            {
                // On a miss the action ends with no attack at all.
                mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
        }
        //毒攻撃無し
        else if (action_type == 34 || action_type == 35)
        {
            // Type 35 poisons and also prepares an attack value, while type 34 poisons only.
            if (action_type == 35)
            {
                enemyList[actEnemy].calcTernAttack();
            }
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_POISN;
        }

        //通常行動
        else
        {
            // Any type not listed above, for example 11 to 13 or values above 35, falls back to a
            // plain attack.
            enemyList[actEnemy].calcTernAttack();
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;

        }
	}

	/*!
	@brief 味方攻撃先抽選（未行動）
	*/
	private int getUnitSkillTarget()
	{
		int nUnit;
		// -1 is returned when every unit already has enemySkillHit set. Without this check the
		// loop below could never end.
		int unit = -1;
		/*	全員抑止済みなら-1返す	*/
		if (getUnitNumNotSkillTarget() <= 0) {
			return -1;
		}

		while (true) {
			// Rejection sampling: random indices are drawn until one lands on a unit that has not
			// been hit. With n units and k of them free, about n/k draws are needed on average. No
			// flag is set here.
			nUnit = UnityEngine.Random.Range(0, unitData.Length);
			if (!unitData[nUnit].enemySkillHit) {
				unit = nUnit;
				break;
			}
		}
		/*	unit Index を返す	*/
		return unit;
	}

	/*!
	@brief バインド
	*/
	private void setEnemyBindAttack(int _unit, int _enemy, float _endX, float _endY)
	{
		// The effect starts at the enemy's world position, at z -1.
		GameObject effObj = (GameObject)Instantiate(effectObj[10]
            , new Vector3(enemyList[_enemy].getWorldPos().x, enemyList[_enemy].getWorldPos().y, -1f)
			, Quaternion.identity);

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE.
            _SOUND_SE_BATTLE_ENEMY_BLOCK1, false, false, 3);

		// When the move ends, iTween calls setUnitBindEffect on this object with "unit,enemy", so
		// the callback can read that enemy's drawn duration.
		iTween.MoveTo(effObj, iTween.Hash(
            "x", _endX, "y", _endY,
            "easetype", iTween.EaseType.linear, "islocal", true,
            "time", 0.4f,
            "oncomplete", "setUnitBindEffect",
            "oncompleteparams", _unit + "," + _enemy,
            "onCompleteTarget", gameObject));

	}

	/*!
	@brief 拘束
	*/
	private void setUnitBindEffect(string param)
	{
		// The parameter is split back into the two indices. A unit index below 0, such as the -1
		// from getUnitSkillTarget, applies nothing.
		string[] sparam = param.Split(',');
		int unit = int.Parse(sparam[0]);
		int enemy = int.Parse(sparam[1]);
		if (unit < 0) {
			return;
		}
		/*	拘束耐性発動	*/
		if (unitData[unit].skillData.autoSkillAllBadStatusDefense || unitData[unit].skillData.autoSkillBindDefense) {
			// A resistant unit triggers the auto-skill effect and takes no bind at all.
			initAutoSkillStartEffect();
		}
		else {
			/*	初回被弾状態	*/
			if (enemyFirstAttack) {
				// The first-attack state is written first, but if the unit is already bound the
				// branch below still turns it into OVERLAID, because only TURN_NOW is kept.
				unitData[unit].BindReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._FIRST_ATTACK;
			}
			if (unitData[unit].badStatusBindTern <= 0) {
				if (unitData[unit].BindReceivedState == gb2PlayerUnit._SP_ATK_RECEIVED_STATE._NOT_RECIEVED) {
					// A unit that is not bound moves from NOT_RECIEVED to TURN_NOW. Any other
					// state is left as it is.
					unitData[unit].BindReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW;
				}
			}
			else {
				/*	今ターン被弾紐状態	*/
				if (unitData[unit].BindReceivedState != gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW) {
					unitData[unit].BindReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._OVERLAID;
				}
			}
			// Durations stack: a unit with 2 bind turns left that receives a draw of 3 ends up
			// with 5.
			unitData[unit].badStatusBindTern += enemyList[enemy].aiLotTimeNum;
			unitData[unit].bindEffectOn(true);

            if (mIsEndlessDungeon) {
                // In the endless dungeon the party change is switched off while the bind is
                // applied.
                setPartyChangeState(false);
            }
		}
	}

	/*!
	@brief 沈黙
	*/
	private void setEnemySilenceAttack(int _unit, int _enemy, float _endX, float _endY)
	{
		GameObject effObj = (GameObject)Instantiate(effectObj[10]
            , new Vector3(enemyList[_enemy].getWorldPos().x, enemyList[_enemy].getWorldPos().y, -1f)
			, Quaternion.identity);
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE.
            _SOUND_SE_BATTLE_ENEMY_BLOCK1, false, false, 3);

		// Same flow as the bind effect, but completion calls setUnitSilenceffect.
		iTween.MoveTo(effObj, iTween.Hash(
            "x", _endX, "y", _endY,
            "easetype", iTween.EaseType.linear, "islocal", true,
            "time", 0.4f,
            "oncomplete", "setUnitSilenceffect",
            "oncompleteparams", _unit + "," + _enemy,
            "onCompleteTarget", gameObject));
	}

	/*!
	@brief 沈黙
	*/
	private void setUnitSilenceffect(string param)
	{
		string[] sparam = param.Split(',');
		int unit = int.Parse(sparam[0]);
		int enemy = int.Parse(sparam[1]);
		// Same parsing and -1 guard as the bind callback.
		if (unit < 0) {
			return;
		}
		/*	沈黙耐性発動	*/
		if (unitData[unit].skillData.autoSkillAllBadStatusDefense || unitData[unit].skillData.autoSkillSilenceDefense) {
			// All-status or silence resistance cancels the silence and only shows the auto-skill
			// effect.
			initAutoSkillStartEffect();
		}
		else {
			/*	初回被弾状態	*/
			if (enemyFirstAttack) {
				unitData[unit].SilenceReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._FIRST_ATTACK;
			}
			if (unitData[unit].badStatusSilenceTern <= 0) {
				if (unitData[unit].SilenceReceivedState == gb2PlayerUnit._SP_ATK_RECEIVED_STATE._NOT_RECIEVED) {
					unitData[unit].SilenceReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW;
				}
			}
			else {
				/*	今ターン被弾紐状態	*/
				if (unitData[unit].SilenceReceivedState != gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW) {
					// The same state rules as bind apply: a hit that lands while silence is active
					// becomes OVERLAID unless the state is TURN_NOW.
					unitData[unit].SilenceReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._OVERLAID;
				}
			}
			// Silence turns add to any remaining ones, and the effect is switched on.
			unitData[unit].badStatusSilenceTern += enemyList[enemy].aiLotTimeNum;
			unitData[unit].silenceEffectOn(true);
		}

	}

	/*!
	@brief 毒
	*/
	private void setEnemyPoisnAttack(int _unit, int _enemy, float _endX, float _endY)
	{
		GameObject effObj = (GameObject)Instantiate(effectObj[10]
            , new Vector3(enemyList[_enemy].getWorldPos().x, enemyList[_enemy].getWorldPos().y, -1f)
			, Quaternion.identity);

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE.
            _SOUND_SE_BATTLE_ENEMY_BLOCK1, false, false, 3);

		// Same flow as the other status effects, but completion calls setUnitPoisneffect.
		iTween.MoveTo(effObj, iTween.Hash(
            "x", _endX, "y", _endY,
            "easetype", iTween.EaseType.linear, "islocal", true,
            "time", 0.4f
            , "oncomplete", "setUnitPoisneffect"
            , "oncompleteparams", _unit + "," + _enemy
            , "onCompleteTarget", gameObject));
	}

	/*!
	@brief 毒
	*/
	private void setUnitPoisneffect(string param)
	{
		string[] sparam = param.Split(',');
		int unit = int.Parse(sparam[0]);
		int enemy = int.Parse(sparam[1]);
		if (unit < 0) {
			return;
		}
		/*	毒耐性発動	*/
		if (unitData[unit].skillData.autoSkillAllBadStatusDefense || unitData[unit].skillData.autoSkillPoiznDefense) {
            initAutoSkillStartEffect();
		}
		else {
			/*	初回被弾状態	*/
			if (enemyFirstAttack) {
				unitData[unit].PoisnReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._FIRST_ATTACK;
			}
			if (unitData[unit].badStatusPoisnTern <= 0) {
				if (unitData[unit].PoisnReceivedState == gb2PlayerUnit._SP_ATK_RECEIVED_STATE._NOT_RECIEVED) {
					unitData[unit].PoisnReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW;
				}
			}
			else {
				/*	今ターン被弾紐状態	*/
				if (unitData[unit].PoisnReceivedState != gb2PlayerUnit._SP_ATK_RECEIVED_STATE._TURN_NOW) {
					unitData[unit].PoisnReceivedState = gb2PlayerUnit._SP_ATK_RECEIVED_STATE._OVERLAID;
				}
			}
			// The tick damage depends on the target attribute: 0 uses the raw point, 1 a share of
			// the unit's baseHp, and 2 a share of the player's maxHp. Any other attribute leaves
			// the damage at 0.
			int attributeType = enemyList[enemy].getActionTargetAttribute();
			int point = enemyList[enemy].aiLotPointNum;
			int damage = 0;
			if (attributeType == 0)
			{
				//エネミー攻撃力に対する割合
				damage = point;
			}
			else if (attributeType == 1)
			{
				//対味方HPに対する割合
				damage = (int)((float)unitData[unit].baseHp * (float)point / _ENEMY_MIDDLE_SIZE);
			}
			else if (attributeType == 2)
			{
				//対プレイヤーHPに対する割合
				damage = (int)((float)playerData.maxHp * (float)point / _ENEMY_MIDDLE_SIZE);
			}
			// The per-tick damage is replaced by the newest hit, while the turns below still
			// stack.
			unitData[unit].poisnDamage = damage;

			unitData[unit].badStatusPoisnTern += enemyList[enemy].aiLotTimeNum;
			unitData[unit].poisnEffectOn(true);
		}

	}

	/// <summary>
	/// Counts the units without enemySkillHit. getUnitSkillTarget uses this to detect that none are
	/// left.
	/// </summary>
	private int getUnitNumNotSkillTarget()
	{
		int cnt = 0;
		for (int i = 0; i < unitData.Length; i++) {
			if (!unitData[i].enemySkillHit) {
				cnt++;
			}
		}
		return cnt;

	}

    /// <summary>
    /// ブロック攻撃のエフェクトセット
    /// </summary>
    /// <param name="_startX"></param>
    /// <param name="_startY"></param>
    /// <param name="_endX"></param>
    /// <param name="_endY"></param>
    /// <param name="_eggIndex"></param>
	private void setEnemyBlockAttack(float _startX, float _startY, float _endX, float _endY, int _eggIndex)
	{
		// Unlike the status effects, the start point is given by the caller instead of being taken
		// from an enemy.
		GameObject effObj = (GameObject)Instantiate(effectObj[10],
            new Vector3(_startX, _startY, -1.0f), Quaternion.identity);
        
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE.
            _SOUND_SE_BATTLE_ENEMY_BLOCK1, false, false, 3);

		// The egg index is passed as a string and may be -1, in which case effectEndChangeBlock
		// changes no piece but still advances the sequence.
		iTween.MoveTo(effObj, iTween.Hash(
            "x", _endX, "y", _endY,
            "easetype", iTween.EaseType.linear,
            "islocal", true,
            "time", 0.4f,
            "oncomplete", "effectEndChangeBlock",
            "oncompleteparams", _eggIndex.ToString(),
            "onCompleteTarget", gameObject));
	}

	/*!
	@brief 敵攻撃ダメージ
	*/
	private void enemyAttackDamage(int _enemy, int _damage)
	{
		// A red overlay flashes over Panel3 and is destroyed after 0.1 seconds.
		GameObject frontMask = (GameObject)Instantiate(uiFrontMask);
		frontMask.GetComponent<UITexture>().color = Util.convertColor(255f, 42f, 42f, 150f);
		frontMask.transform.parent = Panel3.transform;
		frontMask.SetActive(true);
		Destroy(frontMask, 0.1f);


        // Each unit shakes for one of these four counts, chosen at random. Range(0, 4) picks index
        // 0 to 3.
        int[] shakeCounts = { 16, 18, 20, 22 };
		foreach (gb2PlayerUnit _sp1 in unitData) {
			// Units using the sacrifice action skill get neither a shake nor the red screen.
			if (_sp1.skillData.actionSkillSacrifice) {
                continue;
            }

			_sp1.shakeCount = shakeCounts[UnityEngine.Random.Range(0, 4)];
			_sp1.unitDamageScreen.GetComponent<UISprite>().color = Util.convertColor(255f, 0f, 0f, 80f);
			_sp1.unitDamageScreen.SetActive(true);
		}

		playerDamage(_enemy, _damage);

		// The damage label's count-up restarts, then the label grows to 1.3 over 0.25s and shrinks
		// back to 1.0 after a 0.6s delay.
		playerDamageCntUp = 0f;
		playerDamageLabel.gameObject.SetActive(true);
		iTween.ScaleTo(playerDamageLabel.gameObject, iTween.Hash(
            "x", 1.3f, "y", 1.3f,
            "time", 0.25f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

		iTween.ScaleTo(playerDamageLabel.gameObject, iTween.Hash(
            "x", 1.0f, "y", 1.0f, "time", 0.3f, "delay", 0.6f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

		/*溜め攻撃初期化*/
		if (_enemy >= 0) {
			// A negative _enemy skips this block. Otherwise the charge of the acting enemy
			// (actEnemy) is cleared, and the hit effect is placed at _enemy.
			enemyList[actEnemy].aiChargePoint = 0;

            GameObject enemyAtkEffect = (GameObject)Instantiate(enemyAttackEffect);
			enemyAtkEffect.transform.parent = enemyPanel.transform;
			enemyAtkEffect.transform.position = enemyList[_enemy].obj.transform.position;
			Destroy(enemyAtkEffect, 0.5f);
		}
	}

    /// <summary>
    /// ブロック数チェック
    /// </summary>
    /// <returns>ブロック数</returns>
	private int checkBlockNum()
	{
		// Only live DROP_MAX and SPECIAL_BLOCK pieces are counted. Setup code compares this count
		// with maxBlock.
		int num = 0;
		for (int i = 0; i < pzl.Length; i++) {
			if (pzl[i].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE) {
				if (pzl[i].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX ||
					pzl[i].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
					num++;
				}
			}
		}

		return num;
	}

    /// <summary>
    /// ブロック属性無指定
    /// </summary>
    /// <param name="_attribute">属性</param>
    /// <returns></returns>
	private int getBlockTargetAttribute(int _attribute)
	{
		// Returns the lowest-indexed live piece whose type matches the attribute, or -1 if none
		// does.
		for (int i = 0; i < pzl.Length; i++) {
			if (pzl[i].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE && equalAttribute(pzl[i].type, (monsterMasterData.MONSTER_ATTRIBUTE)_attribute)) {
				return i;
			}
		}
		return -1;
	}

	private bool checkChangeEggBlock(int _x, int _y)
	{
		// The board is 8 columns (x 0 to 7) by 6 rows (y 0 to 5). Coordinates outside it are
		// refused.
		if (_x < 0 || _x > 7) {
			return false;
		}
		if (_y < 0 || _y > 5) {
			return false;
		}
		// Empty cells, cells already holding a block, and cells already marked in checkCreateBlock
		// cannot become a new block.
		if (pzlMas[_x][_y].pzl == -1) {
			return false;
		}
		if (pzl[pzlMas[_x][_y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_DROP_MAX ||
			pzl[pzlMas[_x][_y].pzl].type == gb2Puzzle._PZL_TYPE._PZL_TYPE_SPECIAL_BLOCK) {
			return false;
		}
		if (checkCreateBlock[_x][_y]) {
			return false;
		}
		return true;
	}

	private void effectEndChangeBlock(string _egg)
	{
		// The piece is changed only when an index was given and the auto-skill block guard is off.
		// Whether the block is special or has a life comes from the acting enemy's setup fields.
		int egg = int.Parse(_egg);
		if (egg != -1) {
			if (!autoSkillBlockGuard) {
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE.
                    _SOUND_SE_BATTLE_ENEMY_BLOCK2, false, false, 3);
				if (enemyList[actEnemy].aiBlockSpecial) {
					pzl[egg].setPuzzleSpecialBlock();
				}
				else {
					pzl[egg].setPuzzleBlock(enemyList[actEnemy].aiBlockLife);
				}
			}
		}

		// The sequence moves on only from BLOCK_CHANGE_WAIT. A guarded, real change goes to the
		// guard panel effect, and any other case goes to BLOCK_CHANGE_END.
		if (mSeqEnemyAct == _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_WAIT) {
			if (egg != -1 && autoSkillBlockGuard) {
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT_INIT;
			}
			else {
				mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_END;
			}
		}
	}
}
