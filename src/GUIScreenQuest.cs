/*
 * Runs a tap-driven quest as a step state machine advanced once per frame in Update. ShowGUI
 * resets the run, opens a confirmation dialog and hides every part; the dialog callback
 * SelectAlertButton either starts the opening animations or requests the menu screen. After the
 * opening, each tap plays a move animation and raises the achievement meter. A full meter shows
 * the clear window and returns to the menu. Otherwise a 0–99 roll leads to an encounter window, a
 * treasure pop, a no-room window or nothing. Treasure types and their icon objects live in two
 * parallel slot tables that HideGUI empties.
 */
using UnityEngine;
using System;


public class GUIScreenQuest : GUIScreen
{
    /// <summary>
    /// Display strings. The alert text and the yes/no labels go to the confirmation dialog in
    /// ShowGUI, and the area and title texts go to the two text meshes. The rest are messages set
    /// on the quest window at each step.
    /// </summary>
    public static string m_AlertText = "旅立ちの塔\n塔の入口";
    public static string m_YesText = "はい";
    public static string m_NoText = "いいえ";
    public static string m_AreaText = "旅立ちの塔";
    public static string m_TitleText = "塔の入口";
    public static string m_EncountText = "ゴブリンがあらわれた！\nタップするとバトル";
    public static string m_BattleResultText = "敵を倒した！";
    public static string m_TreasureFullText = "宝箱を見つけたが、\nいっぱいで入手できなかった";
    public static string m_ClearText = "クエストをクリアした！";
    public static string m_AchievementText = "達成度";

    /// <summary>
    /// Percent weights for the 0–99 roll in GetMoveResult, checked as cumulative thresholds: enemy
    /// below 10, gold below 25, silver below 40 and bronze below 55. The remaining 45 values give
    /// no event.
    /// </summary>
    private const int ENEMY_RATE = 10;
    private const int TREASURE_GOLD_RATE = 15;
    private const int TREASURE_SILVER_RATE = 15;
    private const int TREASURE_BRONZE_RATE = 15;
    /// <summary>
    /// Upper bound on held treasures. The two slot tables allocated in Awake also have length 7, so
    /// the bound check in GetMoveResult keeps every write in range.
    /// </summary>
    private const int TREASURE_POSSESION_MAX = 7;

    /// <summary>
    /// Added to the meter on every finished move. Starting from 0, the meter reaches its 1.0 cap
    /// after about twenty moves.
    /// </summary>
    private const float STEP_ACHIEVEMENT_RATE = 0.05f;

    /// <summary>
    /// Kind of treasure stored per slot and passed to both the treasure pop component and the icon
    /// component.
    /// </summary>
    public enum eTreasureType
    {
        Gold,
        Silver,
        Bronze,
    };

    /// <summary>
    /// Outcome of one move. The three treasure values all lead to the same pop step. TreasureFull
    /// means a treasure was rolled while every slot was taken.
    /// </summary>
    private enum eMoveResult
    {
        None,
        Enemy,
        TreasureGold,
        TreasureSilver,
        TreasureBronze,
        TreasureFull
    };

    /// <summary>
    /// States of the Update machine. Each Setup state does its work once and advances to its Wait
    /// state, which polls an animation or a component before moving on.
    /// </summary>
    private enum eStep
    {
        Idle,
        DisplayAreaSetup,
        DisplayAreaWait,
        DisplayTitleSetup,
        DisplayTitleWait,
        PlaySetup,
        PlayMain,
        MoveSetup,
        MoveWait,
        EncountWindowSetup,
        EncountWindowWait,
        BattleSetup,
        BattleMain,
        BattleResultWindowSetup,
        BattleResultWindowWait,
        TreasurePopSetup,
        TreasurePopWait,
        TreasurePossesionFullWindowSetup,
        TreasurePossesionFullWindowWait,
        ClearWindowSetup,
        ClearWindowWait,
        End,
    };

    /// <summary>
    /// Spacing along x between consecutive treasure icons, set in the inspector and multiplied by
    /// the slot index in CreateTreasureIcon.
    /// </summary>
    [SerializeField]
    private float m_TreasureIconInterval;

    private GameObject m_Tool;
    private GameObject m_AreaName;
    private GameObject m_TitleName;
    private GameObject m_TopFrame;
    private GameObject m_BottomFrame;
    private GameObject m_BG;
    private GameObject m_Tap;
    private GameObject m_Window;
    private GameObject m_Achievement;
    private GameObject m_Treasure;

