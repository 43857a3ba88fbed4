/*
 * Declares the nested types that the partial GameBattle2 class shares across its files: a private
 * struct pairing a puzzle type with a bomb type, three touch callback delegates, and a long set of
 * enumerations, many of them ordered step lists that run from an INIT or CHECK member to an END
 * member. Members are numbered implicitly unless a value is written, so each value is its position
 * after the last explicit one. Inserting, removing or reordering a member shifts every later
 * value. Where numbering starts at zero, a trailing _MAX member equals the count of the members
 * before it.
 */
using UnityEngine;

public partial class GameBattle2 : MonoBehaviour {
    /// <summary>
    /// A value type holding one gb2Puzzle piece type and one bomb type. Because it is a struct,
    /// assigning or storing it copies both fields, so changing a copy leaves the original
    /// unchanged. Being private, it can only be named by code inside GameBattle2, in any of its
    /// partial files.
    /// </summary>
    private struct SHUFFLE_BOM_INFO {
        public gb2Puzzle._PZL_TYPE type;
        public gb2Puzzle._BOM_TYPE bomType;
    }
    /// <summary>
    /// These three delegate types share the same (float x, float y) signature but are distinct
    /// types, so a variable of one cannot be assigned to a variable of another without wrapping. A
    /// method group with a matching signature converts to any of them.
    /// </summary>
    public delegate void TouchDownHandler(float x, float y);
    public delegate void TouchStartHandler(float x, float y);
    public delegate void TouchUpHandler(float x, float y);
    /// <summary>
    /// _STEP_1 to _STEP_5 take the values 0 to 4, so _STEP_MAX is 5 and equals the number of steps.
    /// </summary>
    public enum _ANIM_STEP {
        _STEP_1,
        _STEP_2,
        _STEP_3,
        _STEP_4,
        _STEP_5,
        _STEP_MAX
    }
    /// <summary>
    /// LINE is 0, WIDE 1 and RAINBOW 2, so _BOMB_EFFECT_SS_ANIME_MAX is 3, the number of kinds
    /// listed before it.
    /// </summary>
    public enum _BOMB_EFFECT_SS_ANIME {
        _BOMB_EFFECT_SS_ANIME_LINE,
        _BOMB_EFFECT_SS_ANIME_WIDE,
        _BOMB_EFFECT_SS_ANIME_RAINBOW,
        _BOMB_EFFECT_SS_ANIME_MAX
    }
    /// <summary>
    /// _CLOUD_OBJ_1 is 0 and _CLOUD_OBJ_4 is 3. Unlike several enums here, this one has no _MAX
    /// member to count with.
    /// </summary>
    public enum _CLOUD_OBJ {
        _CLOUD_OBJ_1,
        _CLOUD_OBJ_2,
        _CLOUD_OBJ_3,
        _CLOUD_OBJ_4
    }
    public enum _EFFECT {
        /// <summary>
        /// Numbering starts at 5, not 0. The attack members run 5 to 9, the stone effect is 10, the
        /// five colour deletes run 11 to 15 and _EFFECT_MAX is 16. So _EFFECT_MAX is not the member
        /// count of 11, and values 0 to 4 name no member.
        /// </summary>
        _EFFECT_ATTACK_FIRE = 5,
        _EFFECT_ATTACK_WATER,
        _EFFECT_ATTACK_WIND,
        _EFFECT_ATTACK_DARK,
        _EFFECT_ATTACK_LIGHT,
        _EFFECT_ENEMY_STONE_EFFECT,
        _EFFECT_PAZZLE_SP_DELETE_RED,
        _EFFECT_PAZZLE_SP_DELETE_BLUE,
        _EFFECT_PAZZLE_SP_DELETE_GREEN,
        _EFFECT_PAZZLE_SP_DELETE_YELLOW,
        _EFFECT_PAZZLE_SP_DELETE_PURPLE,
        _EFFECT_MAX
    }
    public enum _EFFECT_STATE {
        _EFFECT_STATE_NONE,
        _EFFECT_STATE_ACTIVE
    }
    /// <summary>
    /// The values are FIRE 0, WATER 1, THUNDER 2, LIGHT 3, DARK 4 and _MAX 5. LIGHT precedes DARK
    /// here, while _EFFECT lists DARK before LIGHT, so the elements of the two enums do not line up
    /// member for member.
    /// </summary>
    public enum _EGG_APPEAR_COLOR {
        _EGG_APPEAR_COLOR_FIRE,
        _EGG_APPEAR_COLOR_WATER,
        _EGG_APPEAR_COLOR_THUNDER,
        _EGG_APPEAR_COLOR_LIGHT,
        _EGG_APPEAR_COLOR_DARK,
        _EGG_APPEAR_COLOR_MAX
    }
    /// <summary>
    /// The explicit values 0 to 4 follow the same colour order as the _EFFECT_PAZZLE_SP_DELETE
    /// members, which sit exactly 11 higher. For example, _YELLOW is 3 and
    /// _EFFECT_PAZZLE_SP_DELETE_YELLOW is 14.
    /// </summary>
    public enum _ENEMY_HIT_EFFECT {
        _RED = 0,
        _BLUE = 1,
        _GREEN = 2,
        _YELLOW = 3,
        _PURPLE = 4
    }
    /// <summary>
    /// _NOMAL is 0, which is what a field of this type holds until it is assigned.
    /// </summary>
    public enum _PLAYER_HP_STATE {
        _NOMAL,
        _DMAGE,
        _RECOVER
    }
    /// <summary>
    /// A field of this type that is never assigned holds 0, which is _RESULT_STATE_LOSE rather than
    /// a neutral value.
    /// </summary>
    public enum _RESULT_STATE {
        _RESULT_STATE_LOSE,
        _RESULT_STATE_WIN,
        _RESULT_STATE_RETIRE
    }
    /// <summary>
    /// _SCORE_BOM_TYPE_MAX is written as 11, matching the eleven members above it (0 to 10). A
    /// member inserted before it would also take 11 without moving _MAX, so the explicit value has
    /// to be raised along with any addition.
    /// </summary>
    public enum _SCORE_BOM_TYPE {
        _SCORE_BOM_TYPE_LINE,
        _SCORE_BOM_TYPE_SPECIAL,
        _SCORE_BOM_TYPE_RAINBOW,
        _SCORE_BOM_TYPE_LINE_LINE,
        _SCORE_BOM_TYPE_LINE_LINE2,
        _SCORE_BOM_TYPE_LINE_SPECIAL,
        _SCORE_BOM_TYPE_SPECIAL_SPECIAL,
        _SCORE_BOM_TYPE_RAINBOW_LINE,
        _SCORE_BOM_TYPE_RAINBOW_SPECIAL,
        _SCORE_BOM_TYPE_RAINBOW_RAINBOW,
        _SCORE_BOM_TYPE_RAINBOW_RAINBOW_NO_SCORE_BOM,
        _SCORE_BOM_TYPE_MAX = 11
    }
    /// <summary>
    /// WEAK, NORMAL and STRONG are 0 to 2, so _SCORE_EGG_DELETE_TYPE_MAX is 3.
    /// </summary>
    public enum _SCORE_EGG_DELETE_TYPE {
        _SCORE_EGG_DELETE_TYPE_WEAK,
        _SCORE_EGG_DELETE_TYPE_NORMAL,
        _SCORE_EGG_DELETE_TYPE_STRONG,
        _SCORE_EGG_DELETE_TYPE_MAX
    }
    public enum _SEQ_AUTO_BOSS_KILLER {
        _SEQ_AUTO_BOSS_KILLER_INIT,
        _SEQ_AUTO_BOSS_KILLER_EFFECT_LOAD,
        _SEQ_AUTO_BOSS_KILLER_EFFECT,
        _SEQ_AUTO_BOSS_KILLER_EFFECT_END
    }
    //自動スキル　リフレッシュ
    public enum _SEQ_AUTO_REFRESH {
        _SEQ_AUTO_REFRESH_INIT,
        _SEQ_AUTO_REFRESH_ALL_DELETE_SET,
        _SEQ_AUTO_REFRESH_ALL_DELETE_WAIT,
        _SEQ_AUTO_REFRESH_EGG_DROP,
        _SEQ_AUTO_REFRESH_EGG_DROP_END
    }
    public enum _SEQ_PLAYER_ATTACK {
        _SEQ_PLAYER_ATTACK_INIT,
        _SEQ_PLAYER_ATTACK,
        _SEQ_PLAYER_ATTACK_EFFECT,
        _SEQ_PLAYER_ATTACK_ENEMY_DAMAGE,
        _SEQ_PLAYER_ATTACK_ENEMY_DEAD_CHECK,
        _SEQ_PLAYER_ATTACK_ENEMY_MESSAGE,
        _SEQ_PLAYER_ATTACK_ENEMY_DEAD_END,
        _SEQ_PLAYER_ATTACK_ENEMY_MOVE,
        _SEQ_PLAYER_ATTACK_END_WAIT,
        _SEQ_PLAYER_ATTACK_END
    }
    public enum _SEQ_PLAYER_RECOVER {
        _SEQ_PLAYER_RECOVER_CHECK,
        _SEQ_PUZZLE_RECOVER,
        _SEQ_PLAYER_RECOVER_END
    }
    public enum _SEQ_PUZZLE {
        /// <summary>
        /// With NONE at -1, the first real step, _SEQ_PUZZLE_RESOURCES_LOAD, is 0. Each later
        /// member is one more than the last, so _SEQ_PUZZLE_TURN_START is 4 and _SEQ_PUZZLE_MAIN is
        /// 21. A default-initialised field of this type holds RESOURCES_LOAD, not NONE.
        /// </summary>
        _SEQ_PUZZLE_NONE = -1,
        _SEQ_PUZZLE_RESOURCES_LOAD,
        _SEQ_PUZZLE_MAP_EFFECT,
        _SEQ_PUZZLE_START_TITLE,
        _SEQ_PUZZLE_AUTO_SKILL_CHECK,
        _SEQ_PUZZLE_TURN_START,
        _SEQ_PUZZLE_NEXT_STAGE_CHECK,
        _SEQ_PUZZLE_MULTI_NONE,
        _SEQ_PUZZLE_MULTI_PLAYER_RECOVER_CHECK,
        _SEQ_PUZZLE_MULTI_TURN_START,
        _SEQ_PUZZLE_MULTI_START_TURN_SYNC,
        _SEQ_PUZZLE_MULTI_GAME_OVER_CHECK,
        _SEQ_PUZZLE_MULTI_ENEMY_DEAD_CHACK,
        _SEQ_PUZZLE_MULTI_NEXT_STAGE_CHECK,
        _SEQ_PUZZLE_MULTI_RETIRE_SYNC,
        _SEQ_PUZZLE_NEXT_STAGE_START_ANIM,
        _SEQ_PUZZLE_ENEMY_APPEARANCE_WAIT,
        _SEQ_PUZZLE_BOSS_MESSAGE,
        _SEQ_PUZZLE_AUTO_SKILL_BOSS_KILLER_CHECK,
        _SEQ_ENEMY_FIRST_ATTACK_CHECK,
        _SEQ_PUZZLE_AUTO_SKILL_BEFORE_PUZZLE_INIT,
        _SEQ_PUZZLE_SELECT_INIT,
        _SEQ_PUZZLE_MAIN,
        _SEQ_PUZZLE_PLAYER_TERN,
        _SEQ_PUZZLE_UNIT_ADD_ATTACK_CHECK,
        _SEQ_PUZZLE_UNIT_ADD_ATTACK_EFFECT_INIT,
        _SEQ_PUZZLE_UNIT_CONTINUITY_ATTACK_CHECK,
        _SEQ_PUZZLE_UNIT_CONTINUITY_ATTACK,
        _SEQ_PUZZLE_PLAYER_POISN_DAMAGE_CHECK,
        _SEQ_PUZZLE_PLAYER_AUTO_SKILL_RECOVER_CHECK,
        _SEQ_PUZZLE_ENEMY_TERN,
        _SEQ_PUZZLE_ENEMY_TERN_ATTACK,
        _SEQ_PUZZLE_ENEMY_TERN_ATTACK_MAIN,
        _SEQ_PUZZLE_UNIT_COUNTER_CHECK,
        _SEQ_PUZZLE_AUTO_SKILL_HP_POWER_CHECK,
        _SEQ_PUZZLE_AUTO_SKILL_REFRESH_CHECK,
        _SEQ_PUZZLE_SHUFFLE_CHECK,
        _SEQ_PUZZLE_SHUFFLE,
        _SEQ_PUZZLE_TURN_END,
        _SEQ_PUZZLE_GAME_END,
        _SEQ_PUZZLE_GAME_END_FADE_OUT,
        _SEQ_PUZZLE_TUTORIAL_WAIT,
        _SEQ_ENEMY_DESCRIPTION_INIT,
        _SEQ_PUZZLE_UNIT_SKILL_CONF_INIT,
        _SEQ_PUZZLE_CONTINUE,
        _SEQ_PUZZLE_CONTINUE_ANIM_END,

