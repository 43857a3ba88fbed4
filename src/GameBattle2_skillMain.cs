public partial class GameBattle2 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Recomputes the bomb-on-bomb totals from scratch, counting the entries of scoreBomNum at
    /// indices 3 to 6 at 1000 points each. For example, scoreBomNum[3] = 2 and scoreBomNum[5] = 1
    /// give a count of 3 and a score of 3000. Entries of zero or less are skipped by the guards, so
    /// they never lower either total.
    /// </summary>
    private void setScoreBombBomb()
    {
        this.bombBombScore = 0;
        this.bombBombCount = 0;
        if (this.scoreBomNum[3] > 0)
        {
            this.bombBombScore += 1000 * this.scoreBomNum[3];
            this.bombBombCount += this.scoreBomNum[3];
        }

        if (this.scoreBomNum[4] > 0)
        {
            this.bombBombScore += 1000 * this.scoreBomNum[4];
            this.bombBombCount += this.scoreBomNum[4];
        }

        if (this.scoreBomNum[5] > 0)
        {
            this.bombBombScore += 1000 * this.scoreBomNum[5];
            this.bombBombCount += this.scoreBomNum[5];
        }

        if (this.scoreBomNum[6] > 0)
        {
            this.bombBombScore += 1000 * this.scoreBomNum[6];
            this.bombBombCount += this.scoreBomNum[6];
        }
    }

    /// <summary>
    /// Does the same for indices 7 and 8 at 2500 points each. For example, one at index 7 and two
    /// at index 8 give a count of 3 and a score of 7500.
    /// </summary>
    private void setScoreRainbowBomb()
    {
        this.rainbowBombScore = 0;
        this.rainbowBombCount = 0;
        if (this.scoreBomNum[7] > 0)
        {
            this.rainbowBombScore += 2500 * this.scoreBomNum[7];
            this.rainbowBombCount += this.scoreBomNum[7];
        }

        if (this.scoreBomNum[8] > 0)
        {
            this.rainbowBombScore += 2500 * this.scoreBomNum[8];
            this.rainbowBombCount += this.scoreBomNum[8];
        }
    }

    /// <summary>
    /// Only index 9 feeds this total, at 5000 points per entry, so a value of 2 there gives a score
    /// of 10000 and a count of 2.
    /// </summary>
    private void setScoreRainbowRainbow()
    {
        this.rainbowRainbowScore = 0;
        this.rainbowRainbowCount = 0;
        if (this.scoreBomNum[9] > 0)
        {
            this.rainbowRainbowScore += 5000 * this.scoreBomNum[9];
            this.rainbowRainbowCount += this.scoreBomNum[9];
        }
    }

    /// <summary>
    /// Cuts _val down to a multiple of 10 to the power _num by dividing, truncating through the int
    /// cast, and multiplying back. For example, 12345.6 with _num 2 uses a unit of 100, giving 123
    /// and then 12300. A negative _num makes (int)unit zero, so the result is zero.
    /// </summary>
    private int mathFloor(float _val, int _num)
    {
        var unit = UnityEngine.Mathf.Pow(10f, (float) _num);
        var result = (int) (_val / unit);
        return result *= (int) unit;
    }

    /// <summary>
    /// Finds the action skill used most often, for the result log. The strict greater-than keeps
    /// the first unit found when use counts tie. If no unit used its skill, the id and count both
    /// stay 0. The endless dungeon keeps its units in a list of arrays, so that branch walks every
    /// element of every array; otherwise only unitData is scanned.
    /// </summary>
    private void checkResultSkillLog()
    {
        this.resultLogSkillId = 0;
        this.resultLogSkillUseNum = 0;
        if (this.mIsEndlessDungeon)
        {
            for (var i = 0; i < this.unitDataByEndlessDungeon.Count; i++)
            {
                for (var j = 0; j < this.unitDataByEndlessDungeon[i].Length; j++)
                {
                    if (this.unitDataByEndlessDungeon[i][j].skillData.actionSkillUseNum > this.resultLogSkillUseNum)
                    {
                        this.resultLogSkillId = this.unitDataByEndlessDungeon[i][j].skillData.actionSkillId;
                        this.resultLogSkillUseNum = this.unitDataByEndlessDungeon[i][j].skillData.actionSkillUseNum;
                    }
                }
            }
        }
        else
        {
            for (var k = 0; k < this.unitData.Length; k++)
            {
                if (this.unitData[k].skillData.actionSkillUseNum > this.resultLogSkillUseNum)
                {
                    this.resultLogSkillId = this.unitData[k].skillData.actionSkillId;
                    this.resultLogSkillUseNum = this.unitData[k].skillData.actionSkillUseNum;
                }
            }
        }
    }

    /// <summary>
    /// Every state change in skillMain goes through this setter, so when system logging is enabled
    /// each transition is printed as old -&gt; new before it is stored.
    /// </summary>
    public GameBattle2._SUB_SEQ_SKILL mSeqSkill
    {
        get { return this._mSeqSkill; }
        set
        {
            if (APIAgent.Instance.IsSystemLog) UnityEngine.Debug.Log("(@_@) _SUB_SEQ_SKILL : " + this._mSeqSkill + " -> " + value);
            this._mSeqSkill = value;
        }
    }

    /// <summary>
    /// Runs one step of the skill sequence per call. States that are still waiting only break, so
    /// the same state is checked again on the next call. The usual path is INIT, JUDGE, ATTACK,
    /// damage hit, an optional boss talk, egg drop, drop check, shuffle, enemy dead check, dead
    /// move and END. The all-delete states loop and then join the egg drop. Timers use
    /// Time.deltaTime, so waits are measured in seconds.
    /// </summary>
    private void skillMain()
    {
        switch (this.mSeqSkill)
        {
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_INIT:
                // Zeroes the player's per-activation counters, so deletes and damage from an
                // earlier action are not carried into this skill.
                this.playerData.actionEggDeleteNum = 0;
                this.playerData.actionBomDeleteNum = 0;
                this.playerData.actionSkillDamage = 0;
                // Clears every per-cell flag and colour on the 8 by 6 board, which is the same
                // size the all-delete scan below walks with row < 8 and column < 6.
                for (var i = 0; i < 8; i++)
                {
                    for (var j = 0; j < 6; j++)
                    {
                        this.checkPzlDeleteHor[i][j] = false;
                        this.checkPzlDeleteVar[i][j] = false;
                        this.checkPzlDeleteBom[i][j] = false;
                        this.setEggEffectColor[i][j] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
                        this.keepBomSubColor[i][j] = gb2Puzzle._PZL_TYPE._PZL_TYPE_NONE;
                        this.clearWaitLists(i, j);
                        this.checkBomUse[i][j] = false;
                    }
                }

                // The selected unit's skill outcome fields start from zero and false before JUDGE
                // fills them.
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttack = 0;
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttackRecover = 0;
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttackAddTurn = 0;
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttackAttribute = 0;
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttackTribe = 0;
                this.unitData[this.skillSelectUnit].skillData.actionSkillAttackAll = false;
                this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_JUDGE;
                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_JUDGE:
                // This case never changes mSeqSkill itself, so the next state is left to
                // setActionSkill.
                this.setActionSkill();
                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK:
                // The attack waits until no piece is still in the delete state. Until then the
                // whole case is retried on the next call.
                if (this.allCheckPzlStateNum(gb2Puzzle._PZL_STATE._PZL_STATE_DELETE) == 0)
                {
                    var target = this.getTargetEnemy();
                    var damage = 0;
                    var attributeRate = 1f;
                    var tribeRate = 1f;
                    // Target 1 hits the single enemy from getTargetEnemy. When that returns -1, no
                    // damage is dealt, but the state still advances below. Target values other
                    // than 1 and 2 deal no damage here.
                    if (this.unitData[this.skillSelectUnit].skillData.actionSkillData.Target == 1)
                    {
                        if (target != -1)
                        {
                            attributeRate = this.getAttributeCoefficient(
                                (monsterMasterData.MONSTER_ATTRIBUTE) this.unitData[this.skillSelectUnit].skillData
                                .actionSkillData.Attribute, this.enemyList[target].attribute);
                            this.unitData[this.skillSelectUnit].setAttackCoefficient(attributeRate);
                            if (this.unitData[this.skillSelectUnit].skillData.actionSkillData.Tribe ==
                                (int) this.enemyList[target].tribe)
                            {
                                // Second is read as a percentage bonus when the skill's tribe
                                // matches the enemy's tribe. For example, a skill damage of 1000,
                                // an attribute rate of 1.5 and a Second of 200 give a tribe rate
                                // of 2, and the int cast gives 3000 damage.
                                tribeRate = this.unitData[this.skillSelectUnit].skillData.actionSkillData.Second / 100f;
                            }

                            damage = (int) (this.playerData.actionSkillDamage * attributeRate * tribeRate);
                            this.enemySkillDamage(
                                this.skillSelectUnit,
                                target,
                                damage, (monsterMasterData.MONSTER_ATTRIBUTE) this.unitData[this.skillSelectUnit]
                                    .skillData.actionSkillData.Attribute);
                        }
                    }
                    else if (this.unitData[this.skillSelectUnit].skillData.actionSkillData.Target == 2)
                    {
                        // Target 2 hits every enemy in turn. The tribe rate is reset for each
                        // enemy, so a tribe match on one enemy never raises the damage to the
                        // next. After the loop, the unit's attack coefficient holds the last
                        // enemy's attribute rate.
                        for (var k = 0; k < System.Linq.Enumerable.Count(this.enemyList); k++)
                        {
                            tribeRate = 1f;
                            attributeRate = this.getAttributeCoefficient(
                                (monsterMasterData.MONSTER_ATTRIBUTE) this.unitData[this.skillSelectUnit].skillData
                                .actionSkillData.Attribute, this.enemyList[k].attribute);
                            this.unitData[this.skillSelectUnit].setAttackCoefficient(attributeRate);
                            if (this.unitData[this.skillSelectUnit].skillData.actionSkillData.Tribe ==
                                (int) this.enemyList[k].tribe)
                            {
                                tribeRate = this.unitData[this.skillSelectUnit].skillData.actionSkillData.Second / 100f;
                            }

                            damage = (int) (this.playerData.actionSkillDamage * attributeRate * tribeRate);
                            this.enemySkillDamage(
                                this.skillSelectUnit,
                                k,
                                damage, (monsterMasterData.MONSTER_ATTRIBUTE) this.unitData[this.skillSelectUnit]
                                    .skillData.actionSkillData.Attribute);
                        }
                    }

                    // The state to resume after the damage hit is stored in mNextSeqSkill, because
                    // both the hit step and the boss talk read it to continue.
                    this.mNextSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_DROP;
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT:
                // Damage is applied only once every enemy's HP gauge reports that it has stopped.
                // Otherwise the case breaks and waits.
                var gaugeStopped = true;
                for (var l = 0; l < System.Linq.Enumerable.Count(this.enemyList); l++)
                {
                    if (!this.enemyList[l].checkHpGaugeStop())
                    {
                        gaugeStopped = false;
                    }
                }

                if (!gaugeStopped)
                {
                    break;
                }

                // The flag is cleared before the hits are applied, so the check below reflects
                // this pass and not an earlier one.
                this.bossMessageFlg = false;
                // In multiplayer, the hits are applied here only when the auto-skill effect type
                // is the multi drag-wind type. In all other multiplayer cases they are skipped.
                if (!this.m_IsMultiPlay || this.autoSkillStartEffectType == (int)GameBattle2._SAUTO_SKILL_EFFECT_TYPE._AUTO_SKILL_EFFECT_TYPE_DRAG_WIND_MULTI)
                {
                    for (var m = this.enemyList.Count - 1; m >= 0; m--)
                    {
                        this.enemyDamageHit(m);
                    }
                }

                // A raised boss flag starts the boss message sub-sequence from INIT. That path
                // reaches mNextSeqSkill only after the talk ends.
                if (this.bossMessageFlg)
                {
                    this.mSubSeqBossMessage = GameBattle2._SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_INIT;
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_BOSS_DEAD_TALK;
                }
                else
                {
                    this.mSeqSkill = this.mNextSeqSkill;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_BOSS_DEAD_TALK:
                // Once bossMessageFanc reports that it is finished, a 0.2 second moveWait is set,
                // which the enemy dead check later counts down. The boss message sub-sequence is
                // then put back to NONE.
                if (this.bossMessageFanc())
                {
                    this.moveWait = 0.2f;
                    this.mSeqSkill = this.mNextSeqSkill;
                    this.mSubSeqBossMessage = GameBattle2._SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_NONE;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ALL_DELETE_SET:
                // Each pass deletes at most one live piece per column, the first one found from
                // row 0 upward. The inner break leaves only the row loop, so all 6 columns are
                // still visited. A column holding three live pieces therefore empties over three
                // passes, with a 0.1 second wait between them.
                var deleted = false;
                for (var n = 0; n < 6; n++)
                {
                    for (var row = 0; row < 8; row++)
                    {
                        if (this.pzlMas[row][n].pzl != -1 && this.pzl[this.pzlMas[row][n].pzl].state ==
                            gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
                        {
                            this.eggSkillDelete(row, n);
                            deleted = true;
                            break;
                        }
                    }
                }

                // When a pass deletes nothing, the board has no live pieces left and the sequence
                // moves to the egg drop.
                if (deleted)
                {
                    this.rainbowDeleteAllTime = 0.1f;
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ALL_DELETE_WAIT;
                }
                else
                {
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_DROP;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ALL_DELETE_WAIT:
                // The timer is checked before it is decremented. The switch back to the delete
                // pass therefore happens on the first call after the timer reaches zero or below.
                if (this.rainbowDeleteAllTime <= 0f)
                {
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ALL_DELETE_SET;
                }

                this.rainbowDeleteAllTime -= UnityEngine.Time.deltaTime;
                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_NORMAL_ATTACK:
                // This case never changes mSeqSkill itself, so moving on is left to
                // playerAttackMain.
                this.playerAttackMain(GameBattle2._UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_ACTION_SKILL);
                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_DROP:
                // Refilling waits until no piece is still deleting, so drops are computed on the
                // settled board.
                if (this.allCheckPzlStateNum(gb2Puzzle._PZL_STATE._PZL_STATE_DELETE) == 0)
                {
                    this.eggAppearRefresh = true;
                    this.dropCheckDorpPuzzle();
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_DROP_CHECK;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_DROP_CHECK:
                // The drop is finished only once every piece is back in the live state.
                if (this.allCheckPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE))
                {
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE_INIT;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE_INIT:
                // The shuffle sub-sequence is reset to its check step, so each skill starts
                // shuffleMain from the beginning. That method returning true ends this wait.
                this.mSeqShuffle = GameBattle2._SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CHECK;
                this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE;
                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_EGG_SHUFFLE:
                if (this.shuffleMain())
                {
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK:
                // The death animation keeps running on every call, including the calls spent
                // waiting below.
                this.mainEnemyDeadAnime();
                if (this.checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_DEAD) == 0 &&
                    this.checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_ITEM_DROP) == 0 &&
                    this.allCheckPzlState(gb2Puzzle._PZL_STATE._PZL_STATE_LIVE))
                {
                    // moveWait counts down only once no enemy is dead or dropping items and all
                    // pieces are live. That includes the 0.2 seconds set after a boss talk.
                    this.moveWait -= UnityEngine.Time.deltaTime;
                    if (this.moveWait <= 0f)
                    {
                        var deadCount = 0;
                        // Walking backwards keeps RemoveAt from shifting the indices of enemies
                        // not yet visited. Only enemies whose state has returned to NONE are
                        // removed.
                        for (var index = this.enemyList.Count - 1; index >= 0; index--)
                        {
                            if (this.enemyList[index].state == gb2Enemy._ENEMY_STATE._ENEMY_STATE_NONE)
                            {
                                this.enemyDelete(index);
                                this.enemyList.RemoveAt(index);
                                deadCount++;
                            }
                        }

                        // Retargeting and repositioning happen once. The auto-skill enemy-death
                        // check then runs once per removed enemy, so removing two enemies runs the
                        // init and check pair twice. The effect returned through the out parameter
                        // is not used here.
                        if (deadCount > 0)
                        {
                            this.enemyTargetChange();
                            this.changeEnemyPosition();
                            for (var deadIndex = 0; deadIndex < deadCount; deadIndex++)
                            {
                                this.initAutoSkillEnemyDead();
                                masterDataManager.AUTO_SKILL_EFFECT autoSkillEffect;
                                this.checkAutoSkillEnemyDead(out autoSkillEffect);
                            }
                        }

                        this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_MOVE;
                    }
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_MOVE:
                // END waits until no enemy is still moving into its new position.
                if (this.checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_MOVE) == 0)
                {
                    this.mSeqSkill = GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_END;
                }

                break;
            case GameBattle2._SUB_SEQ_SKILL._SUB_SEQ_SKILL_END:
                // A magic-counter activation keeps the unit's skill charge and only clears its
                // autoMagicCounter flag. Every other activation clears the charge.
                if (this.autoSkillStartEffectType != (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER)
                {
                    this.unitData[this.skillSelectUnit].clearSkillCharge();
                }
                else
                {
                    this.unitData[this.skillSelectUnit].skillData.autoMagicCounter = false;
                }

                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
                {
                    this.unitSkillNone(this.skillSelectUnit);
                }

                // With no enemies left, the turn ends directly, and the tutorial and resume
                // handling below are skipped.
                if (this.enemyList.Count == 0)
                {
                    this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TURN_END;
                    this.subUnitSkillConf = GameBattle2._SUBSEQ_UNIT_SKILL_CONF.INIT;
                }
                else
                {
                    this.SkillChargeEffectStart();
                    // In the first tutorial, the step that was waiting on a skill use hands
                    // control to the tutorial sequence instead of the normal puzzle loop.
                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
                        this.guiTutorialQuestResult.pzlTutorial1Step ==
                        GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_USE)
                    {
                        this.guiTutorialQuestResult.SeqResultTutorial =
                            GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_1;
                        this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                    }
                    else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 &&
                             this.guiTutorialQuestResult.pzlTutorial1Step ==
                             GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_USE)
                    {
                        this.guiTutorialQuestResult.SeqResultTutorial =
                            GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_1;
                        this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                    }
                    else
                    {
                        // A magic counter goes back to the unit counter check, and the effect type
                        // is reset to 0 so that the later END check does not treat the next
                        // activation as a counter. All other skills restart the puzzle play
                        // sub-sequence from INIT.
                        if (this.autoSkillStartEffectType != (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER)
                        {
                            this.mSeqPlay = GameBattle2._SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
                            this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
                        }
                        else
                        {
                            this.autoSkillStartEffectType = 0;
                            this.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_UNIT_COUNTER_CHECK;
                        }

                        // The unit skill confirmation sub-sequence is reset on both branches, and
                        // ResumeSave(false) is called only on this non-tutorial path.
                        this.subUnitSkillConf = GameBattle2._SUBSEQ_UNIT_SKILL_CONF.INIT;
                        this.ResumeSave(false);
                    }
                }

                break;
        }
    }
}
