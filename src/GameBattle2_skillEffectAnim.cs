/*
 * Runs the skill activation presentation as a per-frame state machine keyed on mSubSeqSkillAnim,
 * where each call handles only the current state. Some states advance on later frames, and some
 * only when an async load callback writes the next state. In single play it fades masks in, swaps
 * the portrait and glow textures, plays the cut-in animations, runs the loaded attack effect, then
 * restores the scene and hands control back through mSeqSkill and subUnitSkillConf. Multiplayer
 * skips the cut-in and the effect. Skills with Effect 36 deal damage as a chain of randomly
 * targeted bolts, and the skip delay skillAnimeWaitCount counts down at the end of every call.
 */
using System;
using UnityEngine;
using System.Linq;
using JsonFx.Json;
public partial class GameBattle2 : MonoBehaviour
{
    /// <summary>
    /// Must be called once per frame while a skill plays, because fades and the skip delay advance
    /// by Time.deltaTime. skillSelectUnit must keep indexing the same unit from INIT until the
    /// state returns to NONE, because every state reads and restores that unit's objects.
    /// </summary>
    private void skillEffectAnim()
    {
        // No case handles NONE, so once a path sets NONE, further calls only run the delay
        // countdown at the bottom.
        switch (mSubSeqSkillAnim)
        {
            // INIT runs for exactly one frame per activation: every branch below leaves it, either
            // directly or by moving to LOAD_EFFECT_ANIME.
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_INIT:
                SkillChargeEffectStop();
                puzzleBgInVisible();
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_START, false, false, 3);

                //複数プレイの場合は一人で時直接スキル発動可能
                if (m_IsMultiPlay)
                {
                    //マジンだアタックのクリティカルガチャ
                    isMajinCritical = false;
                    // The critical roll happens once per activation, before the effect file name
                    // is chosen. The effect and the later sound both follow this roll.
                    isMajinCritical = actionSkillMajinCriticalLot();
                    // Emission is raised to 150 here and in ANIM_1; both the multiplayer end
                    // branch and EFFECT_END put it back to 10.
                    unitData[skillSelectUnit].unitEffect.SetActive(true);
                    unitData[skillSelectUnit].unitEffect.particleSystem.emissionRate = 150f;
                    // Multiplayer jumps straight to ANIM_2 and never runs the mask fade in ANIM_1,
                    // so the masks stay in whatever state they were in.
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_2;
                }
                else                //通常１Ｐの場合は通常スキル発動演出
                {
                    skillAnimWaitTime = 0f;
                    // Both masks start fully transparent and are switched on so that ANIM_1 can
                    // raise their alpha from zero.
                    skillMask.GetComponent<UITexture>().alpha = 0f;
                    skillMask.SetActive(true);
                    skillMaskBottom.GetComponent<UITexture>().alpha = 0f;
                    skillMaskBottom.SetActive(true);
                    // The puzzle panel mask is shown with 0 passed in, and ANIM_1 then raises its
                    // alpha together with the two skill masks.
                    puzzlePanelMaskVisible(0.0f);

                    //モンスター立ち絵テクスチャ全て入れ替え
                    string thumName = "Images/QuestMonster/monster_" + string.Format("{0:0000}", unitData[skillSelectUnit].monsterID);
                    // Every material in skillMonsterMaterial receives the same portrait; these
                    // textures are released at the end of the cut-in unless an enemy shares the
                    // monster ID.
                    foreach (Material mt in skillMonsterMaterial)
                    {
                        mt.mainTexture = AssetManager.LoadTexture(thumName,
                            1,
                            1,
                            TextureFormat.ARGB4444, false, false);
                    }

                    //光テクスチャと立ち絵テクスチャ入れ替え
                    string hikariTexName = "Quest/ActionSkillStartEffect/";
                    // The unit's attribute picks the glow texture suffix; any attribute not listed
                    // here falls back to the red one.
                    switch (unitData[skillSelectUnit].attribute)
                    {
                        case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
                            hikariTexName += "hikari_red";
                            break;

                        case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
                            hikariTexName += "hikari_blue";
                            break;

                        case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
                            hikariTexName += "hikari_green";
                            break;

                        case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
                            hikariTexName += "hikari_yellow";
                            break;

                        case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
                            hikariTexName += "hikari_parple";
                            break;

                        default:
                            hikariTexName += "hikari_red";
                            break;
                    }
                    // Resources.Load with "as Texture2D" yields null when the asset is missing or
                    // is not a texture, which leaves the glow material without a texture.
                    skillHikariMaterial.mainTexture = Resources.Load(hikariTexName) as Texture2D;

                    //ユニットZイメージ変更
                    Util.SetLocalZ(unitData[skillSelectUnit].obj.transform, -12f);

                    //スキルアタックエフェクトある場合ロードしておく
                    if (unitData[skillSelectUnit].skillData.actionSkillData.AttackEffect > 0)
                    {
                        string skillEffect = string.Empty;

                        //マジンだアタックのクリティカルガチャ
                        isMajinCritical = false;
                        // The roll must happen before getSkillEffectFileName, because that call
                        // picks the critical variant from this flag.
                        isMajinCritical = actionSkillMajinCriticalLot();
                        skillEffect = SkillManager.getSkillEffectFileName(
                            unitData[skillSelectUnit].skillData.actionSkillData.AttackEffect,
                            unitData[skillSelectUnit].skillData.actionSkillId, isMajinCritical);

                        // An empty file name means there is no effect to show; the reference is
                        // then nulled so EFFECT_START's null check skips the effect.
                        if (skillEffect.Length > 0)
                        {
                            // Until the load callback switches to ANIM_1, the state waits in
                            // LOAD_EFFECT_ANIME. The assignment right after StartCoroutine sets
                            // that wait state. If the callback has already run during
                            // StartCoroutine, it is overwritten, so the order here matters.
                            StartCoroutine(AssetManager.St_LoadGameObjectAsync(
                                "Quest/SkillEffect/_NEW/" + skillEffect,
                                skillEffect,
                                delegate(UnityEngine.Object obj)
                                {
                                    Debug.Log("SkillEffectLoad");
                                    // Instantiate with a null asset would throw before this null
                                    // test is reached.
                                    unitData[skillSelectUnit].unitAtkSkillEffect = (GameObject)GameObject.Instantiate(obj);
                                    if (unitData[skillSelectUnit].unitAtkSkillEffect != null)
                                    {
                                        unitData[skillSelectUnit].unitAtkSkillEffect.transform.parent = unitSkillEffectParent.transform;
                                        unitData[skillSelectUnit].unitAtkSkillEffect.SetActive(false);
                                    }
                                    // The callback is the only way out of LOAD_EFFECT_ANIME, so
                                    // the mask fade in ANIM_1 starts only after the effect exists.
                                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
                                }
                            , true));
                            mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_LOAD_EFFECT_ANIME;
                        }
                        else
                        {
                            // Clearing the reference keeps EFFECT_START from acting on an effect
                            // object left over from an earlier activation.
                            unitData[skillSelectUnit].unitAtkSkillEffect = null;
                            mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
                        }
                    }
                    else
                    {
                        // unitAtkSkillEffect is not touched here; EFFECT_START tests AttackEffect
                        // first, so a stale reference is never used on this path.
                        mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1;
                    }
                }
                break;

            //スキルエフェクトロード中
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_LOAD_EFFECT_ANIME:

                // This state does nothing per frame; if the load callback never runs, the sequence
                // stays here and the skill never finishes.
                break;

            //スキルエフェクトロード終わり#1
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_1:
                // The masks fade in at 2 alpha per second until they pass 0.7, which takes about
                // 0.35 s. They are then clamped to exactly 0.7.
                if (skillMask.GetComponent<UITexture>().alpha <= 0.7f)
                {
                    // At 60 frames per second each frame adds about 0.033, so starting from 0 the
                    // test fails after roughly 22 frames; the front UI mask fades out at the same
                    // rate in parallel.
                    skillMask.GetComponent<UITexture>().alpha += Time.deltaTime * 2f;
                    skillMaskBottom.GetComponent<UITexture>().alpha += Time.deltaTime * 2f;
                    puzzlePanelMask.GetComponent<UITexture>().alpha += Time.deltaTime * 2f;
                    uiFrontMaskTexture.alpha -= Time.deltaTime * 2f;
                }
                else
                {
                    // The front mask is both zeroed and deactivated so it stays hidden for the
                    // rest of the skill.
                    uiFrontMaskTexture.alpha = 0f;
                    uiFrontMask.SetActive(false);
                    skillMask.GetComponent<UITexture>().alpha = 0.7f;
                    skillMaskBottom.GetComponent<UITexture>().alpha = 0.7f;
                    puzzlePanelMask.GetComponent<UITexture>().alpha = 0.7f;
                    // In single play the unit's own particle effect is switched on only now, after
                    // the masks have settled.
                    unitData[skillSelectUnit].unitEffect.SetActive(true);
                    unitData[skillSelectUnit].unitEffect.particleSystem.emissionRate = 150f;
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_2;
                }
                break;

            //スキルエフェクトロード終わり#2
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIM_2:
                // The thumbnail fades out at 3 alpha per second. The check is >= 0, so the loop
                // ends only once alpha drops below zero or the thumbnail is inactive.
                if (unitData[skillSelectUnit].unitThumTex.activeSelf && unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha >= 0f)
                {
                    // The empty frame is switched on once, on the first frame of the fade, and
                    // stays on until the end states turn it off.
                    if (!unitData[skillSelectUnit].emptyFrame.activeSelf)
                    {
                        unitData[skillSelectUnit].emptyFrame.SetActive(true);
                    }
                    // From alpha 1 at 3 per second the thumbnail passes zero after about 0.33 s,
                    // ending slightly below zero.
                    unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha -= Time.deltaTime * 3f;
                }
                else
                {
                    // Stop halts emission but leaves the effect object active; the multiplayer
                    // branch or EFFECT_END deactivates it later.
                    unitData[skillSelectUnit].unitEffect.particleSystem.Stop();

                    //複数プレイの場合はスキルエフェクト無いので終了
                    if (m_IsMultiPlay)
                    {
                        //ユニットエフェクトOff
                        unitData[skillSelectUnit].unitEffect.SetActive(false);
                        // Multiplayer never reaches EFFECT_END, so this branch restores the unit
                        // itself: emission back to 10, empty frame off, thumbnail fully opaque.
                        unitData[skillSelectUnit].unitEffect.particleSystem.emissionRate = 10f;
                        unitData[skillSelectUnit].emptyFrame.SetActive(false);
                        unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha = 1f;
                        uiFrontMask.SetActive(false);

                        //ダメージ加算
                        if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 36)       //爆裂拳
                        {
                            // The same base-value selection appears in the Effect 36 states below;
                            // a change to the SkillType rules has to be made in all of them.
                            int resValue = 0;
                            int totalValue = 0;
                            float coefficientValue = 1.0f;
                            float cliticalCoefficient = 1.0f;

                            // If SkillType matches none of these branches, resValue stays 0 and
                            // every hit deals zero damage.
                            if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 2)         //攻撃倍率
                            {
                                // SkillType 2 scales the unit's own attack, 3 its magic, 10 and 11
                                // the team totals; each goes through getSkillParam with
                                // actionSkillLevelPoint, while type 8 uses the level point as the
                                // value itself.
                                resValue = getSkillParam(unitData[skillSelectUnit].getAttackPower(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                            }
                            else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 3)    //魔法攻撃力倍率
                            {
                                resValue = getSkillParam(unitData[skillSelectUnit].getMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                            }
                            else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 8)    //固定値
                            {
                                resValue = unitData[skillSelectUnit].skillData.actionSkillLevelPoint;
                            }
                            else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 10)   //チーム攻撃倍率
                            {
                                resValue = getSkillParam(getUnitTotalAttack(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                            }
                            else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 11) //チーム魔法攻撃力倍率
                            {
                                resValue = getSkillParam(getUnitTotalMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                            }

                            //ダメージ数値計算
                            for (int k = 0; k < unitData[skillSelectUnit].skillData.actionSkillData.MotionCount; k++)
                            {
                                //モンスターのカウント
                                int enemyTarget = UnityEngine.Random.Range(0, enemyList.Count);

                                //属性係数加算
                                coefficientValue = getAttributeCoefficient(
                                    unitData[skillSelectUnit].attribute,
                                    enemyList[enemyTarget].attribute
                                    );

                                //属性係数をユニットオブジェクトで持っているので
                                unitData[skillSelectUnit].setAttackCoefficient(coefficientValue);

                                // The critical coefficient stays at 1.0 here, so damage is
                                // resValue times the attribute factor, truncated toward zero. For
                                // example, 1000 * 1.5 gives 1500 and 333 * 0.5 gives 166.
                                totalValue = (int)((float)resValue * coefficientValue * cliticalCoefficient);

                                //敵スキルダメージ取得
                                enemySkillDamage(skillSelectUnit, enemyTarget,
                                    totalValue, unitData[skillSelectUnit].attribute);
                            }
                        }

                        //スキル発動終了
                        mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
                        // Multiplayer ends the skill here. It skips the cut-in, the effect and the
                        // later per-hit sequence.
                        mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_INIT;
                        subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL;
                    }
                    else
                    {
                        // Single play continues to the cut-in animation.
                        mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START_INIT;
                    }
                }
                break;

            //スキル発動開始アニメ初期化
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START_INIT:
                // The spark particles are cleared before the parent is reused, so none remain from
                // an earlier activation.
                skillStartParent.SetActive(true);
                skillStartParent.transform.FindChild("Mesh_Impact_Spark").particleSystem.Clear();

                //各立ち絵開始アニメ再生
                skillStartSSAnim.Animation = _ssDatabase.GetAnime("BattleSkillStartMain_ssa");
                // Resetting AnimFrame to 0 restarts each animation from its first frame even when
                // the same clip played before.
                skillStartSSAnim.AnimFrame = 0f;
                skillStartSSAnim.Play();
                // PlayCount is set after Play(), so this single play count is what
                // IsAnimationFinished relies on.
                skillStartSSAnim.PlayCount = 1;

                // The monster portrait animation runs in parallel with the main cut-in animation
                // and gets the same single play count.
                skillStartMonsterSSAnim.Animation = _ssDatabase.GetAnime("BattleSkillStartMonster_ssa");
                skillStartMonsterSSAnim.AnimFrame = 0f;
                skillStartMonsterSSAnim.Play();
                skillStartMonsterSSAnim.PlayCount = 1;

                //立ち絵オフセット調整後設定
                float xPositionMonster = skillStartSSAnimParent.transform.localPosition.x +
                    unitData[skillSelectUnit].skillMonsterPosCorrection.x;
                float yPositionMonster = skillStartSSAnimParent.transform.localPosition.y +
                    unitData[skillSelectUnit].skillMonsterPosCorrection.y;
                skillStartMonsterSSAnimParent.transform.localPosition =
                    new Vector3(xPositionMonster, yPositionMonster, 0.0f);
                // Only X and Y are scaled by the unit's correction; Z stays at 1.
                skillStartMonsterSSAnimParent.transform.localScale =
                    new Vector3(unitData[skillSelectUnit].skillMonsterScaleCorrection.x,
                    unitData[skillSelectUnit].skillMonsterScaleCorrection.y, 1.0f);

                //スキル名設定
                skillNameLabel.text = unitData[skillSelectUnit].skillData.actionSkillData.SkillName;

                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_EGG_START, false, false, 3);