        /// <summary>
        /// Blank lines only group members; the numbering runs straight across them. So
        /// _SEQ_PUZZLE_SHOP_INIT is 45, one past _SEQ_PUZZLE_CONTINUE_ANIM_END at 44, and
        /// _SEQ_PUZZLE_VOID_WAIT ends the list at 51.
        /// </summary>
        _SEQ_PUZZLE_SHOP_INIT,
        _SEQ_PUZZLE_WINDOW_ANIM_WAIT,
        _SEQ_PUZZLE_TUTORIAL1_START,
        _SEQ_PUZZLE_TUTORIAL1_END,

        _SEQ_PUZZLE_GAME_OVER,
        _SEQ_PUZZLE_CHANGE_PARTY,

        _SEQ_PUZZLE_VOID_WAIT
    }
    /* スワップ用 */
    public enum _SEQ_SUB_CHANGE_PARTY {
        /// <summary>
        /// Here NONE is the first member and so is 0, making it the default value, unlike
        /// _SEQ_PUZZLE where NONE is -1.
        /// </summary>
        _SEQ_SUB_CHANGE_PARTY_NONE,
        _SEQ_SUB_CHANGE_PARTY_VIEW_WINDOW,
        _SEQ_SUB_CHANGE_PARTY_SELECT,
        _SEQ_SUB_CHANGE_PARTY_AUTO_SKILL_EFFECT_START
    }
    /* スワップ用 */
    public enum _SEQ_SUB_PARTY_CHANGE {
        /// <summary>
        /// As in _SEQ_SUB_CHANGE_PARTY, NONE is 0 and is therefore what an unassigned field holds.
        /// SELECT is 1 and PARAM_INIT is 2.
        /// </summary>
        _SEQ_SUB_PARTY_CHANGE_NONE,
        _SEQ_SUB_PARTY_CHANGE_SELECT,
        _SEQ_SUB_PARTY_CHANGE_PARAM_INIT
    }
    public enum _SEQ_SUB_SKILL_ANIM {
        /// <summary>
        /// _SEQ_SUB_SKILL_NONE is -1, so a field of this type left at its default of 0 is
        /// _SEQ_SUB_SKILL_INIT, not NONE. The last member, BAKURETUKEN, is 12.
        /// </summary>
        _SEQ_SUB_SKILL_NONE = -1,
        _SEQ_SUB_SKILL_INIT,
        _SEQ_SUB_SKILL_LOAD_EFFECT_ANIME,
        _SEQ_SUB_SKILL_ANIM_1,
        _SEQ_SUB_SKILL_ANIM_2,
        _SEQ_SUB_SKILL_ANIME_SKILL_START_INIT,
        _SEQ_SUB_SKILL_ANIME_SKILL_START,
        _SEQ_SUB_SKILL_ANIM_3,
        _SEQ_SUB_SKILL_ANIM_4,
        _SEQ_SUB_SKILL_ANIM_5,
        _SEQ_SUB_SKILL_EFFECT_START,
        _SEQ_SUB_SKILL_EFFECT_WAIT,
        _SEQ_SUB_SKILL_EFFECT_END,
        _SEQ_SUB_SKILL_EFFECT_BAKURETUKEN
    }
    /// <summary>
    /// The trailing comma after the last member is allowed by C# and adds no member.
    /// _SEQ_TUTO1_END_WAIT is 4.
    /// </summary>
    public enum _SEQ_TUTO1_END {
        _SEQ_TUTO1_END_INIT,
        _SEQ_TUTO1_END_UI_MOVE,
        _SEQ_TUTO1_END_UI_MOVE_WAIT,
        _SEQ_TUTO1_END_END,
        _SEQ_TUTO1_END_WAIT,
    }
    /// <summary>
    /// This list mirrors _SEQ_TUTO1_END name for name, so each START member has the same value as
    /// its END counterpart, from INIT 0 to WAIT 4.
    /// </summary>
    public enum _SEQ_TUTO1_START {
        _SEQ_TUTO1_START_INIT,
        _SEQ_TUTO1_START_UI_MOVE,
        _SEQ_TUTO1_START_UI_MOVE_WAIT,
        _SEQ_TUTO1_START_END,
        _SEQ_TUTO1_START_WAIT,
    }
    public enum _SUBSEQ_AUTO_RECOVER {
        CHECK,
        EFFECT_INIT,
        EFFECT_RECOVER,
        RECOVER,
        RECOVER_WAIT
    }
    public enum _SUBSEQ_AUTO_SKILL_CHECK {
        INIT,
        SYNC,
        END
    }
    /// <summary>
    /// This enum is private, unlike the enums around it, so it can be named only inside
    /// GameBattle2. It also cannot appear in the signature of any public or protected member.
    /// </summary>
    private enum _SUBSEQ_AUTO_SKILL_ENEMY_DELAY {
        INIT,
        MAIN,
        EFFECT_LOAD,
        EFFECT_LOAD_PROGRESS,
        EFFECT,
        EFFECT_END,
        RUN
    }
    public enum _SUBSEQ_COUNTER {
        CHECK,
        EFEECT_WAIT,
        EFFECT_INIT,
        EFFECT_INIT_WAIT,
        COUNTER_EFFECT,
        COUNTER
    }
    public enum _SUBSEQ_ENEMY_DESCRIPTION {
        INIT,
        FUNC,
        END
    }
    public enum _SUBSEQ_GET_SEALED_MATERIAL_EVOLUTION {
        /// <summary>
        /// With _NONE at -1, _INIT is 0, the five step members run 1 to 5, _WAIT is 6 and _END is
        /// 7. A default-initialised field holds _INIT.
        /// </summary>
        _NONE = -1,
        _INIT,
        _STEP0,
        _STEP1,
        _STEP2,
        _STEP3,
        _STEP4,
        _WAIT,
        _END
    }
    /// <summary>
    /// _SUBSEQ_HP_CHECK and _SUBSEQ_REFRESH both have five members with the same first three names,
    /// so POWER_EFFECT and REFRESH_EFFECT are both 3, and POWER and REFRESH are both 4.
    /// _SUBSEQ_COUNTER inserts EFFECT_INIT_WAIT at 3, so its COUNTER_EFFECT is 4 and COUNTER is 5.
    /// The EFEECT spelling is part of the member name.
    /// </summary>
    public enum _SUBSEQ_HP_CHECK {
        CHECK,
        EFEECT_WAIT,
        EFFECT_INIT,
        POWER_EFFECT,
        POWER
    }
    public enum _SUBSEQ_KNOCK_EVENTBOSS {
        /// <summary>
        /// _NONE is -1, leaving _INIT at 0, _DIALOG_CLOSE_WAIT at 1 and _END at 2.
        /// </summary>
        _NONE = -1,
        _INIT,
        _DIALOG_CLOSE_WAIT,
        _END
    }
    public enum _SUBSEQ_MAP_EFFECT {
        /// <summary>
        /// _FLARE_1 is 0 and _END is 4. A field left at its default therefore holds _FLARE_1, not
        /// _NONE.
        /// </summary>
        _NONE = -1,
        _FLARE_1,
        _FLARE_2,
        _THUNDER,
        _WAIT,
        _END
    }
    // 次のステージチェック＆表示
    public enum _SUBSEQ_NEXT_STAGE_CHECK {
        /// <summary>
        /// CHECK is 0 and TRESPASSING_END is 10. The arousal members sit between SET at 1 and
        /// TRESPASSING_INIT at 9.
        /// </summary>
        CHECK,
        SET,
        BOSS_AROUSAL_INIT,
        BOSS_AROUSAL,
        BOSS_AROUSAL_END,
        BOSS_ADVENT_AROUSAL_INIT,
        BOSS_ADVENT_AROUSAL_STEP1,
        BOSS_ADVENT_AROUSAL_STEP2,
        BOSS_ADVENT_AROUSAL_END,
        TRESPASSING_INIT,
        TRESPASSING_END // 侵入処理終了
    }
    public enum _SUBSEQ_PUZZLE_RANK {
        /// <summary>
        /// _INIT is 0, the three step members are 1 to 3 and _END is 4.
        /// </summary>
        _NONE = -1,
        _INIT,
        _STEP_0,
        _STEP_1,
        _STEP_2,
        _END
    }
    public enum _SUBSEQ_PUZZLE_SHOP {
        /// <summary>
        /// The trailing comma after CANCEL adds no member. CANCEL is 6.
        /// </summary>
        INIT,
        INIT_WAIT,
        SHOP_INIT,
        SHOP,
        PURCHASE,
        CONNECT_WAIT,
        CANCEL,
    }
    /* リフレッシュ */
    public enum _SUBSEQ_REFRESH {
        CHECK,
        EFEECT_WAIT,
        EFFECT_INIT,
        REFRESH_EFFECT,
        REFRESH
    }
    public enum _SUBSEQ_START_TITLE {
        INIT,
        FUNC
    }
    public enum _SUBSEQ_UNIT_SKILL_CONF {
        INIT,
        WAIT,
        SKILL_INIT,
        SKILL_EFFECT,
        SKILL
    }
    public enum _SUB_SEQ_ENEMY_ACT {
        _SUB_SEQ_ENEMY_ACT_INIT,
        _SUB_SEQ_ENEMY_ACT_NAME_INIT,
        _SUB_SEQ_ENEMY_ACT_NAME,
        _SUB_SEQ_ENEMY_ACT_MASK_FADEOUT,

