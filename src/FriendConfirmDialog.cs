/*
 * Shows a confirmation dialog for the friend entry stored in the static FriendData, filling its
 * labels with that friend's leader monster stats and skills, friend points, level, login text and
 * comment. InitChild caches UI components by child name, and Show then reads FriendData into them,
 * so FriendData must be set before Show runs. BtnAutoSKill switches the auto skill labels between
 * the leader's two auto skills. ClosePanel, reached directly or through TutorialClosePanel,
 * branches on tutorial mode and returnVal, and outside tutorial mode it may chain up to two common
 * dialogs before closing and clearing FriendData. The static instance and FriendData are both
 * cleared in OnDestroy.
 */
using UnityEngine;

public class FriendConfirmDialog : CommonDialog
{
    /// <summary>
    /// Shared slot read by Show, BtnAutoSKill and ClosePanel. Every non-tutorial close path and
    /// OnDestroy set it back to null, so it has to be assigned again before each Show.
    /// </summary>
    public static DungeonFellowListItem FriendData = null;

    /// <summary>
    /// Set in Awake and nulled in OnDestroy, so it refers to the most recently awakened dialog.
    /// </summary>
    static public FriendConfirmDialog instance = null;

    private GameStringsFont friendName = null;
    private exSpriteFont TOTALCOST_NUM = null;
    private exSpriteFont TOTALHP_NUM = null;
    private exSpriteFont TOTALATT_NUM = null;
    private exSpriteFont TOTALMAG_NUM = null;
    private exSpriteFont TOTALRC_NUM = null;
    private exSpriteFont T_FPT = null;
    private exSpriteFont F_LOGIN = null;
    private exSpriteFont F_LVL = null;
    private exSpriteFont F_SKILL_LVL = null;
    private exSprite race_0 = null;
    /// <summary>
    /// Seven slots filled from children named "rarity_N". Each one is hidden as soon as it is
    /// cached, and no code in this class shows them again.
    /// </summary>
    private exSprite[] rarity = new exSprite[7];

    private exSpriteFont T_AUTOSKILL = null;
    private GameStringsFont T_AUTOSKILLDESC = null;
    private exSprite S_AUTOSKILLBUTTON = null;
    /// <summary>
    /// 0 means the labels show AutoSkillId and 1 means they show AutoSkillId2. Show resets it to 0
    /// only when S_AUTOSKILLBUTTON was found.
    /// </summary>
    private int autoSKillIndex = 0;

    private exSpriteFont T_ACTIONSKILL = null;
    private GameStringsFont T_ACTIONSKILLDESC = null;
    private exSpriteFont T_PUZZLESKILL = null;
    private GameStringsFont T_PUZZLESKILLDESC = null;