                // The skip check in the next state is gated by skillAnimeWaitCount, which the
                // countdown at the bottom starts lowering this same frame.
                mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START;
                // A short delay before skipping is allowed, so the touch that triggered the skill
                // does not also skip the cut-in.
                skillAnimeWaitCount = 0.1f;
                break;

            //スキル開始アニメ終了待ち
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_ANIME_SKILL_START:

                //終了待ちまたはスキップがされたらアニメ終了
                if (!skillStartSSAnim.GetComponent<SsSprite>().IsAnimationFinished()
                    && !skillStartMonsterSSAnim.GetComponent<SsSprite>().IsAnimationFinished()
                    && GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL1
                    && GameManager.instance.GameMode != GameManager._GAME_MODE._GAME_MODE_TUTORIAL2
                    && skillAnimeWaitCount <= 0f && touchStart.x != -1000f
                    && touchStart.y != -1000f
                    )
                {
                    //アニメを終了させる
                    skillStartSSAnim.GetComponent<SsSprite>().AnimFrame = (float)skillStartSSAnim.GetComponent<SsSprite>()._endAnimeFrame;
                    // A skip requires that neither animation has finished, that the game is not in
                    // either tutorial mode, that the delay has run out, and that touchStart
                    // differs from -1000 on both axes. Both animations then jump to their end
                    // frames and SE channel 0 is stopped.
                    skillStartMonsterSSAnim.GetComponent<SsSprite>().AnimFrame = (float)skillStartMonsterSSAnim.GetComponent<SsSprite>()._endAnimeFrame;
                    GameSoundManager.Instance.stopSeChannel(0);
                }