        _SUB_SEQ_ENEMY_ACT_EFFECT_INIT,
        _SUB_SEQ_ENEMY_ACT_EFFECT,

        _SUB_SEQ_ENEMY_ACT_ACTION,

        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_LOT,

        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_EFFECT,
        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE,
        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_WAIT,
        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT_INIT,
        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_AUTO_SKILL_GUARD_PANEL_EFFECT,
        _SUB_SEQ_ENEMY_ACT_BLOCK_CHANGE_END,
        _SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK,
        _SUB_SEQ_ENEMY_ACT_NORMAL_ATTACK_END,

        _SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_CHECK,
        _SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_EFFECT,
        _SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT_INIT,
        _SUB_SEQ_ENEMY_ACT_DAMAGE_DEFENSE_AUTO_SKILL_GUARD_EFFECT,

        _SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE,
        _SUB_SEQ_ENEMY_ACT_PLAYER_DAMAGE_END,
        _SUB_SEQ_ENEMY_ACT_EGG_CHANGE,
        _SUB_SEQ_ENEMY_ACT_EGG_CHANGE_END,

        _SUB_SEQ_ENEMY_ACT_SPECIAL_ASSIST_CANCEL,
        _SUB_SEQ_ENEMY_ACT_SPECIAL_BIND,
        _SUB_SEQ_ENEMY_ACT_SPECIAL_SILENT,
        _SUB_SEQ_ENEMY_ACT_SPECIAL_POISN,