    /// <summary>
    /// Template copied by CreateTreasureIcon. The copies, not this object, are shown and later
    /// destroyed.
    /// </summary>
    private GameObject m_TreasureIcon;

    private GUIQuestWindow m_GUIQuestWindow;
    private GUIQuestAchievement m_GUIQuestAchievement;
    private GUIQuestTreasure m_GUIQuestTreasure;

    private eStep m_Step;

    /// <summary>
    /// Set by TapIconTouched and polled in PlayMain. It is cleared in PlaySetup, so a tap made
    /// before the tap icon appears does not count.
    /// </summary>
    private bool m_TapIconTouched;
    private float m_AchievementRate;

    /// <summary>
    /// Parallel tables indexed by slot: entry i of each holds the type and the icon of the i-th
    /// treasure, and m_TreasureCount is the number of filled slots.
    /// </summary>
    private eTreasureType[] m_TreasureTypeTable;

    private GameObject[] m_TreasureIconTable;
    private int m_TreasureCount;

    /// <summary>
    /// Caches the screen's named children and their components. If a name is absent, FindChild
    /// returns null and the .gameObject access throws, so the hierarchy must contain every name.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_Tool = transform.FindChild("Tool").gameObject;
        m_AreaName = transform.FindChild("AreaName").gameObject;
        m_TitleName = transform.FindChild("TitleName").gameObject;
        m_TopFrame = transform.FindChild("TopFrame").gameObject;
        m_BottomFrame = transform.FindChild("BottomFrame").gameObject;
        m_BottomFrame = transform.FindChild("BottomFrame").gameObject;
        m_BG = transform.FindChild("BG").gameObject;
        m_Tap = transform.FindChild("Tap").gameObject;
        m_Window = transform.FindChild("Window").gameObject;
        m_Achievement = transform.FindChild("Achievement").gameObject;
        m_Treasure = transform.FindChild("Treasure").gameObject;

        // The treasure icon template sits under Tool rather than directly under the screen.
        m_TreasureIcon = m_Tool.transform.FindChild("TreasureIcon").gameObject;

        m_GUIQuestWindow = m_Window.GetComponent<GUIQuestWindow>();
        m_GUIQuestAchievement = m_Achievement.GetComponent<GUIQuestAchievement>();
        m_GUIQuestTreasure = m_Treasure.GetComponent<GUIQuestTreasure>();

        // Idle keeps Update inert until the dialog's first button moves the machine to
        // DisplayAreaSetup.
        m_Step = eStep.Idle;
        m_TapIconTouched = false;
        m_AchievementRate = 0.0f;

