/*
 * Provides the battle scene's helpers: iTween slide and scale animations for UI objects, and a
 * colour fade on one shared full-screen widget whose completion callbacks pick the next
 * end-of-game step or load the main scene. It also holds the 8-by-6 board logic that tests a cell
 * for a match, resolves deletions into per-unit damage and recovery, and drops pieces into gaps
 * before refilling. Deletion resolution walks every cell and lets deletePzl and bomDeletePzl fill
 * shared counters. It then turns each unit's accumulated piece counts into attack totals, sends
 * them as one command list in multiplayer, and plays combo sound and label effects. Fields such as
 * pzlCombo, the check grids and the lock flags carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour
{
    //==============================
    private void windowSlideOutAnim(GameObject _gameobject, float _time =0.2f)
    {
        // Only x is given, so the object slides to local x -640 with linear easing while y and z
        // keep their current values.
        iTween.MoveTo(_gameobject, iTween.Hash("x", -640.0f, "time", _time, "islocal", true, "easetype", iTween.EaseType.linear));

    }
    private void uILeftOutAnim(GameObject _gameobject)
    {
        // A null object is ignored; otherwise the 0.3 s slide-out gets a 0.4 s destroy delay, so
        // the tween ends before the object is removed.
        if(_gameobject != null)
        {
            iTween.MoveTo(_gameobject, iTween.Hash("x", -640.0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            UnityEngine.GameObject.Destroy(_gameobject,0.4f);
        }
    }
    public void buttonFadeinAnim(GameObject _gameobject,float _delay=0)
    {
        // The scale is zeroed before activation so the object never appears at full size for a
        // frame; z stays 1 while x and y pop up with easeOutBack after _delay.
        _gameobject.transform.localScale = new Vector3(0.0f,0.0f,1.0f);
        _gameobject.SetActive(true);
        iTween.ScaleTo(_gameobject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.2f,"delay",_delay, "islocal", true, "easetype", iTween.EaseType.easeOutBack));


    }
    public void buttonFadeOutAnim(GameObject _gameobject)
    {
        float _time = 0.2f;
        // The coroutine receives the same 0.2 s as the shrink tween, together with
        // _SEQ_PUZZLE_NONE.
        iTween.ScaleTo(_gameobject, iTween.Hash("x", 0.0f, "y", 0.0f, "z", 1.0f, "time", _time, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        StartCoroutine(fadeOutAnimFinish(_gameobject, _time, _SEQ_PUZZLE._SEQ_PUZZLE_NONE));
    }

    private void bigToSmallAnim(GameObject _gameobject, float initScale = 2.0f, float _time = 0.5f, float _delay = 0.0f, string _callback = "")
    {
        _gameobject.SetActive(true);
        _gameobject.transform.localScale = new Vector3(initScale, initScale, 1.0f);
        // The object starts at initScale, 2 by default, and eases back to 1 with overshoot;
        // _callback is a method name that iTween calls on this component's GameObject when the
        // tween ends.
        iTween.ScaleTo(_gameobject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", _time, "delay", _delay, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "onComplete", _callback, "onCompleteTarget", this.gameObject));

    }
    //==============================
    private void gameFadeIn(float _time = 1.0f, float _delay = 0.0f)
    {
        // The default Colors count as unset in FadeInScreen, so the overlay goes from black to
        // clear over _time seconds after _delay.
        FadeInScreen(_time, _delay, new Color(), new Color(), gameFadeInFinish);
    }
    private void gameFadeInFinish()
    {
        // The overlay is hidden once it is transparent so it stops covering the scene.
        fadeinFadeOutScreen.SetActive(false);

        // Only the game-end sequence chooses a next step here. Branch order decides ties: a
        // dungeon that is both event-normal and endless still goes to the gacha-point step.
        if (mSeq == _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END)
        {
            if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL))
            {
                mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT;
            }
            else if (mIsEndlessDungeon)
            {
                mSubSeq = _SUB_SEQ_GAME_END._GAME_ENDLESS_DUNGEON_RESULT_INIT;
            }
            else if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.ADVENT))
            {
                mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT;
            } else if (mIsGuerrillaDungeon)
            {
                mSubSeq = _SUB_SEQ_GAME_END._GAME_GACHA_PT_INIT;
            } else if( m_IsMultiPlay)
            {
                // In multiplayer and in the default case, mSubSeq changes only when the result or
                // score sequence reports completion through the callback.
                m_MultiPlayMain.StartResult(() => 
                {
                    subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._INIT;
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_PUZZLE_RANK_MAIN;
                });
            }
            else
            {
                questScoreUI.StartSequence(() =>
                {
                    subseqPuzzleRank = _SUBSEQ_PUZZLE_RANK._INIT;
                    mSubSeq = _SUB_SEQ_GAME_END._GAME_PUZZLE_RANK_MAIN;
                });

            }
        }
    }
    private void gameFadeOut(float _delay)
    {
        StageLoadDialog.Open(true, -1000);
        // Colour arguments come in end-then-start order, so this fade ends on the first colour and
        // begins from the second; gameFadeOutEnd runs only after the full second has passed.
        FadeOutScreen(1.0f, 0.0f, Util.convertColor(0, 0, 0, 255), Util.convertColor(0, 0, 0, 0), gameFadeOutEnd);
        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_GAME_END_FADE_OUT;
    }
    private void gameFadeOutEnd()
    {
        if (m_IsMultiPlay)
        {
            // The multiplayer session object is torn down before the scene changes.
            m_MultiPlayMain.SelfDestroy();
        }
        sceneLoad();
    }

    /// <summary>
    /// An all-zero Color is the marker for "not given", so passing transparent black explicitly
    /// behaves the same as leaving the argument out.
    /// </summary>
    private void FadeInScreen(float FadeTime = 1, float DelayTime = 0, Color EndColor = new Color(), Color StartColor = new Color(), Action CompleteCallback = null)
    {
        UIWidget fade_widget = fadeinFadeOutScreen.GetComponent<UIWidget>();
        var start_color = StartColor;
        var end_color = EndColor;
        var complete_callback = CompleteCallback;
        // An unset start resets the widget to black before fading in.
        if (new Color() == start_color)
            fade_widget.color = Color.black;
        // An unset end makes the fade finish fully transparent.
        if (new Color() == end_color)
            end_color = Color.clear;
        fadeinFadeOutScreen.SetActive(true);

        StartCoroutine(FadeColor(fade_widget, FadeTime, DelayTime, end_color, complete_callback));
    }
    private void FadeOutScreen(float FadeTime = 1, float DelayTime = 0, Color EndColor = new Color(), Color StartColor = new Color(), Action CompleteCallback = null)
    {
        UIWidget fade_widget = fadeinFadeOutScreen.GetComponent<UIWidget>();
        var start_color = StartColor;
        var end_color = EndColor;
        var complete_callback = CompleteCallback;
        // For a fade-out, an unset start clears the widget and an unset end finishes on opaque
        // black.
        if (new Color() == start_color)
            fade_widget.color = Color.clear;
        if (new Color() == end_color)
            end_color = Color.black;
        fadeinFadeOutScreen.SetActive(true);
        StartCoroutine(FadeColor(fade_widget, FadeTime, DelayTime, end_color, complete_callback));
    }
    private IEnumerator FadeColor(UIWidget FadeWidget, float FadeTime, float DelayTime, Color EndColor, Action CompleteCallback = null)
    {
        // The start colour is read from the widget before the delay, so it uses what FadeInScreen
        // or FadeOutScreen has just written.
        var start_color = FadeWidget.color;
        var end_color = EndColor;

        float count_timer = 0;
        yield return new WaitForSeconds(DelayTime);
        // t grows with frame time: with FadeTime 1 at 60 fps each frame adds about 0.0167.
        // Color.Lerp clamps t to 1, so an overshooting last frame does no harm. A FadeTime of 0
        // skips the loop entirely.
        while (count_timer < FadeTime)
        {
            count_timer += Time.deltaTime;
            FadeWidget.color = Color.Lerp(start_color, end_color, count_timer / FadeTime);
            yield return null;
        }
        // The colour snaps exactly to the end value, and only then does the callback run.
        FadeWidget.color = end_color;

        if (CompleteCallback != null)
            CompleteCallback();
        yield break;
    }
    //==============================
    private void sceneLoad()
    {
        // In the first tutorial, once the puzzle steps have ended, the result tutorial is moved on
        // to its next stage before leaving.
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_END)
        {
            //演出開始
            guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_5;
        }

        // Textures, music and battle sound effects are released, and BGM volume is restored to 1,
        // before the scene switch.
        materialTextureRelease();

        GameSoundManager.Instance.stopBGM();
        GameSoundManager.Instance.changeBGMVolume(1.0f);
        GameSoundManager.Instance.releaseBattleSe();
        GUIBand.instance.Show();


        StageLoadDialog.Open(false, -1000);
        // The scene marker and resume data are updated first, so the main scene does not offer to
        // resume this battle.
        GameManager.instance.GameScene = GameManager.GAME_SCENE.GAME_SCENE_MEMAIN;

        ResumeDataClear();

        // In multi mode the main scene loads only after a server call refreshes multiplayer info.
        // The success and error handlers are passed by name and called back on this component.
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_MULTI)
        {
            APIAccessParameter _param = new APIAccessParameter();
            _param.m_bUpdateUserInfo = true;
            APIAgent.Instance.Access(APIAccessId.WORLD_GET_MULTI_INFO_FROM_RESULT, this, "worldGetMultiInfoSuccess", "worldGetMultiInfoError", _param, true, false);
        }
        else
        {
            // Application.LoadLevel is Unity's legacy scene load by name.
            Application.LoadLevel("MEMain");
        }
    }
    private void worldGetMultiInfoSuccess()
    {
        Application.LoadLevel("MEMain");
    }
    /// <summary>
    /// When the call fails, no scene load is started from here.
    /// </summary>
    private void worldGetMultiInfoError()
    {
    }
    //==============================
    private void hpGaugeActive(string index)
    {
        // The index arrives as text. A non-numeric value throws FormatException, and an index
        // outside enemyList throws before any bar is shown.
        int _index = int.Parse(index);
        enemyList[_index].hpGaugeObj.SetActive(true);
        // The HP bars and frame start at zero fill and the type background at zero alpha, so they
        // become active but look empty. The appearance HP-animation state then takes over filling
        // them.
        enemyList[_index].enemyHpBar.GetComponent<UISprite>().fillAmount = 0.0f;
        enemyList[_index].enemyHpBar.SetActive(true);
        enemyList[_index].enemyHpBarRed.GetComponent<UISprite>().fillAmount = 0.0f;
        enemyList[_index].enemyHpBarRed.SetActive(true);
        enemyList[_index].enemyHpFrame.GetComponent<UISprite>().fillAmount = 0.0f;
        enemyList[_index].enemyHpFrame.SetActive(true);
        enemyList[_index].typeBg.GetComponent<UISprite>().alpha = 0.0f;
        enemyList[_index].typeBg.SetActive(true);
        enemyList[_index].enemyShadow.SetActive(true);
        enemyList[_index].state = gb2Enemy._ENEMY_STATE._ENEMY_STATE_APPEARANCE_HP_ANIM;
        
        changeTargetAnim(getTargetEnemy());

        // Moving the appearance sub-sequence on lets the enemy appearance flow continue after the
        // gauge is set up.
        subSeqEnemyAppearance = _SUBSEQ_ENEMY_APPEARANCE.FUNC;
    }
    //====================================================================================================
    private bool checkPuzzleDelete(int _x, int _y)
    {
        // The loop bounds, 8 columns by 6 rows, must match the sizes of the board arrays.
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                checkPzlHor[x][y] = false;
                checkPzlVar[x][y] = false;
            }
        }
        pzlDelCountHor = 0;
        pzlDelCountVar = 0;

        deletePzlCheckHor(_x, _y);
        deletePzlCheckVar(_x, _y);

        if ((pzlDelCountHor >= 3) || (pzlDelCountVar >= 3))
        {
            return true;
        }

        return false;
    }

    IEnumerator delaySoundBgm(float time, GameSoundManager._SOUND_BGM _bgm)
    {
        // The BGM starts only after the wait, so a zero time still defers it by at least one
        // frame.
        yield return new WaitForSeconds(time);
        GameSoundManager.Instance.playBGM(_bgm);
        yield break;
    }
    public IEnumerator delaySoundSE(float _time, GameSoundManager._SOUND_SE _type, bool _isSeStop = false)
    {
        // isSeStop is one field shared by every pending call. Its value when a wait ends decides
        // whether that sound plays, and each new call overwrites it.
        isSeStop = _isSeStop;
        yield return new WaitForSeconds(_time);
        if (!isSeStop)
        {
            GameSoundManager.Instance.playSE(_type, false, false, 3);
        }
        yield break;
    }

    private void getExp(int _exp)
    {
        getExpNum += _exp;
        // The save copy always mirrors the running total after each addition.
        getExpNumSave = getExpNum;
        Debug.Log("_exp = " + _exp);
    }
    private void getCoin(int _coin)
    {
        // Each coin amount is kept in the list, while getCoinNum counts drops rather than summing
        // them. The label pads to two digits, so 7 shows as "07" and 123 as "123".
        getCoinList.Add(_coin);
        getCoinNum++;
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GOLD_DROP, false, false, 3);
        questCoinNumLabel.GetComponent<UILabel>().text = String.Format("{0:00}", getCoinNum);
        Debug.Log("_coin = " + _coin);
    }



    private void getMonster(int _id)
    {
        // Each id is stored at the current count before the count is advanced, so ids stay in
        // pickup order.
        getMonsterIdArray[getMonsterNum] = _id;
        getMonsterNum++;
        questEggNumLabel.GetComponent<UILabel>().text = String.Format("{0:00}", getMonsterNum);
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_QUEST_EGG_GET, false, false, 3);
    }

    private void getTradeItem(int _id)
    {
        // Trade items are stored the same way and use the egg-get sound.
        getTradeItemIdArray[getTradeItemNum] = _id;
        getTradeItemNum++;
        questTradeItemNumLabel.GetComponent<UILabel>().text = String.Format("{0:00}", getTradeItemNum);
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_QUEST_EGG_GET, false, false, 3);
        Debug.Log("getTradeItem = " + _id);
    }

    private void puzzleMainInit()
    {
        // Only selection is unlocked; deleting, adding and dropping stay locked until the play
        // sequence releases them.
        puzzleSelectLock = false;
        puzzleDeleteLock = true;
        puzzleAddLock = true;
        puzzleDropLock = true;
        // The per-turn deletion total starts at zero; unitSkillChargeTurnEnd reads it in
        // multiplayer.
        pzlDelTotalCount = 0;
        mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
        mSeqPlay = _SUB_SEQ_PLAY_PUZZLE._SUB_SEQ_PLAY_PUZZLE_INIT;
        nowContinue = 0;
        ResumeSave(false);
    }

    private bool checkSelectPuzzle(int _x, int _y)
    {
        // A cell is selectable only if it holds a piece index, that piece is live, and
        // searchDownCheck returns -1. That is the same result dropCheckDorpPuzzle takes to mean
        // the piece has nowhere to fall.
        if (pzlMas[_x][_y].pzl != -1 && pzl[pzlMas[_x][_y].pzl].state == gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)
        {
            int _downNo = searchDownCheck(_x, _y);
            if (_downNo == -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every one of the 48 cells is tried in turn. When deletePzl and the chained bomb deletion
    /// remove any pieces, the count joins the turn total, and each eligible unit's piece counts are
    /// turned into damage and recovery.
    /// </summary>
    private void deleteCheckPuzzleDelete()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {

                pzlDelCountDelete = 0;

                pzlDelCountHor = 0;
                pzlDelCountVar = 0;
                deletePzl(x, y);

                // ボムを連鎖
                bomDeletePzl();

                if (pzlDelCountDelete > 0)
                {
                    pzlDelTotalCount += pzlDelCountDelete;

                 
                    List<APISocketParameterMultiCommandList> m_MultiCommandList = new List<APISocketParameterMultiCommandList>();
               
                    for (int i = 0; i < unitData.Length; i++)
                    {
                        gb2PlayerUnit uData = unitData[i];

                        // Units in the tutorial, with a sacrifice skill, or with bind turns
                        // remaining take no part and keep their counters.
                        if (uData.tutorialFlg)
                        {
                            continue;
                        }
                        // 生贄スキルがついている
                        if (uData.skillData.actionSkillSacrifice)
                        {
                            continue;
                        }
                        // 縛りスキル中
                        if (uData.badStatusBindTern > 0)
                        {
                            continue;
                        }
                        // A berserk unit with its chance active and no pieces this pass shows its
                        // full attack power. If it does have pieces, the next block zeroes its
                        // total and uses up the chance, so its damage comes from pieces alone.
                        if (uData.skillData.actionSkillBerserk)
                        {
                            if (uData.skillData.actionSkillBerserkChance)
                            {
                                if (uData.attackPzl <= 0 && uData.anotherAttackPzl <= 0)
                                {
                                    uData.totalAttack = uData.getAttackPower();
                                    uData.attackLabel.setAttackDamage(uData.totalAttack, false);
                                }
                            }
                        }

                        if (uData.attackPzl > 0 || uData.anotherAttackPzl > 0)
                        {
                            int tmp_attackDamage = 0;

                            if (uData.skillData.actionSkillBerserkChance)
                            {
                                uData.totalAttack = 0;
                                uData.skillData.actionSkillBerserkChance = false;
                            }



                            // ダメージ計算
                            if (uData.attackPzl > 0)
                            {
                                // attackPzl takes precedence; anotherAttackPzl counts only when
                                // attackPzl is 0.
                                tmp_attackDamage = getUnitAttackCalc(uData.getAttackPower(), uData.attackPzl, uData.enhancePzl, pzlCombo);
                                uData.totalAttack += tmp_attackDamage;
                            }
                            else if (uData.anotherAttackPzl > 0)
                            {
                                tmp_attackDamage = getUnitAttackCalc(uData.getAttackPower(), uData.anotherAttackPzl, uData.enhancePzl, pzlCombo);
                                if(uData.skillData.autoAnotherAttackRaito > 0)
                                {
                                    // A positive ratio scales the damage and truncates it, so 200
                                    // at 0.5 becomes 100.
                                    tmp_attackDamage = (int)(tmp_attackDamage * uData.skillData.autoAnotherAttackRaito);

                                }
                                uData.totalAttack += tmp_attackDamage;
                            }
                            // パーティスキルを反映
                            if (enemyList.Count > 1 && uData.skillData.autoAllAttack > 0)
                            {
                                // The ratio is applied to this cell's damage only, keeping the
                                // fraction until the final cast; a very small result can still
                                // become 0, which the floor of 1 below then catches.
                                uData.totalAttack -= tmp_attackDamage;
                                // The scaled per-hit damage replaces the unscaled one in the running
                                // total, so the value sent in multiplayer matches what was added.
                                tmp_attackDamage = (int)(tmp_attackDamage * (float)uData.skillData.autoAllAttack / _ENEMY_MIDDLE_SIZE);
                                uData.totalAttack += tmp_attackDamage;
                            }
                            // A unit that took part always shows, and sends, at least 1 damage.
                            if (uData.totalAttack < 1)
                            {
                                uData.totalAttack = 1;
                                tmp_attackDamage = 1;
                            }

                            // 回復量計算
                            uData.recover += getUnitRecoverCalc(uData.getMagic(), uData.recoverPzl, pzlCombo);
                            // Recovery from the calculation is clamped so the running value never
                            // goes negative.
                            if (uData.recover < 0)
                                uData.recover = 0;
                            uData.attackLabel.setAttackDamage(uData.totalAttack, false);


                            if (m_IsMultiPlay)
                            {
                                APISocketParameterMultiCommandList command = new APISocketParameterMultiCommandList();
                                // The command carries only this pass's damage, not the running
                                // total, and its recovery is always 0.
                                command.command.attack = tmp_attackDamage;
                                command.command.categoryType = APISocketMultiCommand.CATEGORY_TYPE.PUZZLE;
                                command.command.categoryId = 0;
                                command.command.attribute = new Dictionary<string, string>();
                                command.command.isCritical = false;
                                command.command.monsterId = unitData[i].monsterID;

                                int target = getAttackEnemyTarget();
                                // When no target is left, index 0 is sent so the command is still
                                // valid.
                                if (target == -1)
                                {
                                    //クリア条件満たしてる、もう敵は居ないぞ
                                    target = 0;
                                }
                                command.command.targetIndex = target;
                                command.command.recovery = 0;
                                m_MultiCommandList.Add(command);
                            }


                            // 初期化
                            uData.attackPzl = 0;
                            // Counters are cleared after use, so the next cell's pass counts only
                            // newly deleted pieces.
                            uData.anotherAttackPzl = 0;
                            uData.enhancePzl = 0;
                            uData.recoverPzl = 0;
                        }
                    }
                    if (m_IsMultiPlay)
                    {
                        // The commands built for this cell are sent together as one list.
                        m_MultiPlayMain.Send_MULTI_COMMAND(m_MultiCommandList);
                    }
                    // Combos 1 to 5 map to consecutive sound entries: combo 3 plays _EGG_BREAK_1 +
                    // 2. Combos of 6 and above all use _EGG_BREAK_6, so this relies on the enum
                    // values being consecutive.
                    if (pzlCombo >= 6)
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._EGG_BREAK_6, false, false, 3);
                    }
                    else
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._EGG_BREAK_1 + (pzlCombo - 1), false, false, 3);
                    }

                    // The combo label appears only from 2 onward. It bounces up 30 units, and a
                    // second tween starting 0.1 s later brings it back.
                    if (pzlCombo > 1)
                    {
                        comboLabel.SetActive(true);
                        comboNumLabel.gameObject.SetActive(true);
                        comboLabelSprite.gameObject.SetActive(true);
                        comboNumLabel.text = pzlCombo.ToString();
                        iTween.MoveTo(comboLabel, iTween.Hash("y", comboLabel.transform.localPosition.y + 30, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(comboLabel, iTween.Hash("y", comboLabel.transform.localPosition.y, "time", 0.1f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));

                        // Any pending setActiveDelay coroutine is stopped before a new one starts,
                        // so only the latest one runs.
                        if (comboActiveCoroutine != null)
                        {
                            StopCoroutine(comboActiveCoroutine);
                        }
                        comboActiveCoroutine = setActiveDelay(2, comboLabel, false);
                        StartCoroutine(comboActiveCoroutine);
                    }
                }
            }
        }
        // The cross-bomb sound plays at most once, after the whole board has been scanned, and its
        // flag is then cleared.
        if (crossBomDeleteSe)
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EGG_BOM_DELETE, false, false, 3);
            crossBomDeleteSe = false;
        }
    }

    private void addChainCount(int _add)
    {
        pzlCombo += _add;

        // maxChainCount keeps the highest combo reached, even after pzlCombo is later reset.
        if (maxChainCount < pzlCombo)
        {
            maxChainCount = pzlCombo;
        }
    }

    private void dropCheckDorpPuzzle()
    {
        // Move marks are cleared so that only pieces moved by this pass are flagged.
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                checkMovePzl[x][y] = false;
            }
        }

        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                if (pzlMas[x][y].pzl != -1)
                {
                    // Row 0 is skipped because it has no row below it.
                    if (y - 1 >= 0)
                    {
                        int _downNo = searchDownCheck(x, y);
                        if (_downNo != -1)
                        {
                            // The piece tweens toward the screen position of the cell it lands in.
                            // The board then records the piece in that cell, marks it as moved,
                            // and empties the cell it left.
                            pzl[pzlMas[x][y].pzl].setMove(pzlMas[x][_downNo].x, pzlMas[x][_downNo].y, puzzleMoveSpped, gb2Puzzle._PZL_STATE._PZL_STATE_DROP, false);
                            pzlMas[x][_downNo].pzl = pzlMas[x][y].pzl;
                            checkMovePzl[x][_downNo] = true;

                            pzlMas[x][y].pzl = -1;
                            pzlMas[x][y].selectNo = 0;
                        }
                    }
                }
            }
        }
        // Refilling happens only after every column has settled.
        addPuzzle();
        //チュートリアルの時だけ　プレイヤーのピースを降ってくる形に
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1)
        {
            // In the first tutorial each drop passes the running counter, then advances it, so
            // successive drops get successive egg setups.
            setTutorial1EggType(tutorialDropEggCount);
            tutorialDropEggCount++;
        }
    }

    private void unitSkillChargeTurnEnd()
    {
        if (m_IsMultiPlay)
        {
            // In multiplayer, a turn that deleted no pieces charges no skills; in single play
            // every turn charges them.
            if (pzlDelTotalCount <= 0)
            {
                return;
            }
        }

        // スキルチャージ
        for (int i = 0; i < unitData.Length; i++)
        {
            // Every unit gains one charge step, including units that were skipped when damage was
            // dealt.
            unitData[i].skillCharge(1);
        }
    }
}