        _SUB_SEQ_ENEMY_ACT_END_WAIT,
        _SUB_SEQ_ENEMY_ACT_END,

        /// <summary>
        /// These members continue the numbering after _SUB_SEQ_ENEMY_ACT_END, which is 29:
        /// _SHUFFLE_INIT is 30, _END2 is 32 and _SILENCE_TUTORIAL is 35. As a result, _END is not
        /// the largest value and does not bound the enum.
        /// </summary>
        _SUB_SEQ_ENEMY_ACT_SHUFFLE_INIT,
        _SUB_SEQ_ENEMY_ACT_SHUFFLE,
        _SUB_SEQ_ENEMY_ACT_END2,
        _SUB_SEQ_ENEMY_ACT_BLOCK_TUTORIAL,
        _SUB_SEQ_ENEMY_ACT_BIND_TUTORIAL,
        _SUB_SEQ_ENEMY_ACT_SILENCE_TUTORIAL
    }
    public enum _SUB_SEQ_GAME_END {
        _NONE = -1,
        /// <summary>
        /// _GAMEOVER is pinned to 0, the value implicit numbering would give it anyway. Later
        /// members count up from it regardless of blank lines and comments, so _GAME_CLEAR_INIT is
        /// 11.
        /// </summary>
        _GAMEOVER = 0,
        _GAMEOVER_ANIM_WAIT,
        _GAMEOVER_ANIM_END,
        _GAMEOVER_REVIVAL_INIT,
        _GAMEOVER_REVIVAL_WAIT,
        _GAMEOVER_REVIVAL_ANIME_INIT,
        _GAMEOVER_REVIVAL_ANIME_LOAD,
        _GAMEOVER_REVIVAL_ANIME,
        _GAMEOVER_REVIVAL,
        _GAMEOVER_REVIVAL_END,
        _GAMEOVER_REVIVAL_END_WAIT,