    private GameStringsFont T_USERCOMMENT = null;
    private GameObject monsterPlaceholder = null;
    private GameObject monsterIcon = null;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    /// <summary>
    /// Matches one child transform by name against the fields. Because of the else-if chain, each
    /// transform fills at most one field. All branches except F_NAME assign only while their field
    /// is still null, so the first matching child wins, while a later "F_NAME" child overwrites an
    /// earlier one.
    /// </summary>
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
        if (tran.name == "F_NAME")
        {
            friendName = tran.gameObject.GetComponent<GameStringsFont>();
        }
        else if (TOTALCOST_NUM == null && tran.name == "TOTALCOST_NUM")
        {
            TOTALCOST_NUM = tran.GetComponent<exSpriteFont>();
        }
        else if (TOTALHP_NUM == null && tran.name == "TOTALHP_NUM")
        {
            TOTALHP_NUM = tran.GetComponent<exSpriteFont>();
        }
        else if (TOTALRC_NUM == null && tran.name == "TOTALRC_NUM")
        {
            TOTALRC_NUM = tran.GetComponent<exSpriteFont>();
        }
        else if (TOTALATT_NUM == null && tran.name == "TOTALATT_NUM")
        {
            TOTALATT_NUM = tran.GetComponent<exSpriteFont>();
        }
        else if (TOTALMAG_NUM == null && tran.name == "TOTALMAG_NUM")
        {
            TOTALMAG_NUM = tran.GetComponent<exSpriteFont>();
        }
        else if (T_AUTOSKILL == null && tran.name == "T_AUTOSKILL")
        {
            T_AUTOSKILL = tran.GetComponent<exSpriteFont>();
        }
        else if (T_AUTOSKILLDESC == null && tran.name == "T_AUTOSKILLDESC")
        {
            T_AUTOSKILLDESC = tran.GetComponent<GameStringsFont>();
        }
        else if (S_AUTOSKILLBUTTON == null && tran.name == "S_AUTOSKILLBUTTON")
        {
            S_AUTOSKILLBUTTON = tran.GetComponent<exSprite>();
        }
        else if (T_ACTIONSKILL == null && tran.name == "T_ACTIONSKILL")
        {
            T_ACTIONSKILL = tran.GetComponent<exSpriteFont>();
        }
        else if (T_ACTIONSKILLDESC == null && tran.name == "T_ACTIONSKILLDESC")
        {
            T_ACTIONSKILLDESC = tran.GetComponent<GameStringsFont>();
        }
        else if (T_PUZZLESKILL == null && tran.name == "T_PUZZLESKILL")
        {
            T_PUZZLESKILL = tran.GetComponent<exSpriteFont>();
        }
        else if (T_PUZZLESKILLDESC == null && tran.name == "T_PUZZLESKILLDESC")
        {
            T_PUZZLESKILLDESC = tran.GetComponent<GameStringsFont>();
        }
        else if (monsterPlaceholder == null && tran.name == "monster")
        {
            monsterPlaceholder = tran.gameObject;
        }
        else if (T_FPT == null && tran.name == "T_FPT")
        {
            T_FPT = tran.gameObject.GetComponent<exSpriteFont>();
        }
        else if (F_LOGIN == null && tran.name == "F_LOGIN")
        {
            F_LOGIN = tran.gameObject.GetComponent<exSpriteFont>();
        }
        else if (F_LVL == null && tran.name == "F_LVL")
        {
            F_LVL = tran.gameObject.GetComponent<exSpriteFont>();
        }
        else if (F_SKILL_LVL == null && tran.name == "F_SKILL_LVL")
        {
            F_SKILL_LVL = tran.gameObject.GetComponent<exSpriteFont>();
        }
        else if (T_USERCOMMENT == null && tran.name == "T_USERCOMMENT")
        {
            T_USERCOMMENT = tran.GetComponent<GameStringsFont>();
        }
        else if (race_0 == null && tran.name == "race_0")
        {
            race_0 = tran.gameObject.GetComponent<exSprite>();
        }
        else if (tran.name.Contains("rarity_"))
        {
            // The 7 characters skipped are "rarity_", so "rarity_3" gives index 3. A suffix that
            // is not a number makes int.Parse throw, and an index of 7 or more is ignored by the
            // check below.
            int index = int.Parse(tran.name.Substring(7));
            if (index < rarity.Length)
            {
                rarity[index] = tran.gameObject.GetComponent<exSprite>();
                rarity[index].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs FriendData and monsterPlaceholder to be non-null. base.Show gets a fixed 0.01f as its
    /// last argument. Each label below is written only if InitChild found its child, so a missing
    /// label is skipped rather than throwing.
    /// </summary>
    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, 0.01f);
        MonsterData _data = new MonsterData();
        // The cast to int keeps only the low 32 bits of the tick count.
        _data.uniqueID = (int)System.DateTime.Now.Ticks;
        _data.monsterId = FriendData.LeaderMonster.MonsterId;
        // Builds the leader icon under the placeholder from _data, which carries only the monster
        // id and uniqueID.
        MonsterData monster_data = MonsterManager.CreateMonsterIcon(_data, monsterPlaceholder.transform, true, true, true);
        MonsterManager.CreateMonsterIcon(_data, monsterPlaceholder.transform, true, true, true);

        MonsterParameter monster_param = MonsterManager.GetMonsterParamByMID(_data.monsterId);

        if (TOTALCOST_NUM != null)
        {
            TOTALCOST_NUM.text = FriendData.LeaderMonster.Cost.ToString();
        }

        if (TOTALHP_NUM != null)
        {
            TOTALHP_NUM.text = FriendData.LeaderMonster.Hp.ToString();
        }

        if (TOTALATT_NUM != null)
        {
            TOTALATT_NUM.text = FriendData.LeaderMonster.Attack.ToString();
        }

        if (TOTALMAG_NUM != null)
        {
            TOTALMAG_NUM.text = FriendData.LeaderMonster.Magic.ToString();
        }

        if (friendName != null)
        {
            friendName.text = FriendData.UserName;
        }

        if (T_FPT != null)
        {
            T_FPT.text = "+" + FriendData.FriendPoint.ToString();
            // Fewer than 10 points gives a white-to-green gradient. For example, 5 shows "+5" in
            // white over green, while 10 or more switches to the second gradient.
            if (FriendData.FriendPoint < 10)
            {
                T_FPT.topColor = new Color(1f, 1, 1);
                T_FPT.botColor = new Color(0, 1, 0);
            }
            else
            {
                T_FPT.topColor = new Color(1, 1, 0.6431372f); //FFFFA4
                T_FPT.botColor = new Color(1, 0.52f, 0);  // FF8500
            }
        }

        if (T_USERCOMMENT != null)
        {
            // A width of 25 makes AutoLineFeed break at 50 width units. At 1.5 units per ASCII
            // character that gives 34 ASCII characters per line.
            T_USERCOMMENT.text = AutoLineFeed(FriendData.Description, 25);
        }

        if (F_LOGIN != null)
        {
            F_LOGIN.text = FriendData.LoginTime;
        }

        if (F_LVL != null)
        {
            F_LVL.text = FriendData.UserLevel.ToString();
        }

        if (F_SKILL_LVL != null)
        {
            // For example, an ActionSkillLevel of 3 shows "Lv.3".
            F_SKILL_LVL.text = "Lv." + FriendData.LeaderMonster.ActionSkillLevel;
        }

        if (T_AUTOSKILL != null)
        {
            T_AUTOSKILL.text = MonsterManager.GetAutoSkillName(FriendData.LeaderMonster.AutoSkillId);
        }

        if (T_AUTOSKILLDESC != null)
        {
            T_AUTOSKILLDESC.text = MonsterManager.GetAutoSkillExplain(FriendData.LeaderMonster.AutoSkillId, false);
        }

        if (S_AUTOSKILLBUTTON != null)
        {
            // Resetting the toggle and the unmirrored scale makes a reshown dialog start on the
            // first auto skill. The button is shown only when master data has an entry for
            // AutoSkillId2.
            autoSKillIndex = 0;
            S_AUTOSKILLBUTTON.scale = new Vector2(1f, 1f);
            if (masterDataManager.Instance.getAutoSkillMasterData(FriendData.LeaderMonster.AutoSkillId2) != null)
            {
                S_AUTOSKILLBUTTON.gameObject.SetActive(true);
            }
            else
            {
                S_AUTOSKILLBUTTON.gameObject.SetActive(false);
            }
        }

        if (T_ACTIONSKILL != null)
        {
            T_ACTIONSKILL.text = MonsterManager.GetActionSkillName(FriendData.LeaderMonster.ActionSkillId);
        }

        if (T_ACTIONSKILLDESC != null)
        {
            T_ACTIONSKILLDESC.text = MonsterManager.GetActionSkillExplain(FriendData.LeaderMonster.ActionSkillId, false);
        }

        if (T_PUZZLESKILL != null)
        {
            T_PUZZLESKILL.text = MonsterManager.GetPuzzleSkillName(FriendData.LeaderMonster.PuzzleSkillId);
        }

        if (T_PUZZLESKILLDESC != null)
        {
            T_PUZZLESKILLDESC.text = MonsterManager.GetPuzzleSkillExplain(FriendData.LeaderMonster.PuzzleSkillId, false);
        }
    }

