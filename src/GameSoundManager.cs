/*
 * Plays the game's background music and sound effects from one persistent object, reached through
 * Instance and kept across scene loads. Music runs on two AudioSources: playBGM asks loadBGM for
 * the clips, which are mostly loaded asynchronously through AssetManager, and playEND starts them,
 * with an optional intro clip followed by a looping main clip. Sound effects run on eight
 * AudioSources, and each effect id indexes parallel tables that give its file name and its
 * category. The category picks a dedicated channel or a free slot in the shared pool, and decides
 * whether the clip is preloaded or loaded on demand and unloaded after use. Update drives
 * per-frame work: music ducking while a fanfare plays, a volume fade toward setBgmNextVol's
 * target, and per-channel frame countdowns. Normal, battle and recover effects stay silent until
 * loadSeAll or loadBattleSe has filled their clips, since playSE never loads those itself.
 */
using System;
using UnityEngine;


/// <summary>
/// Lives on a GameObject tagged "SoundManager". A copy whose Awake finds more than one object with
/// that tag destroys itself, the remaining one persists across scenes, and callers reach it through
/// Instance.
/// </summary>
public class GameSoundManager : MonoBehaviour
{
    /// <summary>
    /// Music tracks that playBGM accepts. loadBGM maps each value from 0 to 15 to an asset, and the
    /// battle and boss values build their asset names from the ids set by setStageBattleBgm and
    /// setBossBattleBgm.
    /// </summary>
    public enum _SOUND_BGM
    {
        /// <summary>
        /// Sentinel for no track. playBGM ignores it, and playingBgm, pauseBgm and the load markers
        /// hold it when nothing is playing, saved or loaded.
        /// </summary>
        _SOUND_BGM_NONE = -1,
        _SOUND_BGM_BATTLE = 0,
        _SOUND_BGM_STAGE_CLEAR = 1,
        _SOUND_BGM_BOSS = 2,
        _SOUND_BGM_GACHA = 3,
        _SOUND_BGM_MYPAGE = 4,
        _SOUND_BGM_SHAKE = 5,
        _SOUND_BGM_GAMEOVER = 6,
        _SOUND_BGM_LOADING = 7,
        _SOUND_BGM_TEMPLE = 8,
        _SOUND_BGM_EVENT = 9,
        _SOUND_BGM_ENDLESS = 10,
        _SOUND_BGM_YOKOKU = 11,
        _SOUND_BGM_BATTLE_COLOSSEUM_BATTLE = 12,
        _SOUND_BGM_BATTLE_COLOSSEUM_RESULT = 13,
        _SOUND_BGM_BATTLE_COLOSSEUM_RESULT_LOSE = 14,
        _SOUND_BGM_BATTLE_COLOSSEUM_TOP = 15,
        /// <summary>
        /// Count marker. loadBGM has no branch for it, so requesting it stops the current music and
        /// starts no load.
        /// </summary>
        _SOUND_BGM_MAX
    };