        _GAME_CLEAR_INIT,
        _GAME_CLEAR,
        _GAME_CLEAR_ANIM_WAIT,

        // 結果送信処理
        _GAME_RESULT_CONNECT_INIT,
        _GAME_RESULT_CONNECT,
        _GAME_RESULT_CONNECT_RETRY,

        // 撤退処理
        _GAME_RETIRE_CONNECT,
        _GAME_RETIRE_CONNECT_RETRY,

        _GAME_RESULT_INIT,
        _GAME_RESULT,

        _GAME_RESULT_PLAYER_INFO_INIT,
        _GAME_RESULT_PLAYER_INFO_MOVE,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_EXP,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INIT,         //レベルアップゲージ
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_FOR_TUTRIAL,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_FADEOUT_FOR_TUTRIAL,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_INFO,
        _GAME_RESULT_PLAYER_INFO_GET_EXP_LVUP_WAIT,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_CHECK,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_EXP,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_2,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_3,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_4,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_5,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_ANIM_SKIP,
        _GAME_RESULT_PLAYER_INFO_GET_GOLD_WAIT,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_CHECK,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_AUTO_SKILL_GOLD,
        _GAME_RESULT_PLAYER_INFO_GET_MONSTER_DROP_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN,
        _GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_SOUND,
        _GAME_RESULT_PLAYER_INFO_GET_MONSTER_OPEN_ANIMATION,
        _GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_DROP_INIT,
        _GAME_RESULT_PLAYER_INFO_GET_TRADE_ITEM_OPEN_ANIMATION,
        _GAME_RESULT_PLAYER_INFO_GOTO_NEXT_SCENE_BTN,       //次のシーンへ