    /// <summary>
    /// Maps a race number, cast to MONSTER_TRIBE, to a sprite name. It needs no instance state.
    /// TRIBE_NONE, TRIBE_BEAST and any unlisted value all give the beast name, and TRIBE_ENHANCE
    /// and TRIBE_SKILL give the same name.
    /// </summary>
    static public string GetTribeString(int race)
    {
        string tribe = "CommonUI01_zokusei_beast";
        switch ((monsterMasterData.MONSTER_TRIBE)race)
        {
            case monsterMasterData.MONSTER_TRIBE.TRIBE_NONE:
                {
                    tribe = "CommonUI01_zokusei_beast";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_GOD:
                {
                    tribe = "CommonUI01_zokusei_god";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_DEVIL:
                {
                    tribe = "CommonUI01_zokusei_evel";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_HUMAN:
                {
                    tribe = "CommonUI01_zokusei_human";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_BEAST:
                {
                    tribe = "CommonUI01_zokusei_beast";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_IMMORTALITY:
                {
                    tribe = "CommonUI01_zokusei_undead";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_DRAGON:
                {
                    tribe = "CommonUI01_zokusei_dragon";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_NATURE:
                {
                    tribe = "CommonUI01_zokusei_shizen";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:
                {
                    tribe = "CommonUI01_zokusei_shinka";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:
                {
                    tribe = "CommonUI01_zokusei_kyoka";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:
                {
                    tribe = "CommonUI01_zokusei_sozai";
                }
                break;
            case monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:
                {
                    tribe = "CommonUI01_zokusei_kyoka";
                }
                break;
            default:
                {
                    tribe = "CommonUI01_zokusei_beast";
                }
                break;
        }
        return tribe;
    }


    /// <summary>
    /// Calls base.ClosePanel directly, so none of the tutorial, threshold or sound logic of the
    /// override below runs, and FriendData is left set. It then plays the dungeon start sound
    /// itself.
    /// </summary>
    public void ForceClosePanel()
    {
        returnVal = 0;

        base.ClosePanel();
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START, false, false, 3);
    }

    /// <summary>
    /// Unlike ForceClosePanel, this goes through the override. In tutorial mode that passes
    /// FriendData to TutorialConnectDungeon.
    /// </summary>
    public void TutorialClosePanel()
    {
        returnVal = 0;

        ClosePanel();
    }

    /// <summary>
    /// In tutorial mode this only calls TutorialConnectDungeon when returnVal is 0, and it neither
    /// calls base.ClosePanel nor clears FriendData. Outside tutorial mode with returnVal 0, it
    /// checks two thresholds: Gamemoney of at least 9999999, and friend points that would total
    /// more than 10000. Each threshold that is met opens a common dialog, and the dialog for the
    /// second check is opened from the first dialog's callback. The animation argument is not
    /// forwarded to base.ClosePanel.
    /// </summary>
    public override void ClosePanel(bool animation = true)
    {
        if (GUIScreenStageCommon.isTutorial)
        {
            if (returnVal == 0)
            {
                GUIScreenStageSelect.TutorialConnectDungeon(FriendData);
            }
        }
        else
        {
            // The gold check comes first here, so if both thresholds hold, "GoldOverDialog"
            // appears before "GachaPtOverDialog".
            if (returnVal == 0 && masterDataManager.Instance.userDataInfo.Gamemoney >= 9999999 && !GUIScreenStageCommon.isTutorial)
            {
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

                GUIManager.ShowCommonDialog((x) =>
                {
                    Debug.Log("x == " + x);
                    if (x == 0)
                    {
                        // The sum is this friend's points plus the user's current points. For
                        // example, 20 + 9990 = 10010, which is over 10000, so a second dialog
                        // appears.
                        if (returnVal == 0 && FriendData.FriendPoint + masterDataManager.Instance.userDataInfo.FriendPoint > 10000 && !GUIScreenStageCommon.isTutorial)
                        {
                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

                            GUIManager.ShowCommonDialog((y) =>
                            {
                                Debug.Log("y == " + y);
                                if (y == 0)
                                {
                                    // Answer 0 closes with returnVal still 0.
                                    base.ClosePanel();
                                    FriendData = null;
                                }
                                else if (y == 1)
                                {
                                    // Answer 1 stores 1 in returnVal before base.ClosePanel runs,
                                    // so the close sees 1 rather than 0.
                                    returnVal = 1;
                                    base.ClosePanel();
                                    FriendData = null;
                                }
                            },
                                true,
                                "GachaPtOverDialog",
                                null, null, 0.2f, 0f, 0f, -1f, -1f, -500f
                            );
                        }
                        else
                        {
                            // Only the gold threshold was met, so the close goes ahead after the
                            // single dialog.
                            base.ClosePanel();
                            FriendData = null;
                        }
                    }
                    else if (x == 1)
                    {
                        // Answer 1 on the first dialog closes at once, and the friend point check
                        // is skipped.
                        returnVal = 1;
                        base.ClosePanel();
                        FriendData = null;
                    }
                },
                    true,
                    "GoldOverDialog",
                    null, null, 0.2f, 0f, 0f, -1f, -1f, -500f
                );
            }
            else if (returnVal == 0 && FriendData.FriendPoint + masterDataManager.Instance.userDataInfo.FriendPoint > 10000 && !GUIScreenStageCommon.isTutorial)
            {
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

                GUIManager.ShowCommonDialog((x) =>
                {
                    Debug.Log("x == " + x);
                    if (x == 0)
                    {
                        // This is the mirror of the first branch. Here the friend point dialog has
                        // already been answered with 0, and only then is the gold threshold
                        // checked.
                        if (returnVal == 0 && masterDataManager.Instance.userDataInfo.Gamemoney >= 9999999 && !GUIScreenStageCommon.isTutorial)
                        {
                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

                            GUIManager.ShowCommonDialog((y) =>
                            {
                                Debug.Log("y == " + y);
                                if (y == 0)
                                {
                                    base.ClosePanel();
                                    FriendData = null;
                                }
                                else if (y == 1)
                                {
                                    returnVal = 1;
                                    base.ClosePanel();
                                    FriendData = null;
                                }
                            },
                                true,
                                "GoldOverDialog",
                                null, null, 0.2f, 0f, 0f, -1f, -1f, -500f
                            );
                        }
                        else
                        {
                            base.ClosePanel();
                            FriendData = null;
                        }
                    }
                    else if (x == 1)
                    {
                        returnVal = 1;
                        base.ClosePanel();
                        FriendData = null;
                    }
                },
                    true,
                    "GachaPtOverDialog",
                    null, null, 0.2f, 0f, 0f, -1f, -1f, -500f
                );
            }
            else
            {
                // The plain close path. With returnVal 0, it plays the OK sound if the monster
                // count has reached MonsterNumMax and the dungeon start sound otherwise. Any other
                // returnVal closes without sound or effect changes.
                if (returnVal == 0)
                {
                    if (MonsterManager.GetMonsterCount() >= MonsterManager.MonsterNumMax)
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
                    }
                    else
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START, false, false, 3);
                    }
                    // Set before base.ClosePanel so that this close uses the slide effect.
                    // GUIViewStageDungeon2 may not exist, so it is null-checked.
                    CloseEffect = CommonDialog.EFFECT_TYPE.SLIDE_FL;
                    if(GUIViewStageDungeon2.instance != null)
                    {
                        GUIViewStageDungeon2.instance.HideDialogPanel();
                    }
                }
                base.ClosePanel();
                FriendData = null;
            }
        }
    }

    /// <summary>
    /// Looks up "NoButton" by name under this transform. It dims the sprite to 40% grey and turns
    /// off its collider. Nothing in this class turns either back on, and if a component is missing
    /// that part is skipped.
    /// </summary>
    public void DisableCloseButton()
    {
        Transform cb = transform.Find("NoButton");
        if (cb != null)
        {
            exSprite es = cb.gameObject.GetComponent<exSprite>();
            if (es != null)
            {
                es.color = new Color(0.4f, 0.4f, 0.4f, 1f);
            }
            GUICollider gc = cb.gameObject.GetComponent<GUICollider>();
            if (gc != null)
            {
                gc.activeCollider = false;
            }
        }
    }

    /// <summary>
    /// Clearing both statics keeps FriendData and instance from pointing at a destroyed dialog.
    /// </summary>
    void OnDestroy()
    {
        base.OnDestroy();
        FriendData = null;
        instance = null;
    }

    /// <summary>
    /// Rebuilds pIn with line breaks from a running width count. A character whose UTF-8 form takes
    /// two or more bytes adds 2, and any other character adds 1.5. A break is added before a
    /// character once the count has reached sCHECKLINE * 2. For example, with 25 a wide-character
    /// line holds 25 characters (25 * 2 = 50), and an ASCII line holds 34 characters (34 * 1.5 =
    /// 51). A null pIn throws at pIn.Length.
    /// </summary>
    public string AutoLineFeed(string pIn, int sCHECKLINE)
    {
        float nCHECKLINE = 0;
        string temp_line = string.Empty;
        for (int i = 0; i < pIn.Length; i++)
        {
            // Input is capped at 50 characters, with newlines counted too. Everything from index
            // 50 on is left out of the result.
            if (i >= 50)
            {
                Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
                break;
            }

            // An existing newline resets the width count, so the next line measures from zero.
            if (pIn[i] == System.Convert.ToChar("\n"))
            {
                nCHECKLINE = 0;
            }
            else
            {
                if (nCHECKLINE >= sCHECKLINE * 2)
                {
                    nCHECKLINE = 0;
                    temp_line += "\n";
                }

                System.Text.Encoding encoding_sjis = System.Text.Encoding.GetEncoding("utf-8");
                string temp = string.Empty + pIn[i];
                // Every non-ASCII character has a UTF-8 form of at least 2 bytes, so all of them
                // count as wide.
                if (encoding_sjis.GetByteCount(temp) >= 2)
                {
                    nCHECKLINE += 2.0f;
                }
                else
                {
                    nCHECKLINE += 1.5f;
                }
                temp_line += pIn[i];
            }
        }
        return temp_line;
    }

    /// <summary>
    /// Flips between the two auto skills each time it is called. It reads FriendData, so calling it
    /// after a close that cleared FriendData throws.
    /// </summary>
    public void BtnAutoSKill()
    {
        if (autoSKillIndex == 0)
        {
            autoSKillIndex = 1;
            if (T_AUTOSKILL != null)
            {
                T_AUTOSKILL.text = MonsterManager.GetAutoSkillName(FriendData.LeaderMonster.AutoSkillId2);
            }
            if (T_AUTOSKILLDESC != null)
            {
                T_AUTOSKILLDESC.text = MonsterManager.GetAutoSkillExplain(FriendData.LeaderMonster.AutoSkillId2, false);
            }
            if (S_AUTOSKILLBUTTON != null)
            {
                // A negative x scale mirrors the button horizontally to mark that the second skill
                // is showing. The else branch below restores it.
                S_AUTOSKILLBUTTON.scale = new Vector2(-1f, 1f);
            }
        }
        else
        {
            autoSKillIndex = 0;
            if (T_AUTOSKILL != null)
            {
                T_AUTOSKILL.text = MonsterManager.GetAutoSkillName(FriendData.LeaderMonster.AutoSkillId);
            }
            if (T_AUTOSKILLDESC != null)
            {
                T_AUTOSKILLDESC.text = MonsterManager.GetAutoSkillExplain(FriendData.LeaderMonster.AutoSkillId, false);
            }
            if (S_AUTOSKILLBUTTON != null)
            {
                S_AUTOSKILLBUTTON.scale = new Vector2(1f, 1f);
            }
        }
    }
}
