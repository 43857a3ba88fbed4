/*
 * Runs the end-of-battle flow as a sub-state machine keyed on mSubSeq. It covers game over,
 * auto-skill revival, stage clear, the experience, gold and drop counters, the score screen,
 * friend points, the friend request and the endless-dungeon dialogs. Each call runs the one case
 * that matches the current state, and most cases move on by assigning the next mSubSeq, so a chain
 * of states plays out over successive frames. Several cases only wait, and tween completions,
 * dialog buttons, network replies or tutorial code outside this switch must move them on. Some
 * branches leave this flow by setting mSeq instead, and the shared countdown resultWaitTime is
 * lowered after the switch on every call that does not return early.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;


public partial class GameBattle2 : MonoBehaviour
{
    /// <summary>
    /// Uses Time.deltaTime for all of its timers and counts values up a fixed step per call, so it
    /// must run once per frame while the battle is in its result phase. Fields such as resultExp,
    /// resultGetGoldNum and resultDropMonsterNum carry progress from one call to the next, so no
    /// case can be re-entered without first passing through the init case that resets its fields.
    /// </summary>
    private void resultMain()
    {
        // Each case handles one state and usually breaks after setting the next one, so a chain of
        // states costs at least one frame per step. A state with no case here, or with an empty
        // case, leaves the method idle until code elsewhere changes mSubSeq.
        switch (mSubSeq)
        {
            // _NONE is where the flow parks after it hands control to mSeq, a fade callback or a
            // dialog, so nothing runs here.
            case _SUB_SEQ_GAME_END._NONE:
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER:
                // The game-over decision waits until resultWaitTime has counted down to zero, so a
                // delay set before entering this state holds the screen for that long.
                if (resultWaitTime <= 0.0f)
                {
                    // The revival check is stored once because both the multiplayer and the solo
                    // branch test it, and the multiplayer branch tests it only after ruling out a
                    // full game over.
                    var isContinueAutoSkillRevival = checkAutoSkillRevival();
                    hpSSAnimRedParent.SetActive(false);
                    // The front mask is turned on only when it is not already active, so coming
                    // back into this state does not restart it.
                    if (!uiFrontMask.activeSelf)
                    {
                        ActiveFrontMask(true, 0.7f);
                    }
                    // In multiplayer there are three outcomes: a team game over plays the
                    // game-over animation; a living local player with a pending auto-skill revival
                    // goes to the revival chain; any other case marks the player dead, drops the
                    // mask and resumes the puzzle flow at the enemy-turn attack.
                    if (m_IsMultiPlay)
                    {
                        if (m_MultiPlayMain.IsGameOver())
                        {
                            PlayGameOverAnim();
                            mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_ANIM_WAIT;
                        }
                        else if (!m_MultiPlayMain.IsPlayerDead() && isContinueAutoSkillRevival)
                        {
                            mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_INIT;
                        }
                        else
                        {
                            m_MultiPlayMain.PlayerDead();
                            ActiveFrontMask(false, 0.7f);
                            // Setting mSeq hands control back to the main puzzle sequence, and
                            // mSubSeq is left at _GAMEOVER. A later entry into result handling
                            // therefore starts this check again.
                            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK;
                        }
                    }
                    else
                    {
                        // In solo play a pending revival always wins. Without one, an endless
                        // dungeon first tries to swap to another surviving party, and only a
                        // normal quest goes straight to the game-over animation.
                        if (isContinueAutoSkillRevival)
                        {
                            mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_INIT;
                        }
                        else
                        {
                            if (mIsEndlessDungeon)
                            {
                                // Counts the parties that still have HP. For the selected slot
                                // (iPartySelectedIndex) it reads the live playerData; for every
                                // other slot it reads the stored entry in
                                // playerDataByEndlessDungeon. For example, with three parties,
                                // where slot 1 is selected and at 0 HP and slots 0 and 2 hold 50
                                // and 0 HP, nextIndex ends at 1 and IsEndlessDungeonLose is false.
                                bool IsEndlessDungeonLose = true;
                                int nextIndex = 0;
                                for (int index = 0; index < playerDataByEndlessDungeon.Count; index++)
                                {
                                    if (index != iPartySelectedIndex)
                                    {
                                        if (playerDataByEndlessDungeon[index].hp > 0)
                                        {
                                            IsEndlessDungeonLose = false;
                                            nextIndex++;
                                        }
                                    }
                                    else
                                    {
                                        if (playerData.hp > 0)
                                        {
                                            IsEndlessDungeonLose = false;
                                            nextIndex++;
                                        }
                                    }
                                }
                                // The party label is refreshed only when at least one party
                                // survives. When every party is down, the label keeps its old
                                // value.
                                if (nextIndex > 0)
                                {
                                    SetPartyLabelNum(nextIndex);
                                }
                                // When every party is down, the run is marked as not cleared, and
                                // _GAME_CLEAR_INIT is given a 2 second hold through
                                // resultWaitTime. That state then takes the endless-loss branch.
                                if (IsEndlessDungeonLose)
                                {
                                    //endlessdungeonresult
                                    mIsEndlessDungeonClear = false;
                                    resultWaitTime = 2.0f;//wait time
                                    mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR_INIT;
                                }
                                else
                                {
                                    //change player
                                    bIsDestoryParty = true;
                                    hpSSAnimRedParent.SetActive(false);
                                    seqWaitTime = 1.0f;
                                    mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_GAME_OVER;
                                    mSubSeqChangeParty = _SEQ_SUB_CHANGE_PARTY._SEQ_SUB_CHANGE_PARTY_VIEW_WINDOW;
                                }
                            }
                            else
                            {
                                // A normal solo quest with no revival plays the game-over
                                // animation, and that animation is then watched frame by frame.
                                PlayGameOverAnim();
                                mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_ANIM_WAIT;
                            }
                        }
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_ANIM_WAIT:
                // The game-over animation runs until frame 28 and is then paused there. It stays
                // frozen on that frame while _GAMEOVER_ANIM_END waits for resultWaitTime.
                if (gameOverSpriteStudio.GetComponent<SsSprite>().AnimFrame >= 28)
                {
                    gameOverSpriteStudio.GetComponent<SsSprite>().Pause();
                    mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_ANIM_END;
                }
                else
                {
                    // NOP
                }
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_ANIM_END:
                // When the hold ends, the paused animation is resumed once, because it is
                // restarted only if it is not already playing. The continue decision waits for
                // frame 37.
                if (resultWaitTime <= 0.0f)
                {
                    if (!gameOverSpriteStudio.GetComponent<SsSprite>().IsPlaying())
                    {
                        gameOverSpriteStudio.GetComponent<SsSprite>().Play();
                    }

                    if (gameOverSpriteStudio.GetComponent<SsSprite>().AnimFrame >= 37)
                    {
                        if (m_IsMultiPlay)
                        {
                            // In multiplayer a CanContinue value of 0 leads to the continue flow.
                            // Any other value disconnects this client's socket and loads the next
                            // scene.
                            if (masterDataManager.Instance.battleData.battleInfo.CanContinue == 0)
                            {
                                // mSubSeq is parked at _NONE first, so that the dialogs below are
                                // opened only once and not on every frame.
                                mSubSeq = _SUB_SEQ_GAME_END._NONE;
                                // Only the host chooses whether to continue. With more than 0 star
                                // pieces it enters the continue sequence; with none, a dialog
                                // opens whose callback sends a MULTI_CONTINUE with false and the
                                // current continueCount. Other players see a waiting dialog.
                                if (APISocketMultiCommon.IsHost())
                                {
                                    if (masterDataManager.Instance.userDataInfo.StarPiece > 0)
                                    {
                                        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
                                    }
                                    else
                                    {
                                        m_MultiPlayMain.OpenContinueNothingStarPieceDialog(() =>
                                        {
                                            m_MultiPlayMain.Send_MULTI_CONTINUE(false,continueCount);
                                        });
                                    }
                                }
                                else
                                {
                                    m_MultiPlayMain.OpenContinueSelectWaitingDialog();
                                }
                                // Every player registers MultiContinue as the continue callback,
                                // host or not, so the later continue result reaches each client
                                // through it.
                                m_MultiPlayMain.SetContinueCallback(MultiContinue);
                            }
                            else
                            {
                                m_MultiPlayMain.SelfSocketDisconnect();
                                sceneLoad();
                            }
                        }
                        else
                        {
                            // In solo play CanContinue 0 switches mSeq to the continue sequence.
                            // Any other value retires the quest, and in both cases mSubSeq is
                            // parked at _NONE.
                            if (masterDataManager.Instance.battleData.battleInfo.CanContinue == 0)
                            {
                                mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_CONTINUE;
                                mSubSeq = _SUB_SEQ_GAME_END._NONE;
                            }
                            else
                            {
                                mSubSeq = _SUB_SEQ_GAME_END._NONE;
                                RetireQuest();
                            }
                        }
                    }
                    else
                    {
                        // NOP
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_INIT:
                // Starts the auto-skill banner effect with the revival type. The 0.2 second
                // resultWaitTime is a minimum hold that the next state checks along with the
                // effect.
                autoSkillStartEffectType = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_REVIVAL;
                initAutoSkillStartEffect();
                resultWaitTime = 0.2f;
                mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_WAIT;
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_WAIT:
                // The state advances only when mainAutoSkillStartEffect reports true and the 0.2
                // second hold has run out, so a short effect still shows for at least that long.
                if (mainAutoSkillStartEffect() && (resultWaitTime <= 0.0f))
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_ANIME_INIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_ANIME_INIT:
                // Loads the resurrection effect asynchronously. The callback moves the state to
                // _GAMEOVER_REVIVAL_ANIME once the object exists, and until then
                // _GAMEOVER_REVIVAL_ANIME_LOAD matches no case here, so the method idles.
                StartCoroutine(AssetManager.St_LoadGameObjectAsync("Quest/SkillEffect/_NEW/AutoSkill_Resurrection", "AutoSkill_Resurrection", (obj) =>
                    {
                        Debug.Log("RevivalAnimeLoad");
                        revivalAnimeObject = (GameObject)Instantiate(obj);
                        if (revivalAnimeObject != null)
                        {
                            // The effect is parented under unitSkillEffectParent and kept inactive
                            // while it is set up. Its Y is raised by the world Y of
                            // _SKILL_EFFECT_POSITION, and it is activated only after that, so it
                            // first appears at the adjusted height.
                            revivalAnimeObject.transform.parent = unitSkillEffectParent.transform;
                            revivalAnimeObject.SetActive(false);
                            if(revivalAnimeObject.GetComponent<TortadorParticle_Parent>() != null)
                                revivalAnimeObject.GetComponent<TortadorParticle_Parent>().Activate=true;
                            Util.SetY(revivalAnimeObject.transform, (revivalAnimeObject.transform.position.y + _SKILL_EFFECT_POSITION.transform.position.y));
                            revivalAnimeObject.SetActive(true);
                        }

                        // The revival sound and the state change happen inside the load callback
                        // even when the instance is null, so the flow still reaches the effect-end
                        // check.
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_REVIVAL);

                        mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_ANIME;
                    }, true));
                // This assignment runs as soon as the coroutine is started, so the switch waits in
                // the load state until the callback above runs.
                mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_ANIME_LOAD;
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_ANIME:
                // Waits until BattleSkillFXManager reports that the effect's BattleSkillFXItem has
                // finished, then hides the effect, destroys it and clears the field before the
                // mask fade.
                if (BattleSkillFXManager.GetInstance().IsFXEnd(revivalAnimeObject.GetComponent<BattleSkillFXItem>()))
                {
                    revivalAnimeObject.SetActive(false);
                    revivalAnimeObject.GetComponent<ParticleSystem>().emissionRate = 10;
                    if (revivalAnimeObject != null)
                    {
                        Destroy(revivalAnimeObject);
                        revivalAnimeObject = null;
                    }
                    mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL;
                }
                else
                {
                    // NOP
                }

                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL:
                // Fades the front mask out at 5 alpha units per second. From an alpha of 0.7 that
                // takes about 0.14 seconds; the mask is then switched off and the HP recovery step
                // follows.
                if (uiFrontMaskTexture.alpha > 0.0f)
                {
                    uiFrontMaskTexture.alpha = uiFrontMaskTexture.alpha - Time.deltaTime * 5.0f;
                }
                else
                {
                    ActiveFrontMask(false, 0.0f);
                    mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_END;
                }

                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_END:
                // The recovery is a percentage of max HP, computed in integers with the multiply
                // done first. For example, a maxHp of 1234 at 33 gives 1234 * 33 = 40722, and
                // 40722 / 100 = 407 HP restored.
                int recoverRate = getAutoSkillRevivalRecover();
                int nRecoverNum = this.playerData.maxHp * recoverRate / 100;
                playerRecover(nRecoverNum, true);
                // Holds for 1 second after the recovery before giving control back to the puzzle
                // sequence.
                resultWaitTime = 1.0f;
                mSubSeq = _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_END_WAIT;
                break;
            case _SUB_SEQ_GAME_END._GAMEOVER_REVIVAL_END_WAIT:
                if (resultWaitTime <= 0.0f)
                {
                    // After a revival, multiplayer resumes at the enemy-turn attack and solo
                    // resumes at the board shuffle check. mSubSeq returns to _NONE in both cases.
                    if (m_IsMultiPlay)
                    {
                        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK;
                    }
                    else
                    {
                        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_SHUFFLE_CHECK;
                    }
                    mSubSeq = _SUB_SEQ_GAME_END._NONE;
                }
                break;
            // _GAME_RETIRE_CONNECT is an idle wait for the retire request to finish. The retry
            // state sends retireConnect again and returns to that wait.
            case _SUB_SEQ_GAME_END._GAME_RETIRE_CONNECT:
                break;
            case _SUB_SEQ_GAME_END._GAME_RETIRE_CONNECT_RETRY:
                retireConnect();
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RETIRE_CONNECT;
                break;
            // In multiplayer the clear screen waits on every frame until Sync_MULTI_RESULT returns
            // true. An endless dungeon also waits out resultWaitTime, which is the 2 second hold
            // set when all parties are down.
            case _SUB_SEQ_GAME_END._GAME_CLEAR_INIT:
                if (m_IsMultiPlay)
                {
                    if (!m_MultiPlayMain.Sync_MULTI_RESULT())
                    {
                        break;
                    }
                }
                if (mIsEndlessDungeon && resultWaitTime > 0.0f)
                {
                    break;
                }
                // Hides the red and yellow HP warning animations if either is still showing, so
                // they do not play over the result.
                if (hpSSAnimRedParent.activeSelf)
                {
                    hpSSAnimRedParent.SetActive(false);
                }
                if (hpSSAnimYellowParent.activeSelf)
                {
                    hpSSAnimYellowParent.SetActive(false);
                }
                if (mIsEndlessDungeon)
                {

                    // Both a cleared and a lost endless run record _RESULT_STATE_WIN and call
                    // resultAccess. mIsEndlessDungeonClear then chooses which screen is built.
                    resultState = _RESULT_STATE._RESULT_STATE_WIN;
                    resultAccess();

                    if (mIsEndlessDungeonClear)
                    {
                        // For a cleared endless dungeon, the clear prefab is spawned and the
                        // material on its zekkai_CREAR mesh whose name contains the given material
                        // name is found. That material gets the stage-name image for the dungeon's
                        // index, formatted with two digits, so index 3 loads
                        // EndlessDungeonStageNameSp_03.
                        ClearObj = Instantiate(ClearPrefab) as GameObject;
                        var meshTran = ClearObj.transform.FindChild("zekkai_CREAR");
                        Material mat=null;
                        foreach (var renderMat in meshTran.renderer.materials)
                        {
                            if (renderMat.name.Contains("DSC_text_Change_Mat_NonColorMixAlpha"))
                            {
                                mat = renderMat;
                                break;
                            }
                        }
                        if (null!=mat)
                        {
                            var index = masterDataManager.Instance.worldQuestData.
                                ConvertEndlessDungeonIndexFromDungeonId(GameManager.instance.SelectDungeonId);
                            var path = string.Format("Images/EndlessDungeonStageNameSp/EndlessDungeonStageNameSp_{0:00}", index);
                            mat.mainTexture = AssetManager.LoadTexture(path);
                        }
                    }
                    else//lost
                    {
                        // For a lost endless run, the challenge-end panel is shown with the
                        // dungeon name, the screen fades in, and all audio stops before the loss
                        // sound. The clear BGM is started by a coroutine after 3.6 seconds.
                        ChallengeEndPreafb.SetActive(true);
                        FinishLabel.gameObject.SetActive(true);
                        FinishLabel.text = dungeonNameSt;
                        FinishNextButton.SetActive(true);
                        FadeInScreen(0.7f, 0, new Color(), new Color());

                        GameSoundManager.Instance.stopBGM();
                        GameSoundManager.Instance.stopAllSE();
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_1);
                        StartCoroutine(delaySoundBgm(3.6f, GameSoundManager._SOUND_BGM._SOUND_BGM_STAGE_CLEAR));
                    }
                }
                else
                {
                    if (m_IsMultiPlay)
                    {
                        // Both normal branches restart the stage-clear animation from frame 0 for
                        // a single play. Multiplayer sets isFinishResultAccess at once, while solo
                        // calls resultAccess; _GAME_RESULT_CONNECT later waits on that flag.
                        stageClearSpriteStudio.GetComponent<SsSprite>().Animation = _ssDatabase.GetAnime("quest_clear_an1_ssa");
                        stageClearSpriteStudio.GetComponent<SsSprite>().AnimFrame = 0;
                        stageClearSpriteStudio.GetComponent<SsSprite>().Play();
                        stageClearSpriteStudio.GetComponent<SsSprite>().PlayCount = 1;
                        stageClearSpriteStudio.SetActive(true);
                        resultState = _RESULT_STATE._RESULT_STATE_WIN;
                        isFinishResultAccess = true;
                    }
                    else
                    {
                        stageClearSpriteStudio.GetComponent<SsSprite>().Animation = _ssDatabase.GetAnime("quest_clear_an1_ssa");
                        stageClearSpriteStudio.GetComponent<SsSprite>().AnimFrame = 0;
                        stageClearSpriteStudio.GetComponent<SsSprite>().Play();
                        stageClearSpriteStudio.GetComponent<SsSprite>().PlayCount = 1;
                        stageClearSpriteStudio.SetActive(true);
                        resultState = _RESULT_STATE._RESULT_STATE_WIN;
                        resultAccess();
                    }
                }

                // gameClearWaitTime is reset to 0, so _GAME_CLEAR moves on in the first frame
                // after the clear animation finishes.
                gameClearWaitTime = 0.0f;
                mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR;
                break;
            // The charge, bind and silence effects are cleared on every frame spent in this state,
            // not only on entry, so effects started after the clear are also removed.
            case _SUB_SEQ_GAME_END._GAME_CLEAR:
                //チャージバースト終了
                SkillChargeEffectStop();

                // バインド終了
                allUnitBindEffectDestroy();
                allUnitSilenceEffectDestroy();

                if (mIsEndlessDungeon)
                {
                    if (mIsEndlessDungeonClear )
                    {
                        // A cleared endless run waits for the SsSprite under ClearObj to finish,
                        // then destroys ClearObj and moves to the result connection.
                        var animObj = ClearObj.GetComponentInChildren<SsSprite>();
                        if (animObj.IsAnimationFinished())
                        {
                            if (gameClearWaitTime <= 0.0f)
                            {
                                Destroy(ClearObj);
                                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT;
                            }
                            else
                            {
                                gameClearWaitTime -= Time.deltaTime;
                            }
                        }
                    }
                    else//lost
                    {
                        // A lost endless run spends at most 20 seconds in _GAME_CLEAR_ANIM_WAIT
                        // before the result connection starts.
                        gameClearWaitTime = 20.0f;
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_CLEAR_ANIM_WAIT;
                    }
                }
                else
                {
                    // A normal clear waits for the stage-clear animation to finish.
                    // gameClearWaitTime is counted down only after that point, so any extra hold
                    // starts once the animation has ended.
                    if (stageClearSpriteStudio.GetComponent<SsSprite>().IsAnimationFinished())
                    {
                        if (gameClearWaitTime <= 0.0f)
                        {
                            mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT;
                        }
                        else
                        {
                            gameClearWaitTime -= Time.deltaTime;
                        }
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_CLEAR_ANIM_WAIT:
                // Counts down the 20 second hold from the endless-loss path and moves to the
                // result connection once it reaches zero.
                gameClearWaitTime -= Time.deltaTime;
                if (gameClearWaitTime <= 0.0f)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT;
                }
                break;
            // The init state only passes through to _GAME_RESULT_CONNECT. The retry path routes
            // through it too, so both take the same one-frame step.
            case _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT:
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT:
                // Waits for isFinishResultAccess. An endless dungeon then skips the player-info
                // screen and fades to the score; other quests build the experience and reward
                // screen.
                if (isFinishResultAccess)
                {
                    if(mIsEndlessDungeon)
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_SCORE_FADE_OUT;
                    }
                    else
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_INIT;
                    }

                }
                break;
            // Sends the result request again and goes back through the connect init, so the wait
            // on isFinishResultAccess starts over.
            case _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_RETRY:
                resultAccess();
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_CONNECT_INIT;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_INIT:
                // Takes a snapshot of the level and experience. resultAddExp is the experience
                // total after the battle, and resultNowLvExp and resultNextLvExp are the
                // thresholds for the current and the next level, which the gauge and the level-up
                // check both use.
                resultLv = playerData.lv;
                resultExp = playerData.exp;
                resultAddExp = playerData.exp + getExpNum;
                resultNowLvExp = CalcUser.CalcExp(resultLv);
                resultNextLvExp = CalcUser.CalcExp((resultLv + 1));

                this.currentLevelNumLabel.GetComponent<UILabel>().text = resultLv.ToString();

                // The auto-skill experience and gold bonuses are copied only when they are
                // positive, and otherwise stay at 0, so the later bonus checks can treat 0 as
                // none.
                autoSkillAddFlg = false;
                resultAutoSkillAddExp = 0;
                if (masterDataManager.Instance.battleData.battleInfo.AddExp > 0)
                {
                    resultAutoSkillAddExp = masterDataManager.Instance.battleData.battleInfo.AddExp;
                }

                resultAutoSkillAddGold = 0;
                if (masterDataManager.Instance.battleData.battleInfo.AddMoney > 0)
                {
                    resultAutoSkillAddGold = masterDataManager.Instance.battleData.battleInfo.AddMoney;
                }

                resultGetGoldNum = 0;
                this.resultFadeObject.SetActive(true);
                this.resultQuest.SetActive(true);
                this.resultLevelUpInfoObj.SetActive(false);
                this.resultGetExpObj.GetComponent<UILabel>().text = getExpNum.ToString();
                this.resultGetGoldObj.GetComponent<UILabel>().text = this.resultGetGoldNum.ToString();
                // At max level the next-experience label shows 0 and the gauge is left as it is.
                // Otherwise the gauge is filled with the progress inside the current level: for
                // example, 1200 experience with thresholds 1000 and 1500 gives 200 / 500 = 0.4,
                // and 300 still needed.
                if (CalcUser.IsLevelMax(resultLv))
                {
                    this.resultNextExpObj.GetComponent<UILabel>().text = "0";
                }
                else
                {
                    resultNextExpNum = resultNextLvExp - resultExp;
                    this.resultNextExpObj.GetComponent<UILabel>().text = resultNextExpNum.ToString();
                    resultBarLvExp = resultExp - resultNowLvExp;
                    resultBarNextLvExp = resultNextLvExp - resultNowLvExp;
                    resultExpGaugeValue = ((float)resultBarLvExp / (float)resultBarNextLvExp);
                    this.resultGetExpGaugeObj.GetComponent<UISprite>().fillAmount = resultExpGaugeValue;
                }

                // Slides resultQuest to local x 0 over 0.25 seconds. _GAME_RESULT_PLAYER_INFO_MOVE
                // has an empty case, so moving on from it relies on code outside this switch; the
                // tween names finishPlayerInfoMove as its completion message.
                Hashtable args3 = new Hashtable();
                args3.Add("x", 0.0f);
                args3.Add("time", 0.25f);
                args3.Add("islocal", true);
                args3.Add("easetype", iTween.EaseType.linear);
                args3.Add("onComplete", "finishPlayerInfoMove");
                args3.Add("oncompleteparams", string.Empty);
                args3.Add("onCompleteTarget", this.gameObject);
                iTween.MoveTo(this.resultQuest, args3);
                mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_MOVE;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_MOVE:
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_INIT:
                // The experience count-up is skipped at max level or when nothing was gained, and
                // the flow goes straight to the auto-skill bonus check.
                if (CalcUser.IsLevelMax(resultLv) || getExpNum <= 0)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_CHECK;
                }
                else
                {
                    // The count target is capped at the next level's threshold, and a level-up is
                    // flagged when that cap applies. For example, 1200 experience plus 500 aims at
                    // 1700, which is at least 1500, so the target becomes 1500 with a level-up;
                    // the remaining 200 is counted on the next pass, after resultLv goes up.
                    resultLvUpFlg = false;
                    resultTargetExp = resultAddExp;
                    resultNowLvExp = CalcUser.CalcExp(resultLv);
                    resultNextLvExp = CalcUser.CalcExp((resultLv + 1));
                    if (resultTargetExp >= resultNextLvExp)
                    {
                        resultTargetExp = resultNextLvExp;
                        resultLvUpFlg = true;
                    }
                    resultBarLvExp = resultExp - resultNowLvExp;
                    resultBarNextLvExp = resultNextLvExp - resultNowLvExp;
                    resultExpGaugeValue = ((float)resultBarLvExp / (float)resultBarNextLvExp);
                    this.resultGetExpGaugeObj.GetComponent<UISprite>().fillAmount = resultExpGaugeValue;
                    // Starts the looping count-up sound, which is stopped once resultExp reaches
                    // the target.
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP:
                // touchStart at (-1000, -1000) means no touch. Any other value finishes the count
                // in this frame by moving points one at a time from getExpNum to resultExp until
                // the target is reached; for example, 1200 toward 1500 lowers getExpNum by 300.
                if (touchStart.x != -1000 && touchStart.y != -1000)
                {
                    // タッチで演出飛ばし扱い
                    while (true)
                    {
                        if (resultExp < resultTargetExp)
                        {
                            getExpNum--;
                            resultExp++;
                            if (resultExp >= resultTargetExp){
                                break;
                            }
                        }
                    }
                }
                // The step per frame is getExpNumSave / 60, with a minimum of 1, so a full count
                // takes about 60 frames at any size. For example, a getExpNumSave of 600 moves 10
                // per frame, and one of 30 moves 1 per frame; getExpNum never goes below 0.
                int nGetExpTemp = 0;
                nGetExpTemp = getExpNumSave / 60;
                if (nGetExpTemp <= 0)
                {
                    nGetExpTemp = 1;
                }
                for (int index = 0; index < nGetExpTemp; index++)
                {
                    if (resultExp < resultTargetExp)
                    {
                        getExpNum--;
                        resultExp++;
                        if (getExpNum <= 0)
                        {
                            getExpNum = 0;
                            break;
                        }
                    }
                }
                // The remaining amount is shown on the auto-skill bonus label during a bonus pass,
                // and on the main gained-experience label otherwise.
                if (autoSkillAddFlg == true)
                {
                    this.resultAutoSkillAddExpLabel.GetComponent<UILabel>().text = getExpNum.ToString();
                }
                else
                {
                    this.resultGetExpObj.GetComponent<UILabel>().text = getExpNum.ToString();
                }
                // resultExp is clamped to the target before the gauge and the next-experience
                // label are recomputed from the same thresholds used at init.
                if (resultExp >= resultTargetExp)
                {
                    resultExp = resultTargetExp;
                }
                resultBarLvExp = resultExp - resultNowLvExp;
                resultBarNextLvExp = resultNextLvExp - resultNowLvExp;
                resultExpGaugeValue = ((float)resultBarLvExp / (float)resultBarNextLvExp);
                this.resultGetExpGaugeObj.GetComponent<UISprite>().fillAmount = resultExpGaugeValue;
                resultNextExpNum = resultNextLvExp - resultExp;
                this.resultNextExpObj.GetComponent<UILabel>().text = resultNextExpNum.ToString();

                // Once the target is reached the loop sound stops. A level-up empties the gauge
                // and shows the level-up screen; otherwise the flow checks for auto-skill bonus
                // experience.
                if (resultExp == resultTargetExp)
                {
                    //メダル演出回転音の停止
                    GameSoundManager.Instance.stopLoopSe();
                    if (resultLvUpFlg == true)
                    {
                        GUIFaceIndicator.StaminaAnimeSkip();
                        this.resultGetExpGaugeObj.GetComponent<UISprite>().fillAmount = 0.0f;
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INIT;
                    }
                    else
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_CHECK;
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INIT:
                // isResultLevalUp remembers that at least one level-up happened, so that after all
                // the experience is counted the flow waits for the OK button and does not go
                // straight to gold.
                isResultLevalUp = true;
                stageClearSpriteStudio.SetActive(false);
                // Creates the level-up animation under headerPanel2 at local (0, 90, 0). Only its
                // ResultLevelUpSSAnime child is kept in a field, for the later finish checks and
                // the Destroy call.
                GameObject resultLevelUpSSAnimeParent = (GameObject)Instantiate(Resources.Load("Quest/ResultLevelUp/ResultLevelUpSSAnimeParent"));
                resultLevelUpSSAnimeParent.transform.parent = this.headerPanel2.transform;
                resultLevelUpSSAnimeParent.transform.localPosition = new Vector3(0.0f, 90.0f, 0.0f);
                resultLevelUpSSAnimeParent.transform.localScale = Vector3.one;
                this.resultLevelUpSSAnime = resultLevelUpSSAnimeParent.transform.FindChild("ResultLevelUpSSAnime").gameObject;
                this.resultLevelUpInfoObj.SetActive(true);

                // Computes the cost, stamina and friend maxima before and after the level.
                // resultLv is pre-incremented here, so the next pass through
                // _GAME_RESULT_PLAYER_INFO_GET_EXP_INIT uses the new level's thresholds.
                int nextLevel = resultLv;
                int nCostBeforeNum = CalcUser.CalcCostMax(nextLevel);
                int nStaminaBeforeNum = CalcUser.CalcStaminaMax(nextLevel);
                int nFriendBeforeNum = CalcUser.CalcFriendMax(nextLevel);
                resultLevelUpCostBeforeObj.GetComponent<UILabel>().text = nCostBeforeNum.ToString();
                resultLevelUpLifeBeforeObj.GetComponent<UILabel>().text = nStaminaBeforeNum.ToString();
                resultLevelUpFriendBeforeObj.GetComponent<UILabel>().text = nFriendBeforeNum.ToString();

                nextLevel = ++resultLv;
                int nCostAfterNum = CalcUser.CalcCostMax(nextLevel);
                int nStaminaAfterNum = CalcUser.CalcStaminaMax(nextLevel);
                int nFriendAfterNum = CalcUser.CalcFriendMax(nextLevel);
                resultLevelUpLevelObj.GetComponent<UILabel>().text = nextLevel.ToString();
                this.currentLevelNumLabel.GetComponent<UILabel>().text = nextLevel.ToString();
                resultLevelUpCostAfterObj.GetComponent<UILabel>().text = nCostAfterNum.ToString();
                resultLevelUpLifeAfterObj.GetComponent<UILabel>().text = nStaminaAfterNum.ToString();
                resultLevelUpFriendAfterObj.GetComponent<UILabel>().text = nFriendAfterNum.ToString();
                // Each stat that grew is drawn at full scale in the color (0, 255, 128). A stat
                // that did not change is drawn at 0.8 scale in white.
                if (nCostBeforeNum < nCostAfterNum)
                {
                    resultLevelUpCostAfterObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    resultLevelUpCostAfterObj.GetComponent<UILabel>().color = Util.convertColor(0, 255, 128);
                }
                else
                {
                    resultLevelUpCostAfterObj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                    resultLevelUpCostAfterObj.GetComponent<UILabel>().color = Util.convertColor(255, 255, 255);
                }
                if (nStaminaBeforeNum < nStaminaAfterNum)
                {
                    resultLevelUpLifeAfterObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    resultLevelUpLifeAfterObj.GetComponent<UILabel>().color = Util.convertColor(0, 255, 128);
                }
                else
                {
                    resultLevelUpLifeAfterObj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                    resultLevelUpLifeAfterObj.GetComponent<UILabel>().color = Util.convertColor(255, 255, 255);
                }
                if (nFriendBeforeNum < nFriendAfterNum)
                {
                    resultLevelUpFriendAfterObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    resultLevelUpFriendAfterObj.GetComponent<UILabel>().color = Util.convertColor(0, 255, 128);
                }
                else
                {
                    resultLevelUpFriendAfterObj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                    resultLevelUpFriendAfterObj.GetComponent<UILabel>().color = Util.convertColor(255, 255, 255);
                }
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_MONSTER_LEVELUP);
                //体力回復
                Util.SetLocalY(this.lifeAllRecSprite.transform, 0.0f);
                Hashtable args2 = new Hashtable();
                args2.Add("y", 33.0f);
                args2.Add("time", 0.3f);
                args2.Add("islocal", true);
                args2.Add("easetype", iTween.EaseType.linear);
                iTween.MoveTo(this.lifeAllRecSprite, args2);
                this.lifeAllRecSprite.GetComponent<SpriteAnimCont>().fadeInStart();

                // The tutorial uses a separate level-up state that pauses the animation partway
                // through, so the tutorial step can be shown over it.
                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                {
                    mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_FOR_TUTRIAL;
                }
                else
                {
                    mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP:
                // When the level-up animation finishes, the flow steps through the info states and
                // back to _GAME_RESULT_PLAYER_INFO_GET_EXP_INIT. That loop repeats once per level
                // gained, so experience that crosses two thresholds shows two level-up animations.
                if (this.resultLevelUpSSAnime.GetComponent<SsSprite>().IsAnimationFinished())
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO_INIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_FOR_TUTRIAL:
                // In the tutorial the animation is paused once it passes frame 25 and tutorial
                // step 5 is opened. The state is not changed here, so the tutorial code moves it
                // on, for example to the fade-out state below, which resumes playback.
                if (this.resultLevelUpSSAnime.GetComponent<SsSprite>().IsPlaying() && this.resultLevelUpSSAnime.GetComponent<SsSprite>().AnimFrame > 25)
                {
                    this.resultLevelUpSSAnime.GetComponent<SsSprite>().Pause();// animation pause
                    this.guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_5;// open tutorial 5
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_FADEOUT_FOR_TUTRIAL:
                if (!this.resultLevelUpSSAnime.GetComponent<SsSprite>().IsPlaying())
                {
                    this.resultLevelUpSSAnime.GetComponent<SsSprite>().Play();// animation play
                }
                break;
            // A one-frame pass-through before the level-up object is destroyed.
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO_INIT:
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO:
                // Removes the finished level-up animation object, then re-enters the experience
                // init to count anything left above the old cap.
                Destroy(this.resultLevelUpSSAnime);
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_INIT;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_CHECK:
                // The auto-skill bonus is loaded into getExpNum, added to resultAddExp and set to
                // 0, so it is counted only once. The bonus then runs through the same count-up
                // states with autoSkillAddFlg steering the label; its step size still comes from
                // getExpNumSave.
                if (resultAutoSkillAddExp > 0)
                {
                    getExpNum = resultAutoSkillAddExp;
                    resultAddExp = resultAddExp + getExpNum;
                    resultAutoSkillAddExp = 0;
                    autoSkillAddFlg = true;
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_INIT;
                }
                else
                {
                    autoSkillAddFlg = false;
                    // When no bonus is left, a run with a level-up waits for the OK button, and
                    // any other run moves on to gold.
                    if (isResultLevalUp)
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT;
                    }
                    else
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_INIT;
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_INIT:
                // The bonus panel starts at local y -20 and rises to y 50 over 0.5 seconds.
                // resultAutoSkillEffectCount holds it for about 1 second before the count starts.
                this.resultAutoSkillAddExpObj.SetActive(true);
                this.resultAutoSkillAddExpObj.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
                Hashtable argsAutoSkillExp = new Hashtable();
                argsAutoSkillExp.Add("y", 50.0f);
                argsAutoSkillExp.Add("time", 0.5f);
                argsAutoSkillExp.Add("islocal", true);
                argsAutoSkillExp.Add("easetype", iTween.EaseType.linear);
                iTween.MoveTo(this.resultAutoSkillAddExpObj, argsAutoSkillExp);
                resultAutoSkillAddExpLabel.GetComponent<UILabel>().text = getExpNum.ToString();
                resultAutoSkillEffectCount = 1.0f;
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_BONUS_START);
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP:
                // The counter is lowered after the check, so the state changes on the first frame
                // after the count has reached zero or below.
                if (resultAutoSkillEffectCount <= 0.0f)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_INIT;
                }
                resultAutoSkillEffectCount -= Time.deltaTime;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT:
                // Only makes sure the OK button is faded in. The state has no exit here, so the
                // button's handler must move the flow on.
                if (!this.resultOkButton.activeSelf)
                {
                    buttonFadeinAnim(this.resultOkButton, 0.0f);
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_INIT:
                // Resets the gold counters. With no coins picked up, the drop animation is skipped
                // and the flow goes to the auto-skill gold check.
                this.resultAutoSkillAddExpObj.SetActive(false);
                resultGetGoldNum = 0;
                this.resultGetTotalGoldNum = 0;
                if (getCoinNum <= 0)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_CHECK;
                }
                else
                {
                    this.resultLevelUpInfoObj.SetActive(false);
                    // If the life-recovery sprite is still showing, it slides to y 66 and starts
                    // fading out, to clear the space for the gold display.
                    if (this.lifeAllRecSprite.activeSelf)
                    {
                        Hashtable argsRec = new Hashtable();
                        argsRec.Add("y", 66.0f);
                        argsRec.Add("time", 0.3f);
                        argsRec.Add("islocal", true);
                        argsRec.Add("easetype", iTween.EaseType.linear);
                        iTween.MoveTo(this.lifeAllRecSprite, argsRec);
                        //体力回復Out
                        this.lifeAllRecSprite.GetComponent<SpriteAnimCont>().fadeOutStart();
                    }
                    // The total gold to count up is the sum of every entry in getCoinList.
                    resultGetTotalGoldNum = 0;
                    for (int i = 0; i < getCoinList.Count; i++)
                    {
                        resultGetTotalGoldNum = resultGetTotalGoldNum + getCoinList[i];
                    }

                    // The gold effect is created under resultQuest at local (0, -30, -100) but
                    // kept hidden until the chest animation passes frame 55.
                    this.resultGoldEffect = (GameObject)Instantiate(Resources.Load("Quest/GoldEffect"));
                    this.resultGoldEffect.transform.parent = this.resultQuest.transform;
                    this.resultGoldEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    this.resultGoldEffect.transform.localPosition = new Vector3(0.0f, -30.0f, -100.0f);
                    this.resultGoldEffect.SetActive(false);
                    // drop animation
                    coinUpSpriteStudio.SetActive(true);
                    // timer is reset here because _GAME_RESULT_PLAYER_INFO_GET_GOLD_WAIT counts up
                    // from it for its 1 second hold.
                    timer = 0;
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD:
                // Starts the chest drop animation at frame 32, at 1.5 times speed, for one play.
                // This is a one-frame setup, and the next state watches the frame number.
                goldDropAnimationObject.GetComponent<SsSprite>().Animation = _ssDatabase.GetAnime("takarabako_d_anime_1_ssa");
                goldDropAnimationObject.GetComponent<SsSprite>().PlayCount = 1;
                goldDropAnimationObject.GetComponent<SsSprite>().AnimFrame = 32;
                goldDropAnimationObject.GetComponent<SsSprite>().Play();
                goldDropAnimationObject.GetComponent<SsSprite>().Speed = 1.5f;
                goldDropAnimationObject.SetActive(true);
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_DROP);
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_2;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_2:
                // After frame 55 the gold effect is shown, and the first entry of effectData is
                // placed at the chest and tinted. It is tweened in a loop toward the gold label
                // every 0.2 seconds while the looping count-up sound starts.
                if (goldDropAnimationObject.GetComponent<SsSprite>().AnimFrame > 55)
                {
                    this.resultGoldEffect.SetActive(true);
                    EFFECT_INS_DATA effIns = this.effectData[0];
                    effIns.effectObj.SetActive(true);
                    effIns.effectObj.particleSystem.startSize = 0.4f;
                    effIns.effectObj.particleSystem.startColor = Util.convertColor(233.0f, 216.0f, 94.0f, 203.0f);
                    effIns.effectObj.transform.position = new Vector3(goldDropAnimationObject.transform.position.x, goldDropAnimationObject.transform.position.y, -1.0f);
                    Hashtable argsGoldEffect = new Hashtable();
                    argsGoldEffect.Add("x", this.resultGetGoldObj.transform.position.x);
                    argsGoldEffect.Add("y", this.resultGetGoldObj.transform.position.y);
                    argsGoldEffect.Add("time", 0.2f);
                    argsGoldEffect.Add("easetype", iTween.EaseType.linear);
                    argsGoldEffect.Add("looptype", iTween.LoopType.loop);
                    iTween.MoveTo(effIns.effectObj, argsGoldEffect);
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUDN_SE_GOLD_COUNTUP, true);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_3;
                }
                // A touch is checked after the frame test and wins in the same frame, so tapping
                // at any time during the drop jumps to the skip state.
                if (_IsTouchStarted)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_ANIM_SKIP;
                }
                this.resultGetGoldObj.GetComponent<UILabel>().text = resultGetGoldNum.ToString();
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_3:
                // The chest is frozen at frame 83 while the count continues, so it does not play
                // past that frame.
                if (goldDropAnimationObject.GetComponent<SsSprite>().AnimFrame >= 83)
                {
                    goldDropAnimationObject.GetComponent<SsSprite>().Pause();
                }
                int nGetGoldTemp = 0;
                // Gold rises by resultGetTotalGoldNum / 60 per frame, with a minimum of 1. For
                // example, a total of 600 rises by 10 per frame and reaches the total in 60
                // frames, while a total of 90 gives 1 and takes 90 frames.
                nGetGoldTemp = resultGetTotalGoldNum / 60;
                if (nGetGoldTemp <= 1)
                {
                    nGetGoldTemp = 1;
                }
                resultGetGoldNum = resultGetGoldNum + nGetGoldTemp;
                // On reaching the total, the value is clamped and the loop sound stops. A touch
                // checked afterwards still sends the flow to the skip state, even in the frame
                // where the count completed.
                if (resultGetGoldNum >= resultGetTotalGoldNum)
                {
                    resultGetGoldNum = resultGetTotalGoldNum;
                    GameSoundManager.Instance.stopLoopSe();
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_4;
                }
                if (_IsTouchStarted)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_ANIM_SKIP;
                }
                this.resultGetGoldObj.GetComponent<UILabel>().text = resultGetGoldNum.ToString();
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_4:
                // Stops the chest's tweens and scales it to 0 over 0.3 seconds, naming
                // takarabakoAnimFinish as the completion message. The fire effect is deleted with
                // the argument "0,-1", and _GAME_RESULT_PLAYER_INFO_GET_GOLD_5 then waits with an
                // empty case.
                iTween.Stop(goldDropAnimationObject);
                Hashtable detailSyaboten = new Hashtable();
                detailSyaboten.Add("x", 0);
                detailSyaboten.Add("y", 0);
                detailSyaboten.Add("time", 0.3f);
                detailSyaboten.Add("islocal", true);
                detailSyaboten.Add("easetype", iTween.EaseType.linear);
                detailSyaboten.Add("onComplete", "takarabakoAnimFinish");
                detailSyaboten.Add("onCompleteTarget", this.gameObject);
                iTween.ScaleTo(goldDropAnimationObject, detailSyaboten);
                fireEffectDelete(0.ToString() + ",-1");
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_5;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_5:
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_ANIM_SKIP:
                // The skip sets the gold to its total at once and hides the chest and the effect.
                // It then fades in one resultDropGoldArray icon per getCoinList entry, so
                // resultDropGoldArray must be at least as long as getCoinList.
                resultGetGoldNum = resultGetTotalGoldNum;
                this.resultGetGoldObj.GetComponent<UILabel>().text = resultGetGoldNum.ToString();
                GameSoundManager.Instance.stopLoopSe();
                goldDropAnimationObject.SetActive(false);
                resultGoldEffect.SetActive(false);
                fireEffectDelete(0.ToString() + ",-1");
                for (int i = 0; i < getCoinList.Count; i++)
                {
                    buttonFadeinAnim(this.resultDropGoldArray[i], 0.0f);
                }
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_WAIT;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_GOLD_WAIT:
                // Holds for 1 second, measured from the timer reset in the gold init, before the
                // coin-up sprite is hidden and the bonus gold check runs.
                timer += Time.deltaTime;
                if (timer >= 1.0f)
                {
                    coinUpSpriteStudio.SetActive(false);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_CHECK;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_CHECK:
                // Bonus gold goes through its own display. Without any, the flow goes straight to
                // the monster drops.
                if (resultAutoSkillAddGold > 0)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_INIT;
                }
                else
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_DROP_INIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_INIT:
                // The bonus gold panel rises to local y 50 over 0.5 seconds and shows the full
                // bonus. The 1 second counter then runs before any gold is moved.
                this.resultAutoSkillAddGoldObj.SetActive(true);
                Hashtable argsAutoSkillGold = new Hashtable();
                argsAutoSkillGold.Add("y", 50.0f);
                argsAutoSkillGold.Add("time", 0.5f);
                argsAutoSkillGold.Add("islocal", true);
                argsAutoSkillGold.Add("easetype", iTween.EaseType.linear);
                iTween.MoveTo(this.resultAutoSkillAddGoldObj, argsAutoSkillGold);
                resultAutoSkillAddGoldLabel.GetComponent<UILabel>().text = resultAutoSkillAddGold.ToString();
                resultAutoSkillEffectCount = 1.0f;
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_BONUS_START);
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD:
                // After the 1 second hold, up to 10 gold per frame moves from the bonus into
                // resultGetGoldNum, and a touch moves all of it at once. For example, a bonus of
                // 25 moves as 10, 10 and 5 over three frames, and the panel hides when it reaches
                // 0.
                if (resultAutoSkillEffectCount <= 0.0f)
                {
                    if (touchStart.x != -1000 && touchStart.y != -1000)
                    {
                        // タッチで演出飛ばし扱い
                        resultGetGoldNum += resultAutoSkillAddGold;
                        resultAutoSkillAddGold = 0;
                    }
                    for (int index = 0; index < 10; index++)
                    {
                        if (resultAutoSkillAddGold > 0)
                        {
                            resultAutoSkillAddGold--;
                            resultGetGoldNum++;
                            if (resultAutoSkillAddGold <= 0)
                            {
                                resultAutoSkillAddGold = 0;
                                break;
                            }
                        }
                        else
                        {
                            // NOP.
                            break;
                        }
                    }
                    resultAutoSkillAddGoldLabel.GetComponent<UILabel>().text = resultAutoSkillAddGold.ToString();
                    resultGetGoldObj.GetComponent<UILabel>().text = resultGetGoldNum.ToString();
                    if (resultAutoSkillAddGold <= 0)
                    {
                        this.resultAutoSkillAddGoldObj.SetActive(false);
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_DROP_INIT;
                    }
                }
                resultAutoSkillEffectCount -= Time.deltaTime;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_DROP_INIT:
                // With no monsters dropped, the flow goes to the trade-item drops. Otherwise the
                // gold icons and backgrounds are hidden, so the drop slots can show monsters.
                if (getMonsterNum <= 0)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_DROP_INIT;
                }
                else
                {
                    foreach (var obj in this.resultDropGoldArray)
                    {
                        obj.SetActive(false);
                    }
                    foreach (var obj in this.resultDropBg)
                    {
                        obj.SetActive(false);
                    }
                    resultDropMonsterNum = 0;
                    resultDropMonsterCount = 0.5f;
                    this.resultLevelUpInfoObj.SetActive(false);
                    // If the life-recovery sprite is still active, it slides to y 186 and fades
                    // out, the same as in the trade-item path.
                    if (this.lifeAllRecSprite.activeSelf)
                    {
                        Hashtable argsRec = new Hashtable();
                        argsRec.Add("y", 186.0f);
                        argsRec.Add("time", 0.3f);
                        argsRec.Add("islocal", true);
                        argsRec.Add("easetype", iTween.EaseType.linear);
                        iTween.MoveTo(this.lifeAllRecSprite, argsRec);
                        //体力回復Out
                        this.lifeAllRecSprite.GetComponent<SpriteAnimCont>().fadeOutStart();
                    }
                    // Each dropped monster gets its own copy of the drop animation, placed on its
                    // resultDrop slot with the egg child shown. The egg material is taken from
                    // _ResultEggMaterialArray at Attribute - 1, so attribute 1 uses element 0; the
                    // copies stay inactive until they are opened.
                    for (int index = 0; index < getMonsterNum; index++)
                    {
                        monsterMasterData getMonsterData = masterDataManager.Instance.getMonsterMasterData(getMonsterIdArray[index]);

                        GameObject dropMonsterObj = (GameObject)Instantiate(resultMonsterDropAnimationObject);
                        dropMonsterObj.name = "DropAnimation_0" + index + "_Attr_" + getMonsterData.Attribute;
                        dropMonsterObj.transform.position = resultDrop[index].transform.position;
                        dropMonsterObj.SetActive(false);
                        dropMonsterObj.transform.FindChild("Egg/Egg_C").gameObject.SetActive(true);
                        dropMonsterObj.transform.FindChild("Egg/Item_C").gameObject.SetActive(false);
                        UITexture eggTexture = dropMonsterObj.transform.FindChild("Egg/Egg_C").GetComponent<UITexture>();
                        eggTexture.material = _ResultEggMaterialArray[getMonsterData.Attribute - 1];

                        monsterDropAnimationObjectList.Add(dropMonsterObj);
                    }

                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN:
                // This state is entered twice. With resultDropMonsterNum at 0 it starts every egg
                // animation; once all of them are counted as done, the animation objects are
                // destroyed, the tutorial monster step is triggered in tutorial mode, and trade
                // items follow.
                if (resultDropMonsterNum >= getMonsterNum)
                {
                    for (int index = 0; index < getMonsterNum; index++)
                    {
                        Destroy(this.monsterDropAnimationObjectList[index]);
                    }

                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                    {
                        this.guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_1;
                    }
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_DROP_INIT;
                }
                else
                {
                    for (int i = 0; i < getMonsterNum; i++)
                    {
                        GameObject anim = monsterDropAnimationObjectList[i];
                        anim.SetActive(true);

                        GameObject obj = resultDrop[i];
                        Vector3 size = Vector3.one;
                        // Each icon is loaded by its monster ID padded to four digits, so ID 12
                        // loads MonsterIcon_0012. The icon starts at half scale and bounces to
                        // full scale over 0.4 seconds after a 0.4 second delay.
                        string filePath = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", getMonsterIdArray[i]);
                        obj.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture(filePath);
                        obj.SetActive(true);
                        obj.transform.localScale = new Vector3(size.x * 0.5f, size.y * 0.5f, 1.0f);
                        Hashtable args = new Hashtable();
                        args.Add("x", size.x);
                        args.Add("y", size.y);
                        args.Add("time", 0.4);
                        args.Add("delay", 0.4);
                        args.Add("islocal", true);
                        args.Add("easetype", iTween.EaseType.easeOutBounce);
                        iTween.ScaleTo(obj, args);
                    }
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_RESULT_EGG_DROP_1);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_SOUND;
                }
                break;
            // The second drop sound plays one frame after the first, then the flow watches the
            // particles.
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_SOUND:
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_RESULT_EGG_DROP_2);
                mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_ANIMATION;
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_ANIMATION:
                // An egg animation is counted as done once it is still active but its particle has
                // stopped. Deactivating it at that point keeps it from being counted again on
                // later frames, and the last one sends the flow back to the open state for
                // cleanup.
                for (int i = 0; i < getMonsterNum; i++)
                {
                    GameObject anim = monsterDropAnimationObjectList[i];
                    ParticleSystem particle = anim.GetComponent<ParticleSystem>();
                    if (anim.activeSelf && !particle.isPlaying)
                    {
                        anim.SetActive(false);
                        ++resultDropMonsterNum;
                        if (resultDropMonsterNum >= getMonsterNum)
                        {
                            mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN;
                        }
                    }

                    // A touch while a particle is stopped ends the sequence for all eggs. That
                    // icon's scale tween is cut short at full size, and every slot from the
                    // current count onward gets its monster icon set and shown, so all drops are
                    // visible at once.
                    if (!particle.isPlaying && _IsTouchStarted)
                    {
                        anim.SetActive(false);

                        GameObject drop = resultDrop[i];
                        iTween.Stop(drop);
                        drop.transform.localScale = Vector3.one;
                        for (int j = resultDropMonsterNum; j < getMonsterNum; j++)
                        {
                            resultDrop[j].SetActive(true);
                            string filePath =
								string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", getMonsterIdArray[j]);
                            resultDrop[j].GetComponent<UITexture>().mainTexture =
                                AssetManager.LoadTexture(filePath);
                        }
                        resultDropMonsterNum = getMonsterNum;
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN;
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_DROP_INIT:
                // With no trade items the flow goes to the next-scene button. Otherwise it first
                // waits up to 2 seconds on m_ResultWaitTimer, which a touch ends early, and then
                // clears all drop slots for reuse.
                if (getTradeItemNum <= 0)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GOTO_NEXT_SCENE_BTN;
                }
                else
                {
                    if (m_ResultWaitTimer < 2.0f)
                    {
                        m_ResultWaitTimer += Time.deltaTime;
                        if (_IsTouchStarted)
                        {
                            // フェードの最中であれば飛ばすように調整.
                            m_ResultWaitTimer = 2.0f;
                        }
                        break;
                    }
                    foreach (var obj in this.resultDropGoldArray)
                    {
                        obj.SetActive(false);
                    }
                    foreach (var obj in this.resultDrop)
                    {
                        obj.SetActive(false);
                    }
                    foreach (var obj in this.resultDropBg)
                    {
                        obj.SetActive(false);
                    }
                    resultDropTradeItemNum = 0;
                    this.resultLevelUpInfoObj.SetActive(false);
                    if (this.lifeAllRecSprite.activeSelf)
                    {
                        Hashtable argsRec = new Hashtable();
                        argsRec.Add("y", 186.0f);
                        argsRec.Add("time", 0.3f);
                        argsRec.Add("islocal", true);
                        argsRec.Add("easetype", iTween.EaseType.linear);
                        iTween.MoveTo(this.lifeAllRecSprite, argsRec);
                        //体力回復Out
                        this.lifeAllRecSprite.GetComponent<SpriteAnimCont>().fadeOutStart();
                    }

                    // Creates one drop-animation copy per trade item with the item child shown in
                    // place of the egg. Unlike the monster path, these copies are activated in
                    // this same state, just below.
                    for (int i = 0; i < getTradeItemNum; i++)
                    {
                        GameObject dropMonsterObj = (GameObject)Instantiate(resultMonsterDropAnimationObject);
                        dropMonsterObj.name = "DropAnimation_0" + i + "_Item";
                        dropMonsterObj.transform.position = resultDrop[i].transform.position;
                        dropMonsterObj.SetActive(false);
                        dropMonsterObj.transform.FindChild("Egg/Egg_C").gameObject.SetActive(false);
                        dropMonsterObj.transform.FindChild("Egg/Item_C").gameObject.SetActive(true);

                        tradeItemDropAnimationObjectList.Add(dropMonsterObj);
                    }

                    // Each item icon is loaded by its item ID padded to four digits. Its scale is
                    // read before being set to 0, so it bounces back to whatever scale the slot
                    // had when this state began.
                    for (int i = 0; i < getTradeItemNum; i++)
                    {
                        GameObject anim = tradeItemDropAnimationObjectList[i];
                        anim.SetActive(true);

                        GameObject obj = resultDrop[i];
                        Vector3 size = obj.transform.localScale;
                        string filePath = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", getTradeItemIdArray[i]);
                        obj.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture(filePath);
                        obj.SetActive(true);
                        resultDropBg[i].SetActive(true);
                        obj.transform.localScale = new Vector3(size.x * 0.0f, size.y * 0.0f, 1.0f);
                        Hashtable args = new Hashtable();
                        args.Add("x", size.x);
                        args.Add("y", size.y);
                        args.Add("time", 0.4);
                        args.Add("delay", 0.4);
                        args.Add("islocal", true);
                        args.Add("easetype", iTween.EaseType.easeOutBounce);
                        iTween.ScaleTo(obj, args);
                    }
                    // Both drop sounds play in the same frame here, whereas the monster path plays
                    // them one frame apart.
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_RESULT_EGG_DROP_1);
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_RESULT_EGG_DROP_2);

                    mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_OPEN_ANIMATION;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_OPEN_ANIMATION:
                // Each frame, an item animation whose particle has stopped is hidden and added to
                // resultDropTradeItemNum. The flow moves to the next-scene button once that count
                // reaches getTradeItemNum.
                for (int i = 0; i < getTradeItemNum; i++)
                {
                    GameObject anim = tradeItemDropAnimationObjectList[i];
                    ParticleSystem particle = anim.GetComponent<ParticleSystem>();
                    if (!particle.isPlaying)
                    {
                        anim.SetActive(false);
                        resultDropTradeItemNum++;
                        if (resultDropTradeItemNum >= getTradeItemNum)
                        {
                            mSubSeq = _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GOTO_NEXT_SCENE_BTN;
                        }
                    }

                    // A touch while a particle is stopped shows every remaining item icon and sets
                    // the count to the total. The state change then comes from the count check on
                    // a later pass.
                    if (!particle.isPlaying && _IsTouchStarted)
                    {
                        anim.SetActive(false);

                        GameObject drop = resultDrop[i];
                        iTween.Stop(drop);
                        drop.transform.localScale = Vector3.one;
                        for (int j = resultDropTradeItemNum; j < getTradeItemNum; j++)
                        {
                            resultDrop[j].SetActive(true);
                            string filePath = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", getTradeItemIdArray[j]);
                            resultDrop[j].GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture(filePath);
                        }
                        resultDropTradeItemNum = getTradeItemNum;
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GOTO_NEXT_SCENE_BTN:
                // Runs on every frame in which the score button is not yet active. In the tutorial
                // the button fades in only after the monster tutorial has ended or when no
                // monsters dropped; elsewhere it fades in at once.
                if (!resultScoreBtnObj.activeSelf)
                {
                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                    {
                        if (this.guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_END)
                        {
                            buttonFadeinAnim(this.resultScoreBtnObj, 0.0f);
                        }

                        if (getMonsterNum <= 0)
                        {
                            buttonFadeinAnim(this.resultScoreBtnObj, 0.0f);
                        }
                    }
                    else
                    {
                        buttonFadeinAnim(this.resultScoreBtnObj, 0.0f);
                    }

                    // For daily normal, bonus, seal, seal-god and event-normal dungeons, the
                    // evolution-material dialog opens when GetEvolutionInfoForDungeonResult
                    // returns at least one monster ID. The result is stored for the sealed and
                    // weekly states that follow.
                    checkEvolutionForDungeonResult = CheckData.GetEvolutionInfoForDungeonResult();
                    if(( GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_NORMAL)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_BONUS)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL_GOD)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL)))
                    {
                        if (checkEvolutionForDungeonResult.MonsterIds.Length >= 1)
                        {
                            GUIManager.ShowCommonDialog(ShowCommonDialogCallBack, false, "CMDResultEvolveMaterial");
                        }
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_INIT:
                // For seal and seal-god dungeons, the special evolution screen is used only when
                // exactly one material was found and its master data has Attribute 6. Every other
                // case goes to the weekly result check.
                if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL) || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_SEAL_GOD))
                {
                    if (checkEvolutionForDungeonResult.MonsterIds.Length == 1 && masterDataManager.Instance.getMonsterMasterData(checkEvolutionForDungeonResult.MonsterIds[0]).Attribute == 6)
                    {
                        // master and topText feed getSealedMaterialEvolution, which runs its own
                        // sub-sequence starting from _INIT on every frame of the main state.
                        master = masterDataManager.Instance.getMonsterMasterData(checkEvolutionForDungeonResult.MonsterIds[0]);
                        topText = "種族進化素材GET !";
                        mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_MAIN;
                        subseqGetSealedMaterialEvolution = GameBattle2._SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION._INIT;
                    }
                    else
                    {
                        mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_INIT;
                    }
                }
                else
                {
                    mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_INIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_SEALED_DUNGEN_RESULT_MAIN:
                getSealedMaterialEvolution();
                break;
            case _SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_INIT:
                // For daily normal, daily bonus and event-normal dungeons with evolution material,
                // the quest and sealed result UIs slide out and the open dialog's ShowAfter runs.
                // The flow then waits for the dialog; any other case fades out to the score.
                if (checkEvolutionForDungeonResult.MonsterIds.Length > 0)
                {
                    if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_NORMAL)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.DAILY_BONUS)
                        || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
                    {
                        this.stageClearSpriteStudio.SetActive(false);

                        this.uILeftOutAnim(this.resultQuest);
                        this.uILeftOutAnim(this.sealedDungenResultUI);
                        GUIManager.CurrentDialog.ShowAfter();
                        mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_WAIT;
                    }
                    else
                    {
                        mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_SCORE_FADE_OUT;
                    }
                }
                else
                {
                    mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_SCORE_FADE_OUT;
                }

                break;

            // These wait states have no exit here, so the dialog callbacks outside this switch
            // must move them on.
            case GameBattle2._SUB_SEQ_GAME_END._GAME_WEEK_DUNGEN_RESULT_WAIT:
            case GameBattle2._SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_ANIM_WAIT:
                break;
            case _SUB_SEQ_GAME_END._GAME_SCORE_FADE_OUT:
                // Fades the screen out over 1 second, from opaque black to transparent black, with
                // gameScoreFadeOutEnd as the completion callback. A lost endless run also hides
                // its challenge-end UI, and mSubSeq parks at _NONE until that callback acts.
                FadeOutScreen(1.0f, 0.0f, Util.convertColor(0, 0, 0, 255), Util.convertColor(0, 0, 0, 0), gameScoreFadeOutEnd);
                if(mIsEndlessDungeon&&!mIsEndlessDungeonClear)
                {
                    ChallengeEndPreafb.SetActive(false);
                    FinishLabel.gameObject.SetActive(false);
                    FinishNextButton.SetActive(false);
                }
                mSubSeq = _SUB_SEQ_GAME_END._NONE;
                break;
            case _SUB_SEQ_GAME_END._GAME_SCORE_INIT:
                // Clears the result UI, destroys the sealed result UI if one exists, frees the
                // game's memory and swaps the battle backgrounds for the result background before
                // the score screen.
                uILeftOutAnim(resultFadeObject);
                uILeftOutAnim(resultQuest);
                uILeftOutAnim(resultLevelUpInfoObj);
                if (sealedDungenResultUI != null)
                {
                    Destroy(this.sealedDungenResultUI);
                }
                gameEndMemoryRelease();
                this.resultBG.SetActive(true);
                if (backGround != null)
                {
                    backGround.SetActive(false);
                }
                if (backGroundSky != null)
                {
                    backGroundSky.SetActive(false);
                }

                // Endless, advent and guerrilla dungeons only slide out the quest score UI and
                // skip the score screen and the rank check. Event-normal dungeons record whether
                // the special boss was cleared, multiplayer shows its own result, and solo opens
                // the quest score UI.
                if (mIsEndlessDungeon || GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT) || mIsGuerrillaDungeon)
                {
                    uILeftOutAnim(questScoreGO);
                }
                else
                {
                    if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
                    {
                        isEventBossDead = masterDataManager.Instance.worldQuestData.IsClearSpecialBoss;
                    }
                    else
                    {
                        if (m_IsMultiPlay)
                        {
                            m_MultiPlayMain.SetActiveResult(true);
                        }
                        else
                        {
                            this.questScoreGO.SetActive(true);
                            questScoreUI.Init(this);
                        }
                    }

                    DungeonResultPuzzleRankData puzzleRankData = masterDataManager.Instance.worldQuestData.dungeonResultData.PuzzleRank;
                    // A drop in the PuzzleRank value counts as a rank-up. The two rank animations
                    // are created hidden under puzzleRankUpUI, and the rank textures use rank
                    // minus 1, so going from rank 3 to rank 2 loads Rank_2_Dither and then
                    // Rank_1_Dither.
                    if (puzzleRankData.PuzzleRankBefore > puzzleRankData.PuzzleRankAfter)
                    {
                        isRankUp = true;
                        this.puzzleRankUp1SSAnim = (GameObject)Instantiate(Resources.Load("Quest/PuzzleRankUp/PuzzleRankUp1SSAnim"));
                        this.puzzleRankUp1SSAnim.transform.parent = this.puzzleRankUpUI.transform;
                        this.puzzleRankUp1SSAnim.transform.localPosition = new Vector3(-160.0f, 240.0f, 0.0f);
                        this.puzzleRankUp1SSAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        this.puzzleRankUp1SSAnim.SetActive(false);
                        this.puzzleRankUp2SSAnim = (GameObject)Instantiate(Resources.Load("Quest/PuzzleRankUp/PuzzleRankUp2SSAnim"));
                        this.puzzleRankUp2SSAnim.transform.parent = this.puzzleRankUpUI.transform;
                        this.puzzleRankUp2SSAnim.transform.localPosition = new Vector3(-160.0f, _ENEMY_LARGE_SIZE, 0.0f);
                        this.puzzleRankUp2SSAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        this.puzzleRankUp2SSAnim.SetActive(false);
                        beforeRankMatNonColorMixAlpha.mainTexture = AssetManager.LoadTexture(String.Format("Images/PuzzleTechnique/Rank_"
                                                                                                           + (puzzleRankData.PuzzleRankBefore - 1) + "_Dither"), 1, 1, TextureFormat.RGBA4444);
                        afterRankMatNonColorMixAlpha.mainTexture = AssetManager.LoadTexture(String.Format("Images/PuzzleTechnique/Rank_"
                                                                                                          + (puzzleRankData.PuzzleRankAfter - 1) + "_Dither"), 1, 1, TextureFormat.RGBA4444);
                    }
                }

                mSubSeq = _SUB_SEQ_GAME_END._GAME_SCORE_FADE_IN;
                break;
            case _SUB_SEQ_GAME_END._GAME_SCORE_FADE_IN:
                // A lost endless run fades in with arguments 1.0 and 1.0. Advent dungeons fade in
                // only when there are friend points to show or a friend request to offer, using
                // the same tests as the gacha-point and friend-request inits, and otherwise load
                // the next scene directly.
                if (mIsEndlessDungeon && !mIsEndlessDungeonClear)//lost
                {
                    gameFadeIn(1.0f, 1.0f);
                }
                else
                {
                    if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
                    {
                        if ((GameManager.instance.FriendPt > 0
                             && masterDataManager.Instance.userDataInfo.FriendPoint < 10000)
                            || (GameManager.instance.FriendUserId > 0
                                && CheckData.CheckFriendLimitFree(1) == null))
                        {
                            gameFadeIn(1.0f, 0.3f);
                        }
                        else
                        {
                            sceneLoad();
                        }
                    }
                    else
                    {
                        gameFadeIn(1.0f, 0.3f);
                    }
                }

                // Parks the flow. The next state, such as the rank or gacha-point display, is set
                // from outside after the fade.
                mSubSeq = _SUB_SEQ_GAME_END._NONE;
                break;
            case _SUB_SEQ_GAME_END._GAME_KNOCK_EVENT_BOSS_MAIN:
                gameKnockEventBossMain();
                break;
            case _SUB_SEQ_GAME_END._GAME_PUZZLE_RANK_MAIN:
                puzzleRankMain();
                break;
            case _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT:
                // Friend points are skipped when none were earned this battle or when the stored
                // FriendPoint is already 10000 or more. That matches the advent test above.
                if (GameManager.instance.FriendPt <= 0 || masterDataManager.Instance.userDataInfo.FriendPoint >= 10000)
                {
                    // ガチャポイント無しの場合か満ちている場合はスキップ
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_INIT;
                }
                else
                {
                    uILeftOutAnim(questScoreGO);
                    uILeftOutAnim(puzzleRankUpUI);
                    // The friend panel shows the last entry of unitData together with the friend's
                    // name, last login and level. The counter starts from the points held before
                    // the battle; for example, with a FriendPoint of 1200 and a FriendPt of 50, it
                    // starts at 1150.
                    gb2PlayerUnit fUnit = unitData.Last();
                    this.gpUnitTexture.GetComponent<UITexture>().mainTexture = fUnit.thumUnitTexture;
                    this.gpUserNameText.text = GameManager.instance.FriendName;
                    this.gpFinalLoginValText.GetComponent<UILabel>().text = GameManager.instance.LastLoginTime;
                    this.gpLvNumText.GetComponent<UILabel>().text = GameManager.instance.FriendLv.ToString();
                    this.gpGetPtNumText.GetComponent<UILabel>().text = "+" + GameManager.instance.FriendPt.ToString();
                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                    {
                        // The tutorial counts from 0 up to FriendPt and does not count toward the
                        // stored total.
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = "0";
                        gpGachaPtNum = 0;
                    }
                    else
                    {
                        gpGachaPtNum = masterDataManager.Instance.userDataInfo.FriendPoint - GameManager.instance.FriendPt;
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = (masterDataManager.Instance.userDataInfo.FriendPoint - GameManager.instance.FriendPt).ToString("#,0");
                    }

                    windowFadeinAnim(this.gachaPtResultUI, string.Empty);
                    this.gpWaitTimer = 0.0f;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_USER_EXP_COUNTUP, true);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_GACHA_PT:
                // Waits 0.5 seconds after the panel appears. The early return also skips the
                // resultWaitTime update at the end of the method for those frames.
                gpWaitTimer += Time.deltaTime;
                if (gpWaitTimer < 0.5f)
                {
                    return;
                }

                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                {
                    // Adds one per frame while the counter is at or below the target. Once it
                    // passes the target, the label is rewritten with the exact value and the loop
                    // sound stops, and the tutorial then opens gacha-point step 1 in place of the
                    // next button.
                    if (this.gpGachaPtNum <= GameManager.instance.FriendPt)
                    {
                        this.gpGachaPtNum++;
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = this.gpGachaPtNum.ToString("#,0");
                    }
                    else
                    {
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = GameManager.instance.FriendPt.ToString("#,0");
                        GameSoundManager.Instance.stopLoopSe();

                        this.guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_1;

                        mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_WAIT;
                    }
                }
                else
                {
                    // Outside the tutorial the count runs up to the stored FriendPoint, then fades
                    // in the next button and moves to the wait state. From 1150 toward 1200 that
                    // takes about 50 frames.
                    if (this.gpGachaPtNum <= masterDataManager.Instance.userDataInfo.FriendPoint)
                    {
                        this.gpGachaPtNum++;
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = this.gpGachaPtNum.ToString("#,0");
                    }
                    else
                    {
                        this.gpGachaPtNumText.GetComponent<UILabel>().text = masterDataManager.Instance.userDataInfo.FriendPoint.ToString("#,0");
                        GameSoundManager.Instance.stopLoopSe();
                        buttonFadeinAnim(this.gpNextButton, 0.0f);
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_WAIT;
                    }
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_GACHA_PT_WAIT:
                // The next button fades in only once the tutorial step has reached
                // GACHA_POINT_TUTORIAL_END and the button is not yet showing. Outside the tutorial
                // the button was already faded in by the count.
                if (this.guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_END
                    && !this.gpNextButton.activeSelf)
                {
                    buttonFadeinAnim(this.gpNextButton, 0.0f);
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_FR_REQUEST_INIT:
                // A friend request is offered only when FriendUserId is positive and
                // CheckFriendLimitFree(1) returns null. Otherwise the flow goes straight to
                // _GAME_END.
                if (GameManager.instance.FriendUserId > 0
                    && CheckData.CheckFriendLimitFree(1) == null)
                {
                    this.uILeftOutAnim(this.questScoreGO);
                    uILeftOutAnim(this.puzzleRankUpUI);
                    this.uILeftOutAnim(this.gachaPtResultUI);
                    // The request window shows the last entry of unitData with the last battle
                    // monster entry and the friend's details, and its yes and no buttons call
                    // pushBtnFriendYes and pushBtnFriendNo.
                    FriendRequest uiScript = this.friendRequestUI.GetComponent<FriendRequest>();
                    FriendRequest.FriendData friendData = new FriendRequest.FriendData();
                    friendData.Name = GameManager.instance.FriendName;
                    friendData.UserLv = GameManager.instance.FriendLv;
                    friendData.LastLoginTime = GameManager.instance.LastLoginTime;
                    friendData.Comment = GameManager.instance.FriendMessage;
                    uiScript.SetRequestData(this.unitData.Last(), masterDataManager.Instance.battleData.battlePlayerMonsterLists.Last(), friendData);
                    uiScript.SetButtonCallback(this.pushBtnFriendYes, this.pushBtnFriendNo);
                    this.windowFadeinAnim(this.friendRequestUI, string.Empty);

                    if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                    {
                        this.guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_1;
                    }
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST;
                }
                else
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_FR_REQUEST:
                // _GAME_FR_REQUEST waits for a button to set the next state. A raised
                // isFriendRequestError ends the flow at _GAME_END.
                if (isFriendRequestError == true)
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_FR_REQUEST_NO:
                // In the tutorial, declining takes effect only after the friend-request tutorial
                // has ended; before that, the flow goes back to waiting in _GAME_FR_REQUEST.
                // Outside the tutorial the cancel sound plays and the flow ends.
                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                {
                    if (this.guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_END)
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL);
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
                    }
                    else
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST;
                    }
                }
                else
                {
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT:
                // Accepting sends friendRequest for FriendUserId, with the same tutorial gate as
                // declining. The connect-wait state is then moved on by the request's response
                // handling outside this switch.
                if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL2)
                {
                    if (this.guiTutorialQuestResult.SeqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_END)
                    {
                        this.friendRequest(GameManager.instance.FriendUserId);
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT_WAIT;
                    }
                    else
                    {
                        mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST;
                    }
                }
                else
                {
                    this.friendRequest(GameManager.instance.FriendUserId);
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT_WAIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_FR_REQUEST_CONECT_WAIT:
                break;
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_INIT:
                // Adds up AssetNum over every endless reward. A positive sum sets bRewardShow,
                // which nothing in this method clears, and tells the result dialog whether a
                // reward step follows.
                EndlessDungeonReward[] endlessRewards =masterDataManager.Instance.worldQuestData.dungeonResultData.
                    EndlessRewards;
                int rewardCount = 0;
                foreach (var reward in endlessRewards)
                {
                    rewardCount += reward.Asset.AssetNum;
                }
                if (rewardCount > 0)
                {
                    bRewardShow = true;
                }
                GUIManager.ShowCommonDialog(pushBtnEndlessDungeonResultNextButton, false, "CMDEndlessDungeonResult");
                // The dialog score is the total floor number converted from the dungeon ID and
                // stageNo, shown next to the previous best kept in iMaxScoreTemp.
                CMDEndlessDungeonResult.instance.score = masterDataManager.Instance.worldQuestData.
                    ConvertTotalFloorNumForEndlessDungeon(GameManager.instance.SelectDungeonId,stageNo);
                CMDEndlessDungeonResult.instance.oldMaxScore = iMaxScoreTemp;
                if (bRewardShow)
                {
                    CMDEndlessDungeonResult.instance.next = true;
                }
                else
                {
                    CMDEndlessDungeonResult.instance.next = false;
                }
                CMDEndlessDungeonResult.instance.gb2Script = this;
                GUIManager.CurrentDialog.ShowAfter();
                mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_ANIM_WAIT;
                break;
            case GameBattle2._SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RANKING_INIT:
                bool bRankingShow = false;
                // The world ranking opens when the new score beats HighScore with a rank of 100 or
                // better, or when HighScore is 0 and the rank is from 1 to 100. For example, with
                // a HighScore of 0, a Score of 0 and a rank of 50, the first test fails because 0
                // < 0 is false, but the second test passes.
                if (GameManager.instance.HighScore < masterDataManager.Instance.worldQuestData.playerRankForAllForResult.Score
                    && masterDataManager.Instance.worldQuestData.playerRankForAllForResult.Rank <= 100)
                {
                    bRankingShow = true;
                }
                // if new gamehighscore=0
                else if (GameManager.instance.HighScore == 0
                    && masterDataManager.Instance.worldQuestData.playerRankForAllForResult.Rank >= 1
                    && masterDataManager.Instance.worldQuestData.playerRankForAllForResult.Rank <= 100)
                {
                    bRankingShow = true;
                }
                if (bRankingShow)
                {
                    // The ranking dialog opens with popup effects, and the rank-in sound plays
                    // from a coroutine after 0.4 seconds. The dialog's close button calls
                    // pushBtnEndlessDungeonRankingClose.
                    CMDGameRanking.RankType = CMDGameRanking.RANK_TYPE.WORLD;
                    CMDGameRanking.ScoreType = CMDGameRanking.SCORE_TYPE.SCORE;
                    GUIManager.ShowCommonDialog(pushBtnEndlessDungeonRankingClose, false, "CMDGameRanking");
                    CMDGameRanking.instance.OpenEffect = CommonDialog.EFFECT_TYPE.POPUP;
                    CMDGameRanking.instance.CloseEffect = CommonDialog.EFFECT_TYPE.POPUP;
                    GUIManager.CurrentDialog.ShowAfter();
                    StartCoroutine(delaySoundSE(0.4f, GameSoundManager._SOUND_SE._SOUND_SE_WORLD_RANK_IN));
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RANKING_WAIT;
                }
                else
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_INIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RANKING_WAIT:
                break;
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_INIT:
                bool bFRRankingShow = false;
                // The friend ranking uses the same two tests against the friend-rank result. When
                // neither test passes, the endless result dialog is told to finish with ChangeEnd,
                // and the flow waits for its button.
                if (GameManager.instance.HighScore < masterDataManager.Instance.worldQuestData.playerRrankForFriendForResult.Score
                    && masterDataManager.Instance.worldQuestData.playerRrankForFriendForResult.Rank <= 100)
                {
                    bFRRankingShow = true;
                }
                // if new gamehighscore=0
                else if (GameManager.instance.HighScore == 0
                    && masterDataManager.Instance.worldQuestData.playerRrankForFriendForResult.Rank >= 1
                    && masterDataManager.Instance.worldQuestData.playerRrankForFriendForResult.Rank <= 100)
                {
                    bFRRankingShow = true;
                }
                if (bFRRankingShow)
                {
                    CMDGameRanking.RankType = CMDGameRanking.RANK_TYPE.FRIEND;
                    CMDGameRanking.ScoreType = CMDGameRanking.SCORE_TYPE.SCORE;
                    GUIManager.ShowCommonDialog(pushBtnEndlessDungeonFrRankingClose, false, "CMDGameRanking");
                    CMDGameRanking.instance.OpenEffect = CommonDialog.EFFECT_TYPE.POPUP;
                    CMDGameRanking.instance.CloseEffect = CommonDialog.EFFECT_TYPE.POPUP;
                    GUIManager.CurrentDialog.ShowAfter();
                    StartCoroutine(delaySoundSE(0.4f, GameSoundManager._SOUND_SE._SOUND_SE_ENEMY_INFO_OUT));
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_WAIT;
                }
                else
                {
                    CMDEndlessDungeonResult.instance.ChangeEnd();
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_BTN_WAIT;
                }
                break;
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_FR_RANKING_WAIT:
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_BTN_WAIT:
                break;
            case _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_REWARD_INIT:
                // The reward dialog opens only when the reward sum was positive. Otherwise the
                // endless flow ends.
                if (bRewardShow)
                {
                    GUIManager.ShowCommonDialog(pushBtnEndlessDungeonRewardClose, false, "CMDEndlessDungeonReward");
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_REWARD_WAIT;
                }
                else
                {
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_END;
                }
                break;
            case GameBattle2._SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_REWARD_WAIT:
                break;
            case _SUB_SEQ_GAME_END._GAME_END:
                // gameFadeOut(0.0f) is called on every frame that this state is current, since the
                // case never changes mSubSeq.
                gameFadeOut(0.0f);
                break;
        }

        // resultWaitTime counts down by the frame time and is clamped at 0, so the tests against 0
        // above see exactly 0 once a hold has run out.
        if (resultWaitTime > 0.0f)
        {
            resultWaitTime -= Time.deltaTime;
        }
        else
        {
            resultWaitTime = 0.0f;
        }
    }
}