                //アニメ終了をチェック
                if (skillStartSSAnim.IsAnimationFinished())
                {
                    // activeSelf is checked so the parent is switched off only once while the fade
                    // below runs over several frames.
                    if (skillStartParent.activeSelf)
                    {
                        skillStartParent.SetActive(false);
                    }

                    // The thumbnail fades back in at 5 alpha per second while the masks fade out
                    // at the same rate.
                    if (unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha < 1.0f)
                    {
                        // The thumbnail ended slightly below zero in ANIM_2, so at 5 per second it
                        // climbs back past 1.0 in about 0.2 s.
                        unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
                        skillMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
                        skillMaskBottom.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
                    }
                    else
                    {
                        // After the fade, the thumbnail is set to exactly 1 and both masks to 0
                        // before being switched off, so the next activation starts from known
                        // values.
                        unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha = 1.0f;
                        skillMask.GetComponent<UITexture>().alpha = 0f;
                        skillMask.SetActive(false);
                        skillMaskBottom.GetComponent<UITexture>().alpha = 0f;
                        skillMaskBottom.SetActive(false);

                        //ダウンロードしたマテリアルテクスチャを解放
                        bool myParty = true;
                        // If an enemy uses the same monster ID, the portrait texture stays loaded,
                        // because unloading it would also affect that enemy.
                        for (int i = 0; i < enemyList.Count; i++)
                        {
                            // The loop does not stop at the first match; any matching enemy is
                            // enough to keep the portrait textures.
                            if (enemyList[i].enemyId == unitData[skillSelectUnit].monsterID)
                            {
                                myParty = false;
                            }
                        }
                        if (myParty)
                        {
                            foreach (Material mt in skillMonsterMaterial)
                            {
                                if (mt != null)
                                {
                                    // The material's texture reference is dropped after unloading,
                                    // so the next INIT must assign a new portrait.
                                    Resources.UnloadAsset(mt);
                                    mt.mainTexture = null;
                                }
                            }
                        }
                        // The glow material is always released, whether or not an enemy shares the
                        // monster ID.
                        if (skillHikariMaterial != null)
                        {
                            Resources.UnloadAsset(skillHikariMaterial);
                            skillHikariMaterial.mainTexture = null;
                        }

                        // The attack effect starts only after both masks are gone and the textures
                        // are handled.
                        mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_START;
                    }
                }
                break;