        // 期間限定ダンジョン
        _GAME_SEALED_DUNGEN_RESULT_INIT,
        _GAME_SEALED_DUNGEN_RESULT_MAIN,

        // 週間ダンジョン
        _GAME_WEEK_DUNGEN_RESULT_INIT,
        _GAME_WEEK_DUNGEN_RESULT_WAIT,

        _GAME_SCORE_FADE_OUT,
        _GAME_SCORE_FADE_IN,
        _GAME_SCORE_INIT,

        // イベントダンジョン　強制ノックアウトメッセージ表示
        _GAME_KNOCK_EVENT_BOSS_MAIN,

        _GAME_PUZZLE_RANK_MAIN,
        _GAME_GACHA_PT_INIT,
        _GAME_GACHA_PT,
        _GAME_GACHA_PT_WAIT,

        // FRリクエスト
        _GAME_FR_REQUEST_INIT,
        _GAME_FR_REQUEST,
        _GAME_FR_REQUEST_NO,
        _GAME_FR_REQUEST_CONECT,
        _GAME_FR_REQUEST_CONECT_WAIT,

        // エンドレスダンジョン
        _GAME_ENDLESS_DUNGEON_RESULT_INIT,
        _GAME_ENDLESS_DUNGEON_RESULT_ANIM_WAIT,
        _GAME_ENDLESS_DUNGEON_RANKING_INIT,
        _GAME_ENDLESS_DUNGEON_RANKING_WAIT,
        _GAME_ENDLESS_DUNGEON_FR_RANKING_INIT,
        _GAME_ENDLESS_DUNGEON_FR_RANKING_WAIT,
        _GAME_ENDLESS_DUNGEON_RESULT_BTN_WAIT,
        _GAME_ENDLESS_DUNGEON_REWARD_INIT,
        _GAME_ENDLESS_DUNGEON_REWARD_WAIT,