    /// <summary>
    /// Sound effect ids. Each value is an index into seFileName, seType and seClip, so both tables
    /// must list their entries in this order. A value appended here without matching table entries
    /// throws IndexOutOfRangeException when it is looked up.
    /// </summary>
    public enum _SOUND_SE
    {
        /// <summary>
        /// Sentinel for no effect. playSE, checkUnloadSe and unloadSe return before indexing with
        /// it, since -1 is not a valid array index, and loadSeId and playSeId hold it for an idle
        /// channel.
        /// </summary>
        _SOUND_SE_NONE = -1,
        _SOUND_SE_OK = 0,
        _SOUND_SE_CANCEL = 1,
        _SOUND_SE_INVALID = 2,
        _SOUND_SE_SCROLL = 3,
        _SOUND_SE_LIFE_RECOVER = 4,
        _SOUND_SE_DUNGEON_START = 5,
        _PAZZLE_POS_CHANGE = 6,
        _EGG_BREAK_1 = 7,
        _EGG_BREAK_2 = 8,
        _EGG_BREAK_3 = 9,
        _EGG_BREAK_4 = 10,
        _EGG_BREAK_5 = 11,
        _EGG_BREAK_6 = 12,
        _LINE_BOMB_CREATE = 13,
        _LINE_BOMB_DELETE_FIRE = 14,
        _RANGE_BOMB_CREATE = 15,
        _RANGE_BOMB_DELETE_FIRE = 16,
        _RAINBOW_BOMB_CREATE = 17,
        _RAINBOW_BOMB_DELETE = 18,
        _PLAYER__NOMAL_ATTACK_1 = 19,
        /// <summary>
        /// From here values are implicit, each one more than the previous, so inserting or removing
        /// a member shifts every later id and its table positions.
        /// </summary>
        _PLAYER__NOMAL_ATTACK_2,
        _PLAYER__NOMAL_ATTACK_3,
        _PLAYER__NOMAL_ATTACK_4,
        _PLAYER__NOMAL_ATTACK_5,
        _PLAYER__NOMAL_ATTACK_6,
        _PLAYER_DAMAGE,//25
        _ENEMY_DEAD,
        _ENEMY_APPEARANCE,
        _COMBO_STEPUP1,
        _SOUND_SE_EARTH_ROLL,
        _SOUND_SE_EXP_COUNTUP,//30
        _SOUDN_SE_GACHA_TOUCH_BEF,
        _SOUDN_SE_GACHA_TOUCH_AFT,
        _SOUND_SE_GACHA_EGG_DROP,
        _SOUDN_SE_GACHA_EGG_BREAK,
        _SOUDN_SE_MONSTER_ENHANCE,//35
        _SOUDN_SE_MONSTER_EVOLVE,
        _SOUDN_SE_GOLD_COUNTUP,
        _SOUND_SE_EARTH_SELECT,//38
        _SOUND_SE_BOSS_APPEAR,
        _SOUND_SE_SECRET_DUNGEON1,
        _SOUND_SE_SECRET_DUNGEON2,
        _SOUND_SE_SUBSTORY_CLEAR,
        _SOUND_SE_MONSTER_LEVELUP,//43
        _SOUND_SE_USER_EXP_COUNTUP,
        _SOUND_SE_DUNGEON_LIST,
        _SOUND_SE_UNIT_CHAIN,
        _SOUND_SE_UNIT_ATTACK_FIRE,
        _SOUND_SE_UNIT_ATTACK_WATER,//48
        _SOUND_SE_UNIT_ATTACK_THUNDER,
        _SOUND_SE_UNIT_ATTACK_LIGHT,
        _SOUND_SE_UNIT_ATTACK_DARK,
        _SOUND_SE_UNIT_ATTACK_CRITICAL,
        _SOUND_SE_UNIT_ATTACK_WEAK,//53
        _SOUND_SE_WORLD_TITLE,
        _SOUND_SE_AREA_ZOOM,
        _SOUND_SE_TREASURE_DROP,
        _SOUND_SE_GOLD_DROP,
        _SOUND_SE_EGG_MONSTER_GET,//58
        _SOUND_SE_ENHANCE_SUCCESS,
        _SOUND_SE_WORLD_OUT,
        _SOUND_SE_DUNGEON_WALK,
        _SOUND_SE_STAGE_OPEN,
        _SOUND_SE_TUTORIAL_WINDOW,//63
        _SOUND_SE_ENEMY_HP_GAUGE,
        _SOUND_SE_GACHA_DROP1,
        _SOUND_SE_GACHA_DROP2,//66
        _SOUND_SE_GACHA_DROP3,
        _SOUND_SE_GACHA_DROP4,
        _SOUND_SE_GACHA_DROP5,
        _SOUND_SE_TREASURE_OPEN,
        _SOUND_SE_STAGE_START,//71
        _SOUND_SE_AREA_OPEN,
        _SOUND_SE_RANKING_SLIDE,
        _SOUND_SE_GACHA_STAR,//74
        _SOUND_SE_CONTINUE_RECOVER,//75
        _SOUND_SE_GACHA_APPEAR,
        _SOUND_SE_GACHA_SLIDE,
        _SOUND_SE_SIRIUS_DOWN,
        _SOUND_SE_SIRIUS_UP,
        _SOUND_SE_BOSS_AROUSAL,//80
        _SOUND_SE_MONSTER_SHAKE,
        _SOUND_SE_MONSTER_UEVOLVE,
        _SOUND_SE_DROP_MONSTER_RARE,
        _SOUND_SE_DROP_MONSTER_NORMAL,
        _SOUND_SE_RESULT_FRAME_IN,//85
        _SOUND_SE_RESULT_RANKING_STAR,
        _SOUND_SE_MONSTER_BOX,
        _SOUND_SE_SKILL_LEVELUP,
        _SOUND_SE_SIRIUS_MOVE_LD,
        _SOUND_SE_SIRIUS_MOVE_RU,//90
        _SOUND_SE_LOGIN_PANEL_ROTATE,
        _SOUND_SE_LOGIN_GET_ITEM,
        _SOUND_SE_LOGIN_SPECIAL_CHANGE,
        _SOUND_SE_LOGIN_SPECIAL_GET_ITEM,
        _SOUND_SE_BATTLE_SKILL_CHARGE,//95
        _SOUND_SE_LOGIN_BONUS_START,
        _SOUND_SE_BATTLE_SKILL_START,
        _SOUND_SE_BATTLE_SKILL_BIND_EFFECT,
        _SOUND_SE_RESULT_EGG_DROP_1,
        _SOUND_SE_RESULT_EGG_DROP_2,//100
        _SOUND_SE_RESULT_SCORE_1,
        _SOUND_SE_BATTLE_ENEMY_BLOCK1,
        _SOUND_SE_BATTLE_ENEMY_BLOCK2,
        _SOUND_SE_BATTLE_SKILL_BOM_CHANGE,
        _SOUND_SE_TUTORIAL_1,//105
        _SOUND_SE_TUTORIAL_3,
        _SOUND_SE_BATTLE_SKILL_ATKUP,
        _SOUND_SE_BATTLE_SKILL_DEFUP,
        _SOUND_SE_BATTLE_SKILL_SATKUP,
        _SOUND_SE_BATTLE_NATURE_1,//110
        _SOUND_SE_BATTLE_NATURE_2,
        _SOUND_SE_BATTLE_NATURE_3,
        _SOUND_SE_BATTLE_NATURE_4,
        _SOUND_SE_BATTLE_NATURE_5,
        _SOUND_SE_BATTLE_NATURE_6,//115
        _SOUND_SE_BATTLE_NATURE_7,
        _SOUND_SE_BATTLE_NATURE_8,
        _SOUND_SE_BATTLE_NATURE_9,
        _SOUND_SE_BATTLE_NATURE_10,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_1,//120
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_2,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_3,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_4,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_5,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_6,//125
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_7,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_8,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_9,
        _SOUND_SE_FIELD_PLAYER_FOOTSTEP_10,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_1,//130
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_2,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_3,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_4,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_5,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_6,//135
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_7,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_8,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_9,
        _SOUND_SE_FIELD_ENEMY_FOOTSTEP_10,
        _SOUND_SE_RAINBOW_CHANGE_BOM,//140
        _SOUND_SE_TUTORIAL1_SERIUS,
        _SOUND_SE_TUTORIAL2_SERIUS,
        _SOUND_SE_TUTORIAL3_SERIUS,
        _SOUND_SE_WORLD_LOCK_ON,
        _SOUND_SE_PAGE_NEXT,//145
        _SOUND_SE_ENEMY_RECOVER,
        _SOUND_SE_ENEMY_ATTACK_BLOCK,
        _SOUND_SE_ENEMY_CHARGE,
        _SOUND_SE_ENEMY_INVINCIBLE,
        _SOUND_SE_SHAKE_ROCK_OPEN,//150
        _SOUND_SE_COIN_UP,
        _SOUND_SE_COIN_DOWN,
        _SOUND_SE_HP_WARNING,
        _SOUND_SE_SKILL_WINDOW_OPEN1,
        _SOUND_SE_SKILL_WINDOW_OPEN2,//155
        _SOUND_SE_SKILL_ACTION_SKILL_PUSH,
        _SOUND_SE_BATTLE_NUM_COUNT,
        _SOUND_SE_CROSS_BOM1,
        _SOUND_SE_CROSS_BOM2,
        _SOUND_SE_CROSS_BOM3,//160
        _SOUND_SE_CROSS_BOM4,
        _SOUND_SE_CROSS_BOM5,
        _SOUND_SE_CROSS_BOM6,
        _SOUND_SE_CROSS_BOM7,
        _SOUND_SE_CROSS_BOM8,//165
        _SOUND_SE_CROSS_BOM9,
        _SOUND_SE_EGG_UNIT_CHARGE,
        _SOUND_SE_SHUFFLE,
        _SOUND_SE_BOSS_START,
        _SOUND_SE_SKILL_FIRE_NEW01A,//170
        _SOUND_SE_SKILL_FIRE_NEW01S,
        _SOUND_SE_SKILL_FIRE_NEW02A,
        _SOUND_SE_SKILL_FIRE_NEW02S,
        _SOUND_SE_SKILL_FIRE_NEW03A,
        _SOUND_SE_SKILL_FIRE_NEW03S,//175
        _SOUND_SE_SKILL_FIRE_NEW04A,
        _SOUND_SE_SKILL_FIRE_NEW04S,
        _SOUND_SE_SKILL_FIRE_NEW05A,
        _SOUND_SE_SKILL_FIRE_NEW05S,
        _SOUND_SE_SKILL_FIRE_NEW06A,//180
        _SOUND_SE_SKILL_FIRE_NEW06S,
        _SOUND_SE_SKILL_WATER_NEW01A,
        _SOUND_SE_SKILL_WATER_NEW01S,
        _SOUND_SE_SKILL_WATER_NEW02A,
        _SOUND_SE_SKILL_WATER_NEW02S,//185
        _SOUND_SE_SKILL_WATER_NEW03A,
        _SOUND_SE_SKILL_WATER_NEW03S,
        _SOUND_SE_SKILL_WATER_NEW04A,
        _SOUND_SE_SKILL_WATER_NEW04S,
        _SOUND_SE_SKILL_WATER_NEW05A,//190
        _SOUND_SE_SKILL_WATER_NEW05S,
        _SOUND_SE_SKILL_WATER_NEW06A,
        _SOUND_SE_SKILL_WATER_NEW06S,
        _SOUND_SE_SKILL_THUNDER_NEW01A,
        _SOUND_SE_SKILL_THUNDER_NEW01S,//195
        _SOUND_SE_SKILL_THUNDER_NEW02A,
        _SOUND_SE_SKILL_THUNDER_NEW02S,
        _SOUND_SE_SKILL_THUNDER_NEW03A,
        _SOUND_SE_SKILL_THUNDER_NEW03S,
        _SOUND_SE_SKILL_THUNDER_NEW04A,//200
        _SOUND_SE_SKILL_THUNDER_NEW04S,
        _SOUND_SE_SKILL_THUNDER_NEW05A,
        _SOUND_SE_SKILL_THUNDER_NEW05S,
        _SOUND_SE_SKILL_THUNDER_NEW06A,
        _SOUND_SE_SKILL_THUNDER_NEW06S,//205
        _SOUND_SE_SKILL_LIGHT_NEW01A,
        _SOUND_SE_SKILL_LIGHT_NEW01S,
        _SOUND_SE_SKILL_LIGHT_NEW02A,
        _SOUND_SE_SKILL_LIGHT_NEW02S,//209
        _SOUND_SE_SKILL_LIGHT_NEW03A,
        _SOUND_SE_SKILL_LIGHT_NEW03S,
        _SOUND_SE_SKILL_LIGHT_NEW04A,
        _SOUND_SE_SKILL_LIGHT_NEW04S,
        _SOUND_SE_SKILL_LIGHT_NEW05A,//214
        _SOUND_SE_SKILL_LIGHT_NEW05S,
        _SOUND_SE_SKILL_LIGHT_NEW06A,
        _SOUND_SE_SKILL_LIGHT_NEW06S,
        _SOUND_SE_SKILL_DARK_NEW01A,
        _SOUND_SE_SKILL_DARK_NEW01S,//219
        _SOUND_SE_SKILL_DARK_NEW02A,
        _SOUND_SE_SKILL_DARK_NEW02S,
        _SOUND_SE_SKILL_DARK_NEW03A,
        _SOUND_SE_SKILL_DARK_NEW03S,
        _SOUND_SE_SKILL_DARK_NEW04A,//224
        _SOUND_SE_SKILL_DARK_NEW04S,
        _SOUND_SE_SKILL_DARK_NEW05A,
        _SOUND_SE_SKILL_DARK_NEW05S,
        _SOUND_SE_SKILL_DARK_NEW06A,
        _SOUND_SE_SKILL_DARK_NEW06S,//229
        _SOUND_SE_SKILL_CURE01,
        _SOUND_SE_SKILL_CURE02,
        _SOUND_SE_SKILL_CURE03,
        _SOUND_SE_SKILL_CURE04,
        _SOUND_SE_SKILL_CURE05,//234
        _SOUND_SE_SKILL_CURE06,
        _SOUND_SE_SKILL_BOOST_01A,
        _SOUND_SE_SKILL_BOOST_06A,
        _SOUND_SE_SKILL_SHIELD,
        _SOUND_SE_SKILL_COMMON_DRAIN_01A,//239
        _SOUND_SE_SKILL_COMMON_DRAIN_01S,
        _SOUND_SE_SKILL_LIGHT_DRAIN_06A,
        _SOUND_SE_SKILL_MAKE_RAINBOW,
        _SOUND_SE_SKILL_SHUFFLE03,
        _SOUND_SE_EGG_SHUFFLE,//244
        _SOUND_SE_AUTO_SKILL_LIST_IN,
        _SOUND_SE_ENEMY_LOCKON,
        _SOUND_SE_ENEMY_INFO_IN,
        _SOUND_SE_ENEMY_INFO_OUT,
        _SOUND_SE_EGG_STALEMATE_FRAME_IN,//249
        _SOUND_SE_EGG_STALEMATE_FRAME_OUT,
        _SOUND_SE_CROSS_BOM_FIRE,
        _SOUND_SE_GET_TUTORIAL_STAR_PIECE,
        _SOUND_SE_SKILL_START,
        _SOUND_SE_SKILL_EGG_START,//254
        _SOUND_SE_SKILL_START_STRING,
        _SOUND_SE_STAGE_CLEAR,
        _SOUND_SE_GET_QUEST_STAR1,
        _SOUND_SE_GET_QUEST_STAR2,
        _SOUND_SE_GET_QUEST_CLEAR_STAR_PIECE,//259
        _SOUND_SE_UNIT_ADD,
        _SOUND_SE_WORLD_CLEAR1,
        _SOUND_SE_WORLD_CLEAR2,
        _SOUND_SE_LEVELUP_SECOND,
        _SOUND_SE_QUEST_EGG_GET,//264
        _SOUND_SE_RAINBOW_RAINBOW_BOM,
        _SOUND_SE_GET_QUEST_STAR3,
        _SOUND_SE_SHAKE_REWARD_FANFARE,
        _SOUND_SE_EREA_CLEAR_RELEASE,
        _SOUND_SE_EGG_DROP,//269
        _SOUND_SE_GACHA_ANIME1,
        _SOUND_SE_GACHA_ANIME2,
        _SOUND_SE_GACHA_ANIME3,
        _SOUND_SE_GACHA_ANIME4,
        _SOUND_SE_GACHA_ANIME5,//274
        _SOUND_SE_GACHA_ANIME6,
        _SOUND_SE_GACHA_ANIME7,
        _SOUND_SE_TEMPLE_AROUSAL_BOSS,
        _SOUND_SE_WORLD_RANK_IN,
        _SOUND_SE_EGG_BLOCK_BREAK,//279
        _SOUND_SE_TEMPLE_CLOSE,
        _SOUND_SE_TEMPLE_GET_EVOLVE_MATERIAL,
        _SOUND_SE_TEMPLE_OPEN,
        _SOUND_SE_TEMPLE_AROUSAL_BOSS_DEAD,
        _SOUND_SE_WEAK_DUNGEON_OPEN,//284
        _SOUND_SE_AUTO_SKILL_BLOCK_GUARD,
        _SOUND_SE_AUTO_SKILL_BARRIER,//286
        _SOUND_SE_TEMPLE_RELEASE_ANIME1,//287
        _SOUND_SE_TEMPLE_RELEASE_ANIME2,
        _SOUND_SE_TEMPLE_RELEASE_ANIME3,
        _SOUND_SE_TEMPLE_RELEASE_ANIME4,
        _SOUND_SE_TEMPLE_RELEASE_ANIME5,
        _SOUND_SE_TEMPLE_RELEASE_ANIME6,//292
        _SOUND_SE_TEMPLE_RELEASE_ANIME7,
        _SOUND_SE_CLEAR_FANFARE,
        _SOUND_SE_PLAYER_LIFE_ALERT,
        _SOUND_SE_BATTLE_START_NATURE_1,//296
        _SOUND_SE_BATTLE_START_NATURE_2,
        _SOUND_SE_GAMEOVER_FANFARE,
        _SOUND_SE_EGG_BOM_DELETE,
        _SOUND_SE_TUTORIAL_UNIT_OUT,//300
        _SOUND_SE_ENEMY_LIBRARY,
        _SOUND_SE_SKILL_WINDOW_OPEN,
        _SOUND_SE_WORLD_GACHA,
        _SOUND_SE_SCORE_SKIP,//304
        _SOUND_SE_TEMPLE_BOSS_BATTLE,
        _SOUND_SE_EGG_BLOCK_BREAK2,
        _SOUND_SE_FIRE_DRAIN_06A,
        _SOUND_SE_WATER_DRAIN_06A,
        _SOUND_SE_THUNDER_DRAIN_06A,//309
        _SOUND_SE_DARK_DRAIN_06A,
        _SOUND_SE_LIGHT_NEW07S,
        _SOUND_SE_PUZZLE_RANK_UP,
        _SOUND_SE_TEMPLE_RELEASE_ANIME8,//313
        _SOUND_SE_TEMPLE_RELEASE_ANIME9,
        _SOUND_SE_TEMPLE_RELEASE_ANIME10,
        _SOUND_SE_TEMPLE_RELEASE_ANIME11,
        _SOUND_SE_ENEMY_SHIELD,
        _SOUND_SE_SKILL_SHORTENING_01,//318
        _SOUND_SE_SKILL_SHORTENING_02,
        _SOUND_SE_SKILL_SHORTENING_03,
        _SOUND_SE_SKILL_FIRE_DRAIN_01S,
        _SOUND_SE_SKILL_FIRE_DRAIN_02S,
        _SOUND_SE_SKILL_FIRE_DRAIN_03S,//323
        _SOUND_SE_SKILL_WATER_DRAIN_01S,
        _SOUND_SE_SKILL_WATER_DRAIN_02S,
        _SOUND_SE_SKILL_WATER_DRAIN_03S,
        _SOUND_SE_SKILL_THUNDER_DRAIN_01S,//327
        _SOUND_SE_SKILL_THUNDER_DRAIN_02S,
        _SOUND_SE_SKILL_THUNDER_DRAIN_03S,
        _SOUND_SE_SKILL_LIGHT_DRAIN_01S,
        _SOUND_SE_SKILL_LIGHT_DRAIN_02S,
        _SOUND_SE_SKILL_LIGHT_DRAIN_03S,//332
        _SOUND_SE_SKILL_DARK_DRAIN_01S,
        _SOUND_SE_SKILL_DARK_DRAIN_02S,
        _SOUND_SE_SKILL_DARK_DRAIN_03S,
        _SOUND_SE_SKILL_FIRE_DRAIN_01A,
        _SOUND_SE_SKILL_FIRE_DRAIN_02A,//337
        _SOUND_SE_SKILL_FIRE_DRAIN_03A,
        _SOUND_SE_SKILL_WATER_DRAIN_01A,
        _SOUND_SE_SKILL_WATER_DRAIN_02A,
        _SOUND_SE_SKILL_WATER_DRAIN_03A,
        _SOUND_SE_SKILL_THUNDER_DRAIN_01A,//342
        _SOUND_SE_SKILL_THUNDER_DRAIN_02A,
        _SOUND_SE_SKILL_THUNDER_DRAIN_03A,
        _SOUND_SE_SKILL_LIGHT_DRAIN_01A,
        _SOUND_SE_SKILL_LIGHT_DRAIN_02A,
        _SOUND_SE_SKILL_LIGHT_DRAIN_03A,//347
        _SOUND_SE_SKILL_DARK_DRAIN_01A,
        _SOUND_SE_SKILL_DARK_DRAIN_02A,
        _SOUND_SE_SKILL_DARK_DRAIN_03A,
        _SOUND_SE_SKILL_BOOST_FIRE_01A,
        _SOUND_SE_SKILL_BOOST_FIRE_02A,//352
        _SOUND_SE_SKILL_BOOST_FIRE_03A,
        _SOUND_SE_SKILL_BOOST_WATER_01A,
        _SOUND_SE_SKILL_BOOST_WATER_02A,
        _SOUND_SE_SKILL_BOOST_WATER_03A,
        _SOUND_SE_SKILL_BOOST_THUNDER_01A,//357
        _SOUND_SE_SKILL_BOOST_THUNDER_02A,
        _SOUND_SE_SKILL_BOOST_THUNDER_03A,
        _SOUND_SE_SKILL_BOOST_LIGHT_01A,
        _SOUND_SE_SKILL_BOOST_LIGHT_02A,
        _SOUND_SE_SKILL_BOOST_LIGHT_03A,//362
        _SOUND_SE_SKILL_BOOST_DARK_01A,
        _SOUND_SE_SKILL_BOOST_DARK_02A,
        _SOUND_SE_SKILL_BOOST_DARK_03A,
        _SOUND_SE_SKILL_BOOST_GOD_01A,
        _SOUND_SE_SKILL_BOOST_GOD_02A,//367
        _SOUND_SE_SKILL_BOOST_GOD_03A,
        _SOUND_SE_SKILL_BOOST_DEVIL_01A,
        _SOUND_SE_SKILL_BOOST_DEVIL_02A,
        _SOUND_SE_SKILL_BOOST_DEVIL_03A,
        _SOUND_SE_SKILL_BOOST_HUMAN_01A,//372
        _SOUND_SE_SKILL_BOOST_HUMAN_02A,
        _SOUND_SE_SKILL_BOOST_HUMAN_03A,
        _SOUND_SE_SKILL_BOOST_BEAST_01A,
        _SOUND_SE_SKILL_BOOST_BEAST_02A,
        _SOUND_SE_SKILL_BOOST_BEAST_03A,//377
        _SOUND_SE_SKILL_BOOST_DRAGON_01A,
        _SOUND_SE_SKILL_BOOST_DRAGON_02A,
        _SOUND_SE_SKILL_BOOST_DRAGON_03A,
        _SOUND_SE_SKILL_BOOST_ELEMENT_01A,
        _SOUND_SE_SKILL_BOOST_ELEMENT_02A,//382
        _SOUND_SE_SKILL_BOOST_ELEMENT_03A,
        _SOUND_SE_SKILL_SHIELD_02A,
        _SOUND_SE_SKILL_SHIELD_03A,
        _SOUND_SE_SKILL_LIGHT_GUNGNIR_07S,
        _SOUND_SE_SKILL_SHORTENING_FULLMOON_04,//387
        _SOUND_SE_SKILL_FIRE_NEW07S,
        _SOUND_SE_SKILL_WATER_NEW07S,
        _SOUND_SE_SKILL_THUNDER_NEW07S,
        _SOUND_SE_SKILL_DARK_NEW07S,
        _SOUND_SE_SKILL_FIRE_NEW07A,//392
        _SOUND_SE_SKILL_WATER_NEW07A,
        _SOUND_SE_SKILL_THUNDER_NEW07A,
        _SOUND_SE_SKILL_LIGHT_NEW07A,
        _SOUND_SE_SKILL_DARK_NEW07A,
        _SOUND_SE_SKILL_CURE07,//397
        _SOUND_SE_SKILL_FIRE_DRAIN_04S,
        _SOUND_SE_SKILL_WATER_DRAIN_04S,
        _SOUND_SE_SKILL_THUNDER_DRAIN_04S,
        _SOUND_SE_SKILL_LIGHT_DRAIN_04S,
        _SOUND_SE_SKILL_DARK_DRAIN_04S,//402
        _SOUND_SE_SKILL_FIRE_DRAIN_04A,
        _SOUND_SE_SKILL_WATER_DRAIN_04A,
        _SOUND_SE_SKILL_THUNDER_DRAIN_04A,
        _SOUND_SE_SKILL_LIGHT_DRAIN_04A,
        _SOUND_SE_SKILL_DARK_DRAIN_04A,//407
        _SOUND_SE_SKILL_BOOST_FIRE_04A,
        _SOUND_SE_SKILL_BOOST_WATER_04A,
        _SOUND_SE_SKILL_BOOST_THUNDER_04A,
        _SOUND_SE_SKILL_BOOST_LIGHT_04A,
        _SOUND_SE_SKILL_BOOST_DARK_04A,//412
        _SOUND_SE_SKILL_BOOST_GOD_04A,
        _SOUND_SE_SKILL_BOOST_DEVIL_04A,
        _SOUND_SE_SKILL_BOOST_HUMAN_04A,
        _SOUND_SE_SKILL_BOOST_BEAST_04A,
        _SOUND_SE_SKILL_BOOST_DRAGON_04A,//417
        _SOUND_SE_SKILL_BOOST_ELEMENT_04A,
        _SOUND_SE_SKILL_SHIELD_04A,
        _SOUND_SE_EVENT_DUNGEON_1,//420
        _SOUND_SE_EVENT_DUNGEON_2,
        _SOUND_SE_EVENT_DUNGEON_3,
        _SOUND_SE_EVENT_DUNGEON_4,
        _SOUND_SE_EVENT_DUNGEON_5,
        _SOUND_SE_EVENT_DUNGEON_6,//425
        _SOUND_SE_ENHANCE_SKILL_ANIME,
        _SOUND_SE_AUTO_SKILL_BOOST,
        _SOUND_SE_SKILL_DELAY_TURN_02A,
        _SOUND_SE_SKILL_ENTIRE_ATTACK_03A,
        _SOUND_SE_SKILL_BLACKDRAGON_WAVE,//430
        _SOUND_SE_SKILL_REVIVAL,
        _SOUND_SE_SKILL_BOOST_ONE_SELF_07,
        _SOUND_SE_SKILL_BOOST_ONE_SELF_08,
        _SOUND_SE_SKILL_ENTIRE_ATTACK_BOOST_01,
        _SOUND_SE_SKILL_WATER_SINGLE_DELAY_04,//435
        _SOUND_SE_ENDLESS_DUNGEON_1,
        _SOUND_SE_ENDLESS_DUNGEON_2,
        _SOUND_SE_ENDLESS_DUNGEON_3,
        _SOUND_SE_ENDLESS_DUNGEON_4,
        _SOUND_SE_ENDLESS_DUNGEON_5,//440
        _SOUND_SE_ENDLESS_DUNGEON_6,
        _SOUND_SE_ENDLESS_DUNGEON_7,
        _SOUND_SE_ENDLESS_DUNGEON_8,
        _SOUND_SE_COLOSSEUM_1,
        _SOUND_SE_COLOSSEUM_2,//445
        _SOUND_SE_COLOSSEUM_3,
        _SOUND_SE_COLOSSEUM_4,
        _SOUND_SE_COLOSSEUM_5,
        _SOUND_SE_COLOSSEUM_6,
        _SOUND_SE_COLOSSEUM_7,//450
        _SOUND_SE_COLOSSEUM_8,
        _SOUND_SE_YOKOKU_ANIME,
        _SOUND_SE_ACTION_SKILL_192,
        _SOUND_SE_ACTION_SKILL_193,
        _SOUND_SE_ACTION_SKILL_194,//455
        _SOUND_SE_ACTION_SKILL_195,
        _SOUND_SE_ACTION_SKILL_196,
        _SOUND_SE_ACTION_SKILL_197,
        _SOUND_SE_ACTION_SKILL_198,
        _SOUND_SE_ACTION_SKILL_199,//460
        _SOUND_SE_ACTION_SKILL_200,
        _SOUND_SE_ACTION_SKILL_201,
        _SOUND_SE_ACTION_SKILL_202,
        _SOUND_SE_ACTION_SKILL_203,
        _SOUND_SE_ACTION_SKILL_204,//465
        _SOUND_SE_ACTION_SKILL_205,
        _SOUND_SE_ACTION_SKILL_206,
        _SOUND_SE_ACTION_SKILL_207,
        _SOUND_SE_ACTION_SKILL_208,
        _SOUND_SE_ACTION_SKILL_209,//470
        _SOUND_SE_ACTION_SKILL_210,
        _SOUND_SE_ACTION_SKILL_211,
        _SOUND_SE_ACTION_SKILL_212,
        _SOUND_SE_ACTION_SKILL_213,
        _SOUND_SE_ACTION_SKILL_214,//475
        _SOUND_SE_ACTION_SKILL_215,
        _SOUND_SE_ACTION_SKILL_216,
        _SOUND_SE_ACTION_SKILL_217,
        _SOUND_SE_ACTION_SKILL_218,
        _SOUND_SE_ACTION_SKILL_219,//480

