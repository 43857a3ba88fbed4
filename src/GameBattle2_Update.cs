/*
 * Runs the battle scene's per-frame loop as a state machine over mSeq, where each frame runs the
 * handler for the current state and the handler either stays in place, polls for a condition, or
 * moves mSeq to the next state. Before the switch, Update counts down a start-up delay, records
 * the units' starting positions once, tears down the boss intro effects when their animation ends,
 * and in multiplayer lets the multiplayer object update first. After the switch, the same manager
 * methods run every frame whatever the state, and the touch fields are reset to -1000 so each
 * touch is seen in only one frame. The two helpers below test whether a unit's action skill can
 * fire and set the skill animation sub-sequence from a numeric string.
 */
using UnityEngine;


public partial class GameBattle2 : MonoBehaviour
{
    #region Update
    // Update is called once per frame
    void Update()
    {
        // Start-up delay: a waitTime of N skips N+1 frames. For example, 2 becomes 1, then 0, then
        // -1, returning each time, and the fourth frame reaches the one-time block below.
        if (waitTime >= 0)
        {
            waitTime--;
            return;
        }

        // 待機終了直後に一度だけ実行
        if (waitTime == -1)
        {
            // ユニットの初期ワールド座標を記録
            foreach (gb2PlayerUnit unit in unitData)
            {
                // This runs on the first frame after the delay, once the unit objects have been
                // placed, so each unit keeps the world position it had when the battle started.
                unit.defaultWorldPosition = unit.obj.transform.position;
            }
            // Moving waitTime from -1 to -2 makes sure this capture never runs again. Later frames
            // skip both branches.
            waitTime--;
        }

        // -1000 is the "no touch" marker written at the end of every Update, so a touch only
        // counts if it was recorded since the last frame. LastTouchPos keeps the most recent real
        // touch after the marker comes back.
        _IsTouchStarted = (touchStart.x != -1000f && touchStart.y != -1000f);
        if (_IsTouchStarted) LastTouchPos = touchStart;

        // ボス戦闘開始演出の終了処理
        if (bossBattleStartSpriteStudio != null &&
            bossBattleStartSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished())
        {
            // The intro object is hidden and then destroyed. Clearing the field stops this block
            // from running again on later frames.
            bossBattleStartSpriteStudio.SetActive(false);
            Destroy(bossBattleStartSpriteStudio);
            bossBattleStartSpriteStudio = null;
            // The particle is switched off after 2 seconds by a coroutine and destroyed after the
            // same delay, so it can fade out instead of vanishing along with the sprite.
            StartCoroutine(this.setActiveDelay(2.0f, this.bossBattleStartParticle, false));
            Destroy(bossBattleStartParticle, 2.0f);
            enemyBackMask.SetActive(false);
            enemyFrontMask.SetActive(false);
            // The front mask's depth is reset before the mask is hidden, so later uses of the mask
            // start from this depth.
            uiFrontMaskTexture.depth = 25;
            uiFrontMask.SetActive(false);
        }

        // Shared multiplayer processing runs before the state handler, so any state read by the
        // handler below is already up to date for this frame.
        if (m_IsMultiPlay)
        {
            // マルチプレイ用の共通処理。
            m_MultiPlayMain.MultiPlayUpdate();
        }

        // Cases that only call a method do not change mSeq here, so they run again every frame
        // until mSeq is changed by other code.
        switch (mSeq)
        {
            // This state polls until both the map and the weather are loaded. Until then nothing
            // changes.
            case _SEQ_PUZZLE._SEQ_PUZZLE_RESOURCES_LOAD:
                // リソースのロード完了でまずはマップエフェクトを処理
                if (isLoadedGameMap && isLoadedWeather)
                {
                    // The tutorial-1 path starts its own sub-sequence without calling gameFadeIn
                    // here. The other paths fade in straight away.
                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
                    {
                        // クエストチュートリアル１スタートバトル
                        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL1_START;
                        mSubSeq = _SUB_SEQ_GAME_END._NONE;
                        m_seq_tuto1_start = _SEQ_TUTO1_START._SEQ_TUTO1_START_INIT;
                    }
                    else
                    {
                        // A nonzero mapEffectType adds the map-effect state before the start
                        // title. Zero goes straight to the title.
                        if (mapEffectType != 0)
                        {
                            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAP_EFFECT;
                            mSubSeq = _SUB_SEQ_GAME_END._NONE;
                        }
                        else
                        {
                            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_START_TITLE;
                        }
                        this.gameFadeIn();
                    }
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MAP_EFFECT:
                this.mapEffectSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_START_TITLE:
                this.startTitleSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_CHECK:
                this.autoSkillCheckSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_TURN_START:
                this.turnStart();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_NEXT_STAGE_CHECK:
                // In multiplayer, the next-stage check is first routed through the player-recovery
                // and turn-start states. The multiplayer flow reaches nextStageCheckSeq through
                // _SEQ_PUZZLE_MULTI_NEXT_STAGE_CHECK.
                if (m_IsMultiPlay)
                {
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_PLAYER_RECOVER_CHECK;
                }
                else
                {
                    this.nextStageCheckSeq();
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_NONE:
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_PLAYER_RECOVER_CHECK:
                // There are three outcomes. A dead player who can revive goes to the revival
                // sequence. A dead player who cannot revive loses one remaining turn and then the
                // turn starts. A living player starts the turn at once.
                if (m_MultiPlayMain.IsPlayerDead())
                {
                    if (m_MultiPlayMain.IsPlayerRevival())
                    {
                        this.MultiRevivalSeq();
                    }
                    else
                    {
                        m_MultiPlayMain.DecrementRestTurn();
                        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_TURN_START;
                    }
                }
                else
                {
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_TURN_START;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_TURN_START:
                {
                    //各ターン開始時も送信状況をリセット。
                    m_MultiPlayFinishPazzleSend = false;
                    // The start-turn message is sent and the local turn started in one frame, then
                    // the state waits for the sync below.
                    m_MultiPlayFinishPlayerSend = false;
                    m_MultiPlayMain.Send_MULTI_START_TURN();
                    m_MultiPlayMain.TurnStart();
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_START_TURN_SYNC;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_START_TURN_SYNC:
                // This polls every frame until the start-turn sync reports done.
                if (m_MultiPlayMain.Sync_MULTI_START_TURN())
                {
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_GAME_OVER_CHECK;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_GAME_OVER_CHECK:
                if (m_MultiPlayMain.IsGameOver())
                {
                    this.PlayerDeadSeq();
                }
                else
                {
                    // The player-attack sub-sequence is set to the enemy-dead check before the
                    // state changes, because the next state calls playerAttackMain with no attack
                    // type and needs this entry point.
                    m_seq_player_attack = _SEQ_PLAYER_ATTACK._SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_ENEMY_DEAD_CHACK;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_ENEMY_DEAD_CHACK:
                this.playerAttackMain(_UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NONE);
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_NEXT_STAGE_CHECK:
                this.nextStageCheckSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_RETIRE_SYNC:
                // This waits for the result sync. If the sync is done but no return to the lobby
                // is reported, the state stays here and keeps polling.
                if (m_MultiPlayMain.Sync_MULTI_RESULT())
                {
                    if (m_MultiPlayMain.IsReturnLobby())
                    {
                        // mSeq is set to a no-op state before loading the scene, so later frames
                        // run nothing while the load is under way.
                        this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_NONE;
                        this.sceneLoad();
                    }
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_NEXT_STAGE_START_ANIM:
                this.NextStageMoveAnimSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_APPEARANCE_WAIT:
                this.EnemyAppearanceSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_BOSS_MESSAGE:
                this.BossMessageSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK:
                this.BossKillerSeq();
                break;
            case _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK:
                {
                    // 敵陣の初回攻撃者を調査
                    this.enemyFirstAttack = false;
                    // The default next state is set first. If no enemy claims the first attack,
                    // the battle goes on to the pre-puzzle auto-skill check.
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BEFORE_PUZZLE_INIT;
                    // The block count is read once and passed to each enemy's attack lot, so every
                    // enemy checked in this frame sees the same board count.
                    int blockNum = this.checkBlockNum();
                    for (int i = 0; i < this.enemyList.Count; i++)
                    {
                        if (this.enemyList[i].aiFirstAttackCheck == false)
                        {
                            this.enemyList[i].setFirstAttackLotList();
                            this.enemyList[i].getAttackLot(blockNum);
                            // Marking the enemy as checked means each enemy's first-attack lot is
                            // drawn only once. An enemy after a break stays unchecked and is drawn
                            // on a later visit to this state.
                            this.enemyList[i].aiFirstAttackCheck = true;
                            if (this.enemyList[i].getActFirstAttack())
                            {
                                this.actEnemy = i;
                                this.enemyFirstAttack = true;
                                this.mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_INIT;
                                this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK_MAIN;
                                // The first enemy that takes the first attack becomes actEnemy.
                                // The break leaves only the for loop, and the switch goes on to
                                // its own break.
                                break;
                            }
                        }
                    }
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_BEFORE_PUZZLE_INIT:
                this.AutoSkillBeforePazzleSeq();
            break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT:
                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE)
                {
                    // クエストチュートリアル１バトル スキル発動済み
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_1;
                    // Each tutorial step goes to _SEQ_PUZZLE_TUTORIAL_WAIT, which does nothing, so
                    // the puzzle is not set up until other code changes mSeq.
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL
                    && guiTutorialQuestResult.BossApear)
                {
                    // クエストチュートリアル１バトル ボス出現済み
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_1;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN)
                {
                    // クエストチュートリアル１バトル チェイン演出開始済み
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE)
                {
                    // クエストチュートリアル１バトル 攻撃済み
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_1;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_TOUCH)
                {
                    // クエストチュートリアル１バトル 帳アイコンをタッチ
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_1;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER
                    && guiTutorialQuestResult.EnemyAttack
                    )
                {
                    // クエストチュートリアル１バトル 敵攻撃済み
                    guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_0;
                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT;
                }
                else
                {
                    // -1 in both indices means no cell is selected now or in the previous frame.
                    mSelectMas.indexX = -1;
                    mSelectMas.indexY = -1;
                    mSelectMasBef.indexX = -1;
                    mSelectMasBef.indexY = -1;
                    pzlDelCountHor = 0;
                    pzlDelCountVar = 0;
                    pzlCombo = 0;
                    atkPzlTotal = 0;
                    for (int i = 0; i < this.turnDeleteEggNum.Length; i++)
                    {
                        this.turnDeleteEggNum[i] = 0;
                    }
                    ojamaBlkDeleteNum = 0;
                    // A chain multiplier of 1 leaves damage unscaled until a chain raises it
                    // during the puzzle.
                    this.chainAtkMagni = 1;
                    this.crossBomDeleteSe = false;
                    // The bounds are fixed at 8 by 6, so pzlMas and checkMovePzl must be at least
                    // 8 rows of at least 6 cells each.
                    for (int i = 0; i < 8; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            pzlMas[i][j].selectNo = 0;
                            checkMovePzl[i][j] = false;
                        }
                    }
                    // Per-turn counters and grid flags are cleared before puzzleMainInit, so the
                    // new turn starts from zero.
                    this.setTouchPosition();
                    this.deleteEggInfoList.Clear();
                    puzzleMainInit();
                    this.SkillChargeEffectStart();
                    if (m_IsMultiPlay)
                    {
                        // In multiplayer, the puzzle timer starts only after the board has been
                        // reset for this turn.
                        m_MultiPlayMain.StartPuzzleTimer();
                    }
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_MAIN:
                puzzleMain2();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_HP_POWER_CHECK:
                this.HpPowerCheck();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_TERN:
                // Attack and recovery are both advanced in every frame of the player turn, with
                // attack first.
                playerAttackMain(_UNIT_ATTACK_TYPE._UNIT_ATTACK_TYPE_NORMAL);
                playerRecoverMain();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_ADD_ATTACK_CHECK:
                // Each branch resets the sub-sequence of the state it enters to INIT, so that
                // state always starts from its first step.
                if (this.checkPlayerUnitAddAttack() == true)
                {
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_ADD_ATTACK_EFFECT_INIT;
                    this.subAddAttack = _SUBSEQ_ADD_ATTACK_EFFECT.INIT;
                }
                else
                {
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_CONTINUITY_ATTACK_CHECK;
                    this.subConAttack = _SUBSEQ_CONTINUITY_ATTACK.INIT;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_ADD_ATTACK_EFFECT_INIT:
                this.AddAttackEffectSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_CONTINUITY_ATTACK_CHECK:
                this.ContinuityAttackSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_POISN_DAMAGE_CHECK:
                this.PoisnDamageSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_PLAYER_AUTO_SKILL_RECOVER_CHECK:
                this.AutoSkillRecoverSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN:
                enemyTurn();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK:
                // In multiplayer, this state waits until m_bSendMultiStartEnemyOk is true before
                // choosing an enemy attack.
                if (m_IsMultiPlay && m_MultiPlayMain.m_bSendMultiStartEnemyOk == false)
                {
                    break;
                }


                if (this.setEnemyAttack() == true)
                {
                    this.mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_INIT;
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK_MAIN;
                    // ResumeSave(false) is only called when an enemy attack is set. The
                    // counter-check path skips it.
                    this.ResumeSave(false);
                }
                else
                {
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_COUNTER_CHECK;
                    this.subCounter = _SUBSEQ_COUNTER.CHECK;
                }

                if (m_IsMultiPlay)
                {
                    // The start-enemy notice is sent whichever branch was taken. Because mSeq has
                    // already changed, it is sent once per visit.
                    m_MultiPlayMain.Send_MULTI_START_ENEMY();
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK_MAIN:
                if (m_IsMultiPlay)
                {
                    // マルチプレイ
                    // マルチプレイモンスターターン開始通知の同期待ち
                    if (m_MultiPlayMain.Sync_MULTI_START_ENEMY())
                    {
                        // When the sub-sequence is forced to END2, enemyAttackMain still runs this
                        // frame, starting from that step.
                        if (
                            (this.enemyList.Count > 0 && this.enemyList[0].hp <= 0)
                            || (this.enemyList[0].targetUserIds.Length <= 0))
                        {
                            // モンスターHPが0もしくはターゲット情報が無い場合は
                            // ターン終了判定へ
                            this.mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END2;
                        }
                        this.enemyAttackMain();
                    }
                }
                else
                {
                    this.enemyAttackMain();
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_COUNTER_CHECK:
                // In multiplayer, the counter check also waits for the start-enemy sync, like the
                // attack path.
                if (m_IsMultiPlay && m_MultiPlayMain.Sync_MULTI_START_ENEMY() == false)
                {
                    break;
                }

                this.CounterCheck();
                break;

            case _SEQ_PUZZLE._SEQ_PUZZLE_AUTO_SKILL_REFRESH_CHECK:
                this.RefreshCheck();
                break;

            #region -   Shuffling code abttached  -
            case _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK:
                // The shuffle sub-sequence is reset here, so each shuffle starts from its check
                // step.
                this.mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CHECK;
                this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE;
                break;

            case _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE:
                // shuffleMain is polled each frame. When it returns true the turn ends.
                if(shuffleMain()) mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_TURN_END;
                break;

                #endregion

            case _SEQ_PUZZLE._SEQ_PUZZLE_TURN_END:
                this.turnEnd();
                break;
            // クリア演出
            case _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END:
                this.resultMain();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END_FADE_OUT:
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL_WAIT:
                break;
            case _SEQ_PUZZLE._SEQ_ENEMY_DESCRIPTION_INIT:
                this.EnemyDescriptionSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_UNIT_SKILL_CONF_INIT:
                this.UnitSkillConfSeq();
                break;
            // コンティニュー処理
            case _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE:
                // isInContinue is set on every frame spent in this state.
                isInContinue = true;
                // The window is set up on the first frame, when it is still inactive. After that,
                // each frame only refreshes the star count.
                if (!continueWindowGO.activeSelf)
                {
                    this.windowFadeinAnim(continueWindowGO);
                    this.continueWindowUI.Init(this);

                    if (m_IsMultiPlay)
                    {
                        // The countdown starts only if its object is inactive, so it is not
                        // restarted while it runs. When time runs out, the timer is hidden and the
                        // retire choice is taken, the same as pressing it.
                        if(!m_CountTimerScript.gameObject.activeSelf)
                        {
                            float timer = m_MultiPlayMain.GetMultiPlaySetting().continueTimer;
                            m_CountTimerScript.gameObject.SetActive(true);
                            m_CountTimerScript.SetCountTimer(timer,() => {
                                m_CountTimerScript.gameObject.SetActive(false);
                                this.pushBtnRetireYes();
                            });
                        }
                    }
                }
                else
                {
                    this.continueWindowUI.UpdateStarNum();
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE_ANIM_END:
                // This waits for the game-over animation to finish unless isContinueRecover is
                // set. In that case the state stays unchanged.
                if (!isContinueRecover)
                {
                    if (gameOverSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished())
                    {
                        float colorVal = uiFrontMaskTexture.alpha;
                        // The front mask fades from its current alpha to 0. The next state is
                        // chosen only in the completion callback: the multiplayer turn start, or
                        // the shuffle check in single play.
                        StartCoroutine(this.FadeFrontMaskCoroutine(colorVal, 0.0f, 5.0f, () =>
                        {
                            iTween.MoveTo(hpAllRecSprite, iTween.Hash("y", 133.0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                            hpAllRecSprite.GetComponent<SpriteAnimCont>().fadeOutStart();

                            unitHpBarUisp.depth = 8;

                            GameSoundManager.Instance.playPauseBgm();

                            this.gameOverSpriteStudio.SetActive(false);

                            if (m_IsMultiPlay)
                            {
                                m_MultiPlayMain.ContinueAllPlayerHealHp();
                                this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MULTI_TURN_START;
                            }
                            else
                            {
                                this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
                            }
                        }));
                        // mSeq is set to _SEQ_PUZZLE_NONE straight away so this case cannot start
                        // a second fade. No case handles it, so the state machine idles until the
                        // callback sets the next state.
                        this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_NONE;
                    }
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_SHOP_INIT:
                this.ShopSeq();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL1_START:
                this.tuto1StartMain();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL1_END:
                this.tuto1EndMain();
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_GAME_OVER:
                // seqWaitTime counts down in seconds by Time.deltaTime. The game-over display
                // starts once it reaches 0 or less.
                if (this.seqWaitTime <= 0)
                {
                    // ゲームオーバー：開始
                    GameOverLabel.GetComponent<UILabel>().alpha = 0.0f;
                    GameOverLabel.GetComponent<TweenAlpha>().enabled = true;
                    GameOverLabel.GetComponent<TweenAlpha>().ResetToBeginning();
                    GameOverLabel.SetActive(true);
                    StartCoroutine(delaySoundSE(0.6f, GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_6));
                    // The screen fades to black at 0.7 alpha over 1.5, while the sound effect
                    // plays 0.6 seconds after the label appears.
                    this.FadeOutScreen(1.5f, 0, Util.convertColor(0, 0, 0, 0.7f));
                    // This sets up a 2-second wait used by _SEQ_PUZZLE_CHANGE_PARTY. The
                    // party-change sub-sequence starts at its window-view step.
                    this.seqWaitTime = 2;
                    this.mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CHANGE_PARTY;
                    this.mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_VIEW_WINDOW; // とりあえずウィンドウだけ表示
                }
                else
                {
                    this.seqWaitTime -= Time.deltaTime;
                }
                break;
            case _SEQ_PUZZLE._SEQ_PUZZLE_CHANGE_PARTY:
                // After about 2 seconds the label and fade screen are hidden. seqWaitTime then
                // stays at 0 or less, so subSeqChangeParty runs every frame after that.
                if (this.seqWaitTime <= 0)
                {
                    GameOverLabel.SetActive(false);
                    this.fadeinFadeOutScreen.SetActive(false);
                    this.subSeqChangeParty();
                }
                else
                {
                    this.seqWaitTime -= Time.deltaTime;
                }
                break;
        } // switch

        // These managers run every frame after the state handler, in this fixed order, whatever
        // the current state.
        this.playerManager();
        this.playerUnitManager();
        this.enemyManager();
        this.puzzleManager();
        this.hpGaugeAnim();
        this.mapManager();
        this.gameDisplayController();
        this.comboColorchage();
        this.lifeAlertSound();

        // Touch start, down and end are all reset to the -1000 marker, so a touch is handled in
        // only one frame. This is what the check at the top of Update relies on.
        this.touchStart.x = -1000f;
        this.touchStart.y = -1000f;
        this.touchDown.x = -1000f;
        this.touchDown.y = -1000f;
        this.touchEnd.x = -1000f;
        this.touchEnd.y = -1000f;
    } // Update

    /// <summary>
    /// チェック対象のユニットが使用出来るアクションスキルかどうか.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the action skill that can be used; otherwise, <c>false</c>
    /// </returns>
    /// <param name="_unit">対象ユニット</param>
    private bool checkUseActionSkill(int _unit)
    {
        // Starts as allowed, and each check below can only turn it to false.
        bool result = true;

        // 存在する生贄ユニット数
        int sacrificeUnitCount = 0;

        // This counts every unit whose actionSkillSacrifice flag is false.
        for (int i = 0; i < this.unitData.Length; i++)
        {
            if (this.unitData[i].skillData.actionSkillSacrifice == false)
            {
                sacrificeUnitCount++;
            }
        }

        // 対象ユニットのスキルが生贄情報の更新のみで
        // 他のユニットが全て存在しない場合は発動しない.
        if (sacrificeUnitCount <= 1 && this.unitData[_unit].skillData.actionSkillData.Effect == 27)
        {
            result = false;
        }

        // 対象ユニットが生贄で無い場合、発動しない.
        if (this.unitData[_unit].skillData.actionSkillRelease) 
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// スキルアニメチェンジ演出
    /// @see GUIMessageWindow.cs.
    /// </summary>
    /// <param name="_seq"></param>
    private void changeSkillEffectSeq(string _seq)
    {
        // int.Parse throws on text that is not a number. The enum cast does not check the range,
        // so any parsed number is stored as given; for example, "3" sets the skill animation
        // sub-sequence to value 3.
        int seq = int.Parse(_seq);
        this.mSubSeqSkillAnim = (_SEQ_SUB_SKILL_ANIM)seq;
    }
    #endregion
}