        /// <summary>
        /// _GAME_END is simply the last member. It marks the end of the list but is not a count of
        /// the members.
        /// </summary>
        _GAME_END
    }

    public enum _SUB_SEQ_PLAY_PUZZLE {
        _SUB_SEQ_PLAY_PUZZLE_INIT,
        _SUB_SEQ_PLAY_PUZZLE_SELECT,
        _SUB_SEQ_PLAY_PUZZLE_MOVE,
        _SUB_SEQ_PLAY_PUZZLE_MOVE_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_BACK_JUDGE,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_CROSS_BOM_ANIME,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_CHANGE_COLOR_END_WAIT,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_CHECK2,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_DELETE_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_BOM_DELETE_END_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DELETE_ANIME_END_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DROP,
        _SUB_SEQ_PLAY_PUZZLE_DROP_CHECK,
        _SUB_SEQ_PLAY_PUZZLE_DECISION,
        _SUB_SEQ_PLAY_PUZZLE_RETRY,
        _SUB_SEQ_PLAY_PUZZLE_END,
        // 虹出現時の削除処理
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_INIT,
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT,
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_EFFECT_DELETE,
        // TAP虹消し
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_ALL_DELETE_INIT,
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_ALL_DELETE_SET,
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_ALL_DELETE_WAIT,
        // 虹ボム生成
        _SUB_SEQ_PLAY_PUZZLE_RAINBOW_RAINBOW_MAIN
    }
}
