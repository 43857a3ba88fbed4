/*
 * Runs one frame of an enemy's action as a state machine keyed on mSeqEnemyAct: each call handles
 * exactly one case, and waiting cases (mask fades, timers, animations, falling pieces) stay put
 * until their condition holds. An action goes through setup and an optional name banner with a
 * front mask fade, then an effect wait and setEnemyAction. It then runs one of the action kinds:
 * block conversion, bind, silence, skill cancel, egg colour change or poison, followed by normal
 * hits with auto-skill guards. The cases share the enemyList[actEnemy] entry, the
 * enemySkillEffectWait timer, the front mask alpha and a set of per-action flags, and END reads
 * those flags to choose tutorials and a shuffle. END2 returns control to the outer mSeq sequence
 * and calls ResumeSave.
 */
using UnityEngine;

/// <summary>
/// ゲームバトル2 動作シナリオ_敵の行動_メイン
/// </summary>
public partial class GameBattle2 : MonoBehaviour
{

  /// <summary>
  /// 敵の行動_メイン
  /// </summary>
  private void enemyAttackMain()
  {
    //自分が攻撃対象かのチェック
    bool isAttackTarget = false;
    // Recomputed on every call. In multiplayer, the local player is a target only when APIAgent's
    // userId appears in targetUserIds; a null list leaves it false. Single play always counts as a
    // target.
    if (m_IsMultiPlay && enemyList [actEnemy].targetUserIds != null) {
      foreach (int userId in enemyList[actEnemy].targetUserIds) {
        if (APIAgent.Instance.userId == userId) {
          isAttackTarget = true;
          break;
        }
      }
    } else if (!m_IsMultiPlay) {
      //1人Playの場合は必ず踏んでるので攻撃対象はtrueになる
      isAttackTarget = true;
    }

    // Only one case runs per call. Cases that set mSeqEnemyAct take effect on the next call, so
    // even an instant path such as INIT → NAME_INIT → EFFECT_INIT costs one frame per step.
    switch(mSeqEnemyAct)
    {
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_INIT:
        // Resets the per-action flags so END only reacts to what this action did.
        // enemyLifeBlockAttackFlg is not cleared here; END clears it.
        enemyList[actEnemy].EnemyLightState = gb2Enemy._ENEMY_LIGHT_STATE._INIT;
        enemyBlockAttackFlg = false;
        enemyBindAttackFlg = false;
        enemySilenceAttackFlg = false;
        enemyShuffleCheckFlg = false;
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NAME_INIT;
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NAME_INIT:
        // A banner is shown only when checkActionName allows it; otherwise the action skips the
        // banner and mask states and goes straight to EFFECT_INIT.
        if(enemyList[actEnemy].checkActionName())
        {
          string bossName = enemyList[actEnemy].setActionName();
          enemySkillNameText.GetComponent<UILabel>().text = bossName;
          // Picks the banner size from the name length. Up to 9 characters gives a 312-wide
          // background and 300-wide label; longer names give 511 and 500. For example, a
          // 12-character name gets the 511/500 pair, and the label is always 12 narrower than the
          // background.
          if(bossName.Length <= 9)
          {
            enemySkillNameBG.GetComponent<UISprite>().width = 312;
            enemySkillNameText.GetComponent<UILabel>().width = 300;
          }
          else
          {
            enemySkillNameBG.GetComponent<UISprite>().width = 511;
            enemySkillNameText.GetComponent<UILabel>().width = 500;
          }
          // Called after the width is set so the sprite is resized from the new width.
          enemySkillNameBG.GetComponent<UISprite>().MakePixelPerfect();

          // Stops any tween still running on the banner, such as END's shrink from a previous
          // action, before resetting x scale to 0 and growing it to 1 over 0.1 seconds.
          iTween.Stop(enemySkillName);
          enemySkillName.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
          enemySkillName.SetActive(true);
          iTween.ScaleTo(enemySkillName,iTween.Hash("x",1.0f,"time",0.1f,"islocal",true,"easetype", iTween.EaseType.linear));

          // Turns the front mask on; the NAME case then fades its alpha up to 0.7.
          ActiveFrontMask(true);

          // While the banner shows, the enemy object is moved under GamePanel on the Camera1 layer
          // with depth 26. It is hidden here and shown again on the first frame of the NAME fade.
          // The NAME case restores the enemyPanel/EnemyCamera/-7 setup.
          enemyList[actEnemy].obj.transform.parent=GamePanel.transform;
          enemyList[actEnemy].obj.layer=LayerMask.NameToLayer("Camera1");
          enemyList[actEnemy].obj.GetComponent<UITexture>().depth=26;
          enemyList[actEnemy].obj.SetActive(false);
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NAME;
        }
        else
        {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT_INIT;
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NAME:
        // Fades the mask in at 5 alpha per second. Starting from 0 it reaches 0.7 in about 0.14 s;
        // at 60 fps each frame adds about 0.083, so it takes about 9 frames.
        if(uiFrontMaskTexture.alpha < 0.7f)
        {
          if(!enemyList[actEnemy].obj.activeSelf)
          {
            enemyList[actEnemy].obj.SetActive(true);
          }
          uiFrontMaskTexture.alpha += Time.deltaTime*5.0f;
        }
        else
        {
          // Clamps the overshoot from the last fade step to exactly 0.7. The mask then holds until
          // checkEnemyState reports no enemy left in ACTION_NAME.
          uiFrontMaskTexture.alpha = 0.7f;
          if(checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_ACTION_NAME) == 0)
          {
            // Puts the enemy back under enemyPanel with its normal layer and depth. It is hidden
            // again for one frame; MASK_FADEOUT reactivates it on its first call.
            enemyList[actEnemy].obj.transform.parent=enemyPanel.transform;
            enemyList[actEnemy].obj.layer=LayerMask.NameToLayer("EnemyCamera");
            enemyList[actEnemy].obj.GetComponent<UITexture>().depth=-7;
            enemyList[actEnemy].obj.SetActive(false);
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_MASK_FADEOUT;
          }
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_MASK_FADEOUT:
        if(!enemyList[actEnemy].obj.activeSelf)
        {
          enemyList[actEnemy].obj.SetActive(true);
        }
        // Fades out at 7 alpha per second, so 0.7 takes about 0.1 s. It then clamps to 0 and
        // deactivates the mask object before moving on to the effect.
        if(uiFrontMaskTexture.alpha > 0.0f)
        {
          uiFrontMaskTexture.alpha -= Time.deltaTime*7.0f;
        }
        else
        {
          uiFrontMaskTexture.alpha = 0.0f;
          uiFrontMask.SetActive(false);
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT_INIT;
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT_INIT:
        enemyList[actEnemy].obj.SetActive(true);    //オーバーディスチャージで一旦非表示にしていたので復帰
        // This case never changes mSeqEnemyAct itself, so leaving EFFECT_INIT depends on
        // setEnemyEffect or other code. It is reached both after the banner and directly when
        // there is no banner.
        setEnemyEffect();
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EFFECT:
        // Counts down whatever value enemySkillEffectWait holds when this state is entered. A
        // value already at or below 0 passes on the first call.
        enemySkillEffectWait -= Time.deltaTime;
        if (enemySkillEffectWait <= 0.0f) {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION;
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_ACTION:
        // As with EFFECT_INIT, this case leaves mSeqEnemyAct unchanged; the next action state
        // depends on setEnemyAction or other code.
        setEnemyAction();
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT:
        // A player who is not a target skips the guard effect but still goes through BLOCK_CHANGE,
        // where only the effects aimed at the other targeted players are played.
        if (!isAttackTarget) {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE;
        } else {
          // With the block guard auto skill, the STONE_BARRIER start effect plays first.
          // BLOCK_CHANGE still runs afterwards, but then it does not set the block tutorial or
          // shuffle flags.
          if (autoSkillBlockGuard) {
            autoSkillStartEffectType = (int)gb2PuzzleChainMaster.GB2_AUTO_SKILL_EFFECT_TYPE.STONE_BARRIER;
            initAutoSkillStartEffect();
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_EFFECT;
          } else {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE;
          }
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_EFFECT:
        // Polled every frame; mainAutoSkillStartEffect returning true means the start effect is
        // done.
        if (mainAutoSkillStartEffect()) {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE;
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE:
        //ブロック変換
        int i = 0;
        // indexx and indexy keep the last converted cell after the loop, and that cell is passed
        // to the tutorial below.
        int indexx = 0;
        int indexy = 0;

        //作ってはいけない場所を初期化
        for(int tempX = 0;tempX < 8;tempX++)
        {
          // Clears the whole 8×6 checkCreateBlock grid so that only cells picked during this
          // action are marked.
          for(int tempY = 0;tempY < 6;tempY++)
          {
            checkCreateBlock[tempX][tempY] = false;
          }
        }

        //攻撃対象の場合のみ
        while (isAttackTarget && i < enemyList [actEnemy].aiBlockNum) {

          // The loop runs aiBlockNum times, and only for a target. Each branch adds exactly one to
          // i, so an aiBlockNum of 0 or less converts nothing. The cross pattern draws one cell
          // and then tries that cell and its four neighbours.
          if (enemyList [actEnemy].aiBlockType == (int)masterDataManager.ENEMY_AI_BLOCK_PATTERN.ENEMY_AI_BLOCK_PATTERN_CROSS) {
            
            SELECT_MAS_INDEX tempIndex;

            //捨て石指定が合った場合の抽選設定
            if (enemyList [actEnemy].aiBlockType == (int)masterDataManager.ENEMY_AI_BLOCK_PATTERN.ENEMY_AI_BLOCK_PATTERN_ATTRIBUTE) {
              // The attribute from getActionTargetAttribute is used only when aiBlockType equals
              // the ATTRIBUTE pattern; otherwise 0 is passed to lotChangeBlockEgg.
              tempIndex = lotChangeBlockEgg (enemyList [actEnemy].getActionTargetAttribute (), true, enemyList [actEnemy].aiBlockLife);
            } else {
              tempIndex = lotChangeBlockEgg (0, true, enemyList [actEnemy].aiBlockLife);
            }

            //ブロック変換
            indexx = tempIndex.indexX;
            indexy = tempIndex.indexY;
            
            // The draw can return -1 for a coordinate, and then no cell is marked. The effect
            // calls below are guarded only by checkChangeEggBlock.
            if (indexx != -1 && indexy != -1) {
              checkCreateBlock[indexx][indexy] = true;
            }

            //ブロック変化(変身以外) 攻撃ブロック変化エフェクト
            if (checkChangeEggBlock (indexx, indexy)) {
              // One attack effect flies from the enemy's world position to the piece at that cell.
              // The piece index is also passed so the effect targets that block.
              setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().x, pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().y, pzlMas [indexx] [indexy].pzl);
            }

            
            // The neighbours are checked one by one. For example, a centre of (3,2) also tries
            // (2,2), (4,2), (3,1) and (3,3), so one iteration can fire up to five effects.
            if (checkChangeEggBlock (indexx - 1, indexy)) {
              setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                pzl [pzlMas [indexx - 1] [indexy].pzl].getWorldPos ().x, pzl [pzlMas [indexx - 1] [indexy].pzl].getWorldPos ().y, pzlMas [indexx - 1] [indexy].pzl);
            }

            if (checkChangeEggBlock (indexx + 1, indexy)) {
              setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                pzl [pzlMas [indexx + 1] [indexy].pzl].getWorldPos ().x, pzl [pzlMas [indexx + 1] [indexy].pzl].getWorldPos ().y, pzlMas [indexx + 1] [indexy].pzl);
            }

            if (checkChangeEggBlock (indexx, indexy - 1)) {
              setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                pzl [pzlMas [indexx] [indexy - 1].pzl].getWorldPos ().x, pzl [pzlMas [indexx] [indexy - 1].pzl].getWorldPos ().y, pzlMas [indexx] [indexy - 1].pzl);
            }

            if (checkChangeEggBlock (indexx, indexy + 1)) {
              setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                pzl [pzlMas [indexx] [indexy + 1].pzl].getWorldPos ().x, pzl [pzlMas [indexx] [indexy + 1].pzl].getWorldPos ().y, pzlMas [indexx] [indexy + 1].pzl);
            }
            i++;
          } else if (enemyList [actEnemy].aiBlockType == 4) {    //指定ラインを攻撃ブロックに変換
            if (enemyList [actEnemy].getActionTarget () == 1) {
              indexx = enemyList [actEnemy].aiLotTargetNum - 1;
              indexy = i;
            } else {
              indexx = i;
              indexy = enemyList [actEnemy].aiLotTargetNum - 1;
            }
            if (indexx != -1 && indexy != -1) {
              checkCreateBlock [indexx] [indexy] = true;
            }
            // pzlMas is indexed here without any range check. aiLotTargetNum must therefore select
            // a line inside the 8×6 grid, and aiBlockNum must not exceed that line's length.
            setEnemyBlockAttack (enemyList [actEnemy].getWorldPos ().x, enemyList [actEnemy].getWorldPos ().y,
            pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().x, pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().y, pzlMas [indexx] [indexy].pzl);

            i++;
          } else {
            //捨て石指定が合った場合の抽選設定
            SELECT_MAS_INDEX tempIndex;


            // The default pattern converts one drawn cell per iteration: attribute-limited when
            // aiBlockType is ATTRIBUTE, any piece otherwise.
            if (enemyList [actEnemy].aiBlockType == (int)masterDataManager.ENEMY_AI_BLOCK_PATTERN.ENEMY_AI_BLOCK_PATTERN_ATTRIBUTE) {
              //属性指定
              tempIndex = lotChangeBlockEgg (enemyList [actEnemy].getActionTargetAttribute (), true, enemyList [actEnemy].aiBlockLife);
            } else {
              //全種
              tempIndex = lotChangeBlockEgg (0, true, enemyList [actEnemy].aiBlockLife);
            }

            //ブロック変換
            indexx = tempIndex.indexX;
            indexy = tempIndex.indexY;


            if (indexx != -1 && indexy != -1) {
              checkCreateBlock [indexx] [indexy] = true;
            }

            //ブロック変換してないとき攻撃ブロック変換エフェクト
            setEnemyBlockAttack (enemyList [actEnemy].getWorldPos ().x, enemyList [actEnemy].getWorldPos ().y,
            pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().x, pzl [pzlMas [indexx] [indexy].pzl].getWorldPos ().y, pzlMas [indexx] [indexy].pzl);

            i++;
          }
        }

        //攻撃対象の場合かつ、補助の独楽を持っていない場合に変更
        if (isAttackTarget && !autoSkillBlockGuard) {
          // Runs only when this player took the blocks unguarded. It records the last converted
          // cell for the tutorial and raises the flags END reads; aiBlockLife above 1 also
          // requests the level-2 block tutorial.
          guiTutorialQuestResult.BlockEggX = indexx;
          guiTutorialQuestResult.BlockEggY = indexy;
          enemyBlockAttackFlg = true;
          if(enemyList[actEnemy].aiBlockLife > 1){
            enemyLifeBlockAttackFlg = true;
          }
          enemyShuffleCheckFlg = true;
        }

        // Other targeted players get only a visual effect toward their on-screen position. The
        // piece index is -1 because no local piece is involved; the local user and ids with no
        // player object are skipped.
        if (m_IsMultiPlay && enemyList [actEnemy].targetUserIds != null) {
          foreach (int userId in enemyList[actEnemy].targetUserIds) {
            if (APIAgent.Instance.userId != userId) {
              gb2MultiPlayer player = m_MultiPlayMain.GetMultiPlayerByUserId(userId);
              if (null != player) {
                //攻撃エフェクト発生
                setEnemyBlockAttack (enemyList[actEnemy].getWorldPos ().x, enemyList[actEnemy].getWorldPos ().y,
                  player.getWorldPos().x, player.getWorldPos().y, -1);
              }
            }
          }
        }
        
        // BLOCK_CHANGE_WAIT does nothing in this method, so the sequence stays there until other
        // code moves it on.
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_WAIT;
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_WAIT:
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT_INIT:
        // A non-target skips the barrier animation and goes on to wait for pieces to settle.
        if (!isAttackTarget) {
          //攻撃対象でなかったので行動終了
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_END;
        } else {
          //AutoSkill_StoneBarrierドロップエフェクト
          autoSkillStoneBarrierAnime = (GameObject)Instantiate (Resources.Load ("Quest/AutoSkillEffect/StoneBarrierSpriteStudio"));
          // The stone barrier animation is created from Resources under GamePanel at (0, -122,
          // -30). It starts from frame 0 and plays once, and its sound effect plays with it.
          autoSkillStoneBarrierAnime.transform.parent = GamePanel.transform;
          autoSkillStoneBarrierAnime.transform.localPosition = new Vector3 (0.0f, -122.0f, -30.0f);
          autoSkillStoneBarrierAnime.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
          autoSkillStoneBarrierAnime.SetActive (true);
          autoSkillStoneBarrierAnime.GetComponent<SsSprite> ().AnimFrame = 0.0f;
          autoSkillStoneBarrierAnime.GetComponent<SsSprite> ().Play ();
          autoSkillStoneBarrierAnime.GetComponent<SsSprite> ().PlayCount = 1;
          
          GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_BLOCK_GUARD,false,false,3);

          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT;
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT:
        // Polled until the single play finishes. Clearing the reference after Destroy leaves no
        // handle to a destroyed object.
        if (autoSkillStoneBarrierAnime.GetComponent<SsSprite> ().IsAnimationFinished ()) {
          autoSkillStoneBarrierAnime.SetActive (false);
          Destroy (autoSkillStoneBarrierAnime);
          autoSkillStoneBarrierAnime = null;

          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_END;
        }
        break;


      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_END:
        //パネルが全部落ちきるまで待ち
        if (allCheckPzlState (gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)) {
          if (enemyList [actEnemy].getTernAttack () > 0) {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
          } else {
            //特殊は次のステップへ
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
          }
        }
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK:
        // For a non-target, the turn attack is zeroed and a 1 s wait starts. Because getTernAttack
        // is then 0, END_WAIT goes to END instead of looping back here.
        enemyList[actEnemy].setAttack(!isAttackTarget);
        if (!isAttackTarget) {
          //攻撃対象でない場合は自分の処理終了
          enemyList [actEnemy].setTernAttack (0);
          enemySkillEffectWait = 1.0f;
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
        } else {
          // Records this enemy's floor index once per list, except during the enemies' first
          // attack.
          if (!enemyFirstAttack && !turnAttackEnemyList.Contains (enemyList [actEnemy].indexInFloorEnemyList)) {
            turnAttackEnemyList.Add (enemyList [actEnemy].indexInFloorEnemyList);
          }

          //ここから
          if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_TUTORIAL1 && guiTutorialQuestResult.pzlTutorial1Step == GUITutorialQuestResult._PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER) {
            // Tells the tutorial that the enemy attacked, only in tutorial mode 1 at the
            // skill-recover step.
            guiTutorialQuestResult.EnemyAttack = true;
          }
          //ここまで

          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK_END;
        }
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK_END:
        // Damage waits until checkEnemyState reports no enemy in the ATTACK state.
        if(checkEnemyState(gb2Enemy._ENEMY_STATE._ENEMY_STATE_ATTACK) == 0)
        {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_CHECK;
        }
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_CHECK:
        // At most one auto skill fires per hit, in this priority order: damage defense always;
        // instant-death guard when the hit is at least maxHp; konjou when the hit is at least the
        // current hp. For example, with maxHp 1000 and hp 300, a 500 hit fails the first test (500
        // < 1000) and triggers konjou if the player has it.
        if (bAutoSkillDamageDefense) {
          //ダメージ軽減を持っていたら
          autoSkillStartEffectType = (int)gb2PuzzleChainMaster.GB2_AUTO_SKILL_EFFECT_TYPE.RED_AND_BLUE_BOSS_BATTLE_CHANCE;
          initAutoSkillStartEffect ();
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_EFFECT;
        }else if(enemyList[actEnemy].getTernAttack() >= playerData.maxHp && bAutoSkillInstantDeathGuard) {
          //現在位置の敵の攻撃でHPがMAXいっぱいなら
          autoSkillStartEffectType = (int)gb2PuzzleChainMaster.GB2_AUTO_SKILL_EFFECT_TYPE.INSTANT_DEATH_GUARD;
          initAutoSkillStartEffect ();
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_EFFECT;
        } else if (bAutoSkillKonjou && enemyList [actEnemy].getTernAttack () >= playerData.hp) {
          //現在位置の敵の攻撃で戦闘続行出来る状態だったら
          autoSkillStartEffectType = (int)gb2PuzzleChainMaster.GB2_AUTO_SKILL_EFFECT_TYPE.KONJOU;
          initAutoSkillStartEffect ();
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_EFFECT;
        } else {
          // This path keeps enemySkillEffectWait unchanged, while the guard path below sets it to
          // 1 s before damage.
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE;
        }
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_EFFECT:
        if (mainAutoSkillStartEffect ()) {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT_INIT;
        }
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT_INIT:
        // The instant-death guard uses its own barrier prefab; every other type uses the common
        // one. Both are placed at (0, 288, -30) and play once.
        if (autoSkillStartEffectType == (int)gb2PuzzleChainMaster.GB2_AUTO_SKILL_EFFECT_TYPE.INSTANT_DEATH_GUARD) {
          //AutoSkill_Barrierエフェクト
          autoSkillBarrierAnime = (GameObject)Instantiate (Resources.Load ("Quest/AutoSkillEffect/AutoBarrier2SpriteStudio"));
        } else {
          //AutoSkill_Barrierエフェクト
          autoSkillBarrierAnime = (GameObject)Instantiate (Resources.Load ("Quest/AutoSkillEffect/AutoBarrierSpriteStudio"));
        }
        autoSkillBarrierAnime.transform.parent = GamePanel.transform;
        autoSkillBarrierAnime.transform.localPosition = new Vector3 (0.0f, 288.0f, -30.0f);
        autoSkillBarrierAnime.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
        autoSkillBarrierAnime.SetActive (true);
        autoSkillBarrierAnime.GetComponent<SsSprite> ().AnimFrame = 0.0f;
        autoSkillBarrierAnime.GetComponent<SsSprite> ().Play ();
        autoSkillBarrierAnime.GetComponent<SsSprite> ().PlayCount = 1;

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AUTO_SKILL_BARRIER,false,false,3);

        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT;
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT:
        // After the barrier animation ends it is destroyed, and a 1 s wait is set for
        // PLAYER_DAMAGE_END.
        if (autoSkillBarrierAnime.GetComponent<SsSprite> ().IsAnimationFinished ()) {
          autoSkillBarrierAnime.SetActive (false);
          Destroy (autoSkillBarrierAnime);
          autoSkillBarrierAnime = null;
          enemySkillEffectWait = 1.0f;
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE;
        }
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE:
        // Applies one hit of getTernAttack to the player and uses up one of aiAttackNum.
        enemyAttackDamage(actEnemy,enemyList[actEnemy].getTernAttack());
        enemyList[actEnemy].aiAttackNum--;
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE_END;
        break;
      
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE_END:
        // After the wait, remaining hits loop back through NORMAL_ATTACK, so the auto-skill check
        // runs again for each hit. For example, aiAttackNum 3 gives three damage passes; with 1 it
        // goes straight to END.
        enemySkillEffectWait -= Time.deltaTime;
        if(enemySkillEffectWait <= 0.0f){
          if(enemyList[actEnemy].aiAttackNum > 0)
          {
            //複数攻撃だったので繰り返す
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
          }
          else
          {
            //複数回攻撃終了なら次のステップへ
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
          }
        }
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_BIND:
        if (isAttackTarget) {
          // Random bind keeps drawing with getUnitSkillTarget until aiLotTargetNum units are
          // accepted or 999999 draws pass. A draw of -1 is skipped. For example, aiLotTargetNum 2
          // stops after the second accepted unit.
          if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_RANDOM) {
            //抽選
            int unitLotNum = enemyList [actEnemy].aiLotTargetNum;
            int lotCnt = 0;
            for (int i2 = 0; i2 < 999999; i2++) {
              int targetMemberIndex = getUnitSkillTarget ();
              if (targetMemberIndex != -1) {
                //夜叉王のユニットチェック
                bool lotFlg = true;
                // A unit already marked enemySkillHit is rejected, so the same unit is not
                // accepted twice; the mark is set below and not cleared in this method.
                if (unitData [targetMemberIndex].enemySkillHit) {
                  lotFlg = false;
                }

                // An attribute or tribe of 0 means no filter; a nonzero value must match the unit
                // exactly.
                int attribute1 = enemyList [actEnemy].getActionAttribute ();
                if (attribute1 != 0) {
                  //属性指定
                  if (attribute1 != (int)unitData [targetMemberIndex].attribute) {
                    lotFlg = false;
                  }
                }

                int attribute2 = enemyList [actEnemy].getActionTribe ();
                if (attribute2 != 0) {
                  //タイプ指定
                  if (attribute2 != (int)unitData [targetMemberIndex].tribe) {
                    lotFlg = false;
                  }
                }

                //抽選フラグを立てる
                if (lotFlg) {
                  setEnemyBindAttack (targetMemberIndex, actEnemy,
                    unitData [targetMemberIndex].getWorldPos ().x, unitData [targetMemberIndex].getWorldPos ().y);
                  enemyBindAttackFlg = true;

                  unitData [targetMemberIndex].enemySkillHit = true;
                  lotCnt++;
                }
              }
              //指定数に達したら終了
              if (lotCnt >= unitLotNum) {
                break;
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_ONE_LINE) {
            // One-line bind applies to every unit passing the attribute/tribe filter. It does not
            // check or set enemySkillHit.
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              //夜叉王のユニットチェック
              bool lotFlg = true;

              gb2PlayerUnit target = unitData [i3];

              int attribute = enemyList [actEnemy].getActionAttribute ();
              if (attribute != 0) {
                //属性指定
                if (attribute != (int)target.attribute) {
                  lotFlg = false;
                }
              }

              int tribe = enemyList [actEnemy].getActionTribe ();
              if (tribe != 0) {
                //タイプ指定
                if (tribe != (int)target.tribe) {
                  lotFlg = false;
                }
              }

              //抽選フラグを立てる
              if (lotFlg) {
                setEnemyBindAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
                enemyBindAttackFlg = true;
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.TARGET) {
            // TARGET binds every unit except index 0.
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              if (i3 != 0) {
                //任意対象はリーダー以外に対しての攻撃とする
                setEnemyBindAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
                enemyBindAttackFlg = true;
              }
            }
          }
        }

        // Other targeted players get only the visual bind effect; the member index -1 marks it as
        // not a local unit.
        if (m_IsMultiPlay && enemyList [actEnemy].targetUserIds != null) {
          foreach (int userId in enemyList[actEnemy].targetUserIds) {
            if (APIAgent.Instance.userId != userId) {
              gb2MultiPlayer player = m_MultiPlayMain.GetMultiPlayerByUserId(userId);
              if (null != player) {
                //攻撃エフェクト発生
                setEnemyBindAttack (-1, actEnemy,
                  player.getWorldPos().x, player.getWorldPos().y);
              }
            }
          }
        }

        // Always waits 1 s in END_WAIT, even when nothing was bound.
        enemySkillEffectWait = 1.0f;
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_SILENT:
        if (isAttackTarget) {
          // Works like bind but uses setEnemySilenceAttack and raises enemySilenceAttackFlg.
          if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_RANDOM) {
            //抽選
            int unitLotNum = enemyList [actEnemy].aiLotTargetNum;
            int lotCnt = 0;
            for (int i2 = 0; i2 < 999999; i2++) {
              int targetMemberIndex = getUnitSkillTarget ();
              if (targetMemberIndex != -1) {
                //夜叉王のユニットチェック
                bool lotFlg = true;
                if (unitData [targetMemberIndex].enemySkillHit) {
                  lotFlg = false;
                }

                int attribute1 = enemyList [actEnemy].getActionAttribute ();
                if (attribute1 != 0) {
                  //属性指定
                  if (attribute1 != (int)unitData [targetMemberIndex].attribute) {
                    lotFlg = false;
                  }
                }

                int attribute2 = enemyList [actEnemy].getActionTribe ();
                if (attribute2 != 0) {
                  //タイプ指定
                  if (attribute2 != (int)unitData [targetMemberIndex].tribe) {
                    lotFlg = false;
                  }
                }

                //抽選フラグを立てる
                if (lotFlg) {
                  setEnemySilenceAttack (targetMemberIndex, actEnemy,
                    unitData [targetMemberIndex].getWorldPos ().x, unitData [targetMemberIndex].getWorldPos ().y);
                  enemySilenceAttackFlg = true;

                  unitData [targetMemberIndex].enemySkillHit = true;
                  lotCnt++;
                }
              }
              //指定数に達したら終了
              if (lotCnt >= unitLotNum) {
                break;
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_ONE_LINE) {
            // Unlike bind, this branch calls the getters again for each test instead of caching
            // them; the filtering rule is the same.
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              //夜叉王のユニットチェック
              bool lotFlg = true;
              
              if (enemyList [actEnemy].getActionAttribute () != 0) {
                //属性指定
                if (enemyList [actEnemy].getActionAttribute () != (int)unitData [i3].attribute) {
                  lotFlg = false;
                }
              }
              
              if (enemyList [actEnemy].getActionTribe () != 0) {
                //タイプ指定
                if (enemyList [actEnemy].getActionTribe () != (int)unitData [i3].tribe) {
                  lotFlg = false;
                }
              }
              
              //抽選フラグを立てる
              if (lotFlg) {
                setEnemySilenceAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
                enemySilenceAttackFlg = true;
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.TARGET) {
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              if (i3 != 0) {
                //任意対象はリーダー以外に対しての攻撃とする
                setEnemySilenceAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
                enemySilenceAttackFlg = true;
              }
            }
          }
        }
        
        if (m_IsMultiPlay && enemyList [actEnemy].targetUserIds != null) {
          foreach (int userId in enemyList[actEnemy].targetUserIds) {
            if (APIAgent.Instance.userId != userId) {
              gb2MultiPlayer player = m_MultiPlayMain.GetMultiPlayerByUserId(userId);
              if (null != player) {
                //攻撃エフェクト発生
                setEnemySilenceAttack (-1, actEnemy,
                  player.getWorldPos().x, player.getWorldPos().y);
              }
            }
          }
        }

        enemySkillEffectWait = 1.0f;
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_ASSIST_CANCEL:
        // Skill cancel plays no multiplayer effects and sets no wait; it goes straight to END.
        if (!isAttackTarget) {
          //攻撃対象でない場合は自分の行動終了
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        } else {
          if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_RANDOM) {
            //抽選
            int unitLotNum = enemyList[actEnemy].aiLotTargetNum;
            // Makes at most min(aiLotTargetNum, unitData.Length) draws, for example 5 draws for
            // aiLotTargetNum 7 with 5 units. Draws are not filtered by enemySkillHit, attribute or
            // tribe, and a draw of -1 still uses up one try.
            for(int i2 = 0; i2 < unitLotNum; i2++)
            {
              if(i2 >= unitData.Length){
                //抽選数以上に抽選していたら抜ける
                break;
              }
              
              int targetMemberIndex = getUnitSkillTarget();
              if(targetMemberIndex != -1)
              {
                //スキル使用不可を設定
                unitData[targetMemberIndex].downSkillDataParam(9999);
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_ONE_LINE) {
            // One-line cancel passes 9999 to downSkillDataParam for each unit matching the
            // attribute/tribe filter.
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              //夜叉王のユニットチェック
              bool lotFlg = true;

              gb2PlayerUnit target = unitData [i3];

              int attribute = enemyList [actEnemy].getActionAttribute ();
              if (attribute != 0) {
                //属性指定
                if (attribute != (int)target.attribute) {
                  lotFlg = false;
                }
              }

              int tribe = enemyList [actEnemy].getActionTribe ();
              if (tribe != 0) {
                //タイプ指定
                if (tribe != (int)target.tribe) {
                  lotFlg = false;
                }
              }

              if (lotFlg) {
                //スキル使用不可を設定
                target.downSkillDataParam (9999);
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.TARGET) {
            // TARGET cancel skips index 0, as in bind.
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              if (i3 != 0) {
                //スキル使用不可を設定
                unitData [i3].downSkillDataParam (9999);
              }
            }
          }
          
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        }
        break;
      // Non-targets skip the colour change and end their action.
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EGG_CHANGE:
        if (!isAttackTarget) {
          //攻撃対象でない場合は自分の行動終了
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
        } else {
          //卵ブロックに変換(ブロックの数だけ)
          if (enemyList [actEnemy].aiEggChangeType == 1) {
            // Type 1: with no source colour set, aiLotTargetNum random pieces become the target
            // colour. With a source colour set, pieces of that colour are changed.
            monsterMasterData.MONSTER_ATTRIBUTE attributeBefore = (monsterMasterData.MONSTER_ATTRIBUTE)
              enemyList [actEnemy].getActionPuzzlePieceBefore ();
            if (attributeBefore == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
              monsterMasterData.MONSTER_ATTRIBUTE attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)
                enemyList [actEnemy].getActionPuzzlePieceAfter ();
              // The integer form of Random.Range excludes its maximum, so the +1 makes PURPLE a
              // possible pick alongside RED and everything between.
              if (attributeAfter == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
                //いずれかの属性をランダム指定
                attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)UnityEngine.Random.Range (
                  (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED, (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE + 1);
              }
              actionSkillRandomChangeEggColor ((int)attributeAfter, 0, enemyList [actEnemy].aiLotTargetNum);
            } else {
              monsterMasterData.MONSTER_ATTRIBUTE attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)
                enemyList [actEnemy].getActionPuzzlePieceAfter ();
              if (attributeAfter == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
                //いずれかの属性をランダム指定
                attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)UnityEngine.Random.Range (
                  (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED, (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE + 1);
              }
              actionSkillChangeEggColor ((int)attributeBefore, (int)attributeAfter, enemyList [actEnemy].aiLotTargetNum);
            }
          } else if (enemyList [actEnemy].aiEggChangeType == 2) {
            // Type 2 scans column 0 row 0 through column 7 row 5 and converts up to aiLotTargetNum
            // bomb pieces that match the source colour.
            int setCount = 0;
            for (int posX = 0; posX < 8; posX++) {
              if (setCount >= enemyList [actEnemy].aiLotTargetNum) {
                break;
              }
              for (int posY = 0; posY < 6; posY++) {
                if (setCount >= enemyList [actEnemy].aiLotTargetNum) {
                  break;
                }
                // A pzl value of -1 means an empty cell, and pieces with bomType NONE are skipped.
                if (pzlMas [posX] [posY].pzl != -1 && pzl [pzlMas [posX] [posY].pzl].bomType != gb2Puzzle._BOM_TYPE._BOM_TYPE_NONE) {
                  monsterMasterData.MONSTER_ATTRIBUTE attributeBefore = (monsterMasterData.MONSTER_ATTRIBUTE)
                    enemyList [actEnemy].getActionPuzzlePieceBefore ();
                  // With no source colour set, a new random colour is drawn for each bomb cell.
                  // Each bomb is therefore matched against its own draw, not one shared colour.
                  if (attributeBefore == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
                    //いずれかの属性をランダム指定
                    attributeBefore = (monsterMasterData.MONSTER_ATTRIBUTE)UnityEngine.Random.Range (
                      (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED, (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE + 1);
                  }
                  
                  if (equalAttribute (pzl [pzlMas [posX] [posY].pzl].type, attributeBefore)) {
                    monsterMasterData.MONSTER_ATTRIBUTE attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)
                      enemyList [actEnemy].getActionPuzzlePieceAfter ();
                    if (attributeAfter == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE) {
                      //いずれかの属性をランダム指定
                      attributeAfter = (monsterMasterData.MONSTER_ATTRIBUTE)UnityEngine.Random.Range (
                        (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED, (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE + 1);
                    }
                    
                    // The target colour is also drawn per converted bomb when unset, so converted
                    // bombs can differ in colour.
                    pzl [pzlMas [posX] [posY].pzl].setBomChangeEgg (getMonsterAttributeEggType (attributeAfter));
                    setCount++;
                  }
                }
              }
            }
          }

          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EGG_CHANGE_END;
        }
        break;
      // Waits for all pieces to reach LIVE, then chooses normal hits or the end, as
      // BLOCK_CHANGE_END does.
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_EGG_CHANGE_END:
        //パネルが全部落ちきるまで待ち
        if (allCheckPzlState (gb2Puzzle._PZL_STATE._PZL_STATE_LIVE)) {
          if (enemyList [actEnemy].getTernAttack () > 0) {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
          } else {
            //特殊は次のステップへ
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
          }
        }
        break;
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SPECIAL_POISN:
        // Works like bind, but no action flag is set, so END_WAIT cannot start a tutorial from
        // poison.
        if (isAttackTarget) {
          if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_RANDOM) {
            //抽選
            int unitLotNum = enemyList [actEnemy].aiLotTargetNum;
            int lotCnt = 0;
            for (int i2 = 0; i2 < 999999; i2++) {
              int targetMemberIndex = getUnitSkillTarget ();
              if (targetMemberIndex != -1) {
                //夜叉王のユニットチェック
                bool lotFlg = true;
                if (unitData [targetMemberIndex].enemySkillHit) {
                  lotFlg = false;
                }

                int attribute1 = enemyList [actEnemy].getActionAttribute ();
                if (attribute1 != 0) {
                  //属性指定
                  if (attribute1 != (int)unitData [targetMemberIndex].attribute) {
                    lotFlg = false;
                  }
                }

                int attribute2 = enemyList [actEnemy].getActionTribe ();
                if (attribute2 != 0) {
                  //タイプ指定
                  if (attribute2 != (int)unitData [targetMemberIndex].tribe) {
                    lotFlg = false;
                  }
                }

                //抽選フラグを立てる
                if (lotFlg) {
                  setEnemyPoisnAttack (targetMemberIndex, actEnemy,
                    unitData [targetMemberIndex].getWorldPos ().x, unitData [targetMemberIndex].getWorldPos ().y);
                  unitData [targetMemberIndex].enemySkillHit = true;
                  lotCnt++;
                }
              }
              //指定数に達したら終了
              if (lotCnt >= unitLotNum) {
                break;
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.SKILL_ONE_LINE) {
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              //夜叉王のユニットチェック
              bool lotFlg = true;

              if (enemyList [actEnemy].getActionAttribute () != 0) {
                //属性指定
                if (enemyList [actEnemy].getActionAttribute () != (int)unitData [i3].attribute) {
                  lotFlg = false;
                }
              }

              if (enemyList [actEnemy].getActionTribe () != 0) {
                //タイプ指定
                if (enemyList [actEnemy].getActionTribe () != (int)unitData [i3].tribe) {
                  lotFlg = false;
                }
              }

              //抽選フラグを立てる
              if (lotFlg) {
                setEnemyPoisnAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
              }
            }
          } else if (enemyList [actEnemy].getActionTarget () == (int)gb2PuzzleChainMaster.GB2_ACTION_PUZZLE_TARGET.TARGET) {
            for (int i3 = 0; i3 < unitData.Length; i3++) {
              if (i3 != 0) {
                //任意対象はリーダー以外に対しての攻撃とする
                setEnemyPoisnAttack (i3, actEnemy, unitData [i3].getWorldPos ().x, unitData [i3].getWorldPos ().y);
              }
            }
          }
        }
        
        // Other targeted players get the visual poison effect, with -1 as the member index.
        if (m_IsMultiPlay && enemyList [actEnemy].targetUserIds != null) {
          foreach (int userId in enemyList[actEnemy].targetUserIds) {
            if (APIAgent.Instance.userId != userId) {
              gb2MultiPlayer player = m_MultiPlayMain.GetMultiPlayerByUserId(userId);
              if (null != player) {
                //攻撃エフェクト発生
                setEnemyPoisnAttack (-1, actEnemy, player.getWorldPos().x, player.getWorldPos().y);
              }
            }
          }
        }

        enemySkillEffectWait = 1.0f;
        mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT;
        break;

      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END_WAIT:
        // Once the 1 s wait runs out, the first bind in single play saves the bind tutorial flag
        // and starts that tutorial. Because the flag is saved, the tutorial shows only once.
        enemySkillEffectWait -= Time.deltaTime;
        if (enemySkillEffectWait <= 0.0f) {
          if (enemyBindAttackFlg && !m_IsMultiPlay && !ClientDataMgr.CheckClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BIND)) {
            ClientDataMgr.SetClientFlag (ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BIND, true);
            ClientDataMgr.SaveAll ();
            guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_0;
            // BIND_TUTORIAL has no case in this switch, so this method idles until other code
            // changes mSeqEnemyAct.
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BIND_TUTORIAL;
          } else {
            // A positive turn attack sends the enemy back into normal hits; a non-target had it
            // zeroed in NORMAL_ATTACK, so it ends here.
            if (enemyList [actEnemy].getTernAttack () > 0) {
              //前の攻撃から1ターン変遷とみなして攻撃状態に戻す
              mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK;
            } else {
              //特殊は次のステップへ
              mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;
            }
          }
        }
        break;
        
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END:
        // Shrinks the banner's x scale to 0 over bombDeleteEffectWait; endEnemySkillNameAnim is
        // called on this object when the shrink completes.
        if (enemySkillName.activeSelf) {
          iTween.ScaleTo(enemySkillName,iTween.Hash("x",0.0f,"time",bombDeleteEffectWait,"islocal",true,"easetype", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","endEnemySkillNameAnim"));
        }

        // The flag is cleared before any tutorial starts, so coming back to END does not show it
        // again. The basic block tutorial comes first; the level-2 one is considered only once the
        // basic flag is saved, in single play.
        if (enemyBlockAttackFlg) {
          enemyBlockAttackFlg = false;
          if(!m_IsMultiPlay && !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK))
          {
            ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK, true);
            ClientDataMgr.SaveAll ();
            guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_0;
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_TUTORIAL;
            break;
          }
          if(enemyLifeBlockAttackFlg){
            enemyLifeBlockAttackFlg = false;
            if(!m_IsMultiPlay && !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2))
            {
              ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PUZZLE_ABOUT_BLOCK_LV2, true);
              ClientDataMgr.SaveAll ();
              guiTutorialQuestResult.SeqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_1;
              mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_TUTORIAL;
              break;
            }
          }
        }

        // The shuffle check runs only after the enemies' first attack and only when blocks were
        // converted unguarded on this player.
        if (enemyFirstAttack) {
          if (enemyShuffleCheckFlg) {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SHUFFLE_INIT;
          } else {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END2;
          }
        } else {
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END2;
        }

        break;

        case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SHUFFLE_INIT:
          // Shuffle starts at its CHECK step and is polled until shuffleMain returns true.
          mSeqShuffle = _SUB_SEQ_SHUFFLE._SUB_SEQ_SHUFFLE_CHECK;
          mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SHUFFLE;
        break;
          
        case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_SHUFFLE:
          if(shuffleMain())
          {
            mSeqEnemyAct = _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END2;
          }
        break;
          
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END2:
        // Hands control back to the outer mSeq. A first attack clears enemyFirstAttack and checks
        // the next first attacker; otherwise a living enemy's countdown is reset to attackTurnMax.
        // ResumeSave(false) runs in every case, even after PlayerDeadSeq.
        if(enemyFirstAttack)
        {
          //初手
          if (playerData.hp <= 0){
            PlayerDeadSeq();
          } else {
            enemyFirstAttack = false;
            mSeq = _SEQ_PUZZLE._SEQ_ENEMY_FIRST_ATTACK_CHECK;
          }
        }
        else
        {
          //他の敵攻撃後
          if(enemyList[actEnemy].hp > 0){
            enemyList[actEnemy].attackTurn = enemyList[actEnemy].attackTurnMax;
            enemyList[actEnemy].updateAttackTurn();
          }

          if (playerData.hp <= 0){
            PlayerDeadSeq();
          } else {
            mSeq = _SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN_ATTACK;
          }
        }
        //オートセーブ(パズル解除時)
        ResumeSave(false);
      break;

      // The block tutorial state idles here; other code must move mSeqEnemyAct on.
      case _SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_BLOCK_TUTORIAL:
        break;
      }
  }
}