        _SOUND_SE_ACTION_SKILL_220,
        _SOUND_SE_GET_ADVENT_BOSS_ANIME,
        _SOUND_SE_ENEMY_BARRIER_ATTACK,

        _SOUND_SE_WORLD_CLEAR3,//484
        /// <summary>
        /// One past the last id. It sizes seClip and bounds the preload and release loops.
        /// </summary>
        _SOUND_SE_MAX//485
    };

    /// <summary>
    /// Channel indexes into channelSe. The first three each serve one effect category, and
    /// _SE_CHANNEL_NORMAL is the first index of the shared pool, which runs to the last of the
    /// eight channels.
    /// </summary>
    public enum _SOUND_SE_CHANNEL
    {
        /// <summary>
        /// Index 0. Update watches this channel to decide how long the music stays ducked.
        /// </summary>
        _SE_CHANNEL_FANFARE,
        _SE_CHANNEL_RECOVER,
        _SE_CHANNEL_NATURE,
        /// <summary>
        /// Index 3. Pool searches, stops and lookups start here, so the dedicated channels are
        /// never picked or stopped by them.
        /// </summary>
        _SE_CHANNEL_NORMAL,
    };

    /// <summary>
    /// Category of each effect, read from seType by id. It decides the channel playSE uses, whether
    /// loadSe fetches the clip on demand (checkUnloadSe true) or expects it preloaded, and which
    /// bulk calls load or release it.
    /// </summary>
    public enum _SOUND_SE_TYPE
    {
        /// <summary>
        /// Pool channel. Preloaded by loadSeAll and never unloaded by the channel code, so it stays
        /// in memory once loaded.
        /// </summary>
        _SE_NORMAL,
        /// <summary>
        /// Plays on channel 0. It is loaded on demand, then unloaded when another effect replaces
        /// it there or the channel is stopped.
        /// </summary>
        _SE_FANFARE,
        /// <summary>
        /// Pool channel. Preloaded by loadBattleSe and freed only by releaseBattleSe.
        /// </summary>
        _SE_BATTLE,
        /// <summary>
        /// Plays on channel 1. Preloaded and released like battle effects.
        /// </summary>
        _SE_RECOVER,
        /// <summary>
        /// Like a fanfare, but once it starts it sets bgmVolDown. Update then holds the music at a
        /// fifth of bgmVol until channel 0 goes quiet.
        /// </summary>
        _SE_FANFARE_BGM_DOWN,
        /// <summary>
        /// Plays on channel 2. Loaded on demand and unloaded on replacement, and also released by
        /// releaseBattleSe.
        /// </summary>
        _SE_NATURE,
        /// <summary>
        /// Pool channel. Loaded on demand and unloaded when its channel is stopped or loads another
        /// effect.
        /// </summary>
        _SE_UNLOAD
    };