        m_TreasureTypeTable = new eTreasureType[7];
        m_TreasureIconTable = new GameObject[7];
        m_TreasureCount = 0;
    }

    /// <summary>
    /// Handles one state per frame, and most transitions take effect on a later frame, so each
    /// Setup case runs only once before its Wait case takes over.
    /// </summary>
    private void Update()
    {
        switch (m_Step)
        {
            case eStep.Idle:
                break;
            case eStep.DisplayAreaSetup:
                m_AreaName.SetActive(true);
                m_TitleName.SetActive(true);
                m_TopFrame.SetActive(true);
                m_BottomFrame.SetActive(true);
                m_BG.SetActive(true);

                // Rewind before Play restarts the clip from its beginning, even if it already
                // played on an earlier visit to the screen.
                transform.animation.Rewind("QuestOpening00");
                transform.animation.Play("QuestOpening00");

                m_Step = eStep.DisplayAreaWait;
                break;
            case eStep.DisplayAreaWait:
                // Waits for the whole Animation component to stop, not just this one clip.
                if (transform.animation.isPlaying == false)
                    m_Step = eStep.DisplayTitleSetup;
                break;
            case eStep.DisplayTitleSetup:
                transform.animation.Rewind("QuestOpening01");
                transform.animation.Play("QuestOpening01");

                // The achievement meter opens alongside the second opening clip, so it is visible
                // before the first move.
                m_Achievement.SetActive(true);
                m_GUIQuestAchievement.RequestOpen();

                m_Step = eStep.DisplayTitleWait;
                break;
            case eStep.DisplayTitleWait:
                if (transform.animation.isPlaying == false)
                    m_Step = eStep.PlaySetup;
                break;
            // Every event path except the clear returns here, so each move costs exactly one tap.
            case eStep.PlaySetup:
                m_TapIconTouched = false;
                m_Tap.SetActive(true);
                m_Step = eStep.PlayMain;
                break;
            case eStep.PlayMain:
                if (m_TapIconTouched)
                {
                    m_Tap.SetActive(false);
                    m_Step = eStep.MoveSetup;
                }
                break;
            case eStep.MoveSetup:
                // The move animation runs on the background object, so MoveWait polls m_BG's
                // animation rather than the screen's own.
                m_BG.transform.animation.Rewind("QuestMove00");
                m_BG.transform.animation.Play("QuestMove00");

                m_Step = eStep.MoveWait;
                break;
            case eStep.MoveWait:
                if (m_BG.transform.animation.isPlaying == false)
                {
                    // The meter is advanced before the roll, so the move that fills it always ends
                    // the quest and never triggers an encounter or a treasure.
                    if (UpdateAchievement())
                    {
                        m_Step = eStep.ClearWindowSetup;
                    }
                    else
                    {
                        // For treasure results, GetMoveResult has already stored the type and
                        // created the icon, so the pop steps only read the last filled slot.
                        switch (GetMoveResult())
                        {
                            default:
                            case eMoveResult.None:
                                m_Step = eStep.PlaySetup;
                                break;
                            case eMoveResult.Enemy:
                                m_Step = eStep.EncountWindowSetup;
                                break;
                            case eMoveResult.TreasureGold:
                                m_Step = eStep.TreasurePopSetup;
                                break;
                            case eMoveResult.TreasureSilver:
                                m_Step = eStep.TreasurePopSetup;
                                break;
                            case eMoveResult.TreasureBronze:
                                m_Step = eStep.TreasurePopSetup;
                                break;
                            case eMoveResult.TreasureFull:
                                m_Step = eStep.TreasurePossesionFullWindowSetup;
                                break;
                        }
                    }
                }
                break;
            case eStep.EncountWindowSetup:
                m_Window.SetActive(true);
                m_GUIQuestWindow.SetMessage( m_EncountText );
                m_GUIQuestWindow.RequestOpen();

                m_Step = eStep.EncountWindowWait;
                break;
            case eStep.EncountWindowWait:
                if (m_GUIQuestWindow.IsIdle)
                {
                    m_Step = eStep.BattleSetup;
                }
                break;
            // BattleSetup and BattleMain do no work and pass through in one frame each, so the
            // result window follows the encounter window directly.
            case eStep.BattleSetup:
				m_Step = eStep.BattleMain;
                break;
            case eStep.BattleMain:
                m_Step = eStep.BattleResultWindowSetup;
                break;
            case eStep.BattleResultWindowSetup:
                m_Window.SetActive(true);
                m_GUIQuestWindow.SetMessage(m_BattleResultText);
                m_GUIQuestWindow.RequestOpen();

                m_Step = eStep.BattleResultWindowWait;
                break;
            case eStep.BattleResultWindowWait:
                if (m_GUIQuestWindow.IsIdle)
                {
                    m_Step = eStep.PlaySetup;
                }
                break;
            case eStep.TreasurePopSetup:
                m_Treasure.SetActive(true);
                // m_TreasureCount - 1 is the slot GetMoveResult just filled. For example, with a
                // count of 3 this pops the type stored in slot 2.
                m_GUIQuestTreasure.RequestOpen(m_TreasureTypeTable[m_TreasureCount - 1]);

                m_Step = eStep.TreasurePopWait;
                break;
            case eStep.TreasurePopWait:
                if (m_GUIQuestTreasure.IsIdle)
                {
                    // The slot's icon was created inactive. It is revealed only after the pop
                    // finishes and is opened with the same treasure type.
                    int index = m_TreasureCount - 1;
                    m_TreasureIconTable[index].SetActive(true);
                    m_TreasureIconTable[index].GetComponent<GUIQuestTreasureIcon>().RequestOpen(m_TreasureTypeTable[index]);

                    m_Step = eStep.PlaySetup;
                }
                break;
            case eStep.TreasurePossesionFullWindowSetup:
                m_Window.SetActive(true);
                m_GUIQuestWindow.SetMessage(m_TreasureFullText);
                m_GUIQuestWindow.RequestOpen();

                m_Step = eStep.TreasurePossesionFullWindowWait;
                break;
            case eStep.TreasurePossesionFullWindowWait:
                if (m_GUIQuestWindow.IsIdle)
                {
                    m_Step = eStep.PlaySetup;
                }
                break;
            case eStep.ClearWindowSetup:
                m_Window.SetActive(true);
                m_GUIQuestWindow.SetMessage(m_ClearText);
                m_GUIQuestWindow.RequestOpen();

                m_Step = eStep.ClearWindowWait;
                break;
            case eStep.ClearWindowWait:
                if (m_GUIQuestWindow.IsIdle)
                {
                    // After the clear window closes, the menu screen is requested and the machine
                    // parks in End, where Update does nothing.
                    GUIMain.ReqScreen("UIMenu", true);
                    m_Step = eStep.End;
                }
                break;
            case eStep.End:
                break;
        }   
    }

    /// <summary>
    /// Adds one step to the rate, clamps it at 1.0, pushes it to the meter, and returns true only
    /// when the clamp applied. Example: with the rate at 0.30, the call stores 0.35 and returns
    /// false.
    /// </summary>
    private bool UpdateAchievement()
    {
        bool isAchievementMax = false;
        m_AchievementRate += STEP_ACHIEVEMENT_RATE;
        if (m_AchievementRate >= 1.0f)
        {
            m_AchievementRate = 1.0f;
            isAchievementMax = true;
        }
        m_GUIQuestAchievement.SetMeter(m_AchievementRate);
        return isAchievementMax;
    }

    /// <summary>
    /// Rolls an integer from 0 to 99 (Range with int arguments excludes 100) and walks the
    /// cumulative thresholds. Example: 30 fails the enemy (&lt;10) and gold (&lt;25) tests and
    /// passes silver (&lt;40). With fewer than seven treasures held, it records Silver in the next
    /// slot, creates its icon and returns TreasureSilver. Otherwise it returns TreasureFull and
    /// records nothing.
    /// </summary>
    private eMoveResult GetMoveResult()
    {
        int chance = UnityEngine.Random.Range(0, 100);

        if (chance < ENEMY_RATE)
            return eMoveResult.Enemy;

        if (chance < (ENEMY_RATE + TREASURE_GOLD_RATE))
        {
            if (m_TreasureCount < TREASURE_POSSESION_MAX)
            {
                m_TreasureTypeTable[m_TreasureCount] = GUIScreenQuest.eTreasureType.Gold;
                // CreateTreasureIcon reads m_TreasureCount to compute its offset, so it must run
                // before the increment.
                m_TreasureIconTable[m_TreasureCount] = CreateTreasureIcon();
                m_TreasureCount++;
                return eMoveResult.TreasureGold;
            }
            else
            {
                return eMoveResult.TreasureFull;
            }
        }

        if (chance < (ENEMY_RATE + TREASURE_GOLD_RATE + TREASURE_SILVER_RATE))
        {
            if (m_TreasureCount < TREASURE_POSSESION_MAX)
            {
                m_TreasureTypeTable[m_TreasureCount] = GUIScreenQuest.eTreasureType.Silver;
                m_TreasureIconTable[m_TreasureCount] = CreateTreasureIcon();
                m_TreasureCount++;
                return eMoveResult.TreasureSilver;
            }
            else
            {
                return eMoveResult.TreasureFull;
            }
        }

        if (chance < (ENEMY_RATE + TREASURE_GOLD_RATE + TREASURE_SILVER_RATE + TREASURE_BRONZE_RATE))
        {

            if (m_TreasureCount < TREASURE_POSSESION_MAX)
            {
                m_TreasureTypeTable[m_TreasureCount] = GUIScreenQuest.eTreasureType.Bronze;
                m_TreasureIconTable[m_TreasureCount] = CreateTreasureIcon();
                m_TreasureCount++;
                return eMoveResult.TreasureBronze;
            }
            else
            {
                return eMoveResult.TreasureFull;
            }
        }

        return eMoveResult.None;
    }

    /// <summary>
    /// Copies the template under this screen and shifts it along x by the interval times the
    /// current count. Slot 0 keeps the copy's x, and slot 2 sits at x plus twice the interval. The
    /// copy is left inactive until TreasurePopWait shows it.
    /// </summary>
    private GameObject CreateTreasureIcon()
    {
        GameObject treasure_icon = UnityEngine.Object.Instantiate(m_TreasureIcon) as GameObject;
        treasure_icon.transform.parent = transform;
        treasure_icon.transform.localPosition = new Vector3(treasure_icon.transform.localPosition.x + m_TreasureIconInterval * m_TreasureCount,
                                                            treasure_icon.transform.localPosition.y,
                                                            treasure_icon.transform.localPosition.z);
        treasure_icon.SetActive(false);
        return treasure_icon;
    }

    /// <summary>
    /// Callback given to the common dialog in ShowGUI. Button 0 starts the opening sequence, button
    /// 1 requests the menu screen, and any other value leaves the screen idle.
    /// </summary>
    private void SelectAlertButton(int button)
    {
        switch (button)
        {
            case 0:
                m_Step = eStep.DisplayAreaSetup;
                break;

            case 1:
                GUIMain.ReqScreen("UIMenu", true);
                break;
        }
    }

    /// <summary>
    /// Sets the flag that PlayMain polls; the move starts on PlayMain's next frame.
    /// </summary>
    private void TapIconTouched()
    {
        m_TapIconTouched = true;
    }

    /// <summary>
    /// Resets the run state, configures and opens the confirmation dialog, fills the text meshes
    /// and hides every part. The quest stays in Idle until SelectAlertButton receives button 0.
    /// </summary>
    public override void ShowGUI()
    {
        base.ShowGUI();

        m_Step = eStep.Idle;
        m_TapIconTouched = false;
        m_AchievementRate = 0.0f;
        m_TreasureCount = 0;

        // These static dialog settings are applied before ShowCommonDialog is called, so the
        // dialog opens with them.
        CMDWindowAlert.SetAlertText(m_AlertText);
        CMDWindowAlert.SetTextOffset(0.0f, 30.0f);
        CMDWindowAlert.SetAddHeight(130.0f);
        CMDWindowAlert.SetButtonFonts(m_YesText, m_NoText, "CANCEL");

        // Two reward icons from Tool are passed to the dialog with fixed offsets and
        // colliderActive false.
        System.Collections.Generic.List<CMDShowObject> tmpItemlist = new System.Collections.Generic.List<CMDShowObject>();
        GameObject CardObj = m_Tool.transform.FindChild("RewardCardIcon").gameObject;
        if (CardObj != null)
        {
            CMDShowObject chkobj = new CMDShowObject();
            chkobj.obj = CardObj;
            chkobj.ofsPos = new Vector3(0.0f, 70.0f, -10.0f);
            chkobj.colliderActive = false;
            tmpItemlist.Add(chkobj);
        }
        GameObject SummonObj = m_Tool.transform.FindChild("RewardSummonIcon").gameObject;
        if (SummonObj != null)
        {
            CMDShowObject chkobj = new CMDShowObject();
            chkobj.obj = SummonObj;
            chkobj.ofsPos = new Vector3(-200.0f, 70.0f, -10.0f);
            chkobj.colliderActive = false;
            tmpItemlist.Add(chkobj);
        }
        CMDWindowAlert.SetShowObjects(tmpItemlist);

        GUIMain.ShowCommonDialog(SelectAlertButton, "CMDWindowConfirm");

        // The texts are assigned while the objects are hidden and appear when DisplayAreaSetup
        // activates them.
        m_AreaName.GetComponent<TextMesh>().text = m_AreaText;
        m_TitleName.GetComponent<TextMesh>().text = m_TitleText;

        m_AreaName.SetActive(false);
        m_TitleName.SetActive(false);
        m_TopFrame.SetActive(false);
        m_BottomFrame.SetActive(false);
        m_BG.SetActive(false);
        m_Tap.SetActive(false);
        m_Window.SetActive(false);
        m_Achievement.SetActive(false);
        m_Treasure.SetActive(false);
    }

    /// <summary>
    /// Closes the common dialog and hides every part. It also destroys the treasure icons created
    /// during this run and resets the count, so the slot tables start empty next time.
    /// </summary>
    public override void HideGUI()
    {
        base.HideGUI();

        GUIManager.HideCommonDialog();

        m_AreaName.SetActive(false);
        m_TitleName.SetActive(false);
        m_TopFrame.SetActive(false);
        m_BottomFrame.SetActive(false);
        m_BG.SetActive(false);
        m_Tap.SetActive(false);
        m_Window.SetActive(false);
        m_Achievement.SetActive(false);
        m_Treasure.SetActive(false);

        // Only slots below m_TreasureCount hold icons. Clearing each entry drops the reference to
        // the destroyed object.
        for( int i = 0; i < m_TreasureCount; ++ i )
        {
            Destroy (m_TreasureIconTable[i]);
            m_TreasureIconTable[i] = null;
        }
        m_TreasureCount = 0;
    }
}
