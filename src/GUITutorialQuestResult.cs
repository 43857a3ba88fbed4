/*
 * Runs the scripted tutorials of the battle and result screens as a state machine driven by
 * frames. On each frame Update offers the shared seqResultTutorial value to every handler. Only
 * the case that matches does its work, and it then writes the next state. After the handlers,
 * puzzleOperation animates the dark front mask. Steps pause and resume play by writing
 * GameBattle2's sequence fields, and they drive the barrier, speech bubble, guide character and
 * highlight frame through the cached tutorial manager tb. Timed pauses share the single waitTime
 * countdown. Every tutorial's first state is written from outside, and some later states only
 * follow once outside code or a UI button callback writes them, so the steps depend on being
 * entered in order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives every scripted tutorial on the battle and result screens. Each Update runs all sequence
/// handlers against the single shared seqResultTutorial value, so at most one handler's case
/// matches on a given frame; the others fall through their switch untouched. Moving to another
/// tutorial is done only by assigning seqResultTutorial, either here, from button callbacks, or
/// from outside through the SeqResultTutorial property.
/// </summary>
public class GUITutorialQuestResult : MonoBehaviour
{

    /// <summary>
    /// Nothing in this class ever sets this flag to true, so every PickupRect and PickupMorph call
    /// takes its non-resized branch and the resize fields only matter if this flag is set.
    /// </summary>
    bool isIPadDevice = false;

    // ----------------------------------------------
    // 館内部参照用
    // ----------------------------------------------
    #region 



    // パズルチュートリアル
    [SerializeField]
    private GameBattle2 gameBattle2;
    /// <summary>
    /// Dark overlay in front of the board. Its UITexture alpha moves between 0 and 0.7, either
    /// through puzzleOperation or directly inside some steps. Pieces raised to depth 27 and unit
    /// thumbnails raised to depth 26 show through it, while everything left at the normal depths of
    /// 19 and 10 stays dimmed. Several tutorials use whether this object is active to decide
    /// whether their one-time setup still has to run.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject uiFrontMask;
    /// <summary>
    /// Three arrows that LEVELUP_TUTORIAL_6 shows and bobs, and that LEVELUP_TUTORIAL_7 hides.
    /// Every element is dereferenced in a foreach, so all three slots need an object assigned in
    /// the inspector. The serialized array replaces this three-slot default.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject[] tutoArrowArray = new UnityEngine.GameObject[3];
    /// <summary>
    /// Arrow that operation1 activates and loops toward local y 408 to point at the party units. It
    /// is hidden again in PUZZLE_TUTORIAL_2_3_1 once the first talk ends.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoUnitArrow;
    /// <summary>
    /// Hand used for the drag and tap hints on the board and on units. The fade-out variants in
    /// puzzleOperation hide it on their first frame, and the confirm steps hide it when the unit is
    /// tapped.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoHand_1;
    /// <summary>
    /// Second hand, used only for the long-press hint on an enemy. It is shown in ENEMY_TOUCH_3 and
    /// hidden in ENEMY_INFO_1.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoHand_2;
    /// <summary>
    /// Ring placed over the unit the player has to tap. It is set to x 240, y 420 for the healer in
    /// RECOVER_6. ATK_SKILL_7 changes only x, to -240, so the y of 420 carries over from the
    /// recovery step.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoTouch;
    /// <summary>
    /// In this class it is only touched by the iTween.Stop call in RECOVER_8, which halts any tween
    /// running on it before the side arrows take over.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoTouchArrow;
    /// <summary>
    /// Left and right arrows on either side of the confirm prompt. RECOVER_8 and ATK_SKILL_9 loop
    /// them toward x -210 and x 210, and they are hidden once the skill has been used and the mask
    /// has faded out.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject tutoTouchArrowLeft;
    [SerializeField]
    private UnityEngine.GameObject tutoTouchArrowRight;
    /// <summary>
    /// Window faded in when the line bomb has been made, and faded out again once that talk ends.
    /// </summary>
    public UnityEngine.GameObject tutorialLineBombWinParent;
    /// <summary>
    /// Long-press icon. It is shown together with tutoHand_2 in ENEMY_TOUCH_3 and hidden with it in
    /// ENEMY_INFO_1.
    /// </summary>
    public UnityEngine.GameObject longTapIcon;
    /// <summary>
    /// Holder of the large unit portrait. It fades in, moves to a unit slot at y 347 (x 240 for the
    /// healer, x -240 for the attacker), and is deactivated once the real unit has been added.
    /// ATK_SKILL_3 resets its scale and puts it back at (0, 450) before using it again.
    /// </summary>
    public UnityEngine.GameObject tutoSkillUnitTextureParent;
    /// <summary>
    /// The portrait image itself. It is given a new texture for each unit, shrinks to 0.35 while
    /// its holder moves, and has its scale reset to 1 before it is reused.
    /// </summary>
    public UnityEngine.GameObject tutoSkillUnitTexture;
    /// <summary>
    /// Bomb explanation window. BOMB_TUTORIAL_1 fades it in once the mask reaches 0.7, and
    /// BombTutoCloseButton fades it out.
    /// </summary>
    public UnityEngine.GameObject bombTutoWindow;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public UnityEngine.GameObject bombTutoViewButton;
    /// <summary>
    /// BombTutoNextButton fades the next button out and fades the close button in after 0.5, so
    /// that only the close button is left on the second page.
    /// </summary>
    public UnityEngine.GameObject bombTutoNextButton;
    public UnityEngine.GameObject bombTutoCloseButton;
    /// <summary>
    /// Page image inside the bomb window. BOMB_TUTORIAL_1 loads the first page into it, and
    /// BombTutoNextButton replaces it with the second page.
    /// </summary>
    public UITexture mainTexture;
    /// <summary>
    /// Title bar of the bomb window. It fades in on the second page, and its child named
    /// WindowTitle has its UILabel text rewritten at that point.
    /// </summary>
    public UnityEngine.GameObject windowTitleParent;
    /// <summary>
    /// Created from resources by the block-stone tutorials and parented under the footer panel. It
    /// marks the stone cell and is hidden, not destroyed, when the tutorial ends.
    /// </summary>
    UnityEngine.GameObject ojamaPickUpTexture;
    /// <summary>
    /// Shared popup for the block, bind and silence explanations. Each of those tutorials
    /// instantiates a new copy into this field and points its OK button at a different handler
    /// method, so this field always holds whichever one was created last.
    /// </summary>
    UnityEngine.GameObject ojamaUI;
    /// <summary>
    /// The child named Texture of whichever ojamaUI copy was made last. Each popup tutorial loads
    /// its own explanation image into it: block, bind or silence.
    /// </summary>
    UnityEngine.GameObject ojamaToturialTexture;
    /// <summary>
    /// Read from outside this class to decide whether a long press on an enemy may open its detail
    /// view. The enemy-touch, enemy-info, recovery-end and skill-end steps turn it on, and the
    /// steps that start the next explanation turn it off again so a press cannot interrupt a talk.
    /// </summary>
    bool isTouchableEnemy = false;

    /// <summary>
    /// Plain pass-through to isTouchableEnemy. Outside code can also write it, and a value written
    /// that way holds until the next step here overwrites it.
    /// </summary>
    public bool IsTouchableEnemy { get { return isTouchableEnemy; } set { isTouchableEnemy = value; } }


    #endregion

    // ----------------------------------------------
    // Enum定義
    // ----------------------------------------------
    #region 

    /* パズルTUTOチュートリアル型 */
    /* パズルTUTOチュートリアル型 */
    public enum _PZL_TUTORIAL1_STEP
    {
    	/// <summary>
    	/// Progress marker that the battle code reads to know which player action is expected. This
    	/// class sets it at the start of each explanation, and the value already names the action
    	/// about to be taught, so for example CHAIN_ATTACK_1 sets BOM_CREATE. The _CONF and _USE
    	/// values, and _ENEMY, _ATTACK, _BOSS and several others, are never assigned in this class.
    	/// </summary>
    	_PZL_TUTORIAL1_STEP_START,
    	_PZL_TUTORIAL1_STEP_ENEMY,
    	_PZL_TUTORIAL1_STEP_PZL_SELECT,
    	_PZL_TUTORIAL1_STEP_ATTACK,
    	_PZL_TUTORIAL1_STEP_CHAIN,
    	_PZL_TUTORIAL1_STEP_CHAIN_SELECT,
    	_PZL_TUTORIAL1_STEP_CHAIN_ATTACK,
    	_PZL_TUTORIAL1_STEP_BOM_CREATE,
    	_PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT,
        _PZL_TUTORIAL1_STEP_BOM_MOVE,
    	_PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT,
    	_PZL_TUTORIAL1_STEP_BOM_ATTACK,
    	_PZL_TUTORIAL1_STEP_ENEMY_TOUCH,
    	_PZL_TUTORIAL1_STEP_ENEMY_INFO,
    	_PZL_TUTORIAL1_STEP_SKILL_RECOVER,
    	_PZL_TUTORIAL1_STEP_SKILL_RECOVER_SELECT,
    	/// <summary>
    	/// Written by outside code once the healer has been tapped. RECOVER_8 polls for it to swap
    	/// the pointing hand for the side arrows.
    	/// </summary>
    	_PZL_TUTORIAL1_STEP_SKILL_RECOVER_CONF,
    	/// <summary>
    	/// Written by outside code once the healing skill has been used. RECOVER_9 waits for it
    	/// before fading the mask out at double speed.
    	/// </summary>
    	_PZL_TUTORIAL1_STEP_SKILL_RECOVER_USE,
    	_PZL_TUTORIAL1_STEP_SKILL_RECOVER_END,
    	_PZL_TUTORIAL1_STEP_BOSS,
    	_PZL_TUTORIAL1_STEP_SKILL,
    	_PZL_TUTORIAL1_STEP_SKILL_SELECT,
    	/// <summary>
    	/// ATK_SKILL_9 polls for this value, written from outside when the attacker unit is tapped.
    	/// </summary>
    	_PZL_TUTORIAL1_STEP_SKILL_CONF,
    	/// <summary>
    	/// ATK_SKILL_10 polls for this value, written from outside once the attack skill has been
    	/// used.
    	/// </summary>
    	_PZL_TUTORIAL1_STEP_SKILL_USE,
    	_PZL_TUTORIAL1_STEP_SKILL_END,
    	_PZL_TUTORIAL1_STEP_END,
    }

    /* パズルTUTOチュートリアル終了演出型 */
    /* パズルTUTOチュートリアル終了演出型 */
    public enum _SEQ_RESUT_TUTORIAL
    {
    	/// <summary>
    	/// Idle value. Awake sets it, and so do the final steps of the block, bind and silence
    	/// tutorials. No handler has a case for it, so every switch falls straight through.
    	/// </summary>
    	_NONE = -1,
    	/// <summary>
    	/// The explicit numbers run consecutively from 0 to 130. A new member inside this range
    	/// needs every later number shifted, because two members with the same number would give
    	/// two switch cases the same label and the switches would no longer compile.
    	/// </summary>
    	PUZZLE_TUTORIAL_START_EVENT_0 = 0,
    	PUZZLE_TUTORIAL_START_EVENT_1 = 1,
    	PUZZLE_TUTORIAL_START_EVENT_2 = 2,
        PUZZLE_TUTORIAL_START_EVENT_2_1 = 3,
        PUZZLE_TUTORIAL_START_EVENT_3 = 4,
        PUZZLE_TUTORIAL_START_EVENT_4 = 5,
        PUZZLE_TUTORIAL_START_EVENT_5 = 6,
    	PUZZLE_TUTORIAL_START_EVENT_6 = 7,
        PUZZLE_TUTORIAL_START_EVENT_7 = 8,
        PUZZLE_TUTORIAL_START_EVENT_8 = 9,
        /// <summary>
        /// Every entry state of the battle tutorial, such as 2_1, 3_1, CHAIN_1 and 4_1, is written
        /// from outside. No step in this class ever moves into one of them.
        /// </summary>
        PUZZLE_TUTORIAL_2_1 = 10,
        PUZZLE_TUTORIAL_2_2 = 11,
    	PUZZLE_TUTORIAL_2_3 = 12,
    	PUZZLE_TUTORIAL_2_3_1 = 13,
    	PUZZLE_TUTORIAL_2_3_2 = 14,
    	PUZZLE_TUTORIAL_2_3_3 = 15,
    	PUZZLE_TUTORIAL_2_3_4 = 16,
    	PUZZLE_TUTORIAL_2_3_5 = 17,
    	PUZZLE_TUTORIAL_2_4 = 18,
        PUZZLE_TUTORIAL_2_5 = 19,
        PUZZLE_TUTORIAL_3_1 = 20,
    	PUZZLE_TUTORIAL_3_2 = 21,
        PUZZLE_TUTORIAL_3_3 = 22,
        PUZZLE_TUTORIAL_3_4 = 23,
    	PUZZLE_TUTORIAL_CHAIN_1 = 24,
    	PUZZLE_TUTORIAL_CHAIN_1_2 = 25,
    	PUZZLE_TUTORIAL_CHAIN_1_3 = 26,
    	PUZZLE_TUTORIAL_CHAIN_1_4 = 27,
    	PUZZLE_TUTORIAL_CHAIN_ATTACK_1 = 28,
    	PUZZLE_TUTORIAL_CHAIN_ATTACK_2 = 29,
    	PUZZLE_TUTORIAL_CHAIN_ATTACK_3 = 30,
    	PUZZLE_TUTORIAL_CHAIN_ATTACK_4 = 31,
        PUZZLE_TUTORIAL_4_1 = 32,
    	PUZZLE_TUTORIAL_4_2 = 33,
    	PUZZLE_TUTORIAL_4_3 = 34,
    	PUZZLE_TUTORIAL_4_4 = 35,
    	PUZZLE_TUTORIAL_4_5 = 36,
    	PUZZLE_TUTORIAL_BOM_MOVE_1 = 37,
    	PUZZLE_TUTORIAL_BOM_MOVE_2 = 38,
    	PUZZLE_TUTORIAL_BOM_MOVE_3 = 39,
    	PUZZLE_TUTORIAL_BOM_MOVE_4 = 40,
    	PUZZLE_TUTORIAL_BOM_MOVE_5 = 41,
    	PUZZLE_TUTORIAL_BOM_MOVE_6 = 42,
        PUZZLE_TUTORIAL_5_1 = 43,
    	PUZZLE_TUTORIAL_5_2 = 44,
    	PUZZLE_TUTORIAL_5_3 = 45,
    	PUZZLE_TUTORIAL_5_4 = 46,
    	PUZZLE_TUTORIAL_5_9 = 47,
    	PUZZLE_TUTORIAL_ENEMY_TOUCH_1 = 48,
    	PUZZLE_TUTORIAL_ENEMY_TOUCH_2 = 49,
    	PUZZLE_TUTORIAL_ENEMY_TOUCH_3 = 50,
    	PUZZLE_TUTORIAL_ENEMY_TOUCH_WAIT = 51,
        PUZZLE_TUTORIAL_ENEMY_INFO_1 = 52,
        PUZZLE_TUTORIAL_ENEMY_INFO_1_2 = 53,
        PUZZLE_TUTORIAL_ENEMY_INFO_2 = 54,
    	PUZZLE_TUTORIAL_ENEMY_INFO_3 = 55,
    	PUZZLE_TUTORIAL_RECOVER_0 = 56,
    	PUZZLE_TUTORIAL_RECOVER_1 = 57,
    	PUZZLE_TUTORIAL_RECOVER_2 = 58,
        PUZZLE_TUTORIAL_RECOVER_2_2 = 59,
    	PUZZLE_TUTORIAL_RECOVER_2_3 = 60,
    	PUZZLE_TUTORIAL_RECOVER_2_4 = 61,
    	PUZZLE_TUTORIAL_RECOVER_2_5 = 62,
    	PUZZLE_TUTORIAL_RECOVER_2_6 = 63,
    	PUZZLE_TUTORIAL_RECOVER_2_7 = 64,
    	PUZZLE_TUTORIAL_RECOVER_3 = 65,
    	PUZZLE_TUTORIAL_RECOVER_4 = 66,
    	PUZZLE_TUTORIAL_RECOVER_5 = 67,
    	PUZZLE_TUTORIAL_RECOVER_6 = 68,
    	PUZZLE_TUTORIAL_RECOVER_7 = 69,
    	PUZZLE_TUTORIAL_RECOVER_8 = 70,
    	PUZZLE_TUTORIAL_RECOVER_9 = 71,
    	PUZZLE_TUTORIAL_RECOVER_10 = 72,
    	PUZZLE_TUTORIAL_RECOVER_END_1 = 73,
    	PUZZLE_TUTORIAL_RECOVER_END_2 = 74,
    	PUZZLE_TUTORIAL_RECOVER_END_3 = 75,
    	PUZZLE_TUTORIAL_RECOVER_END_4 = 76,
        PUZZLE_TUTORIAL_ATK_SKILL_1 = 77,
        PUZZLE_TUTORIAL_ATK_SKILL_2 = 78,
        PUZZLE_TUTORIAL_ATK_SKILL_3 = 79,
        PUZZLE_TUTORIAL_ATK_SKILL_4 = 80,
        PUZZLE_TUTORIAL_ATK_SKILL_5 = 81,
        PUZZLE_TUTORIAL_ATK_SKILL_6 = 82,
        PUZZLE_TUTORIAL_ATK_SKILL_7 = 83,
    	PUZZLE_TUTORIAL_ATK_SKILL_8 = 84,
    	PUZZLE_TUTORIAL_ATK_SKILL_9 = 85,
    	PUZZLE_TUTORIAL_ATK_SKILL_10 = 86,
    	PUZZLE_TUTORIAL_ATK_SKILL_11 = 87,
    	PUZZLE_TUTORIAL_7_1 = 88,
    	PUZZLE_TUTORIAL_7_2 = 89,
    	PUZZLE_TUTORIAL_7_3 = 90,
    	PUZZLE_TUTORIAL_7_4 = 91,
    	PUZZLE_TUTORIAL_8_1 = 92,
        PUZZLE_TUTORIAL_8_2 = 93,
        PUZZLE_TUTORIAL_8_3 = 94,
    	PUZZLE_TUTORIAL_8_4 = 95,
    	PUZZLE_TUTORIAL_8_5 = 96,
    	/// <summary>
    	/// Parking state with an empty case. The score, auto-skill and bomb tutorials end here as
    	/// well as the battle tutorial does, so reaching it does not by itself tell which tutorial
    	/// has just finished.
    	/// </summary>
    	PUZZLE_TUTORIAL_WAIT = 97,
    	/// <summary>
    	/// LEVELUP_TUTORIAL_1 to 4 have no case in any handler here. levelUpTutrial starts acting
    	/// at LEVELUP_TUTORIAL_5.
    	/// </summary>
    	LEVELUP_TUTORIAL_1 = 98,
    	LEVELUP_TUTORIAL_2 = 99,
    	LEVELUP_TUTORIAL_3 = 100,
    	LEVELUP_TUTORIAL_4 = 101,
    	LEVELUP_TUTORIAL_5 = 102,
    	LEVELUP_TUTORIAL_6 = 103,
    	LEVELUP_TUTORIAL_7 = 104,
    	LEVELUP_TUTORIAL_8 = 105,
    	LEVELUP_TUTORIAL_9 = 106,
    	LEVELUP_TUTORIAL_10 = 107,
        LEVELUP_TUTORIAL_11 = 108,
        /// <summary>
        /// GET_MONSTER_TUTORIAL_1 fetches the manager itself, so this sequence can be the first
        /// tutorial to run on a screen.
        /// </summary>
        GET_MONSTER_TUTORIAL_1 = 109,
    	GET_MONSTER_TUTORIAL_2 = 110,
    	GET_MONSTER_TUTORIAL_3 = 111,
    	GET_MONSTER_TUTORIAL_4 = 112,
    	GET_MONSTER_TUTORIAL_5 = 113,
        GET_MONSTER_TUTORIAL_END = 114,
    	/// <summary>
    	/// SCORE_TUTORIAL_1 and SCORE_TUTORIAL_6 are both entry points written from outside.
    	/// SCORE_TUTORIAL_5 parks in PUZZLE_TUTORIAL_WAIT between the two halves.
    	/// </summary>
    	SCORE_TUTORIAL_1 = 115,
    	SCORE_TUTORIAL_2 = 116,
    	SCORE_TUTORIAL_3 = 117,
    	SCORE_TUTORIAL_4 = 118,
    	SCORE_TUTORIAL_5 = 119,
    	SCORE_TUTORIAL_6 = 120,
        SCORE_TUTORIAL_7 = 121,
        SCORE_TUTORIAL_8 = 122,
        SCORE_TUTORIAL_9 = 123,
        SCORE_TUTORIAL_END = 124,
    	GACHA_POINT_TUTORIAL_1 = 125,
    	GACHA_POINT_TUTORIAL_2 = 126,
    	GACHA_POINT_TUTORIAL_3 = 127,
        GACHA_POINT_TUTORIAL_4 = 128,
    	GACHA_POINT_TUTORIAL_5 = 129,
    	GACHA_POINT_TUTORIAL_END = 130,
    	/// <summary>
    	/// From here on the values are implicit and continue from 130, so PUZZLE_RANK_TUTORIAL_1 is
    	/// 131 and FR_REQ_TUTORIAL_1 is 132. Inserting or reordering a member anywhere above shifts
    	/// every number that follows.
    	/// </summary>
    	PUZZLE_RANK_TUTORIAL_1,
    	/// <summary>
    	/// The friend-request sequence does not fetch the manager and uses tb directly, so an
    	/// earlier tutorial on the same screen has to have set tb.
    	/// </summary>
    	FR_REQ_TUTORIAL_1,
    	FR_REQ_TUTORIAL_2,
    	FR_REQ_TUTORIAL_3,
    	FR_REQ_TUTORIAL_4,
    	FR_REQ_TUTORIAL_5,
    	FR_REQ_TUTORIAL_6,
    	FR_REQ_TUTORIAL_END,
    	/// <summary>
    	/// BLOCK_REQ_TUTORIAL_0 is written from outside, and the popup OK button moves the sequence
    	/// from step 2 to step 3.
    	/// </summary>
    	BLOCK_REQ_TUTORIAL_0,
    	BLOCK_REQ_TUTORIAL_1,
    	BLOCK_REQ_TUTORIAL_2,
    	BLOCK_REQ_TUTORIAL_3,
    	BLOCK_REQ_TUTORIAL_4,
    	BLOCK_REQ_TUTORIAL_END,
    	BLOCK_REQ_LV2_TUTORIAL_1,
    	BLOCK_REQ_LV2_TUTORIAL_2,
    	BLOCK_REQ_LV2_TUTORIAL_3,
    	BLOCK_REQ_LV2_TUTORIAL_4,
        BLOCK_REQ_LV2_TUTORIAL_END,
        /// <summary>
        /// AUTO_SKILL_TUTORIAL_1 fetches the manager and resets it with InitTUTO, like the level-up
        /// and block entries.
        /// </summary>
        AUTO_SKILL_TUTORIAL_1,
    	AUTO_SKILL_TUTORIAL_2,
    	AUTO_SKILL_TUTORIAL_3,
    	AUTO_SKILL_TUTORIAL_4,
    	/// <summary>
    	/// The bomb window is moved on by the button callbacks, which only act in BOMB_TUTORIAL_2
    	/// and BOMB_TUTORIAL_3 respectively.
    	/// </summary>
    	BOMB_TUTORIAL_1,
    	BOMB_TUTORIAL_2,
    	BOMB_TUTORIAL_3,
    	BOMB_TUTORIAL_4,
    	BOMB_TUTORIAL_5,
        /// <summary>
        /// Bind explanation. BindOKButtonEvent moves it from step 2 straight to END.
        /// </summary>
        BIND_REQ_TUTORIAL_0,
        BIND_REQ_TUTORIAL_1,
        BIND_REQ_TUTORIAL_2,
        BIND_REQ_TUTORIAL_END,
        /// <summary>
        /// Silence explanation. Its steps sit in silenceRequestTutrial and use the
        /// SilenceOKButtonEvent callback.
        /// </summary>
        SILENCE_REQ_TUTORIAL_0,
        SILENCE_REQ_TUTORIAL_1,
        SILENCE_REQ_TUTORIAL_2,
        SILENCE_REQ_TUTORIAL_END,
    }

    /* パズルTUTO操作型 */
    /* パズルTUTO操作型 */
    public enum _SEQ_TUTORIAL_OPERATION
    {
    	/// <summary>
    	/// Separate mask animation state, run by puzzleOperation after the sequence handlers on
    	/// every frame. A sequence step can start a fade and move on at once, because the fade
    	/// keeps running on its own.
    	/// </summary>
    	_NONE = -1, // なし
    	/// <summary>
    	/// Set only by operation1 in this class. It fades the mask up to 0.7 and then goes to
    	/// OPERATION_WAIT.
    	/// </summary>
    	OPERATION_1_1 = 0, // マスクフェードイン
    	/// <summary>
    	/// OPERATION_1_2 to 1_5 are never assigned in this class and come in through the
    	/// SeqTutorialOperation property. OPERATION_1_2 lowers the select cell, the move cell and
    	/// the cells directly above and below the move cell in y.
    	/// </summary>
    	OPERATION_1_2 = 1,
    	/// <summary>
    	/// OPERATION_1_3 lowers the select and move cells plus the two cells after the move cell in
    	/// x.
    	/// </summary>
    	OPERATION_1_3 = 2,
    	/// <summary>
    	/// OPERATION_1_4 lowers the select and move cells, the cell before the move cell in x and
    	/// the two cells after it.
    	/// </summary>
    	OPERATION_1_4 = 3,
    	/// <summary>
    	/// OPERATION_1_5 lowers the same cells as OPERATION_1_2.
    	/// </summary>
    	OPERATION_1_5 = 4,
    	/// <summary>
    	/// The fade-in and fade-out below change only the mask alpha and touch no piece depths,
    	/// which makes them safe to run when nothing is raised.
    	/// </summary>
    	OPERATION_MASK_FADE_IN = 5,
    	OPERATION_MASK_FADE_OUT = 6, // マスクフェードアウト
    	/// <summary>
    	/// No case handles this value, so puzzleOperation does nothing until another operation is
    	/// set.
    	/// </summary>
    	OPERATION_WAIT = 7, // 処理終了待ち
    }

    #endregion

    // ----------------------------------------------
    // 定数宣言
    // ----------------------------------------------
    #region 

    const float FUKUDASHI_TIME 						= 0.3f;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    const float FukuPosX							= 0f;
    /// <summary>
    /// Used both as the close time passed to PickupRectHide and as the waitTime set at the same
    /// moment, so the step that follows resumes right as the frame finishes closing.
    /// </summary>
    const float _PICKUP_SCALE_TIME					= 0.5f;
    /// <summary>
    /// These three are added to the pickup rectangles only on the iPad branch. Example: with the
    /// defaults, a 630 by 470 frame centred at y -246 becomes 665 by 485 centred at y -261.
    /// </summary>
    private float resizePositionY                   = 15f;
    private float resizeScaleX                      = 35f;
    private float resizeScaleY                      = 15f;

    /// <summary>
    /// Off-screen resting place for the guide character, to the left of the visible area. Every Y
    /// value below is further offset by -GUIMain.VerticalSpaceSize so the layout follows the
    /// screen's vertical margin.
    /// </summary>
    const float _STACY_DEF_POS_X					= -500f;
    /// <summary>
    /// With a vertical margin of 0 the resting spot is (-500, 130). A margin of 40 moves it to
    /// (-500, 90).
    /// </summary>
    const float _STACY_DEF_POS_Y					= 130f;
    /// <summary>
    /// Where the guide character stops after sliding in. starcyFadein moves it here from the
    /// default position over FUKUDASHI_TIME.
    /// </summary>
    const float _STACY_MOVE_POS_X					= -204f;
    /// <summary>
    /// Worked example: with VerticalSpaceSize at 0 the character stops at (-204, 110), and with a
    /// margin of 40 it stops at (-204, 70).
    /// </summary>
    const float _STACY_MOVE_POS_Y					= 110f;

    /// <summary>
    /// Padding spaces added to the talk lines. They affect where line breaks and pauses land in the
    /// text, so changing their length changes how every line wraps and paces.
    /// </summary>
    const string SPACE_TEXT							= "           ";
    /// <summary>
    /// Shorter padding, usually placed at the end of a talk line. Any change here reaches every
    /// line built with it.
    /// </summary>
    const string S_SPACE_TEXT						= "     ";

    // テキスト
    const string PUZZLE_PIECE_RED_TEXT				= "ⓉⓄⓏⓊⓗⓃ";				// パズルピース
    /// <summary>
    /// These fixed strings are only concatenated into the talk lines below. Editing one of them
    /// changes every line that includes it.
    /// </summary>
    const string ALK_RED_TEXT						= "ⒺⓏⓀ";					// エズク
    const string CHAIN_RED_TEXT						= "ⓅⒼⒻⓐ";					// チェイン
    const string REC_SKILL_RED_TEXT					= "ⓑⓕⓃⒿⓏ";				// 回復スキル
    const string HP_REC_SKILL_RED_TEXT				= "⓴⓵ⓑⓕⓃⒿⓏ";			// ＨＰ回復スキル
    const string PARTY_RED_TEXT						= "ⓉⓗⓧⓟⓠⓃⓡ";			// パーティコスト
    const string LIFE_RED_TEXT						= "ⒹⒸⒷⒶ";				// ライフ
    const string FRIEND_RED_TEXT					= "ⓞ⓬ⓐⓨ⓰⓯";				// フレンド最大数
    const string QUEST_STAR_RED_TEXT				= "ⓀⓤⓃⓡⓃⓥⓗ";				// クエストスター
    const string THREE_RED_TEXT						= "ⓢⓦ";					// ３
    const string FOUR_RED_TEXT						= "ⓣⓦ";					// ４
    const string LINEBOMB_RED_TEXT					= "⓺Ⓕⓐ⓻⓼";				// ラインボム

    // チュートリアル台詞
    #region テキスト

    const string PUZZLE_TUTO_OP_EVENT_TALK_1 =
        	"いててて…" + SPACE_TEXT + "\n" +
        	"ようやくたどり着いたみたいだ…" + S_SPACE_TEXT;
    /// <summary>
    /// TALK_1 to TALK_13 are queued as thirteen separate TalkData entries in START_EVENT_4, in
    /// numbered order. The breaks inside each entry come from the embedded newlines.
    /// </summary>
    const string PUZZLE_TUTO_OP_EVENT_TALK_2 =
        	"ここにスピカが…" + SPACE_TEXT + "\n" +
        	"早く助けにいかないと" + "\n" +
        	"あのマジシャンに…" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_3 =
        	"キミは…？" + SPACE_TEXT + "\n" +
        	"あれ？" + "\n" +
        	"もしかしてボクの言葉がわかるの…？" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_4 =
        	"ボクの言葉がわかる。" + S_SPACE_TEXT + "\n" +
        	"そして、モンスターを連れている。" + S_SPACE_TEXT + "\n" +
        	"ということは…" + SPACE_TEXT + "キミは冒険者だね！" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_5 =
        	"ボクは大切な人を探しているんだ。" + S_SPACE_TEXT + "\n" +
        	"この洞窟にいると思うんだけど…" + SPACE_TEXT + "\n" +
        	"ねぇ、女の子を見かけてない？" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_6 =
        	"…" + SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_7 =
        	"見かけてないよね…" + SPACE_TEXT + "\n" +
        	"（今のボクの姿を見ても" + "\n" +
        	"スピカは気づいてくれるだろうか…）" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_8 =
        	"…" + "\n" +
            SPACE_TEXT + "あ、ごめん。" + S_SPACE_TEXT + "\n" +
        	"それじゃあボクは先を急ぐね。" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_9 =
        	"キミも気を付けた方がいい、" + S_SPACE_TEXT + "\n" +
        	"この洞窟には危険がせまっているし" + "\n" +
        	"悪いモンスターもたくさんいるからね。" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_10 =
        	"じゃあね……………" + SPACE_TEXT + "ん？" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_11 =
        	"えええ！？" + S_SPACE_TEXT + "キミ戦い方を知らないの？" + S_SPACE_TEXT + "\n" +
        	"困ったな。" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_12 =
        	"そうか…" + SPACE_TEXT + "新米の冒険者だったんだね。" + S_SPACE_TEXT + "\n" +
            "うーん…" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_OP_EVENT_TALK_13 =
        	"よし！じゃあボクが少しだけ" + "\n" +
        	"戦い方を教えてあげるよ。" + S_SPACE_TEXT + "\n" +
        	"ボクの名前はⒺⓏⓀ。よろしくね！";
    /// <summary>
    /// Queued in PUZZLE_TUTORIAL_2_3 with operation1 attached as its action. PUZZLE_TUTO_TALK_2
    /// follows as a second entry with no action.
    /// </summary>
    const string PUZZLE_TUTO_TALK_1 =
        	"早速、敵が現れたよ…！" + S_SPACE_TEXT + "\n" +
        	"まずは攻撃の仕方について" + "\n" +
        	"説明するね。" + S_SPACE_TEXT;
    const string PUZZLE_TUTO_TALK_2 =
        	"矢印が指しているモンスター達が" + "\n" +
        	"ボク達の味方のモンスター。" + S_SPACE_TEXT;

    #endregion

	#endregion

    // ----------------------------------------------
    // 変数宣言
    // ----------------------------------------------
    #region 

    /* チュートリアル操作型演出番号 */
    /* チュートリアル操作型演出番号 */
    public GUITutorialQuestResult._PZL_TUTORIAL1_STEP pzlTutorial1Step;
    /// <summary>
    /// Shared state read by every handler. Because it is a public field Unity also serializes it,
    /// but Awake sets it to _NONE, which replaces any value saved with the scene when the object
    /// starts.
    /// </summary>
    public GUITutorialQuestResult._SEQ_RESUT_TUTORIAL seqResultTutorial;
    /// <summary>
    /// Like seqResultTutorial, this is reset in Awake. puzzleOperation reads it on every frame.
    /// </summary>
    public GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION seqTutorialOperation;
    /// <summary>
    /// Scripted grid cells: the piece the player must drag (select) and the cell it goes to (move).
    /// Each explanation writes its own set. The fade-outs in puzzleOperation read whatever set is
    /// current, so a fade-out has to finish before the next explanation overwrites these values, or
    /// else the wrong cells are lowered.
    /// </summary>
    int selectTargetEggX;
    int selectTargetEggY;
    int moveTargetEggX;
    int moveTargetEggY;

    /// <summary>
    /// Shared countdown in seconds. It defaults to 0, so the first Update takes it below zero at
    /// once and any step that checks it passes. A step that sets it restarts any wait already
    /// running, so only one timed wait can be in progress at a time.
    /// </summary>
    float waitTime;
	/// <summary>
	/// Cleared in ENEMY_INFO_1. Otherwise it is only read and written through EnemyAttack.
	/// </summary>
	bool enemyAttack;
	/// <summary>
	/// Cleared once the recovery explanation ends. It is otherwise exposed for outside code to set
	/// or read.
	/// </summary>
	bool bossApear;
	/// <summary>
	/// Grid coordinates of the blocking stone. These must be set before the block tutorials reach
	/// their third step. The four neighbours at X±1 and Y±1 are indexed without any bounds check,
	/// so the stone must not sit on an edge of the board.
	/// </summary>
	int blockEggX;
	int blockEggY;

    /// <summary>
    /// Cached tutorial manager instance. Steps that can start a sequence fetch it again through
    /// GUITutorialManager.Instance, but steps that only continue a sequence, such as the score,
    /// gacha and friend ones, rely on an earlier step having already stored it here.
    /// </summary>
    GUITutorialBase tb;

	/// <summary>
	/// Main way in from outside. A state assigned here is picked up by the matching handler on the
	/// next Update of this object.
	/// </summary>
	public GUITutorialQuestResult._SEQ_RESUT_TUTORIAL SeqResultTutorial { get { return seqResultTutorial; } set { seqResultTutorial = value; } }
	/// <summary>
	/// The way outside code starts the fade-out variants OPERATION_1_2 to 1_5.
	/// </summary>
	public GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION SeqTutorialOperation { get { return seqTutorialOperation; } set { seqTutorialOperation = value; } }
	/// <summary>
	/// These four let the battle code read or replace the scripted cells. A value written here is
	/// overwritten by the next explanation's entry step.
	/// </summary>
	public int SelectTargetEggX { get { return selectTargetEggX; } set { selectTargetEggX = value; } }
	public int SelectTargetEggY { get { return selectTargetEggY; } set { selectTargetEggY = value; } }
	public int MoveTargetEggX { get { return moveTargetEggX; } set { moveTargetEggX = value; } }
	public int MoveTargetEggY { get { return moveTargetEggY; } set { moveTargetEggY = value; } }
	public bool EnemyAttack { get { return enemyAttack; } set { enemyAttack = value; } }
	public bool BossApear { get { return bossApear; } set { bossApear = value; } }
	public int BlockEggX { get { return blockEggX; } set { blockEggX = value; } }
	public int BlockEggY { get { return blockEggY; } set { blockEggY = value; } }

    #endregion

    //--------------------------------
    void Awake()
	{
        // Resets every tutorial back to idle. pzlTutorial1Step starts at START so the battle code
        // sees no tutorial input expected until a step is entered.
        selectTargetEggX = 0;
        selectTargetEggY = 0;
        moveTargetEggX = 0;
        moveTargetEggY = 0;
        blockEggX = 0;
		blockEggY = 0;

		enemyAttack = false;
		bossApear = false;

        /* チュートリアル操作型演出番号 */

        seqTutorialOperation = _SEQ_TUTORIAL_OPERATION._NONE;
        // Both state fields are cleared here, so no handler matches until outside code assigns an
        // entry state.
        seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL._NONE;

        pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_START;
	}

    // ------------------------------
    // MonoBehaviour
    // ------------------------------

	//--------------------------------
	void Start ()
    {
    }

	//--------------------------------
	void Update ()
    {
		// The order of these calls does not matter, because each one reacts only to its own
		// states. silenceRequestTutrial is not called from here, so its states do not advance from
		// this loop.
		puzzleTutrial();
		levelUpTutrial();
		monsterGetTutrial();
		scoreTutrial();
		gachaPointTutrial();
		friendRequestTutrial();
		puzzleRankTutrial();
		blockRequestTutrial();
		blockRequestTutrialLv2();
		autoSkillTutorial();
		bombTutorial();
		bindRequestTutrial();

        // Runs after the sequence handlers, so an operation state set on this frame starts
        // animating on this same frame.
        puzzleOperation();

        // The countdown only keeps going while it is still at zero or above, so it stops just
        // below zero. Sequence cases treat any negative value as "elapsed" by checking waitTime <
        // 0 or returning while it is >= 0.
        if (waitTime >= 0f)
            waitTime -= Time.deltaTime;
    }

    //--------------------------------
    // 女神スピカの感情変更
    //--------------------------------

    //--------------------------------
	void SpicaEmotionSmile(int i)
    {
		// Each of these helpers has the int-taking signature that TalkData.action accepts, so it
		// can be attached to a talk entry. The argument is ignored, and the manager is fetched
		// again instead of using tb.
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.SpicaChangeEmotion = SPICA_EMOTION_TYPE.SMILE;
    }

    //--------------------------------
	void SpicaEmotionSurprize(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.SpicaChangeEmotion = SPICA_EMOTION_TYPE.SURPRIZE;
    }

    //--------------------------------
	void SpicaEmotionAngry(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.SpicaChangeEmotion = SPICA_EMOTION_TYPE.ANGRY;
    }

    //--------------------------------
	void SpicaEmotionNomal(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.SpicaChangeEmotion = SPICA_EMOTION_TYPE.NORMAL;
    }

    //--------------------------------
    // ステイシーの感情変更
    //--------------------------------

    //--------------------------------
	void StarcyChangeEmotionNomalStandTalk(int i)
    {
		// Pose helpers for the guide character, built the same way. The opening and the recovery
		// talks attach several of them to individual lines.
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_STAND;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalSadTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_SAD;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalAngryTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_ANGRY;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalHappyTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_HAPPY;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalShoutTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_SHOUT;
    }

    //--------------------------------
	void StarcyChangeEmotionFryHappyTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_HAPPY;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalOuch(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_OUCH;
    }

    //--------------------------------
	void StarcyChangeEmotionNomalSupTalk(int i)
    {
		GUITutorialBase tb = GUITutorialManager.Instance;
        tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_SURPRIZE;
    }

    //--------------------------------
	void lineBombPickUp(int i)
    {
    }

    //--------------------------------
	void operation1(int i)
    {
		// Action attached to the first line of the 2_3 talk. It fetches the manager, sets a pose,
		// points tutoUnitArrow at the party, makes the mask visible at alpha 0, raises every unit
		// above it, and finally starts OPERATION_1_1 so that puzzleOperation fades the mask in.
		GUITutorialBase tb = GUITutorialManager.Instance;
		tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_HAPPY;
		// Loops the arrow from its current position toward local y 408, taking 0.8 s per pass.
		// PUZZLE_TUTORIAL_2_3_1 hides it when the talk ends.
		iTween.MoveTo(tutoUnitArrow, iTween.Hash("y", 408f,
											 "time", 0.8f,
											 "islocal", true,
											 "easetype", iTween.EaseType.linear,
											 "looptype", iTween.LoopType.loop));
		tutoUnitArrow.SetActive(true);
		// The mask is made fully transparent before it is activated, so OPERATION_1_1 starts its
		// fade from zero instead of from whatever alpha it was left at.
		uiFrontMask.GetComponent<UITexture>().alpha = 0f;
		uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 0f);
		uiFrontMask.SetActive(true);
        // Moves every unit forward to local z -18 and thumbnail depth 26 so it shows through the
        // mask. PUZZLE_TUTORIAL_2_3_1 puts them back to z 0 and depth 10.
        foreach (var gb2PlayerUnit in gameBattle2.UnitData)
        {
            Util.SetLocalZ(gb2PlayerUnit.obj.transform, -18f);
            gb2PlayerUnit.unitThumTex.GetComponent<UITexture>().depth = 26;
        }
        // Set last, so the fade starts only after the mask and the units are ready.
        // puzzleOperation picks it up on the next Update.
        seqTutorialOperation = GUITutorialQuestResult._SEQ_TUTORIAL_OPERATION.OPERATION_1_1;
    }

    //--------------------------------
    void OnDestroy()
    {
    }

    //--------------------------------
    // チュートリアル初期化
    //--------------------------------
    void InitTUTO()
    {
		// Returns the shared manager to a blank state: the barrier becomes transparent at once,
		// the common parts are hidden, parts and queued talk are cleared, and both callbacks are
		// dropped so a handler left over from an earlier tutorial cannot fire. It uses tb, and
		// every caller in this class assigns tb on the lines just before it.
		tb.BarrierFadeTo(new Color(0f, 0f, 0f, 0f), 0f);
        tb.HideAllCommonParts();
        tb.ClearParts();
        tb.ClearTalkData();
        tb.BarrierTouchAction = null;
        tb.ActionEndCallBack = null;
    }

    //--------------------------------
    // パズルチュートリアル操作型
    //--------------------------------
    void puzzleOperation()
    {
        // The fade rate is 5 alpha units per second, so a fade from 0 to 0.7 takes about 0.14 s.
        // The alpha gets clamped to 0.7 only when the frame after it passes 0.7, and the fade-out
        // checks >= 0 so it runs one more step past zero before the value is forced to 0.
        switch (seqTutorialOperation)
        {
            case _SEQ_TUTORIAL_OPERATION.OPERATION_1_1:
			{
				// Worked example at 60 fps: each frame adds about 0.083, so the alpha runs 0.083,
				// 0.167, up to 0.667 and then 0.75. On the next frame 0.75 is above 0.7, so it is
				// clamped to 0.7 and the state goes to WAIT, about ten frames in all.
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
		            uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
		        }
			}	break;

            // Fade-out variants. Once alpha reaches zero, each one returns the highlighted cells
            // to depth 19. The cells listed must match the ones that were raised to 27 for that
            // step; otherwise a piece is left drawn above the mask. Each variant also indexes
            // neighbour cells with no bounds check.
            case _SEQ_TUTORIAL_OPERATION.OPERATION_1_2:
			{
				// The hand is hidden on the first fade-out frame. After that activeSelf is false
				// and this check is skipped.
				if (tutoHand_1.activeSelf)
				{
					tutoHand_1.SetActive(false);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0f;
	                // PzlMas maps a grid cell to an index into Pzl. The depth change therefore
	                // lands on whichever pieces occupy these cells at the moment the fade ends,
	                // not on the pieces that were raised earlier.
	                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY+1].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY-1].pzl].sprite.depth = 19;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
                    // The main sequence parks here as well, so the battle code can choose the next
                    // explanation once the board is back to normal.
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }
			}	break;

            case _SEQ_TUTORIAL_OPERATION.OPERATION_1_3:
			{
				if (tutoHand_1.activeSelf)
				{
					tutoHand_1.SetActive(false);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0f;
	                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 19;
	                // Cells to the right in x. With CHAIN_1's move cell (3, 2) these are (4, 2)
	                // and (5, 2), matching the four cells that CHAIN_1_3 raises.
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+1][moveTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+2][moveTargetEggY].pzl].sprite.depth = 19;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }

			}	break;
            case _SEQ_TUTORIAL_OPERATION.OPERATION_1_4:
			{
				if (tutoHand_1.activeSelf)
				{
					tutoHand_1.SetActive(false);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0f;
	                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 19;
	                // Also covers the cell to the left of the move cell. With 4_1's values that
	                // gives (1, 4) plus (0, 3) to (3, 3), the same five cells that
	                // PUZZLE_TUTORIAL_4_3 raises.
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX-1][moveTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+1][moveTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+2][moveTargetEggY].pzl].sprite.depth = 19;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }
			}	break;
            case _SEQ_TUTORIAL_OPERATION.OPERATION_1_5:
			{
				if (tutoHand_1.activeSelf)
				{
					tutoHand_1.SetActive(false);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0f;
	                // Same cells as OPERATION_1_2. With BOM_MOVE_1's values these are (0, 2), (1,
	                // 2), (1, 3) and (1, 1), the four cells that BOM_MOVE_4 raises.
	                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY+1].pzl].sprite.depth = 19;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY-1].pzl].sprite.depth = 19;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }

			}	break;

            // Plain fade-out used when the talk steps close. It leaves the mask active at alpha 0
            // and does not change the puzzle sequence or any depths.
            case _SEQ_TUTORIAL_OPERATION.OPERATION_MASK_FADE_OUT:
			{
				if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    			{
    			    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
	            }
		        else
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha = 0f;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
	            }
			}	break;

            // Plain fade-in. PUZZLE_TUTORIAL_2_4 raises its cells itself and then hands the
            // darkening to this case.
            case _SEQ_TUTORIAL_OPERATION.OPERATION_MASK_FADE_IN:
			{
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    			{
    			    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
	            }
		        else
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_WAIT;
	            }
			}	break;
        }
    }

    //--------------------------------
    // パズルチュートリアル演出
    //--------------------------------
    void puzzleTutrial()
	{
		// Main first-battle tutorial. Each case does its work, then waits for a UI condition such
		// as the bubble finishing its scale, the text ending, the character stopping or waitTime
		// running out, and then moves on. Cases that hand control back to GameBattle2 park in
		// PUZZLE_TUTORIAL_WAIT until outside code sets the next entry state.
		switch (seqResultTutorial)
		{
            // 女神スピカとあった
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_3:
			{
                // The opening fetches the manager itself. All the later steps of this sequence use
                // the tb cached here.
                tb = GUITutorialManager.Instance;
                // The barrier goes on, with its collider at the top position, before InitTUTO
                // runs. InitTUTO's BarrierFadeTo then leaves an active barrier that is fully
                // transparent.
                tb.BarrierActive = true;
                tb.BarrierColliderTopPos = true;
                InitTUTO();
                tb.StarcyAnimEnable = true;
                tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.NORMAL_OUCH;
                // Starts at x 500, off the right edge, the opposite side from the usual entry at
                // _STACY_DEF_POS_X.
                tb.StarcyPos = new Vector2(500f, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize);
                // The character moves in from the right while the bubble scales up. START_EVENT_4
                // waits only for the bubble, and START_EVENT_5 waits for the move to finish.
                tb.StarcyMoveToOnCurve(new Vector2(204f, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), 1f, "easeOutSine", 1, 50);
                tb.StarcyFlip(false);
                tb.FukidashiFlip(false);
                // Large bubble with the name plate, at (-316, -230) minus the vertical margin, the
                // same placement that starcyFadein uses.
                tb.FukidashiType(FUKIDASHI_TYPE.XLARGE, FUKIDASHI_NAME_ID.SIRIUS);
                tb.FukidashiPos = new Vector2(-316f, -230f + -GUIMain.VerticalSpaceSize);
                tb.ClearTextSprFont();
                // The bubble starts at zero size and grows over 0.4 s. START_EVENT_4 adds the
                // lines only once that growth has finished.
                tb.FukidashiScale = 0f;
                tb.FukidashiScaleTo(1f, 0.4f);
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_4;
			}	break;

            // 女神スピカ会話
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_4:
			{
                if (tb.IsFukidashiScaled)
                {
                    // All thirteen lines are queued in a single frame. The manager plays them in
                    // order, and START_EVENT_6 waits for the last one through IsTextEnd.
                    TalkData tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_1;
                    // The action attached to an entry changes the character's pose for that line.
                    // Entries with no action are simply added without one.
                    tutoTalkData.action = StarcyChangeEmotionNomalAngryTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_2;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_3;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_4;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_5;
					tutoTalkData.action = StarcyChangeEmotionNomalSadTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_6;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_7;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_8;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_9;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_10;
                    tutoTalkData.action = StarcyChangeEmotionNomalSupTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_11;
					tutoTalkData.action = StarcyChangeEmotionNomalSadTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_12;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
                    tb.AddTalkData(tutoTalkData);
                    tutoTalkData = new TalkData();
                    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
                    tutoTalkData.text = PUZZLE_TUTO_OP_EVENT_TALK_13;
                    tb.AddTalkData(tutoTalkData);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_5;
                }
			}	break;

			// 女神スピカ会話終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_5:
			{
				// This can run while the talk is still playing. It only waits for the slide from x
				// 500 to x 204 to finish and then sets the character's facing again.
				if (tb.IsStarcyMoved)
				{
                    tb.StarcyFlip(false);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_6;
				}
			}	break;

			// 女神スピカ画面移動終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_6:
			{
                // Once every opening line has been read, the bubble shrinks and the character
                // moves up and off to the left, to x -500 and y 480 minus the margin, taking one
                // second.
                if (tb.IsTextEnd())
                {
                    tb.StarcyChangeEmotion = STARCY_EMOTION_TYPE.FLY_HAPPY;
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, 480f + -GUIMain.VerticalSpaceSize), 1f, "easeOutSine", 1, 50);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_7;
                }
			}	break;

			// 女神スピカ画面移動終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_START_EVENT_7:
			{
				if (tb.IsStarcyMoved)
				{
					// Hands control to GameBattle2's opening sequence. This class then parks until
					// the next entry state comes from outside.
					gameBattle2.m_seq_tuto1_start = GameBattle2._SEQ_TUTO1_START._SEQ_TUTO1_START_UI_MOVE;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
				}
			}	break;

            //---------------------------------------------------------------------------------
            // 敵出現
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_1:
            {
            	Debug.Log("パズルチュートリアル敵出現");
                // Tells the battle code that the player is about to select and drag a piece.
                pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_PZL_SELECT;
                // Scripted board positions for the first move. For example, the piece at (6,3) is
                // dragged to (5,3), where it lines up with (5,2) and (5,4) to form a match of
                // three. The same cells are raised in 2_4 and lowered in OPERATION_1_2.
                selectTargetEggX = 6;
                selectTargetEggY = 3;
                moveTargetEggX = 5;
                moveTargetEggY = 3;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_2;
            }   break;

            //--------------------------------
            // ステイシー初期配置
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_2:
            {
				// starcyFadein writes 2_3 as the new state itself, so this case runs for a single
				// frame only.
				starcyFadein(STARCY_EMOTION_TYPE.FLY_ANGRY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3);
            }   break;
            
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3:
            {
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = PUZZLE_TUTO_TALK_1;
					// operation1 is attached as this line's action, so the unit arrow and the mask
					// come up with this line rather than when the talk ends.
					tutoTalkData.action = operation1;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = PUZZLE_TUTO_TALK_2;
					tb.AddTalkData(tutoTalkData);
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_1;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_1:
			{
                if (tb.IsTextEnd())
                {
					// Undoes operation1: the arrow is hidden and every unit goes back to z 0 and
					// thumbnail depth 10 before the mask fades out.
					tutoUnitArrow.SetActive(false);
					foreach (var gb2PlayerUnit in gameBattle2.UnitData)
					{
                        Util.SetLocalZ(gb2PlayerUnit.obj.transform, 0f);
                        gb2PlayerUnit.unitThumTex.GetComponent<UITexture>().depth = 10;
					}
					tb.ClearTextSprFont();
					tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    // The character moves to x -204, y 336 minus the margin in 0.3 s. Then 2_3_2
                    // opens the board frame once the move has finished.
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_MOVE_POS_X, 336f + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
                    // Fades out the mask raised by operation1 while the character moves away.
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_MASK_FADE_OUT;
					
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_2;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_2:
			{
				if (tb.IsStarcyMoved)
				{
                    if (isIPadDevice)
                    {
                        tb.PickupRect(0f, -246f - resizePositionY, 630f + resizeScaleX, 470f + resizeScaleY, 5f, 0f, false);
                    }
                    else
                    {
                        // On phones the frame centre moves down by the vertical margin. With a
                        // margin of 40 it sits at y -286 and is 630 by 470 in size.
                        tb.PickupRect(0f, -246f - GUIMain.VerticalSpaceSize, 630f, 470, 5f, 0f, false);
                    }
					waitTime = _PICKUP_SCALE_TIME;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_3;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_3:
			{
				// Waits the _PICKUP_SCALE_TIME (0.5 s) set in 2_3_2 so the highlight frame
				// finishes opening before the bubble appears.
				if (waitTime < 0f)
				{
                    tb.FukidashiFlip(false);
                    tb.FukidashiType(FUKIDASHI_TYPE.XLARGE, FUKIDASHI_NAME_ID.SIRIUS);
                    // The bubble sits at y -10 minus the margin, higher than starcyFadein's -230,
                    // while the board frame is open.
                    tb.FukidashiPos = new Vector2(-316f, -10f + -GUIMain.VerticalSpaceSize);
                    tb.ClearTextSprFont();
                    tb.FukidashiScale = 0f;
                    tb.FukidashiScaleTo(1f, 0.4f);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_4;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_4:
			{
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "タマゴの形をしたのが" + PUZZLE_PIECE_RED_TEXT + "で" + "\n" +
										"同じ色のタマゴを" + THREE_RED_TEXT + "以上並べると" + "\n" +
										"味方モンスターが攻撃してくれるよ。" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "よし！さっそく指でスライドして" + "\n" +
										PUZZLE_PIECE_RED_TEXT + "を動かしてみよう！" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_5;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_3_5:
			{
                if (tb.IsTextEnd())
                {
					tb.ClearTextSprFont();
					tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, 430f + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
					// Closes the board frame over _PICKUP_SCALE_TIME. waitTime is set to the same
					// 0.5 s, so 2_4 resumes just as the frame has closed.
					tb.PickupRectHide(true, _PICKUP_SCALE_TIME);
					waitTime = _PICKUP_SCALE_TIME;
                    // If 2_3_1's fade has already taken the mask to zero, this takes two frames:
                    // one step just below zero, then the clamp to 0. 2_4 switches to MASK_FADE_IN
                    // 0.5 s later, by which point this fade has long finished.
                    seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_MASK_FADE_OUT;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_4;
                }
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_4:
			{
				// Waits for the pickup frame to close, then raises the four move cells to depth 27
				// above the mask and lets the battle accept input again.
				if (waitTime >= 0f)
				{
					return;
				}
				tb.ClearTextSprFont();
				tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
				// The hand loops leftward by 123 units, from (266, -20) to (143, -20), every 0.8 s
				// until a fade-out variant hides it.
				tutoHandAnim(new Vector3(266f, -20f, 0f), new Vector3(143f, -20f, 0f), tutoHand_1);
                // Cells (6, 3), (5, 3), (5, 4) and (5, 2) rise to depth 27 above the mask.
                // OPERATION_1_2 brings the same four back to 19.
                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY+1].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY-1].pzl].sprite.depth = 27;
                // Reopens input. GameBattle2 goes back to its select state, and this sequence
                // waits in 2_5, which has no case, until outside code moves it on.
                gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
                seqTutorialOperation = _SEQ_TUTORIAL_OPERATION.OPERATION_MASK_FADE_IN;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_2_5;
			}	break;

            //---------------------------------------------------------------------------------
            // チェイン攻撃
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_1:
            {
            	Debug.Log("パズルチュートリアル攻撃");
            	// The first match has been made, and the marker now names the chain lesson that
            	// follows.
            	pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_2;
            }   break;
            
			// 普通にあたった
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_2:
			{
				// starcyFadein writes 3_3, so the character enters only once.
				starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_3);
			}
   			break;
   			
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_3:
        {
			if (tb.IsFukidashiScaled)
			{
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "そうそう、良い感じ！" + "\n" +
									SPACE_TEXT + "消したピースと同じ色のモンスターが" + "\n" +
									"ダメージを与えてくれるんだ！" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_4;
			}
		}	break;
		
		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_3_4:
		{
            if (tb.IsTextEnd())
            {
            	// Gives the turn to the enemy and parks. No step here sets CHAIN_1, so the chain
            	// lesson begins only when it is set from outside.
            	gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
            }
		}	break;

            //---------------------------------------------------------------------------------
            // チェイン攻撃
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1:
            {
            	Debug.Log("パズルチュートリアルチェイン");
            	// Chain move: the piece at (2, 2) goes to (3, 2). CHAIN_1_3 raises (2, 2), (3, 2),
            	// (4, 2) and (5, 2), and OPERATION_1_3 lowers the same cells.
            	pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_CHAIN_SELECT;
            	selectTargetEggX = 2;
            	selectTargetEggY = 2;
            	moveTargetEggX = 3;
            	moveTargetEggY = 2;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_2;
            }   break;
            
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_2:
			{
			    // There is no IsFukidashiScaled check here, because PUZZLE_TUTORIAL_3_4 left the
			    // bubble and the character on screen. The three lines are therefore added straight
			    // away.
			    TalkData tutoTalkData = new TalkData();
			    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "次は" + CHAIN_RED_TEXT + "してみよう！" + S_SPACE_TEXT;
			    tb.AddTalkData(tutoTalkData);
			    tutoTalkData = new TalkData();
			    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = CHAIN_RED_TEXT + "っていうのは１ターンで" + "\n" +
									"２か所以上のパズルピースが" + "\n" +
									"消えることだよ。" + S_SPACE_TEXT;
			    tb.AddTalkData(tutoTalkData);
			    tutoTalkData = new TalkData();
			    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = CHAIN_RED_TEXT + "すると" + "\n" +
									"ダメージもパワーアップするんだ！" + "\n" +
									S_SPACE_TEXT + "もう１度動かしてみよう！" + S_SPACE_TEXT;
			    tb.AddTalkData(tutoTalkData);
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_3;
			}	break;
   			
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_3:
        {
            if (tb.IsTextEnd())
            {
				// This step does the mask fade itself instead of using puzzleOperation, so nothing
				// moves forward until the text has ended and the alpha has gone past 0.7.
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    			{
    			    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
	            }
		        else
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
					tb.ClearTextSprFont();
					tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					// The character goes back to its resting spot off the left, (-500, 130 minus
					// the margin), while the chain cells are being raised.
					tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
	                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 27;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 27;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+1][moveTargetEggY].pzl].sprite.depth = 27;
	                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+2][moveTargetEggY].pzl].sprite.depth = 27;
					// The hand slides 129 units in x, from (-113, -97) to (16, -97), in a 0.8 s
					// loop.
					tutoHandAnim(new Vector3(-113f, -97f, 0f), new Vector3(16f, -97f, 0f), tutoHand_1);
					gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_4;
				}
			}
		}	break;
		
		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_1_4:
		{
		}	break;
		
            //--------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_1:
            {
            	// Step marker again one lesson ahead: the chain has just been made, and the marker
            	// now names the bomb creation that follows.
            	pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE;
            	seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_2;
			}	break;
   			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_2:
			{
				starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_3);
			}
   			break;
   		
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_3:
        {
			if (tb.IsFukidashiScaled)
			{
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "その調子！これが" + CHAIN_RED_TEXT + "だよ。" + "\n" +
									S_SPACE_TEXT + "上手になればたくさん" + CHAIN_RED_TEXT + "して、" + "\n" +
									"大ダメージを与えられるんだ。" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_4;
			}
		}	break;
		
		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_CHAIN_ATTACK_4:
		{
            if (tb.IsTextEnd())
            {
            	// The enemy takes its turn, and the bomb lesson waits for PUZZLE_TUTORIAL_4_1 to
            	// be set from outside.
            	gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
            }
		}	break;

            //---------------------------------------------------------------------------------
            // ボム初作成
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_1:
            {
            	Debug.Log("パズルチュートリアルボム作成");
				pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_CREATE_SELECT;
				// Board positions for the bomb move. The piece at (1,4) drops into (1,3), which
				// then lines up with (0,3), (2,3) and (3,3) as four in a row. Those are the same
				// cells raised in 4_3.
				selectTargetEggX = 1;
				selectTargetEggY = 4;
				moveTargetEggX = 1;
				moveTargetEggY = 3;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_2;
            }   break;
            
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_2:
			{
			    // As in CHAIN_1_2, the lines are queued without waiting, because CHAIN_ATTACK_4
			    // left the bubble open.
			    TalkData tutoTalkData = new TalkData();
			    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "次はボムを紹介するよ！" + "\n" +
									S_SPACE_TEXT + "ボムにはいくつか種類があるんだけど" + "\n" +
									"ここでは" + LINEBOMB_RED_TEXT + "の説明をするね。" + S_SPACE_TEXT;
			    tb.AddTalkData(tutoTalkData);
			    tutoTalkData = new TalkData();
			    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "パズルピースをスライドさせて" + "\n" +
									"黄色いタマゴを" + FOUR_RED_TEXT + "並べてみよう！" + S_SPACE_TEXT;
			    tb.AddTalkData(tutoTalkData);
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_3;
			}	break;
   			
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_3:
        {
			if (tb.IsTextEnd())
			{
				tb.ClearTextSprFont();
				tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
				tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 27;
                // Five cells: the dropped piece (1, 4) and the row (0, 3), (1, 3), (2, 3), (3, 3).
                // OPERATION_1_4 lowers exactly these.
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX-1][moveTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+1][moveTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX+2][moveTargetEggY].pzl].sprite.depth = 27;
				// The hand slides 126 units straight down in y, from 76 to -50.
				tutoHandAnim(new Vector3(-150f, 76f, 0f), new Vector3(-150f, -50f, 0f), tutoHand_1);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_4;
			}
		}	break;

		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_4:
        {
			// Unlike CHAIN_1_3, the fade-in has its own state after the text check, so the hand
			// and the raised cells are already showing while the screen darkens.
			if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
	        {
        	    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        	}
        	else
	        {
        	    uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
        		gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_5;
			}
		}	break;

		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_4_5:
		{
		}	break;

            //---------------------------------------------------------------------------------
            // 先に進む。
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_1:
            {
            	Debug.Log("パズルチュートリアルボム移動");
				// Bomb move: (0, 2) goes to (1, 2). BOM_MOVE_4 raises (0, 2), (1, 2), (1, 3) and
				// (1, 1), and OPERATION_1_5 lowers the same cells.
				pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_BOM_MOVE_SELECT;
				selectTargetEggX = 0;
				selectTargetEggY = 2;
				moveTargetEggX = 1;
				moveTargetEggY = 2;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_2;
            }   break;

            // 普通にあたった
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_2:
            {
                starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_3);
            }   break;
   			
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_3:
        {
			if (tb.IsFukidashiScaled)
			{
                // The window sound plays at the moment the line-bomb window starts to fade in,
                // once the bubble has reached full size.
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TUTORIAL_WINDOW,
												        false, false, 3);
                // Shows the line-bomb window together with the talk. It is faded out in BOM_MOVE_4
                // once the text has ended.
                gameBattle2.windowFadeinAnim(tutorialLineBombWinParent, string.Empty);
					
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "これで" + LINEBOMB_RED_TEXT + "の完成！" + "\n" +
									"簡単でしょ？" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);
				tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "今作った" + LINEBOMB_RED_TEXT + "は" + "\n" +
									"縦方向全てのパズルピースを" + "\n" +
									"一気に消すことができるんだ！" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);
				tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "早速つかってみよう！" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);
				
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_4;
			}
		}	break;
		
		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_4:
		{
            if (tb.IsTextEnd())
            {
                // Closes the window opened in BOM_MOVE_3 before the character leaves and the move
                // cells are raised.
                gameBattle2.windowFadeOutAnim(tutorialLineBombWinParent, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
                tb.ClearTextSprFont();
                tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
                gameBattle2.Pzl[gameBattle2.PzlMas[selectTargetEggX][selectTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY+1].pzl].sprite.depth = 27;
                gameBattle2.Pzl[gameBattle2.PzlMas[moveTargetEggX][moveTargetEggY-1].pzl].sprite.depth = 27;
				// The hand slides 128 units in x, from (-260, -110) to (-132, -110).
				tutoHandAnim(new Vector3(-260f, -110f, 0f), new Vector3(-132f, -110f, 0f), tutoHand_1);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_5;
			}
		}	break;

		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_5:
        {
			// The same inline fade as in 4_4. Input is reopened only once the alpha has been
			// clamped to 0.7.
			if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
	        {
        	    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        	}
        	else
	        {
        	    uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
        		gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_6;
			}
		}	break;

		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_BOM_MOVE_6:
		{
		}	break;

            //---------------------------------------------------------------------------------
            // 敵撃破
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_1:
            {
            	Debug.Log("パズルチュートリアルボム攻撃");
			    // The bomb has been used, and the marker now names the enemy long press that
			    // follows.
			    pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_TOUCH;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_2;
            }   break;
            
			// 普通にあたった
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_2:
			{
				starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_3);
			}
   			break;
   		
   		//--------------------------------
   		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_3:
        {
			if (tb.IsFukidashiScaled)
			{
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "だんだん上手になってきたね！" + "\n" +
									S_SPACE_TEXT + "今みたいに" + FOUR_RED_TEXT + "以上そろえると" + "\n" +
									"ボムはできるんだ。" + S_SPACE_TEXT;
                tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = FOUR_RED_TEXT + "揃えられるときは積極的に" + "\n" +
									"ボムを狙っていこう！" + S_SPACE_TEXT;
                tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "ボムの種類は他にも" + "\n" +
									"あるから色々試してみてね！" + S_SPACE_TEXT;
                tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
				tutoTalkData.text = "それじゃあ、残った敵を" + "\n" +
									"どんどん倒していこう！" + S_SPACE_TEXT;
				tb.AddTalkData(tutoTalkData);

				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_4;
			}
		}	break;

		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_4:
		{
			if (tb.IsTextEnd())
			{
				tb.ClearTextSprFont();
				tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
				tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
				// The mask alpha is set to 0 at once instead of faded, because no pieces are
				// raised at this point.
				uiFrontMask.GetComponent<UITexture>().alpha = 0f;
				// 5_9 runs its own IsTextEnd check, then shrinks the bubble and moves the
				// character again before handing the turn to the enemy.
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_9;
			}
		}	break;

		//--------------------------------
		// 先に進む。
		//--------------------------------
		case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_5_9:
		{
			if (tb.IsTextEnd())
			{
				tb.ClearTextSprFont();
				tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
				tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
				// The enemy takes its turn. ENEMY_TOUCH_1 is written from outside when the
				// long-press lesson should begin.
				gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_ENEMY_TERN;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
			}
		}	break;

            //---------------------------------------------------------------------------------
            // 敵長押し
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_1:
            {
            	Debug.Log("敵タッチチュートリアル");

            	// starcyFadein writes ENEMY_TOUCH_2 first, and the step marker is set just after
            	// it.
            	starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_2);
				// 管理開始
				pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_ENEMY_INFO;

            }   break;
            
			// テキストを表示する
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_2:
			{
				if (tb.IsFukidashiScaled)
				{
				    TalkData tutoTalkData = new TalkData();
				    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "あ、そうだ。" + "\n" +
										S_SPACE_TEXT + "敵モンスターをタッチし続けると" + "\n" +
										"モンスターの特徴が確認できるんだ！" + S_SPACE_TEXT;
				    tb.AddTalkData(tutoTalkData);
				    tutoTalkData = new TalkData();
				    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "敵モンスターを１秒以上" + "\n" +
										"長押ししてみて！" + S_SPACE_TEXT;
				    tb.AddTalkData(tutoTalkData);
				    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_3;
				}
			}	break;
			
			// テキスト表示終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_3:
			{
                if (tb.IsTextEnd())
                {
                    // Allows the enemy long press before input is reopened; the battle code then
                    // advances to ENEMY_INFO_1 when the press is detected.
                    isTouchableEnemy = true;
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
					// The icon and the second hand appear together. ENEMY_INFO_1 hides both once
					// the press has been detected.
					longTapIcon.SetActive(true);
					// tutoHand_2 moves 20 units diagonally back and forth between (50, 160) and
					// (30, 180), showing a press rather than a drag.
					tutoHandAnim(new Vector3(50f, 160f, 0f), new Vector3(30f, 180f, 0f), tutoHand_2);
					// Input reopens while the state parks in ENEMY_TOUCH_WAIT, whose case is
					// empty.
					gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
					
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_WAIT;
                }
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_TOUCH_WAIT:
			{
			}	break;

            //---------------------------------------------------------------------------------
            // 敵の特徴
            //---------------------------------------------------------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_1:
            {
            	Debug.Log("敵情報チュートリアル");
            	// Clears enemyAttack, hides the press hints and parks. ENEMY_INFO_1_2 is not set
            	// by any step here, so it has to come from outside.
            	enemyAttack = false;
				tutoHand_2.SetActive(false);
				longTapIcon.SetActive(false);
				
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
			}	break;

			// Sets the state directly after starcyFadein, which also sets it to ENEMY_INFO_2, so
			// both point to the same next step.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_1_2:
			{
			    // Both the enemy detail window and its parent are recentred before they fade out,
			    // so they do not fade away from an offset position.
			    gameBattle2.enemyDetailWindowParent.transform.localPosition = Vector3.zero;
			    gameBattle2.enemyDetailWindow.transform.localPosition = Vector3.zero;
				gameBattle2.windowFadeOutAnim(gameBattle2.enemyDetailWindowParent, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
				starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_2);
				pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_2;
			}	break;

			// テキストを表示する
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_2:
			{
				if (tb.IsFukidashiScaled)
				{
					// The long press is closed again while this talk plays, and ENEMY_INFO_3
					// reopens it once the text ends.
					isTouchableEnemy = false;
				    TalkData tutoTalkData = new TalkData();
				    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "モンスターの特徴を見て" + "\n" +
										"攻撃する順番を考えたり" + "\n" +
										"作戦を練ることがポイントだね！" + S_SPACE_TEXT;
				    tb.AddTalkData(tutoTalkData);
				    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_3;
				}
			}	break;
			
			// テキスト表示終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ENEMY_INFO_3:
			{
                if (tb.IsTextEnd())
                {
                    isTouchableEnemy = true;
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
					// _SEQ_PUZZLE_MAIN rather than SELECT_INIT, so the battle carries on normally
					// instead of waiting for a scripted move.
					gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }
			}	break;

            //---------------------------------------------------------------------------------
            // 回復の説明
            //---------------------------------------------------------------------------------
            // 後で開始
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_0:
			{
                Debug.Log("回復チュートリアル");
                isTouchableEnemy = false;
				// One-second pause before the recovery talk begins.
				waitTime = 1f;
                seqResultTutorial = _SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_1;
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_1:
			{
				// Holds for the one second set in RECOVER_0. With the countdown stopping just
				// below zero, the character enters about one second after that state was entered.
				if (waitTime >= 0f)
				{
					return;
				}
				
				starcyFadein(STARCY_EMOTION_TYPE.FLY_STAND, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2);
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2:
			{
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "あれ？" + "\n" + S_SPACE_TEXT + "キミ、もしかして…" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionNomalSadTalk;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text =	"やっぱり…！" + SPACE_TEXT + "\n" + S_SPACE_TEXT +
										HP_REC_SKILL_RED_TEXT + "を使えるモンスターが" + "\n" +
										"いないみたいだね。" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text =	"攻撃だけじゃなくて" + "\n" +
										"回復することも重要だよ。" + "\n" +
										S_SPACE_TEXT + "ＨＰが０になると負けちゃうよ。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text =	HP_REC_SKILL_RED_TEXT + "を持っている" + "\n" +
										"このモンスターを使ってみて！" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_2;
				}
			}	break;

            // パズルエリアをタッチした
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_2:
			{
                if (tb.IsTextEnd())
                {
					// The image is the big portrait of the unit about to be added. Its path is
					// fixed, so it has to match the unit set by setTutorial1UnitData(4).
					tutoSkillUnitTexture.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/Tutorial/monster_0496_big", 1, 1, TextureFormat.ARGB4444, false, false);
					tutoSkillUnitTexture.GetComponent<UITexture>().alpha = 1f;
                	// The portrait pops in with the unit-add sound. RECOVER_2_3 then keeps it
                	// still for one second before it moves to its slot.
                	gameBattle2.windowFadeinAnim(tutoSkillUnitTextureParent, string.Empty);
            		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ADD,
									        false, false, 3);
					waitTime = 1f;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_3;
                }
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_3:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_4;
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_4:
			{
				// 0.4 s move and shrink toward the unit slot, followed by a 0.1 s margin, so the
				// portrait is already in place when the real unit appears. Example: waitTime is
				// 0.5 s, and the texture reaches the slot at 0.4 s.
				float _VERTICAL_MOVE_TIME = 0.4f;
				// Moves the portrait's holder to local (240, 347), the slot where the healer
				// appears, while the image shrinks to 0.35.
				iTween.MoveTo(tutoSkillUnitTextureParent,
					iTween.Hash("x", 240f,
								"y", 347f,
								"time", _VERTICAL_MOVE_TIME,
								"islocal", true,
								"easetype", iTween.EaseType.linear));
				iTween.ScaleTo(tutoSkillUnitTexture,
					iTween.Hash("x", 0.35f,
								"y", 0.35f,
								"time", _VERTICAL_MOVE_TIME,
								"islocal", true,
								"easetype", iTween.EaseType.linear));
				waitTime = _VERTICAL_MOVE_TIME + 0.1f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_5;
				
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_5:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				// The unit is added only once the portrait has reached its slot. The 0.1 s pause
				// that follows gives the unit time to appear before RECOVER_2_6 hides the
				// portrait.
				gameBattle2.setTutorial1UnitData(4);
				waitTime = 0.1f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_6;
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_2_6:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				
				// Needs both the timer and the bubble. The bubble is still open from RECOVER_2,
				// since no step since then has shrunk it, so this usually passes as soon as the
				// timer runs out.
				if (tb.IsFukidashiScaled)
				{
					// The portrait is hidden now that the real unit sits in its slot, and the
					// charge effect starts on the unit.
					tutoSkillUnitTextureParent.SetActive(false);
					// The charge effect started here is switched off on UnitData[3] in RECOVER_6
					// once the talk ends.
					gameBattle2.SkillChargeEffectStart();
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "スキルが使えるようになると" + "\n" +
										"モンスターのまわりが光るんだ。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = HP_REC_SKILL_RED_TEXT + "を持っているかは" + "\n" +
										"モンスターのアクションスキルで" + "\n" +
										"確認することができるよ。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "それじゃあ、早速回復してみよう。" + "\n" +
										S_SPACE_TEXT + "今のモンスターをタッチしてね！" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_3;
				}
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_3:
			{
                if (tb.IsTextEnd())
                {
                	seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_4;
                }
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_4:
			{
				// Waits until no unit is still moving before going on, so the next highlight does
				// not land on a unit mid-animation.
				if (gameBattle2.checkUnitState(gb2PlayerUnit._UNIT_STATE._UNIT_STATE_MOVE) == 0)
				{
					tb.ClearTextSprFont();
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_5;
				}
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_5:
			{
				// Pass-through state that adds one frame between RECOVER_4 and RECOVER_6.
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_6;
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_6:
			{
                if (tb.IsTextEnd())
                {
                    // Index 3 and the second-to-last unit are taken to be the same newly added
                    // healer. This only holds while the unit array has the length set up for this
                    // tutorial.
                    gameBattle2.UnitData[3].unitEffect.SetActive(false);
                    gb2PlayerUnit gb2PlayerUnitData = gameBattle2.UnitData[gameBattle2.UnitData.Length-2];
                    // Raises the healer the same way operation1 raised all the units: local z -18
                    // and thumbnail depth 26.
                    Util.SetLocalZ(gb2PlayerUnitData.obj.transform, -18f);
                    gb2PlayerUnitData.unitThumTex.GetComponent<UITexture>().depth = 26;
                    tutoTouch.SetActive(true);
					// The ring sits over the healer's slot at (240, 420), with the hand wiggling
					// just beside it between (300, 213) and (290, 223).
					Util.SetLocalX(tutoTouch.transform, 240f);
					Util.SetLocalY(tutoTouch.transform, 420f);
					tutoHandAnim(new Vector3(300f, 213f, 0f), new Vector3(290f, 223f, 0f), tutoHand_1);
					tb.ClearTextSprFont();
					tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
                    // The mask restarts from zero. RECOVER_7 fades it in inline instead of through
                    // puzzleOperation.
                    uiFrontMask.GetComponent<UITexture>().alpha = 0f;
                    uiFrontMask.SetActive(true);
                    // Turns off the barrier so the player's tap can reach the highlighted unit.
                    GUITutorialBase.instance.BarrierActive = false;

                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_7;
                }
			}	break;

            //--------------------------------
            // 回復のスキルを使う
            //--------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_7:
            {
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
                	// Only after the mask has been clamped to 0.7 does the step marker allow
                	// selecting the healer and reopen input, so the tap cannot come before the
                	// screen has dimmed.
                	seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_8;
                	pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_SELECT;
                	gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
                }
            }   break;

            // 決定ボタン表示
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_8:
            {
                // The battle code sets the step to _CONF once the healer has been tapped. The
                // pointing hand is then swapped for left and right arrows around the confirm
                // prompt.
                if (pzlTutorial1Step == _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_CONF)
                {
                    // Stops any tween on tutoTouchArrow before the side arrows start looping.
                    iTween.Stop(tutoTouchArrow);
                    tutoHand_1.SetActive(false);
                    tutoTouch.SetActive(false);
                    tutoTouchArrowLeft.SetActive(true);
					// Each side arrow loops toward x -210 or x 210, taking 0.8 s per pass, until
					// RECOVER_9 hides them.
					iTween.MoveTo(tutoTouchArrowLeft, iTween.Hash("x", -210f,
														 "time", 0.8f,
														 "islocal", true,
														 "easetype", iTween.EaseType.linear,
														 "looptype", iTween.LoopType.loop));
                    tutoTouchArrowRight.SetActive(true);
					iTween.MoveTo(tutoTouchArrowRight, iTween.Hash("x", 210f,
														 "time", 0.8f,
														 "islocal", true,
														 "easetype", iTween.EaseType.linear,
														 "looptype", iTween.LoopType.loop));
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_9;
				}
			}	break;
		
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_9:
			{
                if (pzlTutorial1Step == _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_RECOVER_USE)
                {
                    // Worked example at 60 fps: each frame removes about 0.167, so 0.7 becomes
                    // 0.533, 0.367, 0.2, 0.033 and then -0.133. The sixth frame takes the cleanup
                    // branch. The alpha is left just below zero rather than reset to 0.
                    if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		        {
        		        // Fades out at double speed (10 per second), since the skill is already
        		        // playing.
        		        uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 10f;
        		    }
	                else
    	            {
					    // The healer's thumbnail goes back to depth 10, but its local z stays at
					    // -18 until ATK_SKILL_10 resets it.
					    gb2PlayerUnit gb2PlayerUnitData = gameBattle2.UnitData[gameBattle2.UnitData.Length-2];
					    gb2PlayerUnitData.unitThumTex.GetComponent<UITexture>().depth = 10;
                        uiFrontMask.SetActive(false);
                        tutoTouchArrowLeft.SetActive(false);
                        tutoTouchArrowRight.SetActive(false);
                        seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                    }
                }
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_10:
			{
			}	break;

            //---------------------------------------------------------------------------------
            // 回復の説明終わり
            //---------------------------------------------------------------------------------
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_1:
			{
            	Debug.Log("回復終了チュートリアル");

				starcyFadein(STARCY_EMOTION_TYPE.FLY_STAND, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_2);
                // Sets the state directly after starcyFadein, which also sets it to RECOVER_END_2,
                // so both point to the same next step.
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_2;
                pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL;
            }   break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_2:
			{
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "こうやって回復スキルを使うことで" + "\n" +
										"ＨＰは回復できるんだ。" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "パーティには回復スキルを持った" + "\n" +
										"モンスターを少なくても１体は" + "\n" +
										"連れていった方がいいよ。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					// The barrier comes back on for this talk. RECOVER_6 had switched it off to
					// let the tap reach the healer.
					GUITutorialBase.instance.BarrierActive = true;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_3;
				}
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_RECOVER_END_3:
			{
                if (tb.IsTextEnd())
                {
                    isTouchableEnemy = true;
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
                    bossApear = false;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
					gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
                }
			}	break;

            //---------------------------------------------------------------------------------
            // ダメージスキル
            //---------------------------------------------------------------------------------
            // 後で開始
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_1:
			{
                Debug.Log("パズルチュートリアルスキル");
                isTouchableEnemy = false;

				starcyFadein(STARCY_EMOTION_TYPE.FLY_ANGRY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_2);
            }   break;
            
			// テキストを表示する
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_2:
			{
				if (tb.IsFukidashiScaled)
				{
				    TalkData tutoTalkData = new TalkData();
				    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "気を付けて！！" + "\n" +
										S_SPACE_TEXT + "このモンスターは手強そうだ…" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionFryHappyTalk;
				    tb.AddTalkData(tutoTalkData);
				    tutoTalkData = new TalkData();
				    tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "よし！" + "\n" +
										S_SPACE_TEXT + "このモンスターで" + "\n" +
										"敵にダメージを与えよう！" + S_SPACE_TEXT;
				    tb.AddTalkData(tutoTalkData);
				    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_3;
				}
			}	break;

			// テキスト表示終わり
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_3:
			{
                if (tb.IsTextEnd())
                {
					// Stops any tween still running on the shared portrait objects from the
					// recovery step before they are reset and reused.
					iTween.Stop(tutoSkillUnitTexture);
					iTween.Stop(tutoSkillUnitTextureParent);
					// Resets the scale and position that the recovery step left on the shared
					// portrait objects before using them again for the attacker.
					tutoSkillUnitTexture.transform.localScale = Vector3.one;
					tutoSkillUnitTexture.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/Tutorial/monster_0498_big", 1, 1, TextureFormat.ARGB4444, false, false);
					tutoSkillUnitTexture.GetComponent<UITexture>().alpha = 1f;
					tutoSkillUnitTextureParent.transform.localScale = Vector3.one;
					// The start position (0, 450) is set explicitly, because RECOVER_2_4 left the
					// holder at (240, 347).
					tutoSkillUnitTextureParent.transform.localPosition = new Vector3(0f, 450f, 0f);
                	GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_UNIT_ADD,
										        false, false, 3);
                	gameBattle2.windowFadeinAnim(tutoSkillUnitTextureParent, string.Empty);
					waitTime = 1f;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_4;
                }
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_4:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_5;
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_5:
			{
				float _VERTICAL_MOVE_TIME = 0.4f;
				// Same move as in the recovery step but mirrored to x -240, the slot of the last
				// unit.
				iTween.MoveTo(tutoSkillUnitTextureParent,
					iTween.Hash("x", -240f,
								"y", 347f,
								"time", _VERTICAL_MOVE_TIME,
								"islocal", true,
								"easetype", iTween.EaseType.linear));
				iTween.ScaleTo(tutoSkillUnitTexture,
					iTween.Hash("x", 0.35f,
								"y", 0.35f,
								"time", _VERTICAL_MOVE_TIME,
								"islocal", true,
								"easetype", iTween.EaseType.linear));
				waitTime = _VERTICAL_MOVE_TIME + 0.1f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_6;
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_6:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				// Adds the attacker with index 5, then waits 0.7 s while the bubble shrinks and
				// the character leaves.
				gameBattle2.setTutorial1UnitData(5);
				waitTime = 0.7f;
				tb.ClearTextSprFont();
				tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
				tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
				// The barrier goes off early so the coming tap on the attacker can get through.
				// ATK_SKILL_7 is only the wait for the timer.
				GUITutorialBase.instance.BarrierActive = false;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_7;
				
			}	break;
			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_7:
			{
				if (waitTime >= 0f)
				{
					return;
				}
				// The portrait hides and the last unit, the attacker just added, is raised to z
				// -18 and depth 26 above the mask.
				tutoSkillUnitTextureParent.SetActive(false);
				pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_SELECT;
                gb2PlayerUnit gb2PlayerUnitData = gameBattle2.UnitData[gameBattle2.UnitData.Length-1];
                Util.SetLocalZ(gb2PlayerUnitData.obj.transform, -18f);
                gb2PlayerUnitData.unitThumTex.GetComponent<UITexture>().depth = 26;
				// The hand wiggles between (-170, 213) and (-180, 223) beside the attacker's slot.
				tutoHandAnim(new Vector3(-170f, 213f, 0f), new Vector3(-180f, 223f, 0f), tutoHand_1);
				tutoTouch.SetActive(true);
				// Only x is changed, so the ring keeps the y of 420 set in RECOVER_6.
				Util.SetLocalX(tutoTouch.transform, -240f);
				// The mask is activated without resetting its alpha, so ATK_SKILL_8 fades in from
				// the slightly negative value that RECOVER_9 left behind.
				uiFrontMask.SetActive(true);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_8;
			}	break;

            //--------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_8:
            {
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
                	gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_SELECT_INIT;
                	seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_9;
                }
            }   break;

            // 決定ボタン表示
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_9:
            {
                if (pzlTutorial1Step == _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_CONF)
                {
                    // Index 4 and the last unit are taken to be the newly added attacker.
                    gameBattle2.UnitData[4].unitEffect.SetActive(false);
					tutoHand_1.SetActive(false);
                    tutoTouch.SetActive(false);
                    gb2PlayerUnit gb2PlayerUnitData = gameBattle2.UnitData[gameBattle2.UnitData.Length-1];
                    // The attacker's thumbnail drops back to depth 10 as soon as it has been
                    // tapped, before the mask fades out in ATK_SKILL_10.
                    gb2PlayerUnitData.unitThumTex.GetComponent<UITexture>().depth = 10;
                    tutoTouchArrowLeft.SetActive(true);
					iTween.MoveTo(tutoTouchArrowLeft, iTween.Hash("x", -210f,
														 "time", 0.8f,
														 "islocal", true,
														 "easetype", iTween.EaseType.linear,
														 "looptype", iTween.LoopType.loop));
                    tutoTouchArrowRight.SetActive(true);
					iTween.MoveTo(tutoTouchArrowRight, iTween.Hash("x", 210,
														 "time", 0.8f,
														 "islocal", true,
														 "easetype", iTween.EaseType.linear,
														 "looptype", iTween.LoopType.loop));

					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_10;
				}
			}	break;
		
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_ATK_SKILL_10:
			{
                if (pzlTutorial1Step == _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_USE)
                {
                    if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		        {
        		        uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 10f;
        		    }
	                else
    	            {
                        // Puts the healer's z back to 0, since the recovery step left it raised.
                        gb2PlayerUnit gb2PlayerUnitData = gameBattle2.UnitData[gameBattle2.UnitData.Length-2];
                        // The attacker's own z stays at -18. Only the healer's z is reset here,
                        // and the mask is deactivated once the alpha has passed zero.
                        Util.SetLocalZ(gb2PlayerUnitData.obj.transform, 0f);
                        uiFrontMask.SetActive(false);
                        tutoTouchArrowLeft.SetActive(false);
                        tutoTouchArrowRight.SetActive(false);
                        seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                    }
                }
			}	break;

            //---------------------------------------------------------------------------------
            // 攻撃スキル終わり
            //---------------------------------------------------------------------------------
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_1:
			{
            	Debug.Log("パズルチュートリアルルール説明終了");
            	// The marker tells the battle code that the skill part is over, and 7_2 brings the
            	// character back for the wrap-up.
            	pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_SKILL_END;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_2;
            }   break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_2:
			{
				starcyFadein(STARCY_EMOTION_TYPE.FLY_HAPPY, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_3);
			}	break;
   			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_3:
			{
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "ダメージを与えたね！" + "\n" +
										S_SPACE_TEXT + "スキルは攻撃したターン数によって" + "\n" +
										"使えるようになるよ。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "だから、今みたいに手強そうな" + "\n" +
										"モンスターと戦うときに使うといいね" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "敵も弱っているみたいだし、" + "\n" +
										"このままいっきに倒しちゃおう！" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					// The barrier comes back on for the three wrap-up lines. ATK_SKILL_6 had
					// switched it off for the tap.
					GUITutorialBase.instance.BarrierActive = true;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_4;
				}
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_7_4:
			{
                if (tb.IsTextEnd())
                {
                    isTouchableEnemy = true;
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.StarcyMoveToOnCurve(new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
					gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_MAIN;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                }
			}	break;

            //---------------------------------------------------------------------------------
            // 説明終了
            //---------------------------------------------------------------------------------
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_1:
			{
            	Debug.Log("パズルチュートリアル終了");
            	// Switches GameBattle2 to its end-of-tutorial sequence and parks. 8_2 is not set
            	// by any step here, so the closing talk is started from outside.
            	gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TUTORIAL1_END;
    			gameBattle2.m_seq_tuto1_end = GameBattle2._SEQ_TUTO1_END._SEQ_TUTO1_END_INIT;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
                pzlTutorial1Step = _PZL_TUTORIAL1_STEP._PZL_TUTORIAL1_STEP_END;
            }   break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_2:
			{
				starcyFadein(STARCY_EMOTION_TYPE.FLY_STAND, GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_3);
			}	break;
   			
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_3:
			{
				if (tb.IsFukidashiScaled)
				{
					TalkData tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "よし…これで先へ進める…" + "\n" +
										S_SPACE_TEXT + "キミもよく頑張ったね。" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "もう教えることは何も………" + SPACE_TEXT + "\n" + "ん？" + S_SPACE_TEXT;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "あの光…" + SPACE_TEXT + "\n" +
										"そしてあの影は…" + S_SPACE_TEXT;
					tutoTalkData.action = StarcyChangeEmotionNomalShoutTalk;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					tutoTalkData.text = "スピカだ！！" + S_SPACE_TEXT;
					// Starts a coroutine that slides the character off two seconds after this line
					// shows, while the final shout is still in the bubble.
					tutoTalkData.action = StarcyRightMoveStart;
					tb.AddTalkData(tutoTalkData);
					tutoTalkData = new TalkData();
					tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE;
					// Final shout with no action attached. 8_4 waits for it to finish before
					// fading the screen.
					tutoTalkData.text = "スピカーーーーーー！！";
					tb.AddTalkData(tutoTalkData);
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_4;
				}
			}	break;

            //--------------------------------
            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_4:
            {
                if (tb.IsTextEnd())
                {
                    // Only starts the exit move if the character isn't already moving, so the
                    // coroutine's move is not restarted.
                    if (tb.IsStarcyMoved)
                    {
                        // Same target as the coroutine, (500, 480 minus the margin), so the
                        // character ends in the same place whichever path starts the move.
                        tb.StarcyMoveToOnCurve(new Vector2(500f, 480f + -GUIMain.VerticalSpaceSize),
                                1f, "easeOutSine", 1, 50);
                    }
                    tb.StarcyClearSparkles();
                    // Brings the barrier to the front and fades it to black over one second to
                    // hide the switch to the end sequence. PUZZLE_TUTORIAL_8_5 later moves it back
                    // and makes it clear again.
                    Util.SetLocalZ(tb.GoBarrier.transform, -120f);
                    tb.BarrierFadeTo(Util.convertColor(0f, 0f, 0f, 255f), 1f);
                    // The barrier is switched off while its fade to black is still running, and
                    // GameBattle2's end sequence is then told to finish.
                    tb.BarrierActive = false;
                    tb.BarrierColliderTopPos = false;
					gameBattle2.m_seq_tuto1_end = GameBattle2._SEQ_TUTO1_END._SEQ_TUTO1_END_END;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
				}
			}	break;

			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_8_5:
			{
                // Undoes 8_4: the barrier goes back to z 0 and becomes transparent at once, and
                // the character is placed at its resting spot off the left.
                Util.SetLocalZ(tb.GoBarrier.transform, 0f);
				tb.BarrierFadeTo(Util.convertColor(0f, 0f, 0f, 0f), 0f);
				// The character is placed directly, without a move, so nothing animates while the
				// screen is being restored.
				tb.StarcyPos = new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize);
				// Places the bubble far off screen so it cannot be seen until it is next
				// positioned.
				tb.FukidashiPos = new Vector2(-1000f, -1000f + -GUIMain.VerticalSpaceSize);
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
			}	break;

            //---------------------------------------------------------------------------------
            // 待機
            //---------------------------------------------------------------------------------
			//--------------------------------
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT:
			{
			}	break;
		}
	}
   
    /// <summary>
    /// Talk action attached to the fourth closing line. It only starts the coroutine, so the
    /// remaining line can play while the two-second delay runs.
    /// </summary>
    void StarcyRightMoveStart(int i)
    {
        // The coroutine belongs to this MonoBehaviour, so disabling or destroying this object also
        // stops the pending move.
        StartCoroutine(StarcyRightMoveWaitStart());
    }

    /// <summary>
    /// Wait then exit move. The character stops only after the two seconds and the one-second move,
    /// so any code waiting on IsStarcyMoved has to allow for this delay.
    /// </summary>
    IEnumerator StarcyRightMoveWaitStart()
    {
        // It uses tb as it is when the two seconds have passed. 8_3 has set that up by then.
        yield return new WaitForSeconds(2.0f);
        tb.StarcyMoveToOnCurve(new Vector2(500f, 480f + -GUIMain.VerticalSpaceSize),
        1f, "easeOutSine", 1, 50);
    }

    //--------------------------------
    // レベルアップのチュートリアル
    //--------------------------------
	void levelUpTutrial()
	{
		// Result-screen level-up explanation. A frame opens, a centred bubble with no character
		// explains with three bobbing arrows, the frame morphs to a second area, a second line
		// explains, and control then returns to the result flow through GameBattle2's
		// sub-sequence.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_5:
		    {
                // Whoever sets LEVELUP_TUTORIAL_5 can give waitTime a value first to delay the
                // start.
                if (waitTime >= 0f)
                {
                    return;
                }
				// チュートリアル初期化
				tb = GUITutorialManager.Instance;
				tb.BarrierActive = true;
				tb.BarrierColliderTopPos = true;
				InitTUTO();
				if (isIPadDevice)
				{
					tb.PickupRect(0f, -218f - resizePositionY, 570f + resizeScaleX, 190f + resizeScaleY, 0f, 0.5f, true);
				}
				else
				{
					tb.PickupRect(0f, -218f, 570f, 190f, 0f, 0.5f, true);
				}
				// Matches the 0.5 passed to PickupRect, so the bubble opens once the frame is in
				// place.
				waitTime = 0.5f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_6;
			}	break;
		    
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_6:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				// The centred bubble type with no name plate, at (0, 30). Talk queued by any
				// earlier tutorial is cleared before the three lines are added.
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 30f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				tb.SetXLARGE_C_TextLines(3);
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
                tutoTalkData.text = "レベルが上がると｢" + PARTY_RED_TEXT +"｣" + "\n" +
									"｢" + LIFE_RED_TEXT +" ｣、｢" + FRIEND_RED_TEXT +"｣" + "\n" +
									"の最大値がアップします。";
				tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
                tutoTalkData.text = "｢" + PARTY_RED_TEXT +"｣とはパーティに" + "\n" +
		                            "組めるモンスターコストの最大値" + "\n" +
		                            "のことを言います。";
			    tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
                tutoTalkData.text = "｢" + FRIEND_RED_TEXT + "｣とはフレンドになれる" + "\n" +
                                    "ユーザー数の最大値のことです。";
			    tb.AddTalkData(tutoTalkData);
			    
				// Bobs each arrow toward x -274 in a loop. The loop keeps running after
				// SetActive(false) in LEVELUP_7, so the tween has to be stopped or replaced before
				// these objects are reused.
				foreach (GameObject obj in tutoArrowArray)
				{
					obj.SetActive(true);
				    // Each arrow is activated before its loop starts, so its tween begins from the
				    // position the object holds at that moment.
				    iTween.MoveTo(obj, iTween.Hash("x", -274f,
											 "time", 0.8f,
											 "islocal", true,
											 "easetype", iTween.EaseType.linear,
											 "looptype", iTween.LoopType.loop));
				}
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_7;
			}
   			break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_7:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					if (isIPadDevice)
					{
						// Morphs the frame to a box 445 by 100 centred at (0, 197). Only the iPad
						// branch adds the resize offsets.
						tb.PickupMorph(0f, 197f + resizePositionY, 445f + resizeScaleX, 100f + resizeScaleY, 2f, 0.5f);
					}
					else
					{
						tb.PickupMorph(0f, 197f, 445f, 100f, 2f, 0.5f);
					}
					foreach (GameObject obj in tutoArrowArray)
					{
						// The arrows are deactivated as soon as the three lines have been read,
						// before the second explanation.
						obj.SetActive(false);
					}
					waitTime = 0.5f;
      			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_8;
                }
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_8:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
                // The second bubble sits at (0, -30), below the first, with just one line queued.
                tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, -30f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				tb.SetXLARGE_C_TextLines(2);
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"レベルが上がると、「" + LIFE_RED_TEXT + "」が" + "\n" +
									"全回復します。";
				tb.AddTalkData(tutoTalkData);
				
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_9;
			}
   			break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_9:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    // The barrier is released while the frame is still closing. LEVELUP_10 then
                    // waits the 0.5 s before handing control back.
                    GUITutorialBase.instance.BarrierActive = false;
					tb.PickupRectHide(true, 0.5f);
					waitTime = 0.5f;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_10;
                }
            }   break;

            case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_10:
            {
            	if (waitTime >= 0f)
            	{
            		return;
            	}
    		    // Hands control back to the result screen's level-up flow.
    		    gameBattle2.mSubSeq = GameBattle2._SUB_SEQ_GAME_END._GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO_INIT;
    		    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_11;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.LEVELUP_TUTORIAL_11:
            {
            }   break;
		}
    }

    //--------------------------------
    // モンスター獲得チュートリアル
    //--------------------------------
	void monsterGetTutrial()
	{
		// Obtained-monster explanation: open a frame, show one three-line talk, close the frame,
		// then rest in GET_MONSTER_TUTORIAL_END. Unlike the level-up sequence it does not call
		// InitTUTO.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_1:
		    {
				// チュートリアル初期化
				tb = GUITutorialManager.Instance;
				tb.BarrierActive = true;
				tb.BarrierColliderTopPos = true;
				if (isIPadDevice)
				{
					tb.PickupRect(0f, -215f - resizePositionY, 555f + resizeScaleX, 190f + resizeScaleY, 5f, 0.5f, true);
				}
				else
				{
					tb.PickupRect(0f, -215f, 555f, 190f, 5f, 0.5f, true);
				}
				// 0.5 s for the frame to open before GET_MONSTER_TUTORIAL_2 shows the bubble at
				// (0, 100).
				waitTime = 0.5f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_2;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_2:
			{
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 100f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"モンスターを獲得しました。" + "\n" +
									"クエストではモンスターを" + "\n" +
									"獲得することがあります。";
				tb.AddTalkData(tutoTalkData);
				// The barrier is switched on again here, although GET_MONSTER_TUTORIAL_1 already
				// switched it on.
				GUITutorialBase.instance.BarrierActive = true;
				tb.SetXLARGE_C_TextLines(3);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_3;
			}
   			break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_3:
            {
                // Pass-through state so the bubble has one frame before IsTextEnd is checked.
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_4;
			}
   			break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_4:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    // The frame closes while the barrier is released, and GET_MONSTER_TUTORIAL_5
                    // waits the same 0.5 s.
                    tb.PickupRectHide(true, 0.5f);
					waitTime = 0.5f;
                    GUITutorialBase.instance.BarrierActive = false;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_5;
                }
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_5:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
			    // END has an empty case, so the sequence stays there until outside code sets
			    // another state.
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_END;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GET_MONSTER_TUTORIAL_END:
            {
            }   break;
		}
    }

    //--------------------------------
    // スコアーチュートリアル
    //--------------------------------
	void scoreTutrial()
	{
		// Quest-star explanation in two halves. It first explains star rewards while the star
		// animation of GUIGB2QuestScore is held, then restarts that animation. Later it explains
		// star pieces and finally sets the animation to END.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_1:
		    {
		    		// Frame centred at (0, 106), 450 by 155. The bubble comes up below it at (0,
		    		// -300) once the 0.5 s wait has passed.
		    		if (isIPadDevice)
					{
				   		tb.PickupRect(0f, 106f + resizePositionY, 450f + resizeScaleX, 155f + resizeScaleY, 5f, 0.5f, true);
				   	}
				   	else
				   	{
				   		tb.PickupRect(0f, 106f, 450f, 155f, 5f, 0.5f, true);
					}
					// Starts the 0.5 s wait that SCORE_TUTORIAL_2 checks before showing the
					// bubble.
					waitTime = 0.5f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_2;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_2:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, -300f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"獲得したクエストスターに応じて" + "\n" +
									"報酬を獲得することができます";
				tb.AddTalkData(tutoTalkData);
				tb.SetXLARGE_C_TextLines(2);
				GUITutorialBase.instance.BarrierActive = true;
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_3;
			}   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_3:
		    {
			    // Pass-through state that adds one frame before SCORE_TUTORIAL_4 starts checking.
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_4;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_4:
            {
                // Also waits for the star animation to pause at TUTORIAL_WAIT, so the bubble does
                // not close before the stars it describes are shown.
                if (tb.IsTextEnd() && gameBattle2.QuestScoreUI.SeqGetStarAnimation == GUIGB2QuestScore.SEQ_GET_STAR_ANIMATION.TUTORIAL_WAIT) {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					tb.PickupRectHide(true, 0.5f);
					waitTime = 0.5f;
					GUITutorialBase.instance.BarrierActive = false;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_5;
                }
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_5:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
				// Restarts the star animation. The tutorial then idles until the result flow sets
				// SCORE_TUTORIAL_6.
				gameBattle2.QuestScoreUI.SeqGetStarAnimation = GUIGB2QuestScore.SEQ_GET_STAR_ANIMATION.STEP_1;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_6:
		    {
		    	if (isIPadDevice)
				{
			   		// Second frame, shifted left to x -60 and placed low at y -362, 520 by 150 in
			   		// size.
			   		tb.PickupRect(-60f, -362f - resizePositionY, 520f + resizeScaleX, 150f + resizeScaleY, 2f, 0.5f, true);
			   	}
			   	else
			   	{
			   		tb.PickupRect(-60f, -362f, 520f, 150f, 2f, 0.5f, true);
				}
				waitTime = 0.5f;
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_7;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_7:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 0f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"獲得したクエストスターに応じて" + "\n" +
									"スターピースを獲得することが" + "\n" +
									"できます。";
				tb.AddTalkData(tutoTalkData);
				tb.SetXLARGE_C_TextLines(3);
				GUITutorialBase.instance.BarrierActive = true;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_8;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_8:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					tb.PickupRectHide(true, 0.5f);
					waitTime = 0.5f;
					GUITutorialBase.instance.BarrierActive = false;
					seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_9;
				}
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_9:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
				// The barrier is switched off again, as SCORE_TUTORIAL_8 already did, and the star
				// animation goes straight to END.
				tb.BarrierActive = false;
				gameBattle2.QuestScoreUI.SeqGetStarAnimation = GUIGB2QuestScore.SEQ_GET_STAR_ANIMATION.END;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_END;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SCORE_TUTORIAL_END:
            {
            }   break;
		}
    }

    //--------------------------------
    // ガチャポイントチュートリアル
    //--------------------------------
	void gachaPointTutrial()
	{
		// Gacha-point explanation: a centred frame, a titled bubble with one three-line entry,
		// then the frame closes. GACHA_POINT_TUTORIAL_END is an empty resting case.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_1:
		    {
                // Depends on tb having been set by an earlier tutorial, because this step does not
                // fetch the instance.
                tb.BarrierActive = true;
                
                if (isIPadDevice)
				{
			   		// The frame is centred at (0, 0), so the iPad branch only grows its size and
			   		// adds no position offset.
			   		tb.PickupRect(0f, 0f, 550f + resizeScaleX, 446f + resizeScaleY, 5f, 0.5f, true);
			   	}
			   	else
			   	{
			   		tb.PickupRect(0f, 0f, 550f, 446f, 5f, 0.5f, true);
				}
				waitTime = 0.5f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_2;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_2:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, -350f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				// Sets the bubble's title line, which the other centred-bubble tutorials here do
				// not set.
				tb.TitleXLARGE_C = "ガチャポイント獲得";
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"フレンドを連れてクエストを" + "\n" +
									"クリアすると自分と相手の両方に" + "\n" +
									"ガチャポイントが入ります。";
				tb.AddTalkData(tutoTalkData);
				tb.SetXLARGE_C_TextLines(3);
				GUITutorialBase.instance.BarrierActive = true;
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_3;
		    }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_3:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
					// The barrier is released first. The frame then starts closing one frame
					// later, in GACHA_POINT_TUTORIAL_4.
					GUITutorialBase.instance.BarrierActive = false;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_4;
				}
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_4:
            {
                // Closing the frame and starting the 0.5 s wait share one state, so
                // GACHA_POINT_TUTORIAL_5 moves on as soon as the frame has finished closing.
                tb.PickupRectHide(true, 0.5f);
				waitTime = 0.5f;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_5;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_5:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_END;
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.GACHA_POINT_TUTORIAL_END:
            {
            }   break;
		}
    }

	void puzzleRankTutrial()
	{
		switch (seqResultTutorial)
		{
			// No behaviour yet; this state only idles.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_RANK_TUTORIAL_1:
		    {
		    }   break;
		}
    }
    
    //--------------------------------
    // フレンド申請チュートリアル
    //--------------------------------
	void friendRequestTutrial()
	{
		// Friend-request explanation: a frame at (0, -270), two talk entries, the frame closes,
		// and the state ends in FR_REQ_TUTORIAL_END, which releases the barrier on every frame.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_1:
		    {
			   	if (isIPadDevice)
				{
			   		// Frame 595 by 288 centred at (0, -270). The bubble comes up at the screen
			   		// centre once the 0.5 s wait has passed.
			   		tb.PickupRect(0f, -270f - resizePositionY, 595f + resizeScaleX, 288f + resizeScaleY, 0f, 0.5f, true);
			   	}
			   	else
			   	{
			   		tb.PickupRect(0f, -270f, 595f, 288f, 0f, 0.5f, true);
			   	}
				waitTime = 0.5f;
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_2;
		    }   break;
		    
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_2:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 0f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"こちらからクエストに一緒に行った" + "\n" +
									"ユーザーへフレンド申請を出すことが" + "\n" +
									"できます。";
				tb.AddTalkData(tutoTalkData);
                tutoTalkData = new TalkData();
                tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
                tutoTalkData.text = "フレンドを増やすとパーティに必要な" + "\n" +
                                    "" + PARTY_RED_TEXT + "の上限が上がります。" + "\n" +
                                    "また、クエストにもいつでも連れて" + "\n" +
                                    "行くことが可能になります。";
				tb.AddTalkData(tutoTalkData);
				// Four lines are set for the bubble, matching the second entry, which has four
				// lines of text.
				tb.SetXLARGE_C_TextLines(4);
				GUITutorialBase.instance.BarrierActive = true;
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_3;
			}   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_3:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.PickupRectHide(true, 0.5f);
                    waitTime = 0.5f;
					GUITutorialBase.instance.BarrierActive = false;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_4;
			    }
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_4:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
			    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_END;
            }   break;

			// FR_REQ_TUTORIAL_5 and 6 are never reached from within this class; FR_REQ_TUTORIAL_4
			// goes straight to END.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_5:
            {
                // Waits for the bubble, switches off the character's idle animation and flies it
                // to (-232, 700) over one second.
                if (tb.IsFukidashiScaled)
                {
                    tb.StarcyAnimEnable = false;
                    tb.StarcyMoveToOnCurve(new Vector2(-232f, 700f), 1f, "easeOutSine", 1, 50);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_6;
                }
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_6:
            {
                if (tb.IsStarcyMoved)
                {
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_END;
                }
            }   break;

			// Runs every frame while in END. Clearing the barrier again each time has no further
			// effect.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.FR_REQ_TUTORIAL_END:
			      		{
					tb.BarrierActive = false;
					tb.BarrierColliderTopPos = false;
            }   break;
		}
    }

    //--------------------------------
    // ブロック解除チュートリアル
    //--------------------------------
	void blockRequestTutrial()
	{
		// Block-stone explanation shown during the enemy's action. It creates the tutorial object,
		// fades the mask in and shows a popup that waits for OK. It then highlights the stone and
		// its four neighbours while the talk plays, and finally restores the depths, deletes the
		// tutorial object and ends the enemy action.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_0:
		    {
				// The 0.5 s delay gives the tutorial object created here time to come up before
				// BLOCK_REQ_TUTORIAL_1 uses the manager.
				waitTime = 0.5f;
				// The tutorial object is created before the 0.5 s wait runs, and
				// BLOCK_REQ_TUTORIAL_1 fetches the manager only after that wait.
				GUIMain.CreateTutorialObject();
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_1;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_1:
			{
                if (waitTime >= 0f)
                {
                    return;
                }
				
				// One-time setup, keyed on the mask being hidden. It relies on no other tutorial
				// leaving the mask active, or else the popup would never be created.
				if (!uiFrontMask.activeSelf)
				{
					tb = GUITutorialManager.Instance;
					tb.BarrierActive = true;
					tb.BarrierColliderTopPos = true;
					InitTUTO();
					// パズルピースアップテクスチャ
					ojamaPickUpTexture = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Quest/Tutorial/OjamaPickUpTexture"));
					ojamaPickUpTexture.transform.parent = gameBattle2.footerPanel2.transform;
					ojamaPickUpTexture.transform.localScale = new Vector3(1f, 1f, 1f);
					ojamaPickUpTexture.SetActive(false);
					
					// パズルピースアップテクスチャ表示
					ojamaUI = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Quest/Tutorial/OjamaToturialUI"));
					// The popup is placed under the game panel at its centre and stays hidden
					// until the mask reaches 0.7.
					ojamaUI.transform.parent = gameBattle2.gamePanel2.transform;
					ojamaUI.transform.localScale = new Vector3(1f, 1f, 1f);
					ojamaUI.transform.localPosition = Vector3.zero;
					ojamaUI.SetActive(false);
					// The OK button sends its message to this object. With no functionName set
					// here, the prefab's own setting decides which handler runs, presumably
					// OjamaOKButtonEvent.
					ojamaUI.transform.FindChild("OjamaOKButton").GetComponent<UIButtonMessage>().target = this.gameObject;
					ojamaToturialTexture = ojamaUI.transform.FindChild("Texture").gameObject;
					// The block explanation image for the popup. The bind and silence tutorials
					// load different images into their own copies.
					ojamaToturialTexture.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/Tutorial/BombTutoTexture/tutorial_ojyama_Dither", 1, 1, TextureFormat.ARGB4444, false, false);
					
					// The mask is made transparent before activation. From then on activeSelf is
					// true, so this setup block is skipped on the following frames.
					uiFrontMask.GetComponent<UITexture>().alpha = 0f;
					uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 0f);
					uiFrontMask.SetActive(true);
				}
				// The fade runs on each frame after the setup, at the same 5 units per second as
				// puzzleOperation.
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
		            // The popup fades in only once the mask has been clamped, and the state then
		            // waits for the OK button.
		            gameBattle2.windowFadeinAnim(ojamaUI, string.Empty);
	                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_2;
                }
			}	break;
			
			// Waits for OjamaOKButtonEvent to move the sequence on to BLOCK_REQ_TUTORIAL_3.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_2:
			{}	break;

			// Entered from OjamaOKButtonEvent. The bubble opens at (0, 100) with one entry.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_3:
		    {
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 100f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				tb.SetXLARGE_C_TextLines(4);
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"おじゃまストーンを消すには赤く点滅" + "\n" +
									"しているストーンの上下左右の" + "\n" +
									"パズルピースを消すことで一緒に消えます。";
				tb.AddTalkData(tutoTalkData);
				
				ojamaPickUpTexture.SetActive(true);
				// Places the marker over the stone, raises it to depth 27, and makes its four
				// neighbours flash above the 0.7 mask.
				ojamaPickUpTexture.transform.localPosition = gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].obj.transform.localPosition;
				gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].sprite.depth = 27;
                // Neighbours are set up in the order y+1, x+1, y-1, x-1. For a stone at (3, 4)
                // these are (3, 5), (4, 4), (3, 3) and (2, 4).
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY+1].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX+1][blockEggY].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY-1].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX-1][blockEggY].pzl]);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_4;
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_4:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.PickupRectHide(true, 0.5f);
                    waitTime = 0.5f;
                    // Keeps the mask active so the END case fades it out from its current alpha.
                    uiFrontMask.SetActive(true);
					GUITutorialBase.instance.BarrierActive = false;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_END;
                }

			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_END:
            {
                // Logs the stone coordinates on every frame of the fade-out.
                Debug.Log("blockEggX ============= " + blockEggX + " blockEggY ================== " + blockEggY);

                if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                // Puts every depth raised in step 3 back and ends the enemy action, so the
	                // battle can continue. The state is set to _NONE rather than WAIT because this
	                // tutorial interrupts the enemy's turn.
	                uiFrontMask.SetActive(false);
				ojamaPickUpTexture.SetActive(false);
				gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].sprite.depth = 19;
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY+1].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX+1][blockEggY].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY-1].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX-1][blockEggY].pzl]);

				tb.BarrierActive = false;
				tb.BarrierColliderTopPos = false;
				// Deletes the tutorial object created in step 0 once the mask is gone and the
				// depths are restored.
				GUIMain.DeleteTutorialObject();
				gameBattle2.mSeqEnemyAct = GameBattle2._SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;

                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL._NONE;
				}
			}	break;
		}
    }


    //--------------------------------
    // ブロック解除チュートリアルLv2
    //--------------------------------
	void blockRequestTutrialLv2()
	{
		// Level 2 block explanation. Unlike the first version, it leaves the barrier on when the
		// talk ends, and the barrier is only released in the END case after the fade.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_1:
		    {
				// Same flow as the first block tutorial but without the OK popup. It goes straight
				// to the talk once the mask has faded in.
				waitTime = 0.5f;
				GUIMain.CreateTutorialObject();
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_2;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_2:
			{
                if (waitTime >= 0f)
                {
                    return;
                }
				
				// The same one-time setup as the first block tutorial, keyed on the mask being
				// inactive, but it creates only the stone marker and no popup.
				if (!uiFrontMask.activeSelf)
				{
					tb = GUITutorialManager.Instance;
					tb.BarrierActive = true;
					tb.BarrierColliderTopPos = true;
					InitTUTO();
					// パズルピースアップテクスチャ
					ojamaPickUpTexture = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Quest/Tutorial/OjamaPickUpTexture"));
					ojamaPickUpTexture.transform.parent = gameBattle2.footerPanel2.transform;
					ojamaPickUpTexture.transform.localScale = new Vector3(1f, 1f, 1f);
					ojamaPickUpTexture.SetActive(false);

					uiFrontMask.GetComponent<UITexture>().alpha = 0f;
					uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 0f);
					uiFrontMask.SetActive(true);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
	                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_3;
                }
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_3:
		    {
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 100f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				tb.SetXLARGE_C_TextLines(4);
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"おじゃまストーンLv２～３を消すには" + "\n" +
									"隣接するパズルピースを" + "\n" +
									"Lv２は２回、Lv３は３回消すことで、" + "\n" +
									"一緒に消えます。";
				tb.AddTalkData(tutoTalkData);
				
				ojamaPickUpTexture.SetActive(true);
				// The marker is placed on the stone's localPosition, and the stone itself rises to
				// depth 27.
				ojamaPickUpTexture.transform.localPosition = gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].obj.transform.localPosition;
				gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].sprite.depth = 27;
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY+1].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX+1][blockEggY].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY-1].pzl]);
                ojamaPiaceStartSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX-1][blockEggY].pzl]);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_4;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_4:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.PickupRectHide(true, 0.5f);
                    waitTime = 0.5f;
                    // The mask stays active for the END fade. This version does not switch the
                    // barrier off here.
                    uiFrontMask.SetActive(true);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_END;
                }

			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_LV2_TUTORIAL_END:
            {
                Debug.Log("blockEggX ============= " + blockEggX + " blockEggY ================== " + blockEggY);

                if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.SetActive(false);
				ojamaPickUpTexture.SetActive(false);
				// Puts the stone and its four neighbours back to their normal depths once the mask
				// is gone.
				gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY].pzl].sprite.depth = 19;
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY+1].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX+1][blockEggY].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX][blockEggY-1].pzl]);
                ojamaPiaceEndSetting(gameBattle2.Pzl[gameBattle2.PzlMas[blockEggX-1][blockEggY].pzl]);

				tb.BarrierActive = false;
				tb.BarrierColliderTopPos = false;
				GUIMain.DeleteTutorialObject();
				gameBattle2.mSeqEnemyAct = GameBattle2._SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;

                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL._NONE;
				}
			}	break;
		}
    }

    //--------------------------------
    //--------------------------------
    void ojamaPiaceStartSetting(gb2Puzzle gb2Puzzle)
    {
        // Raises one neighbour above the mask and makes its background flash. The sprite goes to
        // depth 27, the background to depth 26, and its UnitLightAnim loops with fade-in speed 3,
        // fade-out speed 1 and alpha 0.7 before animStart. The tint is set last, after animStart.
        gb2Puzzle.sprite.depth = 27;
        gb2Puzzle.bgObj.GetComponent<UISprite>().depth = 26;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().IsLoop = true;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().FadeInSpeed = 3f;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().FadeOutSpeed = 1f;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().Alpha = 0.7f;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().animStart();
        gb2Puzzle.bgObj.GetComponent<UISprite>().color = Util.convertColor(255f, 0f, 0f, 0f);
    }
    //--------------------------------
    //--------------------------------
    void ojamaPiaceEndSetting(gb2Puzzle gb2Puzzle)
    {
        // Undoes the start setting: the sprite goes back to 19 and the background to 18, and
        // looping is switched off. The background colour and the other UnitLightAnim values are
        // left as they were.
        gb2Puzzle.sprite.depth = 19;
        gb2Puzzle.bgObj.GetComponent<UISprite>().depth = 18;
        gb2Puzzle.bgObj.GetComponent<UnitLightAnim>().IsLoop = false;
    }
    //--------------------------------
    //--------------------------------
    void OjamaOKButtonEvent()
    {
        // Called by the popup's UIButtonMessage. The state check means a tap outside
        // BLOCK_REQ_TUTORIAL_2 does nothing, including a second tap while the popup fades out.
        if (seqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_2)
        {
            gameBattle2.windowFadeOutAnim(ojamaUI, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
    		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK,
									        false, false, 3);
            seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BLOCK_REQ_TUTORIAL_3;
        }
    }

    //--------------------------------
    // オートスキル紹介チュートリアル
    //--------------------------------
	void autoSkillTutorial()
	{
		// Auto-skill explanation. It opens a frame at (0, 285), shows three entries in a centred
		// bubble, closes the frame, then releases the barrier and sets the beginning auto-skill
		// display of GUIGB2QuestBeginningAutoSkill to WAIT.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_1:
		    {
				tb = GUITutorialManager.Instance;
				tb.BarrierActive = true;
				tb.BarrierColliderTopPos = true;
				InitTUTO();
				if (isIPadDevice)
				{
					tb.PickupRect(0f, 285f + resizePositionY, 620f + resizeScaleX, 120f + resizeScaleY, 0f, 0.5f, true);
				}
				else
				{
					tb.PickupRect(0f, 285f, 620f, 120f, 0f, 0.5f, true);
				}
				waitTime = 0.5f;
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_2;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_2:
		    {
                if (waitTime >= 0f)
                {
                    return;
                }
				tb.FukidashiType(FUKIDASHI_TYPE.XLARGE_C, FUKIDASHI_NAME_ID.NONE);
				tb.FukidashiPos = new Vector2(0f, 100f);
				tb.FukidashiScale = 0f;
				tb.FukidashiScaleTo(1f, FUKUDASHI_TIME);
				tb.FukidashiFlip(true);
				tb.ClearTalkData();
				tb.SetXLARGE_C_TextLines(2);
				TalkData tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"オートスキルとはクエストへ出発すると" + "\n" +
									"自動的に発動するスキルです。";
				tb.AddTalkData(tutoTalkData);
				tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"モンスターのステータスアップや" + "\n" +
									"攻撃のたびに、ＨＰを回復など" + "\n" +
									"様々なオートスキルがあります。";
				tb.AddTalkData(tutoTalkData);
				tutoTalkData = new TalkData();
				tutoTalkData.fukidashi_type = FUKIDASHI_TYPE.XLARGE_C;
				tutoTalkData.text =	"オートスキルはモンスターごとに" + "\n" +
									"違いますので、色々試してみましょう";
				tb.AddTalkData(tutoTalkData);
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_3;
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_3:
            {
                if (tb.IsTextEnd())
                {
                    tb.ClearTextSprFont();
                    tb.FukidashiScaleTo(0f, FUKUDASHI_TIME);
                    tb.PickupRectHide(true, 0.5f);
                    waitTime = 0.5f;
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_4;
                }

			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.AUTO_SKILL_TUTORIAL_4:
            {
                if (waitTime >= 0f)
                {
                    return;
                }
                tb.BarrierActive = false;
                tb.BarrierColliderTopPos = false;
                // Returns control to the auto-skill display and parks this sequence in
                // PUZZLE_TUTORIAL_WAIT.
                gameBattle2.BeggingAutoSKillUI.SeqBeginninhAutoSkill = GUIGB2QuestBeginningAutoSkill.SEQ_BEGINNING_AUTO_SKILL.WAIT;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
            }   break;
		}
    }
    //--------------------------------
    // 爆弾紹介チュートリアル
    //--------------------------------
	void bombTutorial()
	{
		// Two-page bomb window. BOMB_TUTORIAL_1 fades the mask in and opens the window on its
		// first page. The next button swaps to the second page, the close button closes the
		// window, BOMB_TUTORIAL_4 fades the mask out and BOMB_TUTORIAL_5 restarts the battle turn.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_1:
		    {
                // One-time setup keyed on the mask being hidden. It loads the first bomb page
                // image before fading the mask in.
                if (!uiFrontMask.activeSelf)
                {
                    // Here the mask is activated before its alpha is reset. Because it is active
                    // from that point, this block runs only once per showing.
                    uiFrontMask.SetActive(true);
                    uiFrontMask.GetComponent<UITexture>().alpha = 0f;
                    uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f,0f,0f,0f);
                    string bombTutoTexturePath = "Quest/Tutorial/BombTutoTexture/";
				    // First page image. BombTutoNextButton loads the second page into the same
				    // texture.
				    mainTexture.mainTexture					= AssetManager.LoadTexture(bombTutoTexturePath + "tutorial_bomb_06_Dither",
																    1, 1, TextureFormat.ARGB4444, false, false);
                }
                if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TUTORIAL_WINDOW,
											        false, false, 3);
                    // The window sound plays as the window starts to fade in. The state then waits
                    // for the next button.
                    gameBattle2.windowFadeinAnim(bombTutoWindow, string.Empty);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_2;
                }
			}	break;
			
			// BOMB_TUTORIAL_2 and 3 wait for the next and close buttons to move the sequence on.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_2:
			{
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_3:
			{
			}	break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_4:
            {
                // Set by BombTutoCloseButton. The mask fades out at 5 per second and is then
                // deactivated.
                if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
                    uiFrontMask.SetActive(false);
                    seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_5;
                }
            }   break;

			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_5:
			{
                // Restarts the battle turn after the window closes. The mask is already hidden.
                gameBattle2.mSeq = GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_TURN_START;
                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.PUZZLE_TUTORIAL_WAIT;
			}	break;
		}
	}

    //--------------------------------
    //--------------------------------
    void BombTutoNextButton()
    {
        // Runs only on the first page. It fades the next button out, fades the close button in
        // after 0.5, and shows the title bar.
        if (seqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_2)
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK,
											        false, false, 3);
            gameBattle2.buttonFadeOutAnim(bombTutoNextButton);
            gameBattle2.buttonFadeinAnim(bombTutoCloseButton, 0.5f);
            gameBattle2.buttonFadeinAnim(windowTitleParent, 0f);
            // Looks up a child named WindowTitle carrying a UILabel under the title bar, and
            // writes the second page's title into it.
            windowTitleParent.transform.FindChild("WindowTitle").GetComponent<UILabel>().text = "レインボーボムとは";
            string bombTutoTexturePath = "Quest/Tutorial/BombTutoTexture/";
            mainTexture.mainTexture					= AssetManager.LoadTexture(bombTutoTexturePath + "tutorial_bomb_05_Dither",
															    1, 1, TextureFormat.ARGB4444, false, false);
            seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_3;
        }
    }
    //--------------------------------
    //--------------------------------
    void BombTutoCloseButton()
    {
        // Runs only on the second page, so the close button has no effect before the next button
        // has been pressed.
        if (seqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_3)
        {
            gameBattle2.windowFadeOutAnim(bombTutoWindow, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
    		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK,
									        false, false, 3);
            seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BOMB_TUTORIAL_4;
        }
    }

    //--------------------------------
    // スタシーの登場
    //--------------------------------
	void starcyFadein(STARCY_EMOTION_TYPE type,
	                  GUITutorialQuestResult._SEQ_RESUT_TUTORIAL tutoSeq)
	{
		// Shared entry for the guide character. It enables its animation, sets the pose, places it
		// off the left edge and slides it in to (-204, 110 minus the margin) over 0.3 s. It also
		// resets the bubble to zero size and grows it over 0.4 s, then writes the next state.
		// Since the bubble takes longer than the move, an IsFukidashiScaled check that follows
		// also covers the move.
		tb.StarcyAnimEnable = true;
		tb.StarcyChangeEmotion = type;
		tb.StarcyPos = new Vector2(_STACY_DEF_POS_X, _STACY_DEF_POS_Y + -GUIMain.VerticalSpaceSize);
		tb.StarcyMoveToOnCurve(new Vector2(_STACY_MOVE_POS_X, _STACY_MOVE_POS_Y + -GUIMain.VerticalSpaceSize), FUKUDASHI_TIME, "easeOutSine", 1, 50);
		// Here the character is flipped to true, while the bubble is left at false, unlike the
		// opening, which sets both to false.
		tb.StarcyFlip(true);
		tb.FukidashiFlip(false);
		tb.FukidashiType(FUKIDASHI_TYPE.XLARGE, FUKIDASHI_NAME_ID.SIRIUS);
		tb.FukidashiPos = new Vector2(-316f, -230f + -GUIMain.VerticalSpaceSize);
		tb.ClearTextSprFont();
		tb.FukidashiScale = 0f;
		tb.FukidashiScaleTo(1f, 0.4f);
        seqResultTutorial = tutoSeq;
    }

    //--------------------------------
    // 指チュートリアルのアニメーション
    //--------------------------------
	void tutoHandAnim(Vector3 setPos, Vector3 movePos, GameObject hand)
	{
		// Shows the hand at setPos and loops it toward movePos every 0.8 s. Nothing here stops the
		// loop; callers hide the hand when the hint is done.
		hand.SetActive(true);
		hand.transform.localPosition = setPos;
		iTween.MoveTo(hand, iTween.Hash("position", movePos,
											 "time", 0.8f,
											 "islocal", true,
											 "easetype", iTween.EaseType.linear,
											 "looptype", iTween.LoopType.loop));
    }

    //--------------------------------
    // バインド解除チュートリアル
    //--------------------------------
	void bindRequestTutrial()
	{
		// Bind explanation. It has the same popup flow as the block tutorial but no highlighted
		// pieces: after OK the mask fades out, the tutorial object is deleted and the enemy action
		// ends.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_0:
		    {
				// Like the block tutorial, the object is created first and the manager is only
				// fetched after the 0.5 s wait.
				waitTime = 0.5f;
				GUIMain.CreateTutorialObject();
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_1;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_1:
			{
                if (waitTime >= 0f)
                {
                    return;
                }
				
				// One-time setup keyed on the mask being inactive. It builds a fresh popup copy
				// into ojamaUI and points its button at this object.
				if (!uiFrontMask.activeSelf)
				{
					tb = GUITutorialManager.Instance;
					tb.BarrierActive = true;
					tb.BarrierColliderTopPos = true;
					InitTUTO();
					// パズルピースアップテクスチャ表示
					ojamaUI = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Quest/Tutorial/OjamaToturialUI"));
					ojamaUI.transform.parent = gameBattle2.gamePanel2.transform;
					ojamaUI.transform.localScale = new Vector3(1f, 1f, 1f);
					ojamaUI.transform.localPosition = Vector3.zero;
					ojamaUI.SetActive(false);
					ojamaUI.transform.FindChild("OjamaOKButton").GetComponent<UIButtonMessage>().target = this.gameObject;
					// Sends the OK button to BindOKButtonEvent instead of the handler the prefab
					// names.
					ojamaUI.transform.FindChild("OjamaOKButton").GetComponent<UIButtonMessage>().functionName = "BindOKButtonEvent";
					ojamaToturialTexture = ojamaUI.transform.FindChild("Texture").gameObject;
					// Bind image for this copy's Texture child. The copy also needs children named
					// OjamaOKButton and Title, which the lookups here use.
					ojamaToturialTexture.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/Tutorial/BombTutoTexture/z_tutorial_bind_01_Dither", 1, 1, TextureFormat.ARGB4444, false, false);
					// The popup's title label is set to the bind title.
					ojamaUI.transform.FindChild("Title").GetComponent<UILabel>().text = "マヒ攻撃とは";
					
					uiFrontMask.GetComponent<UITexture>().alpha = 0f;
					uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 0f);
					uiFrontMask.SetActive(true);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
		            gameBattle2.windowFadeinAnim(ojamaUI, string.Empty);
	                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_2;
                }
			}	break;
			
			// Waits for BindOKButtonEvent, which goes straight to BIND_REQ_TUTORIAL_END.
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_2:
			{}	break;
			
			// 終了
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_END:
            {
                // The mask fades out and is then deactivated, and only after that are the barrier
                // and the tutorial object cleared.
                if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.SetActive(false);
				tb.BarrierActive = false;
				tb.BarrierColliderTopPos = false;
				// The tutorial object is deleted and the enemy action is ended, as in the block
				// tutorial, and the state returns to _NONE.
				GUIMain.DeleteTutorialObject();
				gameBattle2.mSeqEnemyAct = GameBattle2._SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;

                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL._NONE;
				}
			}	break;
		}
    }

    //--------------------------------
    //--------------------------------
    void BindOKButtonEvent()
    {
        // Acts only while the bind popup is waiting: it fades the popup out and plays the OK sound
        // before moving to END.
        if (seqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_2)
        {
            gameBattle2.windowFadeOutAnim(ojamaUI, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
    		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK,
									        false, false, 3);
            seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_END;
        }
    }

    //--------------------------------
    // サイレンス解除チュートリアル
    //--------------------------------
	void silenceRequestTutrial()
	{
		// Silence explanation, built like the bind tutorial with its own image and title, and the
		// OK button set to call SilenceOKButtonEvent.
		switch (seqResultTutorial)
		{
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_0:
		    {
				waitTime = 0.5f;
				GUIMain.CreateTutorialObject();
				seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_1;
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_1:
			{
                if (waitTime >= 0f)
                {
                    return;
                }
				
				if (!uiFrontMask.activeSelf)
				{
					tb = GUITutorialManager.Instance;
					tb.BarrierActive = true;
					tb.BarrierColliderTopPos = true;
					InitTUTO();
					
					// パズルピースアップテクスチャ表示
					ojamaUI = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Quest/Tutorial/OjamaToturialUI"));
					ojamaUI.transform.parent = gameBattle2.gamePanel2.transform;
					ojamaUI.transform.localScale = new Vector3(1f, 1f, 1f);
					ojamaUI.transform.localPosition = Vector3.zero;
					ojamaUI.SetActive(false);
					ojamaUI.transform.FindChild("OjamaOKButton").GetComponent<UIButtonMessage>().target = this.gameObject;
					// The button calls SilenceOKButtonEvent, but that handler checks for
					// BIND_REQ_TUTORIAL_2, whereas this sequence waits in SILENCE_REQ_TUTORIAL_2.
					ojamaUI.transform.FindChild("OjamaOKButton").GetComponent<UIButtonMessage>().functionName = "SilenceOKButtonEvent";
					ojamaToturialTexture = ojamaUI.transform.FindChild("Texture").gameObject;
					// Silence image for this popup copy's Texture child.
					ojamaToturialTexture.GetComponent<UITexture>().mainTexture = AssetManager.LoadTexture("Quest/Tutorial/BombTutoTexture/z_tutorial_silence_01_Dither", 1, 1, TextureFormat.ARGB4444, false, false);
					ojamaUI.transform.FindChild("Title").GetComponent<UILabel>().text = "サイレス攻撃とは";
					
					uiFrontMask.GetComponent<UITexture>().alpha = 0f;
					uiFrontMask.GetComponent<UITexture>().color = Util.convertColor(0f, 0f, 0f, 0f);
					uiFrontMask.SetActive(true);
				}
				if (uiFrontMask.GetComponent<UITexture>().alpha <= 0.7f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha += Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.GetComponent<UITexture>().alpha = 0.7f;
		            gameBattle2.windowFadeinAnim(ojamaUI, string.Empty);
	                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_2;
                }
			}	break;
			
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_2:
			{}	break;
			
			// 終了
			case GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_END:
            {
                // Same fade-out and cleanup as the bind END case. The state returns to _NONE once
                // the mask has passed zero.
                if (uiFrontMask.GetComponent<UITexture>().alpha >= 0f)
    		    {
        		    uiFrontMask.GetComponent<UITexture>().alpha -= Time.deltaTime * 5f;
        		}
	            else
    	        {
	                uiFrontMask.SetActive(false);
				tb.BarrierActive = false;
				tb.BarrierColliderTopPos = false;
				GUIMain.DeleteTutorialObject();
				gameBattle2.mSeqEnemyAct = GameBattle2._SUB_SEQ_ENEMY_ACT._SUB_SEQ_ENEMY_ACT_END;

                seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL._NONE;
				}
			}	break;
		}
    }

    //--------------------------------
    //--------------------------------
    void SilenceOKButtonEvent()
    {
        // Guarded by a state check like the other OK handlers. It fades the popup out and plays
        // the OK sound before writing SILENCE_REQ_TUTORIAL_END.
        if (seqResultTutorial == GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.BIND_REQ_TUTORIAL_2)
        {
            gameBattle2.windowFadeOutAnim(ojamaUI, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
    		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK,
									        false, false, 3);
            seqResultTutorial = GUITutorialQuestResult._SEQ_RESUT_TUTORIAL.SILENCE_REQ_TUTORIAL_END;
        }
    }
}