    /// <summary>
    /// Names that callers pass as playSE's fourth argument, _delayFrame (the sheet, tag, AISAC, component,
    /// channel or priority of the sound). This manager picks the channel from seType alone, so each of them
    /// is the default wait of 3 frames, the value the battle's callers pass for the same sounds.
    /// </summary>
    public enum _SOUND_SS { _GAME_SOUND_SS_COMMON = 3 };
    /// <summary>
    /// Enum members such as this one need an explicit int cast to be passed as _delayFrame, while
    /// the const fields in the classes below convert without one.
    /// </summary>
    public enum PRIORITY { PRIORITY_SOUND_SE_MONSTER_BOX = 3 };
    public static class _SOUND_SE_TAG { public const int _SYSTEM = 3; }
    public static class TYPE_AISAC { public const int UI_GACHA = 3; }
    public static class _COMPONENT_SE { public const int _COMPONENT_SE_03 = 3; }
    public static class SE_ch { public const int _SOUND_CH_BACKGROUND = 3; }

    /// <summary>
    /// Lazily located singleton. The backing field is filled only here, by a scene-wide
    /// FindObjectOfType search, so the first access costs a scan and later ones reuse the cached
    /// reference.
    /// </summary>
    public static GameSoundManager Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed object as null, so a destroyed
            // manager triggers a fresh search.
            if (instance == null)
            {
                instance = (GameSoundManager)FindObjectOfType (typeof(GameSoundManager));
                // With no manager in the scene the error is logged and null is returned, so a
                // caller that chains a method onto Instance will throw.
                if (instance == null)
                {
                    Debug.LogError ( "GameSoundManager Instance Error" );
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Cached singleton reference. Awake does not set it.
    /// </summary>
    protected static GameSoundManager instance;
    /// <summary>
    /// Sets up the surviving manager. Every AudioSource is added here, so methods that touch the
    /// channels need Awake to have run first.
    /// </summary>
    void Awake ()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag ( "SoundManager" );
        // Counts every object tagged "SoundManager". When a manager already survives from an
        // earlier scene, the newly loaded copy sees two and removes itself.
        if ( objs.Length > 1 )
        {
            //ここに重複時の処理を記述
            Destroy ( this.gameObject );
            // Destroy only takes effect at the end of the frame, so the return keeps the doomed
            // copy from adding AudioSources or marking itself persistent.
            return;
        }
        // Keeps the manager and its AudioSources alive across scene loads.
        DontDestroyOnLoad ( this.gameObject );
        // These stay zero until the setters run. A battle track requested before setStageBattleBgm
        // would be named with id 000, because the setters' fallback applies only when they are
        // called.
        bgmBattleId = 0;
        bgmBossBattleId = 0;

        // All four music markers start as none, so the first playBGM call never hits the
        // already-playing or already-loaded shortcuts.
        playingBgm = _SOUND_BGM._SOUND_BGM_NONE;
        pauseBgm = _SOUND_BGM._SOUND_BGM_NONE;
        loadBgmClip = _SOUND_BGM._SOUND_BGM_NONE;
        loadReservationBgmClip = _SOUND_BGM._SOUND_BGM_NONE;
        // Two sources let an intro clip play on one while the loop is scheduled on the other.
        channelBgmIntro = this.gameObject.AddComponent<AudioSource> ();
        channelBgmMain = this.gameObject.AddComponent<AudioSource> ();
        bgmIntroClip = null;
        bgmMainClip = null;
        playBgmIntro = false;
        playBgmLoop = false;


        // Must follow the AddComponent calls, since settingBGM writes to both sources.
        settingBGM ( false, 1.0f );

        // channelSe has seChannelMax (8) slots, and each gets its own AudioSource and idle
        // bookkeeping.
        for ( int i = 0; i < channelSe.Length; i++ )
        {
            channelSe[i] = this.gameObject.AddComponent<AudioSource> ();
            seClip[i] = null;
            playSeLoop[i] = false;
            // NONE in playSeId and loadSeId marks the channel as holding nothing, which the pool
            // search and the unload checks rely on.
            playSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            loadSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            playSetWait[i] = 0;
            loadingSe[i] = false;
        }
        // Runs after the loop so that every channel exists before its mute and volume are set.
        settingSE ( false, 1.0f );
        bgmVolDown = false;
        bgmIntroFlg = 0;
        bossBgmIntroFlg = 0;
        // The fade starts at rest: both values equal 1.0, so Update's fade branch stays idle until
        // setBgmNextVol sets another target.
        nowBgmVol = 1.0f;
        nextBgmVol = 1.0f;
    }

    /// <summary>
    /// Reference music volume. changeBGMVolume and settingBGM store it, ducking plays at a fifth of
    /// it, and restoring returns to it.
    /// </summary>
    public float bgmVol;
    /// <summary>
    /// When set, changeBGMVolume ignores requests and ducking does not adjust the sources.
    /// </summary>
    bool bgmMute;
    /// <summary>
    /// Whether playEND plays bgmIntroClip before the main clip. loadBGM sets it for each track.
    /// </summary>
    bool playBgmIntro;
    /// <summary>
    /// Whether the main clip loops. Every loadBGM branch sets it to true.
    /// </summary>
    bool playBgmLoop;
    /// <summary>
    /// Numeric part of the stage-battle asset name, formatted to three digits by loadBGM.
    /// </summary>
    int bgmBattleId;
    int bgmBossBattleId;
    /// <summary>
    /// Value 1 makes loadBGM fetch split intro and loop files for the stage battle.
    /// </summary>
    int bgmIntroFlg;
    /// <summary>
    /// Same role for the boss track, where boss id 1 also forces the split files.
    /// </summary>
    int bossBgmIntroFlg;
    float seVol;
    bool seMute;
    /// <summary>
    /// Set when an effect of type _SE_FANFARE_BGM_DOWN starts. Update clears it once channel 0 is
    /// silent, and restoreBgmVolDown also clears it.
    /// </summary>
    bool bgmVolDown;
    /// <summary>
    /// Current step of the music fade, moved by Update toward nextBgmVol.
    /// </summary>
    float nowBgmVol;
    /// <summary>
    /// Fade target, set through setBgmNextVol.
    /// </summary>
    float nextBgmVol;
    //チャンネル数
    const int seChannelMax = 8;

    /// <summary>
    /// Per-frame work, in this order: music ducking, channel wait countdowns, then one step of the
    /// music fade.
    /// </summary>
    void Update ()
    {
        // Skipped while muted, so the flag then stays set until restoreBgmVolDown runs or Update
        // sees the music unmuted with channel 0 silent.
        if ( bgmVolDown && !bgmMute )
        {
            // Channel 0 is the fanfare channel, and the duck lasts exactly as long as it reports
            // playing.
            if ( channelSe[0].isPlaying )
            {
                // Writes the sources only and leaves bgmVol intact: with bgmVol 0.8 the music
                // plays at 0.16.
                channelBgmIntro.volume = bgmVol / 5.0f;
                channelBgmMain.volume = bgmVol / 5.0f;
            }
            else
            {
                // Channel 0 has gone quiet, so the full reference volume comes back and ducking
                // ends.
                channelBgmIntro.volume = bgmVol;
                channelBgmMain.volume = bgmVol;
                bgmVolDown = false;
            }
        }

        // Counts each channel's start wait down by one per frame, stopping at zero. playLoadSe
        // sets the wait when an effect starts.
        for ( int i = 0; i < playSetWait.Length; i++ )
        {
            if ( playSetWait[i] > 0 )
            {
                playSetWait[i] -= 1;
            }
        }

        // The fade moves 0.01 per frame, so going from 1.0 to a target of 0.3 takes about 70
        // frames. It runs after ducking, so in a frame where both act the sources end at the
        // fade's value.
        if ( nowBgmVol > nextBgmVol )
        {
            nowBgmVol -= 0.01f;
            // The clamp keeps float steps from overshooting the target.
            if ( nowBgmVol < nextBgmVol )
            {
                nowBgmVol = nextBgmVol;
            }
            // changeBGMVolume also updates bgmVol, so the faded level becomes the new reference
            // for ducking. While muted it returns early, and only nowBgmVol moves.
            changeBGMVolume ( nowBgmVol );
        }
        else if ( nowBgmVol < nextBgmVol )
        {
            // Fading up mirrors the downward branch.
            nowBgmVol += 0.01f;
            if ( nowBgmVol > nextBgmVol )
            {
                nowBgmVol = nextBgmVol;
            }
            changeBGMVolume ( nowBgmVol );
        }
    }

    /// <summary>
    /// Track id handed from playBGM to playEND, which records it as playingBgm once the main clip
    /// starts.
    /// </summary>
    _SOUND_BGM _workbgm;
    /// <summary>
    /// Starts a track unless it is none or already playing. loadBGM either starts an asynchronous
    /// load that ends in playEND, or returns false when the clip is already available, in which
    /// case playEND runs here at once.
    /// </summary>
    public void playBGM ( _SOUND_BGM _bgm )
    {
        if ( _bgm == _SOUND_BGM._SOUND_BGM_NONE )
        {
            return;
        }
        // Asking for the current track is a no-op, so the music is not restarted. Changing battle
        // ids while the battle track plays has no audible effect until another track or stopBGM
        // clears playingBgm.
        if ( playingBgm == _bgm )
        {
            return;
        }

        // False means nothing was started asynchronously: either this id's clips are still held or
        // the loading track was read synchronously.
        bool ret = loadBGM ( _bgm );
        _workbgm = _bgm;
        // With a null argument, playEND replays whatever bgmMainClip holds.
        if ( !ret )
        {
            playEND ( null );
        }
    }

    /// <summary>
    /// Callback for the main music clip, also called directly by playBGM. It plays the intro then
    /// the main clip, or the main clip alone, and records the track.
    /// </summary>
    private void playEND ( UnityEngine.Object obj )
    {
        // Commits the requested id as loaded before the null check, so the marker advances even if
        // no clip arrived.
        loadBgmClip = loadReservationBgmClip;
        // Null comes from the direct call in playBGM, and the existing bgmMainClip is then reused.
        if ( null != obj )
        {
            bgmMainClip = obj as AudioClip;
        }
        // With no clip, nothing plays and playingBgm keeps its previous value.
        if ( null == bgmMainClip )
        {
            Debug.LogError ( "bgmMainClip non error" );
            return;
        }

        // Both loop flags are reset first so a previous track's setting does not carry over. The
        // intro source never loops.
        channelBgmIntro.loop = false;
        channelBgmMain.loop = false;
        if ( playBgmLoop )
        {
            channelBgmMain.loop = true;
        }

        // This branch reads bgmIntroClip, which the intro's own load callback in loadBGM sets, so
        // that callback is expected to have run before this one.
        if ( playBgmIntro )
        {
            Debug.Log ( "bgmIntroClip:" + bgmIntroClip.name );
            channelBgmIntro.clip = bgmIntroClip;
            channelBgmIntro.Play ();
            channelBgmMain.clip = bgmMainClip;
            // The main clip is scheduled 0.05 seconds before the intro ends: for a 12.0-second
            // intro it starts at 11.95 seconds, overlapping slightly so no gap is heard between
            // the two files.
            channelBgmMain.PlayDelayed ( bgmIntroClip.length - 0.05f );
        }
        else
        {
            Debug.Log ( "bgmIntroClip:" + bgmMainClip.name );
            channelBgmMain.clip = bgmMainClip;
            channelBgmMain.Play ();
        }
        // Only a successful start reaches this line, so playingBgm names a track that actually
        // began.
        playingBgm = _workbgm;
    }

    /// <summary>
    /// Stops and detaches both music clips without unloading them, and clears playingBgm.
    /// loadBgmClip is kept, so replaying the same id reuses the clip already loaded.
    /// </summary>
    public void stopBGM ()
    {
        // The null checks let this run even before Awake has added the sources.
        if ( channelBgmIntro != null )
        {
            channelBgmIntro.Stop ();
            channelBgmIntro.clip = null;
        }
        if ( channelBgmMain != null )
        {
            channelBgmMain.Stop ();
            channelBgmMain.clip = null;
        }
        playingBgm = _SOUND_BGM._SOUND_BGM_NONE;
    }

    /// <summary>
    /// Sets the fade target. Update moves toward it by 0.01 each frame rather than jumping.
    /// </summary>
    public void setBgmNextVol ( float _vol )
    {
        nextBgmVol = _vol;
    }

    /// <summary>
    /// Sets the music level at once and makes it the reference for ducking. Negative values clamp
    /// to 0.
    /// </summary>
    public void changeBGMVolume ( float _vol )
    {
        // While muted the whole call is ignored, bgmVol included.
        if ( bgmMute )
        {
            return;
        }
        if ( _vol < 0.0f )
        {
            _vol = 0.0f;
        }
        bgmVol = _vol;
        channelBgmIntro.volume = _vol;
        channelBgmMain.volume = _vol;
    }

    /// <summary>
    /// Applies mute and volume together to both music sources. The fade values nowBgmVol and
    /// nextBgmVol are left as they were.
    /// </summary>
    public void settingBGM ( bool _mute, float _vol )
    {
        bgmMute = _mute;
        channelBgmIntro.mute = bgmMute;
        channelBgmMain.mute = bgmMute;
        bgmVol = _vol;
        channelBgmIntro.volume = bgmVol;
        channelBgmMain.volume = bgmVol;
    }

    /// <summary>
    /// Loader whose coroutines run every asynchronous clip load on this MonoBehaviour. Clips are
    /// released through the static AssetManager.UnLoad instead.
    /// </summary>
    AssetManager assetManager = new AssetManager ();
    /// <summary>
    /// Id last started by playEND. It is NONE after stopBGM or before any start.
    /// </summary>
    public _SOUND_BGM playingBgm;
    /// <summary>
    /// Id saved by pausePlayingBgm for playPauseBgm.
    /// </summary>
    private _SOUND_BGM pauseBgm;
    /// <summary>
    /// Id whose clips bgmIntroClip and bgmMainClip currently hold. loadBGM skips reloading when
    /// asked for it again, and the battle setters reset it to force a reload.
    /// </summary>
    _SOUND_BGM loadBgmClip;
    /// <summary>
    /// Id requested by the latest loadBGM, copied into loadBgmClip by playEND.
    /// </summary>
    _SOUND_BGM loadReservationBgmClip;

    /// <summary>
    /// Plays the non-looping intro when a track has one.
    /// </summary>
    AudioSource channelBgmIntro;
    /// <summary>
    /// Plays the main clip, looping when playBgmLoop is set.
    /// </summary>
    AudioSource channelBgmMain;
    /// <summary>
    /// Intro clip of the current track. Only split battle and boss tracks fill it.
    /// </summary>
    AudioClip bgmIntroClip;
    /// <summary>
    /// Main clip of the current track, played by playEND.
    /// </summary>
    AudioClip bgmMainClip;

    /// <summary>
    /// Chooses the stage-battle track for the next playBGM(_SOUND_BGM_BATTLE). The id picks the
    /// asset, and _intro 1 picks the split intro and loop files. An id of 0 or below falls back to
    /// 2.
    /// </summary>
    public void setStageBattleBgm ( int _id, int _intro )
    {
        bgmBattleId = _id;
        bgmIntroFlg = _intro;
        // Clearing the loaded marker makes the next loadBGM reload, even when this battle id was
        // loaded before.
        loadBgmClip = _SOUND_BGM._SOUND_BGM_NONE;
        if ( bgmBattleId <= 0 )
        {
            bgmBattleId = 2;
        }
    }

    /// <summary>
    /// Boss counterpart of setStageBattleBgm. Ids of 0 or below fall back to 1, which loadBGM
    /// always plays with split intro files.
    /// </summary>
    public void setBossBattleBgm ( int _id, int _intro )
    {
        bgmBossBattleId = _id;
        bossBgmIntroFlg = _intro;
        loadBgmClip = _SOUND_BGM._SOUND_BGM_NONE;
        if ( bgmBossBattleId <= 0 )
        {
            bgmBossBattleId = 1;
        }
    }

    /// <summary>
    /// Only records the current track. It does not stop or pause any audio.
    /// </summary>
    public void pausePlayingBgm ()
    {
        pauseBgm = playingBgm;
    }
    /// <summary>
    /// Forgets the saved track, so a later playPauseBgm does nothing.
    /// </summary>
    public void clearPauseBgm ()
    {
        pauseBgm = _SOUND_BGM._SOUND_BGM_NONE;
    }
    /// <summary>
    /// Replays the saved track and clears it. If that track is still playing, playBGM returns
    /// without restarting it.
    /// </summary>
    public void playPauseBgm ()
    {
        // A saved id of NONE makes playBGM return at once.
        playBGM ( pauseBgm );
        pauseBgm = _SOUND_BGM._SOUND_BGM_NONE;
    }

    /// <summary>
    /// Selects and starts loading the clips for a track. It returns false when playEND should be
    /// called directly (clips already held, or read synchronously), and true when an asynchronous
    /// load will call playEND itself.
    /// </summary>
    private bool loadBGM ( _SOUND_BGM _bgm )
    {
        bool ret = true;
        // This path neither stops nor unloads anything; playEND then restarts the held clip from
        // the beginning.
        if ( loadBgmClip == _bgm )
        {
            return false;
        }
        // The music is stopped before unloading, so no source still plays a clip being released.
        stopBGM ();
        if ( bgmIntroClip != null )
        {
            AssetManager.UnLoad ( bgmIntroClip );
        }
        if ( bgmMainClip != null )
        {
            AssetManager.UnLoad ( bgmMainClip );
        }

        // Each value matches at most one of these independent branches. A value with no branch
        // starts no load and leaves the music stopped.
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BATTLE )
        {
            //ステージ戦
            if ( bgmIntroFlg == 1 )
            {
                // For bgmBattleId 7 the base name is "bgm_stageBattle_007". The split files add
                // "_01" for the intro and "_02" for the loop.
                string name = "bgm_stageBattle_" + string.Format ( "{0:000}", bgmBattleId );
                // The intro's callback only stores the clip. Playback waits for the loop file's
                // callback.
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name + "_01", name + "_01", ( UnityEngine.Object x ) =>
                  {
                      bgmIntroClip = x as AudioClip;
                  } ) );

                // The loop file's callback is playEND, which starts both clips.
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name + "_02", name + "_02", playEND ) );
                playBgmIntro = true;
                playBgmLoop = true;
            }
            else
            {
                // Without the intro flag, a single looping file with the base name is used.
                string name = "bgm_stageBattle_" + string.Format ( "{0:000}", bgmBattleId );
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name, name, playEND ) );
                playBgmIntro = false;
                playBgmLoop = true;

            }
        }
        // This branch and the game-over branch load effect-named assets but play them as looping
        // music on the main source.
        if ( _bgm == _SOUND_BGM._SOUND_BGM_STAGE_CLEAR )
        {
            //SE101
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/SE101", "SE101", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BOSS )
        {
            //ボス戦
            if ( bgmBossBattleId == 1 || bossBgmIntroFlg == 1 )
            {
                // The boss name is built the same way: id 1 gives "bgm_bossBattle_001_01" and
                // "bgm_bossBattle_001_02".
                string name = "bgm_bossBattle_" + string.Format ( "{0:000}", bgmBossBattleId );
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name + "_01", name + "_01", ( UnityEngine.Object x ) =>
                {
                    bgmIntroClip = x as AudioClip;
                } ) );

                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name + "_02", name + "_02", playEND ) );
                playBgmIntro = true;
                playBgmLoop = true;

            }
            else
            {
                string name = "bgm_bossBattle_" + string.Format ( "{0:000}", bgmBossBattleId );
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + name, name, playEND ) );
                playBgmIntro = false;
                playBgmLoop = true;

            }
        }
        // From here on, each branch loads one fixed single-file asset that loops, except the
        // loading track.
        if ( _bgm == _SOUND_BGM._SOUND_BGM_GACHA )
        {
            //bgm_100
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_100", "bgm_100", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_MYPAGE )
        {
            //bgm_004
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_004", "bgm_004", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_SHAKE )
        {
            //bgm_059
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_059", "bgm_059", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_GAMEOVER )
        {
            //SE131
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/SE131", "SE131", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        // Read synchronously from Resources rather than through the asset loader.
        // UnLoadResourceBgmMainClip releases a clip loaded this way.
        if ( _bgm == _SOUND_BGM._SOUND_BGM_LOADING )
        {
            //bgm_102
            bgmMainClip = Resources.Load ( "LocalRes/Sound/bgm_102" ) as AudioClip;
            playBgmIntro = false;
            playBgmLoop = true;
            // No callback will come, so false makes playBGM call playEND immediately.
            ret = false;
        }

        if ( _bgm == _SOUND_BGM._SOUND_BGM_TEMPLE )
        {
            //大狩り祭
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageMap_001", "bgm_stageMap_001", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_EVENT )
        {
            //イベント迷宮
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageMap_002", "bgm_stageMap_002", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_ENDLESS )
        {
            //無限迷宮
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageMap_003", "bgm_stageMap_003", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_YOKOKU )
        {
            //BGM予告
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_yokoku", "bgm_yokoku", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_BATTLE )
        {
            //BGM 闘技場 戦闘
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageBattle_016", "bgm_stageBattle_016", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_RESULT )
        {
            //BGM 闘技場 戦闘終了(勝)
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageBattle_017", "bgm_stageBattle_017", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_RESULT_LOSE )
        {
            //BGM 闘技場 戦闘終了(負)
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageBattle_018", "bgm_stageBattle_018", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        if ( _bgm == _SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_TOP )
        {
            //BGM 闘技場 TOP
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/bgm_stageBattle_019", "bgm_stageBattle_019", playEND ) );
            playBgmIntro = false;
            playBgmLoop = true;
        }
        // Recorded as requested only. playEND turns it into the loaded marker once a clip plays.
        loadReservationBgmClip = _bgm;
        return ret;
    }


    /// <summary>
    /// Stops only looping effects on pool channels and resets them the way stopSeChannel does.
    /// One-shot effects and the dedicated channels keep playing.
    /// </summary>
    public void stopLoopSe ()
    {
        for ( int i = ( int )_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; i < channelSe.Length; i++ )
        {
            if ( playSeLoop[i] )
            {
                channelSe[i].Stop ();
                channelSe[i].clip = null;
                // Only on-demand categories are released, so preloaded clips stay cached.
                if ( checkUnloadSe ( loadSeId[i] ) )
                {
                    unloadSe ( loadSeId[i] );
                }
                loadSeId[i] = _SOUND_SE._SOUND_SE_NONE;
                playSeLoop[i] = false;
                playSeId[i] = _SOUND_SE._SOUND_SE_NONE;
                playSetWait[i] = 0;
                loadingSe[i] = false;
            }
        }
    }

    /// <summary>
    /// Stops every pool channel, looping or not, and leaves the fanfare, recover and nature
    /// channels alone.
    /// </summary>
    public void stopNormalAllSE ()
    {
        for ( int i = (int)_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; i < channelSe.Length; i++ )
        {
            channelSe[i].Stop ();
            channelSe[i].clip = null;
            if ( checkUnloadSe ( loadSeId[i] ) )
            {
                unloadSe ( loadSeId[i] );
            }
            loadSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            playSeLoop[i] = false;
            playSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            playSetWait[i] = 0;
            loadingSe[i] = false;
        }
        // Ducking ends here only if the fanfare channel is silent; otherwise Update keeps the
        // music lowered until it ends.
        if ( !channelSe[( int )_SOUND_SE_CHANNEL._SE_CHANNEL_FANFARE].isPlaying )
        {
            restoreBgmVolDown ();
        }
    }

    /// <summary>
    /// Stops all eight channels, dedicated ones included, and always ends ducking, since the
    /// fanfare channel is now stopped too.
    /// </summary>
    public void stopAllSE ()
    {
        for ( int i = 0; i < channelSe.Length; i++ )
        {
            channelSe[i].Stop ();
            channelSe[i].clip = null;
            if ( checkUnloadSe ( loadSeId[i] ) )
            {
                unloadSe ( loadSeId[i] );
            }
            loadSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            playSeLoop[i] = false;
            playSeId[i] = _SOUND_SE._SOUND_SE_NONE;
            playSetWait[i] = 0;
            loadingSe[i] = false;
        }
        restoreBgmVolDown ();
    }

    /// <summary>
    /// Ends ducking at once. The sources go back to bgmVol only when ducked and unmuted, but the
    /// flag is cleared either way.
    /// </summary>
    private void restoreBgmVolDown ()
    {
        if ( bgmVolDown && !bgmMute )
        {
            channelBgmIntro.volume = bgmVol;
            channelBgmMain.volume = bgmVol;
        }
        bgmVolDown = false;
    }

    /// <summary>
    /// Reports whether any channel other than _channel still has _se marked loaded. Because seClip
    /// holds one clip per id, channels with the same effect share that slot, and unloading it for
    /// one would release the clip the other still uses.
    /// </summary>
    private bool isSeLoadedOnOtherChannel ( _SOUND_SE _se, int _channel )
    {
        for ( int ch = 0; ch < channelSe.Length; ch++ )
        {
            if ( ch != _channel && loadSeId[ch] == _se )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops one channel and returns it to idle, unloading its clip if the category is loaded on
    /// demand. _channel must be between 0 and 7.
    /// </summary>
    public void stopSeChannel ( int _channel )
    {
        channelSe[_channel].Stop ();
        channelSe[_channel].clip = null;
        if ( checkUnloadSe ( loadSeId[_channel] ) )
        {
            unloadSe ( loadSeId[_channel] );
        }
        // Clearing loadSeId makes the next loadSe on this channel load afresh instead of taking
        // the already-loaded shortcut.
        loadSeId[_channel] = _SOUND_SE._SOUND_SE_NONE;
        playSeLoop[_channel] = false;
        playSeId[_channel] = _SOUND_SE._SOUND_SE_NONE;
        playSetWait[_channel] = 0;
        loadingSe[_channel] = false;
    }

    /// <summary>
    /// Applies one mute flag and one volume to all eight effect channels; there is no per-channel
    /// level.
    /// </summary>
    public void settingSE ( bool _mute, float _vol )
    {
        seMute = _mute;
        for ( int i = 0; i < channelSe.Length; i++ )
        {
            channelSe[i].mute = seMute;
        }

        seVol = _vol;
        for ( int i = 0; i < channelSe.Length; i++ )
        {
            channelSe[i].volume = seVol;
        }
    }

    //SE
    string[] seFileName = {
        "SE001",
        "SE002",
        "SE003",
        "SE004",
        "SE006",//画面間SE
        "SE011",
        "SE017",
        "SE020",
        "SE021",
        "SE022",
        "SE023",
        "SE024",
        "SE025",
        "SE040",
        "SE041",
        "SE046",
        "SE047",
        "SE052",
        "SE053",//18

        "SE063",
        "SE064",
        "SE065",
        "SE066",
        "SE067",
        "SE068",
        "SE094",
        "SE098",
        "SE099",
        "SE142",//28

        "SE005",
        "SE008",
        "SE014_a",
        "SE014_b",
        "SE014_c",
        "SE014_d",
        "SE015",
        "SE016",
        "SE116",
        "SE118",
        "SE119",
        "SE134",
        "SE135",
        "SE141",
        "SE009",
        "SE112",
        "SE133",
        "SE142",//46

        "SE148",//47
        "SE149",
        "SE150",
        "SE151",
        "SE152",
        "SE153",
        "SE155",
        "SE055",
        "SE169",
        "SE056_a",
        "SE055",
        "SE103",
        "SE057",
        "SE012",
        "SE054",
        "SE105",
        "SE106",
        "SE111",
        "SE014_e",
        "SE014_f",
        "SE014_g",
        "SE014_h",
        "SE014_i",
        "SE056_b",
        "SE143",
        "SE167",
        "SE133",
        "SE014_k",
        "SE158",
        "SE163",
        "SE164",
        "SE165",
        "SE166",
        "SE145",
        "SE146",
        "SE147",
        "SE159",
        "SE160",
        "SE170",
        "SE171",
        "SE172",
        "SE161",
        "SE173",
        "SE174",
        "SE175",
        "SE176",
        "SE177",
        "SE178",
        "SE179",
        "SE180",
        "SE181",
        "SE192",
        "SE193",
        "SE194",
        "SE195",
        "SE196",
        "SE197",
        "SE198",
        "SE200",
        "SE202",
        "SE203",
        "SE204",
        "SE205",
        "environment_sound001",
        "environment_sound002",
        "environment_sound003",
        "environment_sound004",
        "environment_sound005",
        "environment_sound006",
        "environment_sound007",
        "environment_sound008",
        "environment_sound009",
        "environment_sound010",
        "field_type_player_sound001",
        "field_type_player_sound002",
        "field_type_player_sound003",
        "field_type_player_sound004",
        "field_type_player_sound005",
        "field_type_player_sound006",
        "field_type_player_sound007",
        "field_type_player_sound008",
        "field_type_player_sound009",
        "field_type_player_sound010",
        "field_type_enemy_sound001",
        "field_type_enemy_sound002",
        "field_type_enemy_sound003",
        "field_type_enemy_sound004",
        "field_type_enemy_sound005",
        "field_type_enemy_sound006",
        "field_type_enemy_sound007",
        "field_type_enemy_sound008",
        "field_type_enemy_sound009",
        "field_type_enemy_sound010",
        "SE199",
        "SE233",
        "SE234",
        "SE235",
        "SE269",
        "SE270",
        "SE207",
        "SE208",
        "SE209",
        "SE210",
        "SE211",
        "SE212",
        "SE213",
        "SE214",
        "SE271",
        "SE272",
        "SE273",
        "SE274",
        "SE275",
        "SE276",
        "SE277",
        "SE278",
        "SE279",
        "SE281",
        "SE282",
        "SE283",
        "SE284",
        "SE280",
        "SE286",
        "SE285",
        "SE_fire_new01a",
        "SE_fire_new01s",
        "SE_fire_new02a",
        "SE_fire_new02s",
        "SE_fire_new03a",
        "SE_fire_new03s",
        "SE_fire_new04a",
        "SE_fire_new04s",
        "SE_fire_new05a",
        "SE_fire_new05s",
        "SE_fire_new06a",
        "SE_fire_new06s",
        "SE_water_new01a",
        "SE_water_new01s",
        "SE_water_new02a",
        "SE_water_new02s",
        "SE_water_new03a",
        "SE_water_new03s",
        "SE_water_new04a",
        "SE_water_new04s",
        "SE_water_new05a",
        "SE_water_new05s",
        "SE_water_new06a",
        "SE_water_new06s",
        "SE_thunder_new01a",
        "SE_thunder_new01s",
        "SE_thunder_new02a",
        "SE_thunder_new02s",
        "SE_thunder_new03a",
        "SE_thunder_new03s",
        "SE_thunder_new04a",
        "SE_thunder_new04s",
        "SE_thunder_new05a",
        "SE_thunder_new05s",
        "SE_thunder_new06a",
        "SE_thunder_new06s",
        "SE_light_new01a",
        "SE_light_new01s",
        "SE_light_new02a",
        "SE_light_new02s",
        "SE_light_new03a",
        "SE_light_new03s",
        "SE_light_new04a",
        "SE_light_new04s",
        "SE_light_new05a",
        "SE_light_new05s",
        "SE_light_new06a",
        "SE_light_new06s",
        "SE_dark_new01a",
        "SE_dark_new01s",
        "SE_dark_new02a",
        "SE_dark_new02s",
        "SE_dark_new03a",
        "SE_dark_new03s",
        "SE_dark_new04a",
        "SE_dark_new04s",
        "SE_dark_new05a",
        "SE_dark_new05s",
        "SE_dark_new06a",
        "SE_dark_new06s",
        "SE_cure01",
        "SE_cure02",
        "SE_cure03",
        "SE_cure04",
        "SE_cure05",
        "SE_cure06",
        "SE_boost_01a",
        "SE_boost_06a",
        "SE_shield",
        "SE_common_drain_01a",
        "SE_common_drain_01s",
        "SE_light_drain_06a",
        "SE_make_rainbow",
        "SE_shuffle03",
        "SE286",
        "SE287",
        "SE288",
        "SE289",
        "SE290",
        "SE291",
        "SE292",
        "SE293",
        "SE294",
        "SE_skill_start",
        "SE_egg_start",
        "SE_egg_start_moji",
        "SE232",
        "SE295",
        "SE296",
        "SE297",
        "SE300",
        "SE301",
        "SE302",
        "SE305",
        "SE306",
        "SE307",
        "SE308",
        "SE132",
        "SE303",
        "SE309",
        "SE310",
        "SE311",
        "SE312",
        "SE313",
        "SE314",
        "SE315",
        "SE316",
        "SE317",
        "SE318",
        "SE319",
        "SE322",
        "SE323",
        "SE325",
        "SE326",
        "SE327",
        "SE328",
        "SE329",
        "SE320",
        "SE332",
        "SE333",
        "SE334",
        "SE335",
        "SE336",
        "SE337",
        "SE100",
        "SE338",
        "SE339",
        "SE340",
        "SE130",
        "SE341",
        "SE342",
        "SE343",
        "SE344",
        "SE345",
        "SE346",
        "SE347",
        "SE348",
        "SE_fire_drain_06a",
        "SE_water_drain_06a",
        "SE_thunder_drain_06a",
        "SE_dark_drain_06a",
        "SE_light_new07s",
        "SE349",
        "SE350",
        "SE351",
        "SE352",
        "SE353",
        "SE355",
        "SE_skill_shortening_01",
        "SE_skill_shortening_02",
        "SE_skill_shortening_03",
        "SE_fire_drain_01s",
        "SE_fire_drain_02s",
        "SE_fire_drain_03s",
        "SE_water_drain_01s",
        "SE_water_drain_02s",
        "SE_water_drain_03s",
        "SE_thunder_drain_01s",
        "SE_thunder_drain_02s",
        "SE_thunder_drain_03s",
        "SE_light_drain_01s",
        "SE_light_drain_02s",
        "SE_light_drain_03s",
        "SE_dark_drain_01s",
        "SE_dark_drain_02s",
        "SE_dark_drain_03s",
        "SE_fire_drain_01a",
        "SE_fire_drain_02a",
        "SE_fire_drain_03a",
        "SE_water_drain_01a",
        "SE_water_drain_02a",
        "SE_water_drain_03a",
        "SE_thunder_drain_01a",
        "SE_thunder_drain_02a",
        "SE_thunder_drain_03a",
        "SE_light_drain_01a",
        "SE_light_drain_02a",
        "SE_light_drain_03a",
        "SE_dark_drain_01a",
        "SE_dark_drain_02a",
        "SE_dark_drain_03a",
        "SE_boost_fire_01a",
        "SE_boost_fire_02a",
        "SE_boost_fire_03a",
        "SE_boost_water_01a",
        "SE_boost_water_02a",
        "SE_boost_water_03a",
        "SE_boost_thunder_01a",
        "SE_boost_thunder_02a",
        "SE_boost_thunder_03a",
        "SE_boost_light_01a",
        "SE_boost_light_02a",
        "SE_boost_light_03a",
        "SE_boost_dark_01a",
        "SE_boost_dark_02a",
        "SE_boost_dark_03a",
        "SE_boost_god_01a",
        "SE_boost_god_02a",
        "SE_boost_god_03a",
        "SE_boost_devil_01a",
        "SE_boost_devil_02a",
        "SE_boost_devil_03a",
        "SE_boost_human_01a",
        "SE_boost_human_02a",
        "SE_boost_human_03a",
        "SE_boost_beast_01a",
        "SE_boost_beast_02a",
        "SE_boost_beast_03a",
        "SE_boost_dragon_01a",
        "SE_boost_dragon_01a",
        "SE_boost_dragon_01a",
        "SE_boost_element_01a",
        "SE_boost_element_01a",
        "SE_boost_element_01a",
        "SE_shield_02a",
        "SE_shield_03a",
        "SE_light_gungnir07s",
        "SE_skill_shortening_fullmoon_04",
        "SE_fire_new07s",
        "SE_water_new07s",
        "SE_thunder_new07s",
        "SE_dark_new07s",
        "SE_fire_new07a",
        "SE_water_new07a",
        "SE_thunder_new07a",
        "SE_light_new07a",
        "SE_dark_new07a",
        "SE_cure07",
        "SE_fire_drain_04s",
        "SE_water_drain_04s",
        "SE_thunder_drain_04s",
        "SE_light_drain_04s",
        "SE_dark_drain_04s",
        "SE_fire_drain_04a",
        "SE_water_drain_04a",
        "SE_thunder_drain_04a",
        "SE_light_drain_04a",
        "SE_dark_drain_04a",
        "SE_boost_fire_04a",
        "SE_boost_water_04a",
        "SE_boost_thunder_04a",
        "SE_boost_light_04a",
        "SE_boost_dark_04a",
        "SE_boost_god_04a",
        "SE_boost_devil_04a",
        "SE_boost_human_04a",
        "SE_boost_beast_04a",
        "SE_boost_dragon_04a",
        "SE_boost_element_04a",
        "SE_shield_04a",
        "SE356",
        "SE357",
        "SE358",
        "SE359",
        "SE360",
        "SE361",
        "SE362",
        "SE_AutoSkill_Boost",
        "SE_delay_turn_02a",
        "SE_entire_attack_03a",
        "SE_blackdragon_wave",
        "SE_AutoSkill_Resurrection",
        "SE_boost_oneself_07s",
        "SE_boost_oneself_08s",
        "SE_entire_attack_01a",
        "SE_water_delay04s",
        "SE363",
        "SE364",
        "SE365",
        "SE366",
        "SE367",
        "SE368",
        "SE369",
        "SE370",
        "SE371",
        "SE372",
        "SE373",
        "SE374",
        "SE375",
        "SE376",
        "SE377",
        "SE378",
        "yokoku_se_new",
        "SE_action_skill_192",
        "SE_action_skill_193",
        "SE_action_skill_194",
        "SE_action_skill_195",
        "SE_action_skill_196",
        "SE_action_skill_197",
        "SE_action_skill_198",
        "SE_action_skill_199",
        "SE_action_skill_200",
        "SE_action_skill_201",
        "SE_action_skill_202",
        "SE_action_skill_203",
        "SE_action_skill_204",
        "SE_action_skill_205",
        "SE_action_skill_206",
        "SE_action_skill_207",
        "SE_action_skill_208",
        "SE_action_skill_209",
        "SE_action_skill_210",
        "SE_action_skill_211",
        "SE_action_skill_212",
        "SE_action_skill_213",
        "SE_action_skill_214",
        "SE_action_skill_215",
        "SE_action_skill_216",
        "SE_action_skill_217",
        "SE_action_skill_218",
        "SE_action_skill_219",
        "SE_action_skill_220",
        "SE379",
        "SE380",
        "SE381"
    };

    /// <summary>
    /// Category per effect id, in _SOUND_SE order. It is read by playSE, checkUnloadSe, the bulk
    /// load and release methods and playLoadSe's ducking check. It pairs with the file-name table
    /// above by index: seFileName[i] is the asset loaded from "Sound/" for the effect whose
    /// category is seType[i]. Changing an entry changes the channel an effect uses and whether it
    /// is preloaded or fetched on demand.
    /// </summary>
    _SOUND_SE_TYPE[] seType = {
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_BATTLE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,

        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,

        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_NORMAL,

        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_RECOVER,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_BATTLE,

        _SOUND_SE_TYPE._SE_BATTLE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_BATTLE,
        _SOUND_SE_TYPE._SE_BATTLE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NORMAL,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,
        _SOUND_SE_TYPE._SE_NATURE,

        _SOUND_SE_TYPE._SE_UNLOAD, //120
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //130
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //140
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_NORMAL, //145
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //150
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE, //157
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_FANFARE,

        _SOUND_SE_TYPE._SE_UNLOAD, //162
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //172
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //182
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //192
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //202
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //212
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //222
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //232
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //242
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //252
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //262
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //272
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //282
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_BATTLE, //288
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE, //293
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_FANFARE, //298

        _SOUND_SE_TYPE._SE_UNLOAD, //299
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_BATTLE, //311
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_BATTLE, //321
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_BATTLE, //337

        _SOUND_SE_TYPE._SE_UNLOAD, //338
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //348
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //358
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //368
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //378
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //388
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //398
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //408
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //418
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //428
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //438
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //448
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //458
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //468
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD, //478
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD,
        _SOUND_SE_TYPE._SE_UNLOAD //484
    };

    /// <summary>
    /// One clip slot per effect id, shared by all channels. loadSe's on-demand load and the preload
    /// methods fill a slot, and unloadSe empties it.
    /// </summary>
    AudioClip[] seClip = new AudioClip[( int )_SOUND_SE._SOUND_SE_MAX];
    /// <summary>
    /// Eight sources: indexes 0 to 2 are the dedicated channels and 3 to 7 the shared pool.
    /// </summary>
    AudioSource[] channelSe = new AudioSource[seChannelMax];
    /// <summary>
    /// Set while a pool channel waits for its clip, so the pool search does not hand the same
    /// channel out twice.
    /// </summary>
    bool[] loadingSe = new bool[seChannelMax];
    /// <summary>
    /// Marks channels started with _loop, which stopLoopSe targets.
    /// </summary>
    bool[] playSeLoop = new bool[seChannelMax];
    /// <summary>
    /// Effect last started on each channel. It stays set after a one-shot clip ends, until the
    /// channel is stopped or reused.
    /// </summary>
    _SOUND_SE[] playSeId = new _SOUND_SE[seChannelMax];
    /// <summary>
    /// Effect each channel treats as loaded. loadSe uses it to skip reloading and to decide what to
    /// unload.
    /// </summary>
    _SOUND_SE[] loadSeId = new _SOUND_SE[seChannelMax];
    /// <summary>
    /// Frames left in each channel's start wait. playLoadSe sets it, Update counts it down, and
    /// checkPlayingSe reads it.
    /// </summary>
    int[] playSetWait = new int[seChannelMax];

    /// <summary>
    /// Plays an effect on the channel its category selects. Fanfare, recover and nature effects
    /// always go to their own channel, replacing what plays there. Other effects restart on the
    /// pool channel already playing them unless _overlap is set; otherwise they take the first idle
    /// pool channel, and with none idle the request is dropped without notice.
    /// </summary>
    public void playSE ( _SOUND_SE _se, bool _loop = false, bool _overlap = false, int _delayFrame = 3 )
    {
        int playch = -1;
        if ( _se == _SOUND_SE._SOUND_SE_NONE )
        {
            return;
        }
        // A fanfare or ducking effect always uses channel 0.
        if ( seType[( int )_se] == _SOUND_SE_TYPE._SE_FANFARE || seType[( int )_se] == _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN )
        {
            // No stop comes first: loadSe releases the previous on-demand clip if the id differs,
            // and Play replaces the sound. The default wait of 3 is used here rather than
            // _delayFrame.
            playLoadSe ( _SOUND_SE_CHANNEL._SE_CHANNEL_FANFARE, _se, _loop );
        }
        else if ( seType[( int )_se] == _SOUND_SE_TYPE._SE_RECOVER )
        {
            playLoadSe ( _SOUND_SE_CHANNEL._SE_CHANNEL_RECOVER, _se, _loop );
        }
        else if ( seType[( int )_se] == _SOUND_SE_TYPE._SE_NATURE )
        {
            playLoadSe ( _SOUND_SE_CHANNEL._SE_CHANNEL_NATURE, _se, _loop );
        }
        else
        {
            // Pool route: find a channel already sounding this effect.
            playch = getPlayingSeChannel ( _se );
            // Restarting in place keeps one copy of the effect. stopSeChannel unloads an on-demand
            // clip and clears loadSeId, so such an effect is fetched again before it replays,
            // while preloaded ones replay at once.
            if ( playch != -1 && !_overlap )
            {
                stopSeChannel ( playch );
                // This path does not set loadingSe, and it uses the default wait rather than
                // _delayFrame.
                playLoadSe ( ( _SOUND_SE_CHANNEL )playch, _se, _loop );
            }
            else
            {
                // Overlap was requested or no channel is playing the effect, so the lowest idle
                // channel is taken. With channels 3 and 4 busy and 5 idle, channel 5 is chosen.
                for ( int ch = (int)_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; ch < channelSe.Length; ch++ )
                {
                    // Idle means not playing and not waiting for a load. A channel whose clip has
                    // finished counts as idle even though its clip is still loaded.
                    if ( !channelSe[ch].isPlaying && !loadingSe[ch] )
                    {
                        // A clip still held by another channel stays loaded.
                        if ( isSeLoadedOnOtherChannel ( loadSeId[ch], ch ) )
                        {
                            // Clearing loadSeId makes the following stopSeChannel see NONE, so
                            // checkUnloadSe returns false and the shared slot in seClip is left in
                            // place.
                            loadSeId[ch] = _SOUND_SE._SOUND_SE_NONE;
                        }
                        // Releases this channel's own previous clip if it is on demand, and resets
                        // its state including loadingSe, so the flag can only be set after this
                        // call.
                        stopSeChannel ( ch );
                        // Marks the channel busy while an asynchronous load may be pending.
                        // playLoadSe's callback clears it.
                        loadingSe[ch] = true;
                        playLoadSe ( ( _SOUND_SE_CHANNEL )ch, _se, _loop, _delayFrame );
                        // Only one channel is claimed per call.
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True if the effect started on a pool channel within its wait frames and is still playing.
    /// With a wait of 3, it stays true until Update has counted down three frames.
    /// </summary>
    private bool checkPlayingSe ( _SOUND_SE _se )
    {
        for ( int ch = (int)_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; ch < channelSe.Length; ch++ )
        {
            if ( playSeId[ch] == _se && playSetWait[ch] > 0 && channelSe[ch].isPlaying )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the lowest pool channel that is playing _se, or -1. Dedicated channels are not
    /// searched, so fanfare, recover and nature effects always give -1.
    /// </summary>
    private int getPlayingSeChannel ( _SOUND_SE _se )
    {
        for ( int ch = (int)_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; ch < channelSe.Length; ch++ )
        {
            if ( playSeId[ch] == _se && channelSe[ch].isPlaying )
            {
                return ch;
            }
        }
        return -1;
    }

    /// <summary>
    /// Loads the effect for a channel through loadSe and starts it in the callback. The callback
    /// runs at once when the clip is already marked loaded or preloaded, and otherwise after an
    /// asynchronous load.
    /// </summary>
    private void playLoadSe ( _SOUND_SE_CHANNEL _channcel, _SOUND_SE _se, bool _loop, int _wait = 3 )
    {
        // The callback reads seClip by id when it runs, so it sees whatever the slot holds at that
        // moment.
        loadSe ( _se, _channcel,() =>
       {
           if ( seClip[( int )_se] != null )
           {
               // The loading flag is cleared whether or not a clip arrived. With a null clip
               // nothing plays.
               loadingSe[( int )_channcel] = false;
               // Loop is reset before each start so a previous looping effect does not carry over
               // to a one-shot one.
               channelSe[( int )_channcel].loop = false;
               // playSeLoop is set but never cleared here; the stop methods clear it.
               if ( _loop )
               {
                   playSeLoop[( int )_channcel] = true;
                   channelSe[( int )_channcel].loop = true;
               }
               channelSe[( int )_channcel].clip = seClip[( int )_se];
               channelSe[( int )_channcel].Play ();
               // Recorded only here, on an actual start, which is what getPlayingSeChannel and
               // SetTimeSE match against.
               playSeId[( int )_channcel] = _se;
               // Starts the frame countdown that Update runs down and checkPlayingSe reads.
               playSetWait[( int )_channcel] = _wait;

               // Only the ducking category turns on bgmVolDown, and only once its clip has
               // started, so a load that yields no clip never lowers the music.
               if ( seType[( int )_se] == _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN )
               {
                   bgmVolDown = true;
               }
           }
           else
           {
               loadingSe[( int )_channcel] = false;
           }
       } );
    }

    /// <summary>
    /// True for the categories loaded on demand and released after use: fanfare, ducking fanfare,
    /// nature and unload. False for NONE and for normal, battle and recover effects, whose clips
    /// come from the preload methods.
    /// </summary>
    private bool checkUnloadSe ( _SOUND_SE _se )
    {
        if ( _se == _SOUND_SE._SOUND_SE_NONE )
        {
            return false;
        }

        if ( seType[( int )_se] == _SOUND_SE_TYPE._SE_FANFARE
          || seType[( int )_se] == _SOUND_SE_TYPE._SE_FANFARE_BGM_DOWN
          || seType[( int )_se] == _SOUND_SE_TYPE._SE_NATURE
          || seType[( int )_se] == _SOUND_SE_TYPE._SE_UNLOAD )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Makes _se the channel's loaded effect, then invokes loadEnd. On-demand categories are
    /// fetched from "Sound/" plus the file name. Preloaded ones are only marked, so loadEnd finds
    /// seClip filled or null depending on whether preloading has finished.
    /// </summary>
    private void loadSe ( _SOUND_SE _se, _SOUND_SE_CHANNEL _channel, Action loadEnd )
    {
        // The same effect is already marked on this channel, so nothing loads and the callback
        // runs immediately.
        if ( loadSeId[( int )_channel] == _se )
        {
            loadEnd.Invoke ();
            return;
        }
        //読込済みのSEをアンロード
        if ( loadSeId[( int )_channel] != _SOUND_SE._SOUND_SE_NONE )
        {
            // The previous effect is released only for on-demand categories, so preloaded clips
            // survive a channel switching effects.
            if ( checkUnloadSe ( loadSeId[( int )_channel] ) )
            {
                unloadSe ( loadSeId[( int )_channel] );
            }
            // Reset before the new load, so while an asynchronous load is pending the channel is
            // marked as holding nothing.
            loadSeId[( int )_channel] = _SOUND_SE._SOUND_SE_NONE;
        }

        //読込
        if ( checkUnloadSe ( _se ) )
        {

            // The callback fills the shared slot, marks the channel, then lets playLoadSe start
            // playback. If the loaded object is not an AudioClip, the cast gives null, the slot
            // stays empty and nothing plays.
            StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + seFileName[( int )_se], seFileName[( int )_se], ( UnityEngine.Object x ) =>
             {
                 seClip[( int )_se] = x as AudioClip;
                 loadSeId[( int )_channel] = _se;
                 loadEnd.Invoke ();
             } ) );
        }
        else
        {
            // Preloaded categories are marked loaded without any load, so playback depends on
            // loadSeAll or loadBattleSe having filled seClip.
            loadSeId[( int )_channel] = _se;
            loadEnd.Invoke ();
        }
    }

    /// <summary>
    /// Releases one effect's clip and empties its slot; NONE and already-empty slots are ignored.
    /// Because the slot is shared, every channel marked with this id loses the clip.
    /// </summary>
    private void unloadSe ( _SOUND_SE _se )
    {
        if ( _se == _SOUND_SE._SOUND_SE_NONE )
        {
            return;
        }
        if ( seClip[( int )_se] != null )
        {
            AssetManager.UnLoad ( seClip[( int )_se] );
            // Nulling the slot lets the preload methods, which skip filled slots, load it again
            // later.
            seClip[( int )_se] = null;
            Debug.Log ( "SE_TYPE:" + seType[( int )_se] + " SE_ID:" + _se );
        }
    }

    /// <summary>
    /// Releases the main music clip through Resources.UnloadAsset, matching the Resources.Load used
    /// for the loading track, and forgets it. The music sources and the loaded-track marker are not
    /// touched.
    /// </summary>
    public void UnLoadResourceBgmMainClip ()
    {
        UnityEngine.Resources.UnloadAsset ( bgmMainClip );
        bgmMainClip = null;
    }

    /// <summary>
    /// Starts one asynchronous load for each normal effect whose slot is empty. The loads finish
    /// later, so normal effects played before their callback runs stay silent.
    /// </summary>
    public void loadSeAll ()
    {
        for ( int i = 0; i < ( (int)_SOUND_SE._SOUND_SE_MAX ); i++ )
        {
            if ( seType[i] == _SOUND_SE_TYPE._SE_NORMAL && seClip[i] == null )
            {
                // A for-loop variable is shared by every closure created inside the loop, so the
                // index is copied first. Capturing i directly would make every callback see its
                // final value, _SOUND_SE_MAX, which is past the end of seClip.
                int loadse = i;
                StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + seFileName[i], seFileName[i], ( UnityEngine.Object x ) =>
                 {
                     seClip[loadse] = x as AudioClip;
                 } ) );
            }
        }
    }

    /// <summary>
    /// Preloads battle and recover effects whose slots are empty, the categories playSE expects to
    /// be ready in battle. Each closure copies the index for the same reason as in loadSeAll.
    /// </summary>
    public void loadBattleSe ()
    {
        for ( int i = 0; i < ( (int)_SOUND_SE._SOUND_SE_MAX ); i++ )
        {
            if ( seType[i] == _SOUND_SE_TYPE._SE_BATTLE || seType[i] == _SOUND_SE_TYPE._SE_RECOVER )
            {
                if ( seClip[i] == null )
                {
                    int loadse = i;
                    StartCoroutine ( assetManager.LoadGameObjectAsync ( "Sound/" + seFileName[i], seFileName[i], ( UnityEngine.Object x ) =>
                     {
                         seClip[loadse] = x as AudioClip;
                     } ) );
                }
            }
        }
    }

    /// <summary>
    /// Frees battle-time effects: battle, recover and nature clips are unloaded, while normal ones
    /// stay cached.
    /// </summary>
    public void releaseBattleSe ()
    {
        // Stopping every channel first detaches the clips and resets loadSeId and ducking, so no
        // channel still references a slot that is about to be emptied.
        stopAllSE ();
        for ( int i = 0; i < ( (int)_SOUND_SE._SOUND_SE_MAX ); i++ )
        {
            // Nature clips are included here although playSE loads them on demand, so one left on
            // channel 2 is freed as well.
            if ( seType[i] == _SOUND_SE_TYPE._SE_BATTLE || seType[i] == _SOUND_SE_TYPE._SE_RECOVER || seType[i] == _SOUND_SE_TYPE._SE_NATURE )
            {
                unloadSe ( ( _SOUND_SE )i );
            }
        }
    }

    /// <summary>
    /// Reads the saved BGM option: 1 means on and any other value mutes. Volume is reset to 1.0
    /// either way, while the fade values are left as they were.
    /// </summary>
    public void changeBGMSetting ()
    {
        // ClientDataMgr supplies the stored option value for music.
        int isCheck = ClientDataMgr.GetClientData ( ClientDataMgr.DATA_ID.OPTION_BGM );

        if ( isCheck == 1 )
        {
            settingBGM ( false, 1.0f );
        }
        else
        {
            settingBGM ( true, 1.0f );
        }

    }

    /// <summary>
    /// Same rule for effects, but it goes through Instance, so on a second manager it would change
    /// the singleton's channels rather than its own.
    /// </summary>
    public void changeSESetting ()
    {
        int isCheck = ClientDataMgr.GetClientData ( ClientDataMgr.DATA_ID.OPTION_SE );

        if ( isCheck == 1 )
        {
            Instance.settingSE ( false, 1.0f );
        }
        else
        {
            Instance.settingSE ( true, 1.0f );
        }
    }
    //SEの再生位置を変更する

    public void SetTimeSE ( GameSoundManager._SOUND_SE _se, float time )
    {
        // Moves the playback position, in seconds, on every pool channel whose last effect is _se,
        // including channels where it has already finished.
        for ( int i = (int)_SOUND_SE_CHANNEL._SE_CHANNEL_NORMAL; i < channelSe.Length; i++ )
        {
            if ( playSeId[i] == _se )
            {
                channelSe[i].time = time;
            }
        }
    }

    // _seが再生中であればTrue
    public bool IsPlayingSE ( GameSoundManager._SOUND_SE _se )
    {
        int playch = -1;
        // Only pool channels are searched, so effects on the dedicated channels always report
        // false.
        playch = getPlayingSeChannel ( _se );

        // getPlayingSeChannel already requires isPlaying, so any channel it finds reports true
        // here.
        if ( playch >= 0 )
        {
            if ( playch < channelSe.Length )
            {
                return channelSe[playch].isPlaying;
            }
        }
        return false;
    }
    // _seを止める
    public void StopSE ( GameSoundManager._SOUND_SE _se )
    {
        int playch = -1;
        // Only the first pool channel playing _se is stopped; overlapped copies on other channels
        // continue.
        playch = getPlayingSeChannel ( _se );

        if ( playch >= 0 )
        {
            if ( playch < channelSe.Length )
            {
                // Only the source is stopped. The clip, loadSeId and playSeId stay, so the clip
                // remains loaded until the channel is reused or stopped through stopSeChannel.
                channelSe[playch].Stop ();
            }
        }
    }
}