            //スキルアタック演出開始
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_START:

                // Both tests are needed: AttackEffect may be positive while the load produced no
                // name, in which case INIT left the reference null.
                if (unitData[skillSelectUnit].skillData.actionSkillData.AttackEffect > 0
                    && unitData[skillSelectUnit].unitAtkSkillEffect != null)
                {
                    //2つ持ってたらだめだOmniParticle_Parentだめ
                    //エフェクト有効化
                    if (unitData[skillSelectUnit].unitAtkSkillEffect.GetComponent<TortadorParticle_Parent>() != null)
                    {
                        // Activate is set only when the effect carries a TortadorParticle_Parent
                        // component; other effects rely on SetActive below.
                        unitData[skillSelectUnit].unitAtkSkillEffect.GetComponent<TortadorParticle_Parent>().Activate = true;
                    }

                    //エフェクト表示 X位置決定
                    if (unitData[skillSelectUnit].skillData.actionSkillData.Target == 1)
                    {
                        //基本的にターゲットは先頭モンスター
                        int targetMonster = getTargetEnemy();

                        //単体ターゲットと全体ターゲットは固定位置置いてだめでした
                        Util.SetX(
                            unitData[skillSelectUnit].unitAtkSkillEffect.transform,
                            enemyList[targetMonster].getWorldPos().x
                            );
                    }

                    //スキルエフェクトパーティクルの場合はY位置も調整が必要
                    Util.SetY(
                            unitData[skillSelectUnit].unitAtkSkillEffect.transform,
                            unitData[skillSelectUnit].unitAtkSkillEffect.transform.position.y + _SKILL_EFFECT_POSITION.transform.position.y
                            );

                    // The effect is enabled only after it has been positioned, so it never shows
                    // for a frame at its created position.
                    unitData[skillSelectUnit].unitAtkSkillEffect.SetActive(true);

                    //攻撃時SEがあれば鳴らす
                    if (unitData[skillSelectUnit].unitSkillEffectSe != GameSoundManager._SOUND_SE._SOUND_SE_NONE)
                    {
                        // A critical roll swaps in a fixed critical sound in place of the unit's
                        // own sound.
                        if (isMajinCritical == false)
                        {
                            GameSoundManager.Instance.playSE(unitData[skillSelectUnit].unitSkillEffectSe, false, false, 3);
                        }
                        else
                        {
                            //クリティカルアタックエフェクト
                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_195, false, false, 3);
                        }
                    }
                    // From here the effect's own end, or a skip, decides when the sequence moves
                    // on.
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_WAIT;
                    // The delay is reset so that a touch carried over from the cut-in skip cannot
                    // also skip the effect.
                    skillAnimeWaitCount = 0.1f;
                }
                else
                {
                    // Without a usable effect, the sequence goes straight to cleanup.
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END; //攻撃中
                }
                break;

            //エフェクト演出終わり待ち
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_WAIT:
                // When the effect has been destroyed by a skip, the next frames do not return
                // here, because the state has already moved to EFFECT_END.
                if (BattleSkillFXManager.GetInstance().IsFXEnd(unitData[skillSelectUnit].unitAtkSkillEffect.GetComponent<BattleSkillFXItem>()) == true)
                {
                    //攻撃中
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END;
                }

                //チュートリアルっぽかったらおきゃない
                if (this.IsTutorial == false)
                {
                    //エフェクトを白塗りして強制スキップ
                    if (
                        BattleSkillFXManager.GetInstance().IsFXEnd(unitData[skillSelectUnit].unitAtkSkillEffect.GetComponent<BattleSkillFXItem>()) == false
                        && skillAnimeWaitCount <= 0f && touchStart.x != -1000f
                        && touchStart.y != -1000f
                        )
                    {
                        // All normal sound effects are stopped with the skipped effect, so its
                        // sound does not keep playing.
                        GameSoundManager.Instance.stopNormalAllSE();
                        GameObject.Destroy(unitData[skillSelectUnit].unitAtkSkillEffect);
                        mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END; //攻撃中
                    }
                }
                break;

            //もろもろ終了
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_END:

                skillMask.SetActive(false);

                // This undoes the changes from INIT and ANIM_2: unit effect off with emission back
                // to 10, empty frame off, Z back to 0, and the thumbnail fully opaque.
                unitData[skillSelectUnit].unitEffect.SetActive(false);
                unitData[skillSelectUnit].unitEffect.particleSystem.emissionRate = 10f;
                unitData[skillSelectUnit].emptyFrame.SetActive(false);
                Util.SetLocalZ(unitData[skillSelectUnit].obj.transform, 0f);
                unitData[skillSelectUnit].unitThumTex.GetComponent<UITexture>().alpha = 1f;

                // The puzzle panel mask shown in INIT is hidden again here, on every single-play
                // path.
                puzzlePanelMaskInvisible();

                // A destroyed UnityEngine.Object compares equal to null, so an effect already
                // destroyed by a skip is not destroyed twice.
                if (null != unitData[skillSelectUnit].unitAtkSkillEffect
                    && null != unitData[skillSelectUnit].unitAtkSkillEffect
                    )
                {
                    // A normally finished effect is destroyed 3 s later rather than at once.
                    GameObject.Destroy(unitData[skillSelectUnit].unitAtkSkillEffect, 3f);
                }

                //爆裂拳
                if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 36)
                {
                    // The target list is emptied so the bolt chain starts counting from zero for
                    // this activation.
                    this.BakuretukenTargetEnemyList.Clear();
                    // This load follows the same order as the effect load in INIT: the state set
                    // right after StartCoroutine is the wait state, and the callback moves it to
                    // EFFECT_BAKURETUKEN.
                    StartCoroutine(AssetManager.St_LoadGameObjectAsync(
                                "Quest/SkillEffectException/ThunderBullet",
                                "ThunderBullet",
                                delegate(UnityEngine.Object obj)
                                {
                                    Debug.Log("ThunderBullet");
                                    // BakuretukenObjIns is kept inactive as a template; every bolt
                                    // is instantiated from it.
                                    BakuretukenObjIns = (GameObject)GameObject.Instantiate(obj);
                                    BakuretukenObjIns.SetActive(false);
                                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_BAKURETUKEN;
                                }
                    , true));

                    // mSeqSkill is not reset here, so the skill sequence stays on hold until the
                    // bolt chain hands control back.
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
                }
                else
                {
                    // Without Effect 36, the skill ends here and control returns to the start of
                    // the skill sequence.
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
                    mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_INIT;
                    subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL;
                }
                break;

            //爆裂拳エフェクト生成・削除
            case _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_EFFECT_BAKURETUKEN:

                // This is the final step of the multi-hit strike. It runs once MotionCount targets
                // have been picked and the last bolt has finished. That bolt is the only one whose
                // damage has not yet been applied.
                if (BakuretukenTargetEnemyList.Count >= unitData[skillSelectUnit].skillData.actionSkillData.MotionCount
                &&  null != BakuretukenObj
                && BattleSkillFXManager.GetInstance().IsFXEnd(BakuretukenObj.GetComponent<BattleSkillFXItem>()))
                {
                    if (null != BakuretukenObj)
                    {
                        // The finished bolt is destroyed after 2 s and its reference is cleared,
                        // so the next activation starts with no bolt.
                        GameObject.Destroy(BakuretukenObj, 2f);
                        BakuretukenObj = null;
                    }

                    if (null != BakuretukenObjIns)
                    {
                        // The template is destroyed as well; the next Effect 36 activation loads
                        // it again in EFFECT_END.
                        GameObject.Destroy(BakuretukenObjIns, 2f);
                        BakuretukenObjIns = null;
                    }

                    //攻撃値計算
                    int resValue = 0;
                    int totalValue = 0;
                    float coefficientValue = 1.0f;
                    float cliticalCoefficient = 1.0f;

                    if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 2)         //攻撃倍率
                    {
                        resValue = getSkillParam(unitData[skillSelectUnit].getAttackPower(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                    }
                    else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 3)    //魔法攻撃力倍率
                    {
                        resValue = getSkillParam(unitData[skillSelectUnit].getMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                    }
                    else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 8)    //固定値
                    {
                        resValue = unitData[skillSelectUnit].skillData.actionSkillLevelPoint;
                    }
                    else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 10)   //チーム攻撃倍率
                    {
                        resValue = getSkillParam(getUnitTotalAttack(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                    }
                    else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 11) //チーム魔法攻撃力倍率
                    {
                        resValue = getSkillParam(getUnitTotalMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                    }

                    //属性係数加算
                    int attackTargetIndex = BakuretukenTargetEnemyList[BakuretukenTargetEnemyList.Count - 1];
                    coefficientValue = getAttributeCoefficient(
                        unitData[skillSelectUnit].attribute,
                        enemyList[attackTargetIndex].attribute
                        );

                    //属性係数をユニットオブジェクトで持っているので
                    unitData[skillSelectUnit].setAttackCoefficient(coefficientValue);

                    // As in the multiplayer path, the critical factor is 1, so damage is the base
                    // value times the attribute factor, truncated.
                    totalValue = (int)((float)resValue * coefficientValue * cliticalCoefficient);

                    //敵スキルダメージ取得
                    enemySkillDamage(skillSelectUnit, attackTargetIndex,
                        totalValue, unitData[skillSelectUnit].attribute);

                    //攻撃終了
                    mNextSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ENEMY_DEAD_CHECK;
                    // Unlike the other end paths, this one hands over to the damage-hit step with
                    // the enemy death check queued next, instead of returning to the start of the
                    // skill sequence.
                    mSeqSkill = _SUB_SEQ_SKILL._SUB_SEQ_SKILL_ATTACK_ENEMY_DAMAGE_HIT;
                    mSubSeqSkillAnim = _SEQ_SUB_SKILL_ANIM._SEQ_SUB_SKILL_NONE;
                    subUnitSkillConf = _SUBSEQ_UNIT_SKILL_CONF.SKILL;

                }
                //エフェクト生成
                else if (null == BakuretukenObj
                         || BattleSkillFXManager.GetInstance().IsFXEnd(BakuretukenObj.GetComponent<BattleSkillFXItem>()))
                {
                    if (null != BakuretukenObj)
                    {
                        GameObject.Destroy(BakuretukenObj, 2f);
                        BakuretukenObj = null;
                    }

                    //攻撃値計算
                    if (BakuretukenTargetEnemyList.Count > 0)
                    {
                        int resValue = 0;
                        int totalValue = 0;
                        float coefficientValue = 1.0f;
                        float cliticalCoefficient = 1.0f;

                        if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 2)         //攻撃倍率
                        {
                            resValue = getSkillParam(unitData[skillSelectUnit].getAttackPower(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                        }
                        else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 3)    //魔法攻撃力倍率
                        {
                            resValue = getSkillParam(unitData[skillSelectUnit].getMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                        }
                        else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 8)    //固定値
                        {
                            resValue = unitData[skillSelectUnit].skillData.actionSkillLevelPoint;
                        }
                        else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 10)   //チーム攻撃倍率
                        {
                            resValue = getSkillParam(getUnitTotalAttack(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                        }
                        else if (unitData[skillSelectUnit].skillData.actionSkillData.SkillType == 11) //チーム魔法攻撃力倍率
                        {
                            resValue = getSkillParam(getUnitTotalMagic(), unitData[skillSelectUnit].skillData.actionSkillLevelPoint);
                        }

                        //属性係数加算
                        int attackTargetIndex = BakuretukenTargetEnemyList[BakuretukenTargetEnemyList.Count - 1];
                        coefficientValue = getAttributeCoefficient(
                            unitData[skillSelectUnit].attribute,
                            enemyList[attackTargetIndex].attribute
                            );

                        //属性係数をユニットオブジェクトで持っているので
                        unitData[skillSelectUnit].setAttackCoefficient(coefficientValue);

                        totalValue = (int)((float)resValue * coefficientValue * cliticalCoefficient);

                        //敵スキルダメージ取得
                        enemySkillDamage(skillSelectUnit, attackTargetIndex,
                            totalValue, unitData[skillSelectUnit].attribute);

                    }

                    //エフェクト生成
                    int enemyTarget = UnityEngine.Random.Range(0, enemyList.Count);
                    BakuretukenTargetEnemyList.Add(enemyTarget);
                    // Each bolt is a fresh, active copy of the template, placed under
                    // unitSkillEffectParent and moved to the target enemy's X.
                    BakuretukenObj = (GameObject)GameObject.Instantiate(BakuretukenObjIns);
                    BakuretukenObj.SetActive(true);
                    BakuretukenObj.transform.parent = unitSkillEffectParent.transform;
                    Util.SetLocalX(
                        BakuretukenObj.transform,
                        enemyList[enemyTarget].getWorldPos().x
                        );

                    //スキルエフェクトパーティクルの場合はY位置も調整が必要
                    Util.SetY(
                            BakuretukenObj.transform,
                            BakuretukenObj.transform.position.y + _SKILL_EFFECT_POSITION.transform.position.y
                            );

                    // Every bolt plays the same sound effect when it spawns.
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ACTION_SKILL_193, false, false, 3);

                }
                break;
        }


        // The delay counts down every frame in every state and is clamped at zero, so the skip
        // checks above see exactly 0.
        if (skillAnimeWaitCount > 0)
        {
            // A delay of 0.1 lasts about 6 frames at 60 frames per second.
            skillAnimeWaitCount -= Time.deltaTime;
        }
        else
        {
            skillAnimeWaitCount = 0.0f;
        }
    }


    /// <summary>
    /// マジんだアタッククリティカル計算
    /// </summary>
    /// <returns></returns>
    private bool actionSkillMajinCriticalLot()
    {
        // The result stays false unless the roll below succeeds.
        bool resBool = false;

        // Only skill Effect 37 can roll a critical. Every other effect always returns false.
        if (unitData[skillSelectUnit].skillData.actionSkillData.Effect == 37)
        {
            //抽選用の確率は、何回攻撃でもクリティカル
            int criticalProb = (int)unitData[skillSelectUnit].skillData.actionSkillData.Second;

            //クリティカル抽選
            int randCri = UnityEngine.Random.Range(0, 100);         //0~99の抽選
            // randCri runs from 0 to 99, so Second 25 succeeds on 25 of 100 values, 0 never
            // succeeds, and 100 or more always does.
            if (randCri < criticalProb)
            {
                resBool = true;
            }

        }

        return resBool;

    }



    /// <summary>
    /// ボスメッセージエフェクト アウトアニメーションと削除
    /// </summary>
    private void bossMessageFinish()
    {
        //ファイナルタイム演出はズーム演出
        iTween.ScaleTo(bossMessageObject, iTween.Hash(
            "x", 0f,
            "time", bombDeleteEffectWait,
            "islocal", true,
            "easetype", iTween.EaseType.linear)
            );
        // The state moves on at once. The fade-out state runs while the tween is still playing.
        mSubSeqBossMessage = _SEQ_SUB_BOSS_MESSGE._SEQ_SUB_BOSS_MESSAGE_FADEOUT;
    }
}
