/*
 * Keeps the game's shared state in one MonoBehaviour that survives scene loads. It holds the
 * enumerations for skills, tribes, effects, enemy AI and maps, the user-data objects, and the
 * master-data tables. Loader code fills each table through a clear/add pair, and the get methods
 * read it back. Some getters fall back to SqlMgr queries and cache what they build. The
 * skill-mixer methods combine user monsters with action-skill master rows to choose fodder and
 * compute success rates. Update advances the client-side timers every frame. The download path
 * asks APIAgent for asset info, then runs coroutines that fetch each file with WWW, save it
 * through AssetManager and record its version, retrying through dialogs on failure.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Other code reaches this component through the static Instance property, and Awake keeps only one
/// tagged copy alive. Every table and user-data field therefore lives as long as the first manager
/// does.
/// </summary>
public class masterDataManager : MonoBehaviour
{
	/// <summary>
	/// Each member has an explicit value, so casting a stored int gives the matching member
	/// directly; 0 means no bomb. Reordering the members would not change their numbers.
	/// </summary>
	public enum SKILL_BOM_TYPE
	{
		SKILL_BOM_TYPE_NONE = 0,					//なし
		SKILL_BOM_TYPE_LINE_VAR = 1,				//縦
		SKILL_BOM_TYPE_LINE_HOR = 2,				//横
		SKILL_BOM_TYPE_SPECIAL = 3,					//特殊盤
		SKILL_BOM_TYPE_RAINBOW = 4,					//虹
		SKILL_BOM_TYPE_RANDOM = 5,					//ランダム
	};

	/// <summary>
	/// Explicit values run from 0 to 5. An int outside that range still casts without error but
	/// matches no named member.
	/// </summary>
	public enum SKILL_TARGET
	{
		SKILL_TARGET_NONE = 0,						//なし
		SKILL_TARGET_SINGLE_ENEMY = 1,				//対敵単体
		SKILL_TARGET_ALL_ENEMY = 2,					//対敵全体
		SKILL_TARGET_ALL_ALLY = 3,					//対味方全体
		SKILL_TARGET_MYSELF = 4,					//自分
		SKILL_TARGET_ALLY_NEXT = 5,					//次の味方
	};

	/// <summary>
	/// The values pick which stats a skill reads. Values 1 to 7 combine HP, attack and magic in
	/// every mix, and 8 to 13 are fixed or special rules.
	/// </summary>
	public enum SKILL_TYPE
	{
		SKILL_TYPE_NONE = 0,						//なし
		SKILL_TYPE_HP = 1,							//相手のHP参照
		SKILL_TYPE_ATK = 2,							//相手の攻撃力参照
		SKILL_TYPE_MAG = 3,							//相手の魔法力参照
		SKILL_TYPE_HP_ATK = 4,						//相手のHPと攻撃力参照
		SKILL_TYPE_HP_MAG = 5,						//相手のHPと魔法力参照
		SKILL_TYPE_ATK_MAG = 6,						//相手の攻撃力と魔法力参照
		SKILL_TYPE_HP_ATK_MAG = 7,					//相手のHPと攻撃力と魔法力参照
		SKILL_TYPE_FIXED_VALUE = 8,					//固定数値
		SKILL_TYPE_FIXED_MAGNIFICATION = 9,			//固定倍率
		SKILL_TYPE_ATK_ALL = 10,					//全体攻撃力参照
		SKILL_TYPE_MAG_ALL = 11,					//全体魔力参照
		SKILL_TYPE_ENEMY_HP_MAGNIFICATION = 12,		//対象のHPの割合に応じて倍率変動
		SKILL_TYPE_DEF  = 13,                       //防御力参照
	};

	/// <summary>
	/// These values select how a skill grows per level. Value 2 depends on a second setting named
	/// in its own comment.
	/// </summary>
	public enum SKILL_LEVEL_GROW
	{
		SKILL_LEVEL_GROW_NONE = 0,					//なし
		SKILL_LEVEL_GROW_CHARGE_TURN_DECREASE = 1,	//貯め時間減少
		SKILL_LEVEL_GROW_SKILL_EFFECT_INCREASE = 2,	//効果増加(SKILL_LEVEL_GROW_DEP_TYPE見る)
		SKILL_LEVEL_GROW_CONTINUATION_TURN_INCREASE = 3,	//継続時間増加
		SKILL_LEVEL_GROW_MULTIPLE1= 4,				//窃盗の王：小盗
		SKILL_LEVEL_GROW_MULTIPLE2 = 5,				//窃盗の王：強盗
		SKILL_LEVEL_GROW_MULTIPLE3 = 6,				//窃盗の王：大盗
	};

	/// <summary>
	/// The getter returns the same array instance, not a copy, so an index taken from a
	/// MONSTER_TRIBE cast reads the name directly.
	/// </summary>
	public String[] monsterTribeName{
		get {return _monsterTribeName;}
	}
	/// <summary>
	/// Index 0 is empty so that MONSTER_TRIBE values index this array directly. The array has one
	/// more entry than the enum.
	/// </summary>
	private String[] _monsterTribeName = {"",
		"ゴッド","デビル","ヒューマン","ビースト","アンデッド","ドラゴン","エレメント",	// 種族
		"進化用","強化用","売却用","スキル進化用","スキル進化用","限界突破用"					// 種族
	};

	/// <summary>
	/// getSkillMixerMaterialMonsterList compares Tribe against the two SKILL_POWER_UP values to
	/// move skill fodder to the front of the candidate list.
	/// </summary>
	public enum MONSTER_TRIBE
	{
		MONSTER_TRIBE_NONE = 0,						//なし
		MONSTER_TRIBE_GOD = 1,						//神
		MONSTER_TRIBE_DEVIL = 2,					//悪魔
		MONSTER_TRIBE_HUMAN = 3,					//人間
		MONSTER_TRIBE_BEAST = 4,					//獣
		MONSTER_TRIBE_UNDEAD = 5,					//アンデッド
		MONSTER_TRIBE_DRAGON = 6,					//ドラゴン
		MONSTER_TRIBE_ELEMENT = 7,					//精霊
		MONSTER_TRIBE_EVOLUTION = 8,				//進化用
		MONSTER_TRIBE_POWER_UP = 9,					//強化用
		MONSTER_TRIBE_SALE = 10,					//売却用
		MONSTER_TRIBE_SKILL_POWER_UP1 = 11,			//スキル進化用
		MONSTER_TRIBE_SKILL_POWER_UP2 = 12,			//スキル進化用
	};
	
	/// <summary>
	/// Members up to PROTECT have explicit values. Every later member is implicit, so adding,
	/// removing or moving one shifts the number of every member after it.
	/// </summary>
	public enum ACTION_SKILL_SE_ID
	{
		ACTION_SKILL_SE_ID_NONE = 0,					//なし
		ACTION_SKILL_SE_ID_FIRE_SMALL_SINGLE = 1,		//炎：単体：小	(炎サイズ : 火の粉)
		ACTION_SKILL_SE_ID_WATER_SMALL_SINGLE = 2,		//水：単体：小	(炎サイズ : 水の球)
		ACTION_SKILL_SE_ID_THUNDER_SMALL_SINGLE = 3,	//雷：単体：小	(炎サイズ : 電気の玉)
		ACTION_SKILL_SE_ID_LIGHT_SMALL_SINGLE = 4,		//光：単体：小	(炎サイズ : 光の球)
		ACTION_SKILL_SE_ID_DARK_SMALL_SINGLE = 5,		//闇：単体：小	(炎サイズ : 闇の球)
		ACTION_SKILL_SE_ID_FIRE_SINGLE = 6,				//炎：単体：中	(炎サイズ : 小)
		ACTION_SKILL_SE_ID_WATER_SINGLE = 7,			//水：単体：中	(炎サイズ : 小)
		ACTION_SKILL_SE_ID_THUNDER_SINGLE = 8,			//雷：単体：中	(炎サイズ : 小)
		ACTION_SKILL_SE_ID_LIGHT_SINGLE = 9,			//光：単体：中	(炎サイズ : 小)
		ACTION_SKILL_SE_ID_DARK_SINGLE = 10,			//闇：単体：中	(炎サイズ : 小)
		ACTION_SKILL_SE_ID_FIRE_HIGH_SINGLE = 11,		//炎：単体：強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_WATER_HIGH_SINGLE = 12,		//水：単体：強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_THUNDER_HIGH_SINGLE = 13,	//雷：単体：強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_LIGHT_HIGH_SINGLE = 14,		//光：単体：強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_DARK_HIGH_SINGLE = 15,		//闇：単体：強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_FIRE_MEGA_SINGLE = 16,		//炎：単体：超強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_WATER_MEGA_SINGLE = 17,		//水：単体：超強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_THUNDER_MEGA_SINGLE = 18,	//雷：単体：超強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_LIGHT_MEGA_SINGLE = 19,		//光：単体：超強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_DARK_MEGA_SINGLE = 20,		//闇：単体：超強	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_FIRE_GIGA_SINGLE = 21,		//炎：単体：極大	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_WATER_GIGA_SINGLE = 22,		//水：単体：極大	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_THUNDER_GIGA_SINGLE = 23,	//雷：単体：極大	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_LIGHT_GIGA_SINGLE = 24,		//光：単体：極大	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_DARK_GIGA_SINGLE = 25,		//闇：単体：極大	(炎サイズ : 中)
		ACTION_SKILL_SE_ID_FIRE_EX_SINGLE = 26,			//炎：単体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_WATER_EX_SINGLE = 27,		//水：単体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_THUNDER_EX_SINGLE = 28,		//雷：単体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_LIGHT_EX_SINGLE = 29,		//光：単体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_DARK_EX_SINGLE = 30,			//闇：単体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_FIRE_GRAND_SINGLE = 31,		//炎：単体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_WATER_GRAND_SINGLE = 32,		//水：単体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_THUNDER_GRAND_SINGLE = 33,	//雷：単体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_LIGHT_GRAND_SINGLE = 34,		//光：単体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_DARK_GRAND_SINGLE = 35,		//闇：単体：極大	(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_FIRE_SMALL_ALL = 36,			//炎：全体：小	(炎サイズ : 大②)
		ACTION_SKILL_SE_ID_WATER_SMALL_ALL = 37,		//水：全体：小	(炎サイズ : 大②)
		ACTION_SKILL_SE_ID_THUNDER_SMALL_ALL = 38,		//雷：全体：小	(炎サイズ : 大②)
		ACTION_SKILL_SE_ID_LIGHT_SMALL_ALL = 39,		//光：全体：小	(炎サイズ : 大②)
		ACTION_SKILL_SE_ID_DARK_SMALL_ALL = 40,			//闇：全体：小	(炎サイズ : 大②)
		ACTION_SKILL_SE_ID_FIRE_ALL = 41,				//炎：全体：中	(炎サイズ : 全体：小)
		ACTION_SKILL_SE_ID_WATER_ALL = 42,				//水：全体：中	(炎サイズ : 全体：小)
		ACTION_SKILL_SE_ID_THUNDER_ALL = 43,			//雷：全体：中	(炎サイズ : 全体：小)
		ACTION_SKILL_SE_ID_LIGHT_ALL = 44,				//光：全体：中	(炎サイズ : 全体：小)
		ACTION_SKILL_SE_ID_DARK_ALL = 45,				//闇：全体：中	(炎サイズ : 全体：小)
		ACTION_SKILL_SE_ID_FIRE_HIGH_ALL = 46,			//炎：全体：強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_WATER_HIGH_ALL = 47,			//水：全体：強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_THUNDER_HIGH_ALL = 48,		//雷：全体：強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_LIGHT_HIGH_ALL = 49,			//光：全体：強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_DARK_HIGH_ALL = 50,			//闇：全体：強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_FIRE_MEGA_ALL = 51,			//炎：全体：超強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_WATER_MEGA_ALL = 52,			//水：全体：超強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_THUNDER_MEGA_ALL = 53,		//雷：全体：超強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_LIGHT_MEGA_ALL = 54,			//光：全体：超強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_DARK_MEGA_ALL = 55,			//闇：全体：超強	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_FIRE_GIGA_ALL = 56,			//炎：全体：極大	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_WATER_GIGA_ALL = 57,			//水：全体：極大	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_THUNDER_GIGA_ALL = 58,		//雷：全体：極大	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_LIGHT_GIGA_ALL = 59,			//光：全体：極大	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_DARK_GIGA_ALL = 60,			//闇：全体：極大	(炎サイズ : 全体：中)
		ACTION_SKILL_SE_ID_FIRE_EX_ALL = 61,			//炎：全体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_WATER_EX_ALL = 62,			//水：全体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_THUNDER_EX_ALL = 63,			//雷：全体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_LIGHT_EX_ALL = 64,			//光：全体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_DARK_EX_ALL = 65,			//闇：全体：極大	(炎サイズ : 大)
		ACTION_SKILL_SE_ID_FIRE_GRAND_ALL = 66,			//炎：全体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_WATER_GRAND_ALL = 67,		//水：全体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_THUNDER_GRAND_ALL = 68,		//雷：全体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_LIGHT_GRAND_ALL = 69,		//光：全体：極大　(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_DARK_GRAND_ALL = 70,			//闇：全体：極大	(炎サイズ : 大①)
		ACTION_SKILL_SE_ID_HEAL_SMALL = 71,
		ACTION_SKILL_SE_ID_HEAL = 72,
		ACTION_SKILL_SE_ID_HEAL_HIGH = 73,
		ACTION_SKILL_SE_ID_HEAL_MEGA = 74,
		ACTION_SKILL_SE_ID_HEAL_GIGA = 75,
		ACTION_SKILL_SE_ID_HEAL_EX = 76,
		ACTION_SKILL_SE_ID_HEAL_GRAND = 77,
		ACTION_SKILL_SE_ID_BOOST = 78,
		ACTION_SKILL_SE_ID_SSR_BOOST = 79,
		ACTION_SKILL_SE_ID_PROTECT = 80,
		/// <summary>
		/// Implicit numbering starts here. This member is 81, FULL_MOON_PARTY is 95, and the block
		/// after it runs on from 96.
		/// </summary>
		ACTION_SKILL_SE_ID_DRAIN_SINGLE,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE1_SINGLE,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE2_SINGLE, 
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE3_SINGLE,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE4_SINGLE, 
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE5_SINGLE,
		ACTION_SKILL_SE_ID_DRAIN_ALL,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE1_ALL,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE2_ALL, 
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE3_ALL,
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE4_ALL, 
		ACTION_SKILL_SE_ID_DRAIN_ATTRIBUTE5_ALL,
		ACTION_SKILL_SE_ID_TIME_TRICK, 
		ACTION_SKILL_SE_ID_QUICK_BOOST,
		ACTION_SKILL_SE_ID_FULL_MOON_PARTY,
		//TDB-1311
		ACTION_SKILL_SE_ID_FIRE_DRAIN_01S,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_02S,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_03S,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_07S,
		ACTION_SKILL_SE_ID_WATER_DRAIN_01S,
		ACTION_SKILL_SE_ID_WATER_DRAIN_02S,
		ACTION_SKILL_SE_ID_WATER_DRAIN_03S,
		ACTION_SKILL_SE_ID_WATER_DRAIN_07S,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_01S,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_02S,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_03S,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_07S,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_01S,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_02S,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_03S,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_07S,
		ACTION_SKILL_SE_ID_DARK_DRAIN_01S,
		ACTION_SKILL_SE_ID_DARK_DRAIN_02S,
		ACTION_SKILL_SE_ID_DARK_DRAIN_03S,
		ACTION_SKILL_SE_ID_DARK_DRAIN_07S,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_01A,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_02A,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_03A,
		ACTION_SKILL_SE_ID_FIRE_DRAIN_07A,
		ACTION_SKILL_SE_ID_WATER_DRAIN_01A,
		ACTION_SKILL_SE_ID_WATER_DRAIN_02A,
		ACTION_SKILL_SE_ID_WATER_DRAIN_03A,
		ACTION_SKILL_SE_ID_WATER_DRAIN_07A,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_01A,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_02A,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_03A,
		ACTION_SKILL_SE_ID_THUNDER_DRAIN_07A,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_01A,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_02A,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_03A,
		ACTION_SKILL_SE_ID_LIGHT_DRAIN_07A,
		ACTION_SKILL_SE_ID_DARK_DRAIN_01A,
		ACTION_SKILL_SE_ID_DARK_DRAIN_02A,
		ACTION_SKILL_SE_ID_DARK_DRAIN_03A,
		ACTION_SKILL_SE_ID_DARK_DRAIN_07A,
		ACTION_SKILL_SE_ID_BOOST_FIRE_01,
		ACTION_SKILL_SE_ID_BOOST_FIRE_02,
		ACTION_SKILL_SE_ID_BOOST_FIRE_03,
		ACTION_SKILL_SE_ID_BOOST_FIRE_07,
		ACTION_SKILL_SE_ID_BOOST_WATER_01,
		ACTION_SKILL_SE_ID_BOOST_WATER_02,
		ACTION_SKILL_SE_ID_BOOST_WATER_03,
		ACTION_SKILL_SE_ID_BOOST_WATER_07,
		ACTION_SKILL_SE_ID_BOOST_THUNDER_01,
		ACTION_SKILL_SE_ID_BOOST_THUNDER_02,
		ACTION_SKILL_SE_ID_BOOST_THUNDER_03,
		ACTION_SKILL_SE_ID_BOOST_THUNDER_07,
		ACTION_SKILL_SE_ID_BOOST_LIGHT_01,
		ACTION_SKILL_SE_ID_BOOST_LIGHT_02,
		ACTION_SKILL_SE_ID_BOOST_LIGHT_03,
		ACTION_SKILL_SE_ID_BOOST_LIGHT_07,
		ACTION_SKILL_SE_ID_BOOST_DARK_01,
		ACTION_SKILL_SE_ID_BOOST_DARK_02,
		ACTION_SKILL_SE_ID_BOOST_DARK_03,
		ACTION_SKILL_SE_ID_BOOST_DARK_07,
		ACTION_SKILL_SE_ID_BOOST_GOD_01,
		ACTION_SKILL_SE_ID_BOOST_GOD_02,
		ACTION_SKILL_SE_ID_BOOST_GOD_03,
		ACTION_SKILL_SE_ID_BOOST_GOD_07,
		ACTION_SKILL_SE_ID_BOOST_DEVIL_01,
		ACTION_SKILL_SE_ID_BOOST_DEVIL_02,
		ACTION_SKILL_SE_ID_BOOST_DEVIL_03,
		ACTION_SKILL_SE_ID_BOOST_DEVIL_07,
		ACTION_SKILL_SE_ID_BOOST_HUMAN_01,
		ACTION_SKILL_SE_ID_BOOST_HUMAN_02,
		ACTION_SKILL_SE_ID_BOOST_HUMAN_03,
		ACTION_SKILL_SE_ID_BOOST_HUMAN_07,
		ACTION_SKILL_SE_ID_BOOST_BEAST_01,
		ACTION_SKILL_SE_ID_BOOST_BEAST_02,
		ACTION_SKILL_SE_ID_BOOST_BEAST_03, 
		ACTION_SKILL_SE_ID_BOOST_BEAST_07,
		ACTION_SKILL_SE_ID_BOOST_DRAGON_01,
		ACTION_SKILL_SE_ID_BOOST_DRAGON_02,
		ACTION_SKILL_SE_ID_BOOST_DRAGON_03, 
		ACTION_SKILL_SE_ID_BOOST_DRAGON_07,
		ACTION_SKILL_SE_ID_BOOST_ELEMENT_01,
		ACTION_SKILL_SE_ID_BOOST_ELEMENT_02, 
		ACTION_SKILL_SE_ID_BOOST_ELEMENT_03,
		ACTION_SKILL_SE_ID_BOOST_ELEMENT_07,
		//TDB-1523
		ACTION_SKILL_SE_ID_COMMON_SHIELD_NEW02, //バリア（黄色）
		ACTION_SKILL_SE_ID_COMMON_SHIELD_NEW03, //バリア（赤色）
		ACTION_SKILL_SE_ID_LIGHT_GUNGNIR_07S, //光驚突（数値あり）
		ACTION_SKILL_SE_ID_SHORTENING_FULLMOON_04, //リジェネレーション（青色）
		ACTION_SKILL_SE_ID_COMMON_SHIELD_NEW04, //プロテクト（水色）
		ACTION_SKILL_SE_ID_DELAY_TURN_ALL_02, //スピードダウン（青色）
		ACTION_SKILL_SE_ID_ENTIRE_ATTACK_BOOST_03, //パワーアップ（赤色）
		ACTION_SKILL_SE_ID_BLACK_DRAGON_WAVE, //ブラックドラゴンウェーブ（数値なし）
		ACTION_SKILL_SE_ID_BOOST_ONE_SELF_07, //ドラゴンのパワーアップ（赤色）
		ACTION_SKILL_SE_ID_BOOST_ONE_SELF_08, //ドラゴンのスピードアップ（黄色）
		ACTION_SKILL_SE_ID_ENTIRE_ATTACK_BOOST_01, //パワーアップ（黄色）
		ACTION_SKILL_SE_ID_WATER_SINGLE_DELAY_04, //ウォーターボール弱・ディレイ（水滴）
        /// <summary>
        /// The numeric names line up with their implicit values: the member before this one is 191,
        /// so ACTION_SKILL_SE_ID_192 is 192. This holds only while the count of earlier members
        /// stays the same.
        /// </summary>
        ACTION_SKILL_SE_ID_192,
        ACTION_SKILL_SE_ID_193,
        ACTION_SKILL_SE_ID_194,
        ACTION_SKILL_SE_ID_195,
        ACTION_SKILL_SE_ID_196,
        ACTION_SKILL_SE_ID_197,
        ACTION_SKILL_SE_ID_198,
        ACTION_SKILL_SE_ID_199,
        ACTION_SKILL_SE_ID_200,
        ACTION_SKILL_SE_ID_201,
        ACTION_SKILL_SE_ID_202,
        ACTION_SKILL_SE_ID_203,
        ACTION_SKILL_SE_ID_204,
        ACTION_SKILL_SE_ID_205,
        ACTION_SKILL_SE_ID_206,
        ACTION_SKILL_SE_ID_207,
        ACTION_SKILL_SE_ID_208,
        ACTION_SKILL_SE_ID_209,
        ACTION_SKILL_SE_ID_210,
        ACTION_SKILL_SE_ID_211,
        ACTION_SKILL_SE_ID_212,
        ACTION_SKILL_SE_ID_213,
        ACTION_SKILL_SE_ID_214,
        ACTION_SKILL_SE_ID_215,
        ACTION_SKILL_SE_ID_216,
        ACTION_SKILL_SE_ID_217,
        ACTION_SKILL_SE_ID_218,
        ACTION_SKILL_SE_ID_219,
        ACTION_SKILL_SE_ID_220,
	};

    /// <summary>
    /// Returns the skill IDs of the base monster's skill category, ordered by rank as the query
    /// name states. Returns an empty array when the user monster is not found.
    /// </summary>
    public int[] getSkillMixerActionSkillRankList(int baseMonsterId)
    {
        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);
        // A missing user monster gives an empty array rather than null, so callers can loop over
        // the result without a check.
        if (baseMonsterData == null)
        {
            return new int[0];
        }

        // The rows come back in the order the query returns them, and the loop keeps that order,
        // so index 0 holds the first row.
        List<Dictionary<string, object>> recordSkills = SqlMgr.GetMonsterActionSkillRecordsWithCategoryOrderByRank(baseMonsterData.ActionSkillCategory);

        // The array is sized from the row count, so an empty category also produces an empty
        // array.
        int[] actionSkillIds = new int[recordSkills.Count];
        for (int i = 0; i < recordSkills.Count; i++)
        {
            // Each row becomes a master-data object only so its SkillID can be read. These objects
            // are not stored in actionSkillMasterDataList.
            var skill = actionSkillMasterData.makeInstance(recordSkills[i]);
            actionSkillIds[i] = skill.SkillID;
        }

        return actionSkillIds;
    }

    /// <summary>
    /// Finds the skill of the highest level in the same category as the given skill. Falls back to
    /// 1 when no record or instance comes back, so callers get a value rather than null.
    /// </summary>
    public int getSkillMixerActionSkillIDForMaxRank(int actionSkillId)
    {
        // Goes through the cache-or-query lookup, so an ID not yet cached gets added to
        // actionSkillMasterDataList as a side effect.
        actionSkillMasterData tempActionSkillMasterData = getActionSkillMasterData(actionSkillId);

        // Only the category matters here. The rank of the skill passed in does not change which
        // row comes back.
        Dictionary<string, object> recordSkills = SqlMgr.GetMonsterActionSkillRecordWithCategoryLevelMax(tempActionSkillMasterData.CategoryId);
        if (recordSkills == null)
        {
            return 1;
        }

        var skill = actionSkillMasterData.makeInstance(recordSkills);
        if (skill == null)
        {
            return 1;
        }

        return skill.SkillID;
    }

    /// <summary>
    /// True exactly when the material selection succeeds, meaning enough fodder exists to reach the
    /// target rank.
    /// </summary>
    public bool getSkillMixerActionSkillRankStatus(int monsterId, int skillId)
    {
        // Runs the whole selection of getSkillMixerSelectedMaterialMonsterStatusList and keeps
        // only whether it produced a list. The flags themselves are thrown away.
        List<bool> slectedList = getSkillMixerSelectedMaterialMonsterStatusList(monsterId, skillId);
        // ここでnull判定
        if (slectedList != null)
        {
            // Any non-null list counts, even one with every flag false.
            return true;
        }
        return false;
    }

    /// <summary>
    /// True exactly when the partial-rate selection produces a list. It uses the rate rules of
    /// getSkillMixerSelectedMaterialMonsterStatusList2.
    /// </summary>
    public bool getSkillMixerActionSkillRankStatus2(int monsterId, int skillId)
    {
        // Same test as the method above, but it runs the second selection, which allows a partial
        // rate.
        List<bool> slectedList = getSkillMixerSelectedMaterialMonsterStatusList2(monsterId, skillId);
        // ここでnull判定
        if (slectedList != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the fodder candidates for a skill upgrade. A candidate must be not in use, not the
    /// base itself, and in the same skill category. It must also not be a Nikotama monster, have a
    /// skill level at or below the base's, and carry no favourite mark.
    /// </summary>
    public List<userMonsterData> getSkillMixerMaterialMonsterList(int baseMonsterId, int skillID)
    {
        //結果用のリスト
        List<userMonsterData> resultList = new List<userMonsterData>();
        // Receives the same monsters as resultList in the same order. The split below walks this
        // list while removing from resultList.
        List<userMonsterData> candidateList = new List<userMonsterData>();

        //スキルカテゴリが同じで
        //ベースモンスターではないモンスターを探す
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);
        // Returns an empty list, never null, when the base is missing, has no skill, or is already
        // at max skill level. The null checks in the callers therefore never fire from here.
        if (baseMonsterData == null)
		{
            return resultList;
		}

        if (baseMonsterData.ActionSkillId <= 0)
        {
            return resultList;
        }

        if (baseMonsterData.IsActionSkillLevelMax)
        {
            return resultList;
        }

        // 候補となるモンスター一覧作成
        foreach (var kv in masterDataManager.Instance.userMonster.monsterDataList)
        {
            // The filters are nested, so a monster must pass all of them to be added. Moving a
            // test only changes which check fails first, not the result.
            if (!masterDataManager.Instance.userMonster.checkMonsterDataInUse(kv.Value.UserMonsterId))
            {
                 // Rules out the base itself. Without this test the base could be offered as its
                 // own fodder.
                 if (baseMonsterId != kv.Value.UserMonsterId)
                 {
                     // Fodder must share the base's skill category. That is also the only case in
                     // which getRankFromMonsterList and getRateFromMonsterList count its exp.
                     if (kv.Value.ActionSkillCategory == baseMonsterData.ActionSkillCategory)
                     {
                         if (kv.Value.IsNikotamaMonster == false)
                         {
                            //スキルランク以下で、好きマーク無しのものを集める
                            if (kv.Value.ActionSkillLevel <= baseMonsterData.ActionSkillLevel)
                            {
                                if (kv.Value.IsFavoriteFlag == 0)
                                {
                                    // A passing monster goes into both lists.
                                    resultList.Add(kv.Value);
                                    candidateList.Add(kv.Value);
                                }
                            }
                        }
                     }
                 }
            }
        }

        //スキル進化用のモンスターを先頭に並べる
        List<userMonsterData> bigResultList = new List<userMonsterData>();

        // Iterates the copy so that items can be removed from resultList without changing the
        // collection being enumerated.
        foreach(userMonsterData umData in candidateList)
        {
            // The two skill power-up tribes go to the front, sorted by ascending skill rank. All
            // other candidates follow, ordered by CompareBySkillRankAndLvAndRarity.
            if(umData.Tribe == (int)MONSTER_TRIBE.MONSTER_TRIBE_SKILL_POWER_UP1
                || umData.Tribe == (int)MONSTER_TRIBE.MONSTER_TRIBE_SKILL_POWER_UP2)
            {
                // Skill power-up monsters move to their own list.
                bigResultList.Add(umData);
                // Removing them here means they are not added a second time when resultList is
                // appended below.
                resultList.Remove(umData);
            }
        }

        //bigResultListをスキルランクでソート
        bigResultList.Sort(delegate (userMonsterData A, userMonsterData B) {
            // Subtraction comparator: a negative result puts A first, so lower ranks lead.
            // List.Sort is not stable, so monsters of equal rank may end up in any order.
            return A.ActionSkillRank - B.ActionSkillRank;
        });

        // Orders the remaining fodder by rank, level, evolution step and attribute, all ascending.
        resultList.Sort(CompareBySkillRankAndLvAndRarity);
        foreach (userMonsterData umData in resultList)
        {
            // The general fodder is appended after the power-up group, so power-up monsters always
            // come first in the returned list.
            bigResultList.Add(umData);
        }

        // The selection methods walk this list from the front in their first pass and from the
        // back in their reverse pass. The reverse pass therefore starts with the highest general
        // fodder and reaches the power-up group last.
        return bigResultList;
    }

    /// <summary>
    /// Sorts in ascending order by skill rank, then level, then evolution step, then attribute.
    /// Lower values come first, so the weakest fodder is consumed first.
    /// </summary>
    private static int CompareBySkillRankAndLvAndRarity(userMonsterData A, userMonsterData B)
    {
        //スキルランクで
        if (A.ActionSkillRank > B.ActionSkillRank)
        {
            return 1;
        }
        if (A.ActionSkillRank < B.ActionSkillRank)
        {
            return -1;
        }

        //レベルで
        if (A.Level > B.Level)
        {
            return 1;
        }
        if (A.Level < B.Level)
        {
            return -1;
        }

        //レアリティで
        if (A.EvolutionStep > B.EvolutionStep)
        {
            return 1;
        }
        if (A.EvolutionStep < B.EvolutionStep)
        {
            return -1;
        }

        //属性で
        if (A.Attribute > B.Attribute)
        {
            return 1;
        }
        if (A.Attribute < B.Attribute)
        {
            return -1;
        }
        // Returns 0 only when all four keys are equal. The sort may then place the two in either
        // order.
        return 0;
    }

    //getSkillMixerMaterialMonsterListで取得したリストから、必要な台数を算出する
    // もし必要な台数に満たない場合はnullを戻り値にセットする
    public List<bool> getSkillMixerSelectedMaterialMonsterStatusList(int baseMonsterId, int targetSkillId)
    {
        // The target's RankExp and Rank drive every threshold below, and the row is read through
        // the cache-or-query lookup.
        actionSkillMasterData targetActionSkillMasterData = masterDataManager.Instance.getActionSkillMasterData(targetSkillId);

        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);

        //ベースモンスターよりスキルランクが高い
        //編集予定不可の先に行っていたモーダル表示は削除してスキルリストをタップ不可とする
        if (targetActionSkillMasterData.Rank <= baseMonsterData.ActionSkillRank)
        {
            return null;
        }

        //ベースモンスターがスキルレベル最大値かどうか
        if (baseMonsterData.IsActionSkillLevelMax)
        {
            return null;
        }

        //必要なモンスターリスト
        List<userMonsterData> neccesaryMaterialMonsterList = getSkillMixerMaterialMonsterList(baseMonsterId, targetSkillId);
        // 素材となるモンスターがいなかったらnull戻し
        if(neccesaryMaterialMonsterList == null)
        {
            return null;
        }
        
        //有効な取りえる素材のモンスターの総取り得る経験値を検索する
        List<userMonsterData> pMaterialList = new List<userMonsterData>();
        // This method starts the sum at the base's own skill exp and compares it with the full
        // RankExp. The Status2 and Rate methods start at 0 and compare with RankExp minus the
        // base's exp instead.
        int exp = baseMonsterData.ActionSkillExp;
        bool isValid = false;
        // Counts every candidate visited, including those skipped for rank. The 30 cap therefore
        // applies to positions in the list, not to monsters actually added.
        Int32 number = 0;

        // Only the first 30 candidates are counted; the counter keeps rising past 30 so the code
        // can tell afterwards whether more than 30 existed.
        foreach (userMonsterData umData in neccesaryMaterialMonsterList)
        {
            //取り得るモンスター数が３０体を超えているか確認し、
            //超えていた場合は素材は30体となる
            number++;
            // Example: with 35 candidates, number ends at 35 and positions 31 to 35 are never
            // added. The count above 30 is what lets the reverse pass run.
            if (number > 30)
            {
                continue;
            }
            //マテリアルのスキルランクがベースのスキルランク以下かどうか確認
            if (umData.ActionSkillRank > baseMonsterData.ActionSkillRank)
            {
                // A skipped candidate has already been counted, so it still uses one of the 30
                // slots.
                continue;
            }
            //有効な経験値かどうか確認
            exp += umData.ActionSkillExp;
            // pMaterialList keeps the picks in visit order, and the trimming step later walks them
            // in the same order.
            pMaterialList.Add(umData);
            // Example: base exp 40, RankExp 100, fodder exp 30, 30, 30. The total reaches 100
            // after the second one and the loop stops there.
            if (exp >= targetActionSkillMasterData.RankExp)
            {
                // Reaching RankExp ends the pass early, so later candidates are never touched.
                isValid = true;
                break;
            }
        }

        //スキルランクの低い順で加算に失敗した場合は
        //スキルランクの高い順で再度試験を行う
        if (!isValid)
        {
            // Reaching here means the first 30 positions, without higher-ranked fodder, did not
            // reach RankExp.
            Debug.Log("isValid Low:" + isValid);
            //素材が３０体いなかったらnull戻し
            if (number <= 30)
            {
                Debug.Log("isValid End:" + isValid);
                return null;
            }
            // The first pass's picks are dropped so the reverse pass builds its own list from
            // scratch.
            pMaterialList.Clear();

            //必要な配列を機能開始時に初期化
            exp = baseMonsterData.ActionSkillExp;
            isValid = false;
            number = 0;

            // The second pass walks from the end of the sorted list, which holds the higher-ranked
            // candidates, again capped at 30. Unlike the first pass, it does not skip candidates
            // ranked above the base.
            for (int i = neccesaryMaterialMonsterList.Count - 1; i >= 0; i--)
            {
                // Indexes from the end, so the last item of the sorted list is visited first.
                userMonsterData umData = neccesaryMaterialMonsterList[i];

                //取り得るモンスター数が３０体を超えているか確認し、
                //超えていた場合は素材は30体となる
                number++;
                // The cap counts from the end of the list, so the reverse pass sees the last 30
                // positions.
                if (number > 30)
                {
                    continue;
                }

                //有効な経験値かどうか確認
                exp += umData.ActionSkillExp;
                pMaterialList.Add(umData);
                Debug.Log(exp.ToString() + " / " + targetActionSkillMasterData.RankExp.ToString());
                // Uses the same stop rule as the first pass: the base's exp plus the picks must
                // reach RankExp.
                if (exp >= targetActionSkillMasterData.RankExp)
                {
                    isValid = true;
                    break;
                }
            }

            // Both passes failed, so no selection exists and the caller receives null.
            if (!isValid)
            {
                Debug.Log("isValid High:" + isValid);
                return null;
            }
        }

        //必要なモンスター選出
        List<userMonsterData> pNeccesaryMonsterList = new List<userMonsterData>();
        // Trimming step: any picked monster whose removal still leaves the total at or above
        // RankExp is dropped. Example: total 130, RankExp 100, picks 30, 40, 60. The 30 is
        // dropped, leaving 100. The 40 would leave 60, so it stays, and so does the 60.
        int pNeccesaryAddSkillExp = exp;
        // The picks are walked in the order they were added, so earlier picks are the first
        // checked for removal.
        foreach (userMonsterData umData in pMaterialList)
        {
            if (pNeccesaryAddSkillExp - umData.ActionSkillExp >= targetActionSkillMasterData.RankExp)
            {
                pNeccesaryAddSkillExp -= umData.ActionSkillExp;
            }
            else
            {
                // A pick that cannot be dropped without falling below RankExp is kept as required
                // fodder.
                pNeccesaryMonsterList.Add(umData);
            }
        }

        // One flag per candidate in the order of getSkillMixerMaterialMonsterList, including
        // candidates past the 30 cap, which always get false.
        List<bool> pSelectedList = new List<bool>();
        // The matching is by UserMonsterId, so the returned flags line up with the order of
        // getSkillMixerMaterialMonsterList.
        for (int i = 0; i < neccesaryMaterialMonsterList.Count; i++)
        {
            bool bHit = false;
            // A linear scan per candidate, so the work grows with candidates times kept picks. At
            // most 30 picks can exist.
            foreach (userMonsterData umData in pNeccesaryMonsterList)
            {
                if (neccesaryMaterialMonsterList[i].UserMonsterId == umData.UserMonsterId)
                {
                    bHit = true;
                    break;
                }
            }
            // true marks a candidate the selection needs and false marks one it leaves out. The UI
            // can index this list in step with the candidate list.
            pSelectedList.Add(bHit);
        }

        Debug.Log("SELECT LIST COUNT1 : " + pSelectedList.Count);
        return pSelectedList;
    }

    //getSkillMixerMaterialMonsterListで取得したリストから、必要な台数を算出する
    // もし必要な台数に満たない場合はnullを戻り値にセットする
    public List<bool> getSkillMixerSelectedMaterialMonsterStatusList2(int baseMonsterId, int targetSkillId)
    {
        // Same setup as getSkillMixerSelectedMaterialMonsterStatusList. Only the sums and
        // thresholds below differ.
        actionSkillMasterData targetActionSkillMasterData = masterDataManager.Instance.getActionSkillMasterData(targetSkillId);

        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);

        //ベースモンスターよりスキルランクが高い
        //編集予定不可の先に行っていたモーダル表示は削除してスキルリストをタップ不可とする
        if (targetActionSkillMasterData.Rank <= baseMonsterData.ActionSkillRank)
        {
            return null;
        }

        //ベースモンスターがスキルレベル最大値かどうか
        if (baseMonsterData.IsActionSkillLevelMax)
        {
            return null;
        }

        //必要なモンスターリスト
        List<userMonsterData> neccesaryMaterialMonsterList = getSkillMixerMaterialMonsterList(baseMonsterId, targetSkillId);
        // 素材となるモンスターがいなかったらnull戻し
        if (neccesaryMaterialMonsterList == null)
        {
            return null;
        }

        //有効な取りえる素材のモンスターの総取り得る経験値を検索する
        List<userMonsterData> pMaterialList = new List<userMonsterData>();
        // The sum starts at 0 because this method measures fodder exp against the remaining need,
        // not against RankExp.
        int exp = 0;
        bool isValid = false;
        Int32 number = 0;

        // This loop has no early stop. It adds every eligible candidate among the first 30
        // positions.
        foreach (userMonsterData umData in neccesaryMaterialMonsterList)
        {
            //取り得るモンスター数が３０体を超えているか確認し、
            //超えていた場合は素材は30体となる
            number++;
            if (number > 30)
            {
                continue;
            }
            //マテリアルのスキルランクがベースのスキルランク以下かどうか確認
            if (umData.ActionSkillRank > baseMonsterData.ActionSkillRank)
            {
                continue;
            }
            //有効な経験値かどうか確認
            exp += umData.ActionSkillExp;
            // Candidates ranked above the base are still skipped in this pass, as in the first
            // method.
            pMaterialList.Add(umData);
        }

        //スキルランクの低い順で加算に失敗した場合は
        //スキルランクの高い順で再度試験を行う
        float eggRate = (float)exp;
        // This is the remaining need. Example: RankExp 100 with base exp 20 leaves 80.
        float bazeEggRate = (float)(targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp);
        // Example: RankExp 100, base exp 20, sum 60. The rate is 60 × 100 / 80 = 75.
        float rate = eggRate * 100.0f / bazeEggRate;
        // A sum that reaches RankExp or more does not count as valid here. It falls through to the
        // reverse pass, which only runs when there are more than 30 candidates.
        if (exp > 0 && exp < targetActionSkillMasterData.RankExp)
        {
            // A valid first pass here means the fodder covers some but not all of RankExp. The
            // rank-jump test below decides whether that partial result is allowed.
            isValid = true;
        }

        if (!isValid)
        {
            Debug.Log("isValid Low:" + isValid);
            //素材が３０体いなかったらnull戻し
            if (number <= 30)
            {
                Debug.Log("isValid End:" + isValid);
                return null;
            }
            pMaterialList.Clear();

            //必要な配列を機能開始時に初期化
            exp = 0;
            isValid = false;
            number = 0;

            // The reverse pass also has no early stop and no rank filter. It sums the last 30
            // positions.
            for (int i = neccesaryMaterialMonsterList.Count - 1; i >= 0; i--)
            {
                userMonsterData umData = neccesaryMaterialMonsterList[i];

                //取り得るモンスター数が３０体を超えているか確認し、
                //超えていた場合は素材は30体となる
                number++;
                if (number > 30)
                {
                    continue;
                }

                //有効な経験値かどうか確認
                exp += umData.ActionSkillExp;
                pMaterialList.Add(umData);
            }

            // Uses the same partial-coverage window as the first pass: more than 0 and less than
            // RankExp.
            if (exp > 0 && exp < targetActionSkillMasterData.RankExp)
            {
                isValid = true;
            }

            if (!isValid)
            {
                Debug.Log("isValid High:" + isValid);
                return null;
            }
        }

        //必要なモンスター選出
        List<userMonsterData> pNeccesaryMonsterList = new List<userMonsterData>();
        // The trimming starts from the whole fodder sum, without the base's exp.
        int pNeccesaryAddSkillExp = exp;
        foreach (userMonsterData umData in pMaterialList)
        {
            // The threshold here is the remaining exp needed (RankExp − base exp), not RankExp
            // itself.
            if (pNeccesaryAddSkillExp - umData.ActionSkillExp >= targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp)
            {
                // Example: need 80 with picks 10 and 85, summing 95. Dropping the 10 leaves 85,
                // which is still at least 80, so it goes. Dropping the 85 would leave 0, so it
                // stays.
                pNeccesaryAddSkillExp -= umData.ActionSkillExp;
            }
            else
            {
                // Kept picks become the true flags in the returned list.
                pNeccesaryMonsterList.Add(umData);
            }
        }

        // The rate is rebuilt from the trimmed sum. Example: a trimmed sum of 85 against a need of
        // 80 gives 106.25.
        eggRate = (float)pNeccesaryAddSkillExp;
        bazeEggRate = (float)(targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp);
        rate = eggRate * 100.0f / bazeEggRate;

        // When the target is two or more ranks above the base, a partial rate is not allowed. Only
        // 100% or more passes.
        if (targetActionSkillMasterData.Rank >= baseMonsterData.ActionSkillRank + 2 && rate < 100.0f)
        {
            return null;
        }


        List<bool> pSelectedList = new List<bool>();
        // The flags follow the candidate order, as in the first selection method.
        for (int i = 0; i < neccesaryMaterialMonsterList.Count; i++)
        {
            bool bHit = false;
            foreach (userMonsterData umData in pNeccesaryMonsterList)
            {
                if (neccesaryMaterialMonsterList[i].UserMonsterId == umData.UserMonsterId)
                {
                    bHit = true;
                    break;
                }
            }
            pSelectedList.Add(bHit);
        }

        Debug.Log("SELECT LIST COUNT2 : " + pSelectedList.Count);
        return pSelectedList;
    }

    /// <summary>
    /// Returns the success percentage for the fodder that would be picked. It returns 0 when the
    /// target is not above the base's rank, when the base is maxed, or when the rank jump is two or
    /// more and the rate is under 100. When the requirement is never met, it returns the partial
    /// rate from the first pass.
    /// </summary>
    public float getSkillMixerSelectedMaterialMonsterRate(int baseMonsterId, int targetSkillId)
    {
        // Same guard chain as the selection methods, but every early exit returns 0 instead of
        // null.
        actionSkillMasterData targetActionSkillMasterData = masterDataManager.Instance.getActionSkillMasterData(targetSkillId);

        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);

        //ベースモンスターよりスキルランクが高い
        //編集予定不可の先に行っていたモーダル表示は削除してスキルリストをタップ不可とする
        if (targetActionSkillMasterData.Rank <= baseMonsterData.ActionSkillRank)
        {
            return 0.0f;
        }

        //ベースモンスターがスキルレベル最大値かどうか
        if (baseMonsterData.IsActionSkillLevelMax)
        {
            return 0.0f;
        }

        //必要なモンスターリスト
        List<userMonsterData> neccesaryMaterialMonsterList = getSkillMixerMaterialMonsterList(baseMonsterId, targetSkillId);
        // 素材となるモンスターがいなかったら0を返す
        if (neccesaryMaterialMonsterList == null)
        {
            return 0.0f;
        }

        //有効な取りえる素材のモンスターの総取り得る経験値を検索する
        List<userMonsterData> pMaterialList = new List<userMonsterData>();
        // Starts at 0 and compares against RankExp minus base exp, the same measure that
        // getRateFromMonsterList uses.
        int exp = 0;
        bool isValid = false;
        Int32 number = 0;

        foreach (userMonsterData umData in neccesaryMaterialMonsterList)
        {
            //取り得るモンスター数が３０体を超えているか確認し、
            //超えていた場合は素材は30体となる
            number++;
            if (number > 30)
            {
                continue;
            }
            //マテリアルのスキルランクがベースのスキルランク以下かどうか確認
            if (umData.ActionSkillRank > baseMonsterData.ActionSkillRank)
            {
                continue;
            }
            //有効な経験値かどうか確認
            exp += umData.ActionSkillExp;
            // Higher-ranked candidates are skipped as in the other first passes, yet they still
            // take up a slot among the 30.
            pMaterialList.Add(umData);
            // The picks stop as soon as the sum covers the remaining need (RankExp − base exp).
            // Example: need 80 with fodder 30, 30, 30 stops at 90.
            if (exp >= targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp)
            {
                isValid = true;
                break;
            }
        }

        // Ints are used here, and the division below is done in float so the fraction is kept.
        int eggRate = exp;
        int bazeEggRate = targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp;
        // Example: need 80 and sum 60 gives 75.0. A sum above the need gives more than 100.
        float rate = (float)eggRate * 100.0f / (float)bazeEggRate;
		// Logs the first-pass rate before any reverse pass runs.
		Debug.Log ("AAAAA AAAAA AAAAA : " + rate);

        //スキルランクの低い順で加算に失敗した場合は
        //スキルランクの高い順で再度試験を行う
        if (!isValid)
        {
            Debug.Log("isValid Low:" + isValid);
            //素材が３０体いなかったらその時点の割合を返す
            if (number <= 30)
            {
                Debug.Log("isValid End:" + isValid);
                // Returns the partial rate of the first pass, for example 75 when 60 of a needed
                // 80 was found.
                return rate;
            }
            // The reverse pass gets a fresh pick list and counter, but the rate variable keeps its
            // first-pass value.
            pMaterialList.Clear();

            //必要な配列を機能開始時に初期化
            exp = 0;
            isValid = false;
            number = 0;

            // The reverse pass walks the last 30 positions from the end with no rank filter,
            // stopping once the need is covered.
            for (int i = neccesaryMaterialMonsterList.Count - 1; i >= 0; i--)
            {
                userMonsterData umData = neccesaryMaterialMonsterList[i];

                //取り得るモンスター数が３０体を超えているか確認し、
                //超えていた場合は素材は30体となる
                number++;
                if (number > 30)
                {
                    continue;
                }

                //有効な経験値かどうか確認
                exp += umData.ActionSkillExp;
                pMaterialList.Add(umData);
                if (exp >= targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp)
                {
                    isValid = true;
                    break;
                }
            }

            if (!isValid)
            {
                Debug.Log("isValid High:" + isValid);
                // Returns the rate from the first pass, since nothing in the reverse loop changes
                // rate.
                return rate;
            }
        }

        //必要なモンスター選出
        List<userMonsterData> pNeccesaryMonsterList = new List<userMonsterData>();
        int pNeccesaryAddSkillExp = exp;
        // The same trimming as the other methods: a pick goes when the rest still covers the need.
        foreach (userMonsterData umData in pMaterialList)
        {
            if (pNeccesaryAddSkillExp - umData.ActionSkillExp >= targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp)
            {
                pNeccesaryAddSkillExp -= umData.ActionSkillExp;
            }
            else
            {
                pNeccesaryMonsterList.Add(umData);
            }
        }

		// The rate is recomputed from the trimmed sum. Example: need 80 with picks 30, 30 and 30
		// sums to 90. Removing any one leaves 60, so all three stay, and the rate is 112.5.
		eggRate = pNeccesaryAddSkillExp;
		bazeEggRate = targetActionSkillMasterData.RankExp - baseMonsterData.ActionSkillExp;
        rate = (float)eggRate * 100.0f / (float)bazeEggRate;

		Debug.Log ("BBBBB BBBBB BBBBB : " + rate);
		// The same two-rank rule as the Status2 selection. Here a rejected rate becomes 0.
		if (targetActionSkillMasterData.Rank >= baseMonsterData.ActionSkillRank + 2 && rate < 100.0f) {
			return 0.0f;
		}

        // A rate of 100 or more means the trimmed fodder covers the remaining need.
        return rate;
    }

    /// <summary>
    /// Adds the exp of the base and of every food in the base's skill category, then walks the
    /// category's skills by rank to choose the resulting skill ID. Foods from other categories add
    /// nothing.
    /// </summary>
    public int getRankFromMonsterList(int baseMonsterId, int[] foodMonsterIDs)
    {
        // Unlike getRateFromMonsterList, this total includes the base's own skill exp.
        int pAddSkillExp = 0;
        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);
        if (baseMonsterData != null)
        {
            pAddSkillExp += baseMonsterData.ActionSkillExp;
        }



        // Every food ID is looked up once. Foods are counted however many times their ID appears
        // in the array.
        for (int i = 0; i < foodMonsterIDs.Length; i++)
        {
            // Each food ID must resolve to a user monster. A missing one would be dereferenced
            // here.
            userMonsterData foodMonsterData = masterDataManager.Instance.userMonster.getMonsterData(foodMonsterIDs[i]);
            if (foodMonsterData.ActionSkillCategory == baseMonsterData.ActionSkillCategory)
            {
                pAddSkillExp += foodMonsterData.ActionSkillExp;
            }
        }

        // Gives every skill ID in the base's category, in query order.
        int[] rankList = getSkillMixerActionSkillRankList(baseMonsterId);


        // The result starts as the base's current skill, so the method returns that skill when no
        // rank's RankExp is reached at or above it.
        int pTargetSkillID = baseMonsterData.ActionSkillId;
        int pTargetRank = baseMonsterData.ActionSkillRank;

        // Keeps the highest reachable rank. The test pTargetRank <= Rank stops the result from
        // dropping below the base's rank.
        for (int i = 0; i < rankList.Length; i++)
        {
            actionSkillMasterData t_Rasm = masterDataManager.Instance.getActionSkillMasterData(rankList[i]);
            // Example: ranks 1 to 4 with RankExp 0, 50, 100 and 250, base at rank 2, total 110.
            // Rank 1 is below the base and is ignored. Ranks 2 and 3 are reached, rank 4 is not,
            // so the rank-3 skill ID is returned.
            if (pAddSkillExp >= t_Rasm.RankExp)
            {
                if (pTargetRank <= t_Rasm.Rank)
                {
                    pTargetRank = t_Rasm.Rank;
                    pTargetSkillID = t_Rasm.SkillID;
                }
            }
        }


        // Every rank in the list is checked with no early exit, so the order of rankList does not
        // affect the result.
        return pTargetSkillID;
    }


    /// <summary>
    /// Rate for an explicit food list. The numerator is food exp from the same category only. The
    /// denominator is the target RankExp minus the base's current exp. Example: foods 50, need 100
    /// − 20 = 80, giving 62.5.
    /// </summary>
    public float getRateFromMonsterList(int baseMonsterId, int afterSkillId, int[] foodMonsterIDs)
    {
        int pAddSkillExp = 0;

        // The target skill is read through the cache-or-query lookup, so its RankExp sets the
        // denominator.
        actionSkillMasterData t_Rasm = masterDataManager.Instance.getActionSkillMasterData(afterSkillId);
        //ベースモンスターを取得
        userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterId);
     

        for (int i = 0; i < foodMonsterIDs.Length; i++)
        {
            // Each food ID is looked up in the user monster list. A food from another category
            // adds nothing to the numerator.
            userMonsterData foodMonsterData = masterDataManager.Instance.userMonster.getMonsterData(foodMonsterIDs[i]);
            if (foodMonsterData.ActionSkillCategory == baseMonsterData.ActionSkillCategory)
            {
                pAddSkillExp += foodMonsterData.ActionSkillExp;
            }
        }

        int eggRate = pAddSkillExp;
        // When the base's exp already equals RankExp the denominator is 0. Float division then
        // gives Infinity, or NaN when the foods add nothing.
        int bazeEggRate = t_Rasm.RankExp - baseMonsterData.ActionSkillExp;
        float rate = (float)eggRate * 100.0f / (float)bazeEggRate;


        return rate;
    }




    /// <summary>
    /// Value 28 has no member, so an int 28 cast to this type gives an unnamed value that no case
    /// label matches.
    /// </summary>
    public enum ACTION_SKILL_EFFECT
    {
        ACTION_SKILL_EFFECT_NONE = 0,					//なし
        ACTION_SKILL_EFFECT_DAMAGE = 1,					//ダメージ
        ACTION_SKILL_EFFECT_DEFENCE = 2,				//守備力無視ダメージ
        ACTION_SKILL_EFFECT_CREATEBOM = 3,				//爆弾生成
        ACTION_SKILL_EFFECT_ENHANCE_ATTRIBUTE = 4,		//盤面の属性1に対して有利属性に変化
        ACTION_SKILL_EFFECT_EGG_SHUFFLE = 5,			//盤面シャッフル
        ACTION_SKILL_EFFECT_HP_RECOVER = 6,				//HP回復
        ACTION_SKILL_EFFECT_HP_RECOVER_ATTRIBUTE = 7,	//指定属性卵取得でHP回復
        ACTION_SKILL_EFFECT_ENHANCE_EGG = 8,			//ランダムに5マスハートかリーフにする
        ACTION_SKILL_EFFECT_EGG_CHANGE = 9,				//自動変換設定
        ACTION_SKILL_EFFECT_EGG_BREAK = 10,				//卵を削除(属性指定)
        ACTION_SKILL_EFFECT_BOM_BURST = 11,				//爆弾起動
        ACTION_SKILL_EFFECT_ATTACK_RECOVER = 12,		//指定属性攻撃でHP回復
        ACTION_SKILL_EFFECT_ATTACK_ENEMY_TURN_UP = 13,	//指定属性攻撃で相手ディレイ
        ACTION_SKILL_EFFECT_EGG_CHANGE_ANOTHER_ATTRIBUTE = 14,	//盤面の属性1に対して指定属性に変化
        ACTION_SKILL_EFFECT_PLAYER_UNIT_CHARGE = 15,	//味方全体ゲージ増加
        ACTION_SKILL_EFFECT_BLOCK_REFRESH = 16,			//全体ランダム変化
        ACTION_SKILL_EFFECT_ERASE = 17,					//盤面消去
        ACTION_SKILL_EFFECT_BOM_DROP = 18,				//爆弾発動待機（自分の攻撃時に1ターン爆弾のダメージを肩代わり）
        ACTION_SKILL_EFFECT_ALL_ATTACK = 19,			//貯まっている属性全種攻撃
        ACTION_SKILL_EFFECT_POWER_RELEASE = 20,			//属性解放[16属性]
        ACTION_SKILL_EFFECT_THREAT = 21,				//挑発
        ACTION_SKILL_EFFECT_AGAIN = 22,					//もう一度
        ACTION_SKILL_EFFECT_MONSTER_CHANGE_RANDOM = 23,	//ランダム入れ替え
        ACTION_SKILL_EFFECT_MONSTER_CHANGE_PARTY = 24,	//自定義パーティ入れ替え
        ACTION_SKILL_EFFECT_MONSTER_CHANGE_BAHAMUT = 25,//バハムート入れ替え
        ACTION_SKILL_EFFECT_SUMMON = 26,				//味方召喚
        ACTION_SKILL_EFFECT_SACRIFICE = 27,				//捨て身
        /// <summary>
        /// Numbering resumes at 29 after the gap at 28.
        /// </summary>
        ACTION_SKILL_EFFECT_EGG_LINE_CHANGE_ATTRIBUTE = 29,		//盤面の属性に対して有利属性に変化(一列)
        ACTION_SKILL_EFFECT_TURN_PLUS_MAGIC_POWER = 30, //魔力上昇時間延長
        ACTION_SKILL_EFFECT_SKILL_ATTACK_PLUS = 31, //スキル攻撃時に攻撃力アップ効果アップ
        ACTION_SKILL_EFFECT_HP_UPPER_PLUS = 32, //HP70%以上時攻撃力、魔力アップ倍率追加
        ACTION_SKILL_EFFECT_HP_LOWER_PLUS = 33, //HP70%以下時攻撃力、魔力アップ倍率追加
        ACTION_SKILL_EFFECT_SEAL = 34, // 封印
        ACTION_SKILL_EFFECT_DAMAGE_ATTRIBUTE = 35,				//ダメージ
        ACTION_SKILL_EFFECT_BAKURETUKEN = 36,
        ACTION_SKILL_EFFECT_MAJIN_ATTACK = 37, // 魔人、四凶チェイン時攻撃力アップ（テスト用実装　データ無し、敵専スキル）
        ACTION_SKILL_EFFECT_BERSERK = 38, //自身にバーサーク付与

    };

    /// <summary>
    /// Members up to DRAIN_ATTRIBUTE5_ALL have explicit values, and from TIME_TRICK on they follow
    /// implicitly. Inserting anywhere in the implicit part renumbers everything after it.
    /// </summary>
    public enum ACTION_SKILL_EFFECT_ID
    {
        ACTION_SKILL_EFFECT_ID_NONE = 0,					//なし
        ACTION_SKILL_EFFECT_ID_FIRE_SMALL_SINGLE = 1,		//炎：単体：小	(エフェクトサイズ : 火の粉)
        ACTION_SKILL_EFFECT_ID_WATER_SMALL_SINGLE = 2,		//水：単体：小	(エフェクトサイズ : 水の球)
        ACTION_SKILL_EFFECT_ID_THUNDER_SMALL_SINGLE = 3,	//雷：単体：小	(エフェクトサイズ : 電気の玉)
        ACTION_SKILL_EFFECT_ID_LIGHT_SMALL_SINGLE = 4,		//光：単体：小	(エフェクトサイズ : 光の球)
        ACTION_SKILL_EFFECT_ID_DARK_SMALL_SINGLE = 5,		//闇：単体：小	(エフェクトサイズ : 闇の球)
        ACTION_SKILL_EFFECT_ID_FIRE_SINGLE = 6,				//炎：単体：中	(エフェクトサイズ : 小)
        ACTION_SKILL_EFFECT_ID_WATER_SINGLE = 7,			//水：単体：中	(エフェクトサイズ : 小)
        ACTION_SKILL_EFFECT_ID_THUNDER_SINGLE = 8,			//雷：単体：中	(エフェクトサイズ : 小)
        ACTION_SKILL_EFFECT_ID_LIGHT_SINGLE = 9,			//光：単体：中	(エフェクトサイズ : 小)
        ACTION_SKILL_EFFECT_ID_DARK_SINGLE = 10,			//闇：単体：中	(エフェクトサイズ : 小)
        ACTION_SKILL_EFFECT_ID_FIRE_HIGH_SINGLE = 11,		//炎：単体：強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_WATER_HIGH_SINGLE = 12,		//水：単体：強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_THUNDER_HIGH_SINGLE = 13,	//雷：単体：強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_LIGHT_HIGH_SINGLE = 14,		//光：単体：強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_DARK_HIGH_SINGLE = 15,		//闇：単体：強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_FIRE_MEGA_SINGLE = 16,		//炎：単体：超強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_WATER_MEGA_SINGLE = 17,		//水：単体：超強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_THUNDER_MEGA_SINGLE = 18,	//雷：単体：超強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_LIGHT_MEGA_SINGLE = 19,		//光：単体：超強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_DARK_MEGA_SINGLE = 20,		//闇：単体：超強	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_FIRE_GIGA_SINGLE = 21,		//炎：単体：極大	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_WATER_GIGA_SINGLE = 22,		//水：単体：極大	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_THUNDER_GIGA_SINGLE = 23,	//雷：単体：極大	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_LIGHT_GIGA_SINGLE = 24,		//光：単体：極大	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_DARK_GIGA_SINGLE = 25,		//闇：単体：極大	(エフェクトサイズ : 中)
        ACTION_SKILL_EFFECT_ID_FIRE_EX_SINGLE = 26,			//炎：単体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_WATER_EX_SINGLE = 27,		//水：単体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_THUNDER_EX_SINGLE = 28,		//雷：単体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_LIGHT_EX_SINGLE = 29,		//光：単体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_DARK_EX_SINGLE = 30,			//闇：単体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_FIRE_GRAND_SINGLE = 31,		//炎：単体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_WATER_GRAND_SINGLE = 32,		//水：単体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_THUNDER_GRAND_SINGLE = 33,	//雷：単体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_LIGHT_GRAND_SINGLE = 34,		//光：単体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_DARK_GRAND_SINGLE = 35,		//闇：単体：極大	(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_FIRE_SMALL_ALL = 36,			//炎：全体：小	(エフェクトサイズ : 大②)
        ACTION_SKILL_EFFECT_ID_WATER_SMALL_ALL = 37,		//水：全体：小	(エフェクトサイズ : 大②)
        ACTION_SKILL_EFFECT_ID_THUNDER_SMALL_ALL = 38,		//雷：全体：小	(エフェクトサイズ : 大②)
        ACTION_SKILL_EFFECT_ID_LIGHT_SMALL_ALL = 39,		//光：全体：小	(エフェクトサイズ : 大②)
        ACTION_SKILL_EFFECT_ID_DARK_SMALL_ALL = 40,			//闇：全体：小	(エフェクトサイズ : 大②)
        ACTION_SKILL_EFFECT_ID_FIRE_ALL = 41,				//炎：全体：中	(エフェクトサイズ : 全体：小)
        ACTION_SKILL_EFFECT_ID_WATER_ALL = 42,				//水：全体：中	(エフェクトサイズ : 全体：小)
        ACTION_SKILL_EFFECT_ID_THUNDER_ALL = 43,			//雷：全体：中	(エフェクトサイズ : 全体：小)
        ACTION_SKILL_EFFECT_ID_LIGHT_ALL = 44,				//光：全体：中	(エフェクトサイズ : 全体：小)
        ACTION_SKILL_EFFECT_ID_DARK_ALL = 45,				//闇：全体：中	(エフェクトサイズ : 全体：小)
        ACTION_SKILL_EFFECT_ID_FIRE_HIGH_ALL = 46,			//炎：全体：強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_WATER_HIGH_ALL = 47,			//水：全体：強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_THUNDER_HIGH_ALL = 48,		//雷：全体：強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_LIGHT_HIGH_ALL = 49,			//光：全体：強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_DARK_HIGH_ALL = 50,			//闇：全体：強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_FIRE_MEGA_ALL = 51,			//炎：全体：超強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_WATER_MEGA_ALL = 52,			//水：全体：超強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_THUNDER_MEGA_ALL = 53,		//雷：全体：超強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_LIGHT_MEGA_ALL = 54,			//光：全体：超強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_DARK_MEGA_ALL = 55,			//闇：全体：超強	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_FIRE_GIGA_ALL = 56,			//炎：全体：極大	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_WATER_GIGA_ALL = 57,			//水：全体：極大	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_THUNDER_GIGA_ALL = 58,		//雷：全体：極大	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_LIGHT_GIGA_ALL = 59,			//光：全体：極大	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_DARK_GIGA_ALL = 60,			//闇：全体：極大	(エフェクトサイズ : 全体：中)
        ACTION_SKILL_EFFECT_ID_FIRE_EX_ALL = 61,			//炎：全体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_WATER_EX_ALL = 62,			//水：全体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_THUNDER_EX_ALL = 63,			//雷：全体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_LIGHT_EX_ALL = 64,			//光：全体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_DARK_EX_ALL = 65,			//闇：全体：極大	(エフェクトサイズ : 大)
        ACTION_SKILL_EFFECT_ID_FIRE_GRAND_ALL = 66,			//炎：全体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_WATER_GRAND_ALL = 67,		//水：全体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_THUNDER_GRAND_ALL = 68,		//雷：全体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_LIGHT_GRAND_ALL = 69,		//光：全体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_DARK_GRAND_ALL = 70,			//闇：全体：極大　(エフェクトサイズ : 大①)
        ACTION_SKILL_EFFECT_ID_HEAL_SMALL = 71,
        ACTION_SKILL_EFFECT_ID_HEAL = 72,
        ACTION_SKILL_EFFECT_ID_HEAL_HIGH = 73,
        ACTION_SKILL_EFFECT_ID_HEAL_MEGA = 74,
        ACTION_SKILL_EFFECT_ID_HEAL_GIGA = 75,
        ACTION_SKILL_EFFECT_ID_HEAL_EX = 76,
        ACTION_SKILL_EFFECT_ID_HEAL_GRAND = 77,
        ACTION_SKILL_EFFECT_ID_BOOST = 78,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_ATTRIBUTE1 = 79,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_ATTRIBUTE2 = 80, 
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_ATTRIBUTE3 = 81,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_ATTRIBUTE4 = 82,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_ATTRIBUTE5 = 83,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE1 = 84,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE2 = 85,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE3 = 86,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE4 = 87,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE5 = 88,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE6 = 89,
        ACTION_SKILL_EFFECT_ID_BOOST_SSR_TRIBE7 = 90,
        ACTION_SKILL_EFFECT_ID_PROTECT = 91,
	    ACTION_SKILL_EFFECT_ID_PROTECT_SSR1 = 92,
        ACTION_SKILL_EFFECT_ID_PROTECT_SSR2 = 93,
        ACTION_SKILL_EFFECT_ID_PROTECT_SSR3 = 94,
        ACTION_SKILL_EFFECT_ID_DRAIN_SINGLE = 95,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE1_SINGLE = 96,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE2_SINGLE = 97,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE3_SINGLE = 98,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE4_SINGLE = 99,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE5_SINGLE = 100,
        ACTION_SKILL_EFFECT_ID_DRAIN_ALL = 101,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE1_ALL = 102,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE2_ALL = 103,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE3_ALL = 104,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE4_ALL = 105,
        ACTION_SKILL_EFFECT_ID_DRAIN_ATTRIBUTE5_ALL = 106,
        //TDB-1311
        ACTION_SKILL_EFFECT_ID_TIME_TRICK = 107,
        ACTION_SKILL_EFFECT_ID_QUICK_BOOST,
        ACTION_SKILL_EFFECT_ID_FULL_MOON_PARTY, 
        /// <summary>
        /// This block has seven steps per element, which sets it apart from the sound enum, where
        /// the drain block has four steps per element. Matching names between the two enums
        /// therefore do not share numbers.
        /// </summary>
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_01S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_02S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_03S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_04S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_05S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_06S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_07S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_01S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_02S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_03S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_04S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_05S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_06S,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_07S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_01S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_02S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_03S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_04S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_05S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_06S,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_07S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_01S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_02S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_03S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_04S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_05S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_06S,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_07S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_01S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_02S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_03S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_04S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_05S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_06S,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_07S,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_01A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_02A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_03A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_04A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_05A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_06A,
        ACTION_SKILL_EFFECT_ID_FIRE_DRAIN_07A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_01A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_02A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_03A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_04A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_05A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_06A,
        ACTION_SKILL_EFFECT_ID_WATER_DRAIN_07A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_01A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_02A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_03A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_04A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_05A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_06A,
        ACTION_SKILL_EFFECT_ID_THUNDER_DRAIN_07A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_01A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_02A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_03A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_04A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_05A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_06A,
        ACTION_SKILL_EFFECT_ID_LIGHT_DRAIN_07A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_01A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_02A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_03A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_04A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_05A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_06A,
        ACTION_SKILL_EFFECT_ID_DARK_DRAIN_07A,
        /// <summary>
        /// The boost block begins at 180 with seven steps per element and per tribe.
        /// </summary>
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_01,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_02,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_03,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_04,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_05,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_06,
        ACTION_SKILL_EFFECT_ID_BOOST_FIRE_07,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_01,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_02,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_03,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_04,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_05,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_06,
        ACTION_SKILL_EFFECT_ID_BOOST_WATER_07,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_01,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_02,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_03,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_04,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_05,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_06,
        ACTION_SKILL_EFFECT_ID_BOOST_THUNDER_07,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_01,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_02,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_03,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_04,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_05,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_06,
        ACTION_SKILL_EFFECT_ID_BOOST_LIGHT_07,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_01,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_02,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_03,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_04,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_05,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_06,
        ACTION_SKILL_EFFECT_ID_BOOST_DARK_07,
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_01,
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_02,
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_03,
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_GOD_07,  
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_01, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_02, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_03, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_DEVIL_07, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_01, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_02, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_03, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_HUMAN_07, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_01, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_02, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_03, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_BEAST_07, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_01, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_02, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_03, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_DRAGON_07, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_01, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_02, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_03, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_04, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_05, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_06, 
        ACTION_SKILL_EFFECT_ID_BOOST_ELEMENT_07, 
        //TDB-1523
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW02, //パワーアップ（黄色）
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW03, //プロテクト（水色）
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW04,
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW05,
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW06,
        ACTION_SKILL_EFFECT_ID_LIGHT_GUNGNIR_07S, //光驚突（数値あり）
        ACTION_SKILL_EFFECT_ID_SHORTENING_FULLMOON_04, //リジェネレーション（青色）
        ACTION_SKILL_EFFECT_ID_COMMON_SHIELD_NEW07, //プロテクト（水色）
        ACTION_SKILL_EFFECT_ID_DELAY_TURN_ALL_02, //スピードダウン（青色）
        ACTION_SKILL_EFFECT_ID_ENTIRE_ATTACK_BOOST_03, //パワーアップ（赤色）
        ACTION_SKILL_EFFECT_ID_BLACK_DRAGON_WAVE, //ブラックドラゴンウェーブ（数値なし）
        ACTION_SKILL_EFFECT_ID_BOOST_ONE_SELF_07, //ドラゴンのパワーアップ（赤色）
        ACTION_SKILL_EFFECT_ID_BOOST_ONE_SELF_08, //ドラゴンのスピードアップ（黄色）
        ACTION_SKILL_EFFECT_ID_ENTIRE_ATTACK_BOOST_01, //パワーアップ（黄色）
        ACTION_SKILL_EFFECT_ID_WATER_SINGLE_DELAY_04, //ウォーターボール弱・ディレイ（水滴）
        ACTION_SKILL_EFFECT_ID_THUNDER_BULLET_MAIN,//ゼウスのサンダーボール（#TDB-1918）
        /// <summary>
        /// The member before this one is 272, so ACTION_SKILL_EFFECT_ID_273 is 273. The name and
        /// value stay equal only while the count of earlier members does not change.
        /// </summary>
        ACTION_SKILL_EFFECT_ID_273,
        ACTION_SKILL_EFFECT_ID_274,
        ACTION_SKILL_EFFECT_ID_275,
        ACTION_SKILL_EFFECT_ID_276,
        ACTION_SKILL_EFFECT_ID_277,
        ACTION_SKILL_EFFECT_ID_278,
        ACTION_SKILL_EFFECT_ID_279,
        ACTION_SKILL_EFFECT_ID_280,
        ACTION_SKILL_EFFECT_ID_281,
        ACTION_SKILL_EFFECT_ID_282,
        ACTION_SKILL_EFFECT_ID_283,
        ACTION_SKILL_EFFECT_ID_284,
        ACTION_SKILL_EFFECT_ID_285,
        ACTION_SKILL_EFFECT_ID_286,
        ACTION_SKILL_EFFECT_ID_287,
        ACTION_SKILL_EFFECT_ID_288,
        ACTION_SKILL_EFFECT_ID_289,
        ACTION_SKILL_EFFECT_ID_290,
        ACTION_SKILL_EFFECT_ID_291,
        ACTION_SKILL_EFFECT_ID_292,
        ACTION_SKILL_EFFECT_ID_293,
        ACTION_SKILL_EFFECT_ID_294,
        ACTION_SKILL_EFFECT_ID_295,
        ACTION_SKILL_EFFECT_ID_296,
        ACTION_SKILL_EFFECT_ID_297,
        ACTION_SKILL_EFFECT_ID_298,
        ACTION_SKILL_EFFECT_ID_299,
        ACTION_SKILL_EFFECT_ID_300,

    };

	/// <summary>
	/// Numbering stops at 41 and resumes at 44, so 42 and 43 match no member.
	/// </summary>
	public enum AUTO_SKILL_EFFECT
	{
		AUTO_SKILL_EFFECT_NONE = 0,					//なし
		AUTO_SKILL_EFFECT_ENHANCE = 1,				//攻撃力
		AUTO_SKILL_EFFECT_DEFENSE = 2,				//被ダメージ軽減
		AUTO_SKILL_EFFECT_ALL_ATTACK = 3,			//対敵全体
		AUTO_SKILL_EFFECT_PENETRATION = 4,			//対象が相性有利の場合で、相性倍率大
		AUTO_SKILL_EFFECT_HP_RECOVER_EGG = 5,		//卵回復効果アップ +薬草
		AUTO_SKILL_EFFECT_DAMAGE_UP_BOM = 6,		//爆発ダメージアップ
		AUTO_SKILL_EFFECT_HP_RECOVER_BOM = 7,		//爆発回復効果アップ
		AUTO_SKILL_EFFECT_EGG_APPEAR_UP = 8,		//指定属性の卵が増加
		AUTO_SKILL_EFFECT_DAMAGE_UP_SINGLE_ATTRIBUTE = 9,	//相性無効の敵に与えるダメージアップ
		AUTO_SKILL_EFFECT_ATTACK_NO_EGG_ATTRIBUTE = 10,		//同属性の卵が盤面にないと攻撃不可
		AUTO_SKILL_EFFECT_FIRST_SKILL_CHARGE = 11,			//初のスキルのスキルゲージ開始時チャージ
		AUTO_SKILL_EFFECT_COUNTER = 12,						//カウンター
		AUTO_SKILL_EFFECT_DAMAGE_DEFENSE = 13,				//指定属性ダメージを軽減(%)
		AUTO_SKILL_EFFECT_BLOCK_DEFENSE = 14,				//コンボ数に応じて被ダメージ軽減
		AUTO_SKILL_EFFECT_CRITICAL_UP = 15,					//クリティカル率UP
		AUTO_SKILL_EFFECT_ADD_ATTACK = 16,					//追加攻撃
		AUTO_SKILL_EFFECT_GET_GOLD_UP = 17,					//獲得ゴールドアップ
		AUTO_SKILL_EFFECT_GET_EXP_UP = 18,					//獲得経験アップ
		AUTO_SKILL_EFFECT_MATERIAL_ENCOUNT_UP = 19,			//素材エンカ率アップ
		AUTO_SKILL_EFFECT_ATTACK_ATTRIBUTE_CHANGE = 20,		//攻撃属性変化
		AUTO_SKILL_EFFECT_REVIVAL = 21,						//一度のみ蘇生
		AUTO_SKILL_EFFECT_MAX_POWER = 22,					//攻撃力強化（%数値増加）
		AUTO_SKILL_EFFECT_MIN_POWER = 23,					//攻撃力強化（スキルゲージ３段階毎に増加）
		AUTO_SKILL_EFFECT_ATTRIBUTE_NUM_REFRESH = 24,		// 相性有利の敵に与えるダメージアップ
		AUTO_SKILL_EFFECT_BOM_CALL = 25,					//属性爆弾生成
		AUTO_SKILL_EFFECT_BLOCK_NUM_POWERUP = 26,			//コンボ数に応じて出現卵増加(必要コンボ数減少)
		AUTO_SKILL_EFFECT_BOSS_KILLER = 27,					//ボス属性攻撃軽減
		AUTO_SKILL_EFFECT_INSTANT_DEATH_GUARD = 28,			//一撃死防止(同属性)
		AUTO_SKILL_EFFECT_BOM_CREATE_DOUBLE = 29,			//所持している属性爆弾の数×当該属性卵生成
		AUTO_SKILL_EFFECT_ENHANCE_FROM_TARGET = 30,			//敵の素早さが高いほど自分の攻撃力がアップ
		AUTO_SKILL_EFFECT_ENEMY_DELAY = 31,					//相手のディレイ
		AUTO_SKILL_EFFECT_ANOTHER_ATTACK_ATTRIBUTE = 32,	//攻撃時対立属性時相性有利
		AUTO_SKILL_EFFECT_ENEMY_KILL_TURN_SHORTEN = 33,		//敵を倒した時スキルターンを減少
		AUTO_SKILL_EFFECT_HP_CONST_UPPER_POWER = 34,		//HPが指定％以上の時、攻撃力アップ(定額)
		AUTO_SKILL_EFFECT_HP_CONST_LOWER_POWER = 35,		//HPが指定％以下の時、攻撃力アップ(定額)
		AUTO_SKILL_EFFECT_CONTINUITY_ATTACK = 36,			//攻撃力ダウン効果、攻撃力微アップがスキル継続ターン分、敵に残る
		AUTO_SKILL_EFFECT_DRAIN_TOUCH = 37,					//赤卵触れると自身回復
		AUTO_SKILL_EFFECT_BIND_BLOCK = 38,					//相性ディスアドバンテージ状態は系統盤面拘束状態にならない
		AUTO_SKILL_EFFECT_SILENCE_BLOCK = 39,				//相性ディスアドバンテージ状態はスキル封印状態にならない
		AUTO_SKILL_EFFECT_ALL_STATUS_BLOCK = 40,			//相性ディスアドバンテージ状態はスキル封印・拘束状態にならない
		AUTO_SKILL_EFFECT_MAGIC_COUNTER = 41,
		/// <summary>
		/// The jump to 44 is explicit. Members after it count on from here one by one, up to KONJOU
		/// at 51.
		/// </summary>
		AUTO_SKILL_EFFECT_ENHANCE_BY_ATTRIBUTE = 44,		//属性で自身を強化（同種、自身を除く。だめーじ率）
		AUTO_SKILL_EFFECT_ENHANCE_BY_TRIBE = 45,			//種族で自身を強化（自身を除く。だめーじ率）
		AUTO_SKILL_EFFECT_ENHANCE_BY_ATTRIBUTE_VARIETY = 46,//属性種類数で自身を強化 (same_attributeと組み合わせて左をone_attributeに固定で使う)
		AUTO_SKILL_EFFECT_ENHANCE_BY_TRIBE_VARIETY = 47,	// 種族種類数で自身を強化 (same_tribeと組み合わせて左をone_tribeに固定で使う)
		AUTO_SKILL_EFFECT_ENHANCE_BY_CHAIN = 48,			//チェイン攻撃中、常に攻撃力アップ
		AUTO_SKILL_EFFECT_POISN_BLOCK = 49,					//毒状態防止
		AUTO_SKILL_EFFECT_ENHANCE_BY_DELETEEGG = 50,		//卵の消去状況で自身を強化(全消去の場合、さらに強化 or 消した卵の数で段階的に強化)
		AUTO_SKILL_EFFECT_KONJOU = 51,						//根性
	};

	/// <summary>
	/// Only two values exist. Any other stored int casts to an unnamed value.
	/// </summary>
	public enum AUTO_SKILL_EFFECT_TYPE
	{
		AUTO_SKILL_EFFECT_TYPE_NONE = 0,	//なし
		AUTO_SKILL_EFFECT_TYPE_HP_UP = 1,	//HP参照
	};
	
	public enum ENEMY_MOVE_TYPE
	{
		ENEMY_MOVE_TYPE_NONE = 0,	//なし
		ENEMY_MOVE_TYPE_NORMAL = 1,	//歩行系
		ENEMY_MOVE_TYPE_FLIGHT = 2,	//飛行系
		ENEMY_MOVE_TYPE_FLOATING = 3,//浮遊系
	};

	/// <summary>
	/// There is no 0 member, so a default or zero-filled field of this type matches no named
	/// pattern.
	/// </summary>
	public enum ENEMY_AI_PATTERN
	{
		ENEMY_AI_PATTERN_FIXATION = 1,		//固定
		ENEMY_AI_PATTERN_RANDOM = 2,		//ランダム
		ENEMY_AI_PATTERN_LIFE = 3,			//個別HP判定
		ENEMY_AI_PATTERN_FIRST = 4,			//１ターン目のみ
		ENEMY_AI_PATTERN_FIXATION_LOOP = 5,	//固定ループ
		ENEMY_AI_PATTERN_LIFE_LOOP = 6,		//HP個別判定ループ
	};

	/// <summary>
	/// This enum also starts at 1, so 0 is unnamed here too.
	/// </summary>
	public enum ENEMY_AI_BLOCK_PATTERN
	{
		ENEMY_AI_BLOCK_PATTERN_RANDOM = 1,		//ランダム
		ENEMY_AI_BLOCK_PATTERN_CROSS = 2,		//× 系統
		ENEMY_AI_BLOCK_PATTERN_ATTRIBUTE = 3,	//属性固定指定
		ENEMY_AI_BLOCK_PATTERN_LINE = 4,		//縦系統
	};


	/// <summary>
	/// Odd and even values from 2 to 7 pair large and small versions of the same measure: turn
	/// damage, total damage and HP.
	/// </summary>
	public enum ENEMY_AI_MULTI_TARGET_PRIORITY
	{
		ENEMY_AI_MULTI_TARGET_PRIORITY_NONE = 0,				//なし
		ENEMY_AI_MULTI_TARGET_PRIORITY_RANDOM = 1,				//ランダム
		ENEMY_AI_MULTI_TARGET_PRIORITY_TURN_DAMAGE_BIG = 2,		//そのターンに受けたダメージ大
		ENEMY_AI_MULTI_TARGET_PRIORITY_TOTAL_DAMAGE_BIG = 3,	//累計ダメージ大
		ENEMY_AI_MULTI_TARGET_PRIORITY_HP_BIG = 4,				//HP大
		ENEMY_AI_MULTI_TARGET_PRIORITY_TURN_DAMAGE_SMALL = 5,	//そのターンに受けたダメージ小
		ENEMY_AI_MULTI_TARGET_PRIORITY_TOTAL_DAMAGE_SMALL = 6,	//累計ダメージ小
		ENEMY_AI_MULTI_TARGET_PRIORITY_HP_SMALL = 7,			//HP小
	};

	public enum ENEMY_AI_POISN_DAMAGE_TYPE
	{
		ENEMY_AI_POISN_DAMAGE_TYPE_NONE = 0,			//なにもしない（状態継続）
		ENEMY_AI_POISN_DAMAGE_TYPE_MONSTER = 1,			//モンスターへのダメージ
		ENEMY_AI_POISN_DAMAGE_TYPE_PLAYER = 2,			//プレイヤーへのダメージ
	};

	public enum ENEMY_AI_TARGET
	{
		ENEMY_AI_TARGET_NONE = 0,					//なし
		ENEMY_AI_TARGET_PLAYER = 1,					//対象：プレイヤー
		ENEMY_AI_TARGET_UNIT_ALL = 2,				//対象：味方全体
		ENEMY_AI_TARGET_UNIT = 3,					//対象：味方（単体）
		ENEMY_AI_TARGET_ENEMY_ALL = 4,				//対象：敵全体
		ENEMY_AI_TARGET_ENEMY_SELF = 5,				//対象：敵（自分自身）
		ENEMY_AI_TARGET_ENEMY = 6,					//対象：敵（単体）
		ENEMY_AI_TARGET_LEADER_EXCEPTING = 7,		//対象：リーダー除くパーティメンバー
	};

	/// <summary>
	/// The values start at 1. The comments record which button image each action uses, and some
	/// actions reuse an image in another colour.
	/// </summary>
	public enum ENEMY_AI_ACT
	{
		ENEMY_AI_ACT_ATTACK = 1,							//空文字
		ENEMY_AI_ACT_ATTACK_EGG = 2,						//空文字
		ENEMY_AI_ACT_ATTACK_DMG_EGG = 3,					//画像：butten_006
		ENEMY_AI_ACT_ATTACK_CRITICAL = 4,					//画像：butten_018
		ENEMY_AI_ACT_ATTACK_CHARGE = 5,						//画像：butten_019
		ENEMY_AI_ACT_ATTACK_REPEAT = 6,						//画像：butten_020
		ENEMY_AI_ACT_ATTACK_RATIO = 7,						//画像：butten_021
		ENEMY_AI_ACT_ATTACK_RANDOM = 8,						//画像：butten_022
		ENEMY_AI_ACT_STATUS_ATK_UP = 9,						//画像：butten_012
		ENEMY_AI_ACT_STATUS_DEF_UP = 10,					//画像：butten_013
		ENEMY_AI_ACT_STATUS_ATTACK_DAMAGE_CUT = 11,			//画像：butten_014
		ENEMY_AI_ACT_STATUS_BOM_DAMAGE_CUT = 12,			//画像：butten_015
		ENEMY_AI_ACT_STATUS_INVINCIBLE = 13,				//画像：butten_016
		ENEMY_AI_ACT_RECOVER_LIFE_SELF = 14,				//画像：butten_007
		ENEMY_AI_ACT_RECOVER_LIFE_ALL = 15,					//画像：butten_008
		ENEMY_AI_ACT_EGG_BOM_CHANGE = 16,					//画像：butten_010
		ENEMY_AI_ACT_EGG_COLOR_CHANGE = 17,					//画像：butten_011
		ENEMY_AI_ACT_EGG_CHANGE_BLOCK = 18,					//画像：butten_024
		ENEMY_AI_ACT_EGG_CHANGE_SPECIALBLOCK = 19,			//画像：butten_023
		ENEMY_AI_ACT_SPECIAL_ASSIST_CANCEL = 20,			//画像：butten_017
		ENEMY_AI_ACT_SPECIAL_BIND = 21,						//画像：butten_025
		ENEMY_AI_ACT_ATTACK_EGG_LIFE = 22,					//空文字
		ENEMY_AI_ACT_ATTACK_DMG_EGG_LIFE = 23,				//空文字
		ENEMY_AI_ACT_TALK = 24,								//---
		ENEMY_AI_ACT_BARRIER_ATTACK = 25,					//画像：butten_006の色違い
		ENEMY_AI_ACT_BARRIER_SKILL = 26,					//画像：butten_006の色違い
		ENEMY_AI_ACT_SPECIAL_BIND_ATTACK = 27,				//画像：butten_025の色違い
		ENEMY_AI_ACT_SPECIAL_SILENT = 28,					//画像：butten_026
		ENEMY_AI_ACT_SPECIAL_SILENT_ATTACK = 29,			//画像：butten_026の色違い
		ENEMY_AI_ACT_EGG_COLOR_CHANGE_ATTACK = 30,			//画像：butten_011の色違い
		ENEMY_AI_ACT_EGG_CHANGE_SPECIALBLBLOCK_LINE = 31,	//画像：butten_023の色違い
		ENEMY_AI_ACT_EGG_BOM_CHANGE_ATTACK = 32,			//画像：butten_010の色違い
		ENEMY_AI_ACT_ATTACK_RATE = 33,						//攻撃：残体力割合参照
		ENEMY_AI_ACT_SPECIAL_POIZN = 34,					//画像：butten_027
		ENEMY_AI_ACT_SPECIAL_POIZN_ATTACK = 35,				//画像：butten_027の色違い
	};

    /// <summary>
    /// All values after NONE are implicit: NORMAL1 to NORMAL4 are 1 to 4, SWORD1 to SWORD5 are 21
    /// to 25, ZEUS is 26, and MAGIC1 to MAGIC3 are 27 to 29.
    /// </summary>
    public enum ENEMY_ATTACK_EFFECT_TYPE
    {
        ENEMY_ATTACK_EFFECT_TYPE_NONE = 0,
        ENEMY_ATTACK_EFFECT_TYPE_NORMAL1,
        ENEMY_ATTACK_EFFECT_TYPE_NORMAL2,
        ENEMY_ATTACK_EFFECT_TYPE_NORMAL3,
        ENEMY_ATTACK_EFFECT_TYPE_NORMAL4,
        ENEMY_ATTACK_EFFECT_TYPE_BITE1,
        ENEMY_ATTACK_EFFECT_TYPE_BITE2,
        ENEMY_ATTACK_EFFECT_TYPE_BITE3,
        ENEMY_ATTACK_EFFECT_TYPE_BITE4,
        ENEMY_ATTACK_EFFECT_TYPE_HAMMER1,
        ENEMY_ATTACK_EFFECT_TYPE_HAMMER2,
        ENEMY_ATTACK_EFFECT_TYPE_HAMMER3,
        ENEMY_ATTACK_EFFECT_TYPE_HAMMER4,
        ENEMY_ATTACK_EFFECT_TYPE_ROD1,
        ENEMY_ATTACK_EFFECT_TYPE_ROD2,
        ENEMY_ATTACK_EFFECT_TYPE_ROD3,
        ENEMY_ATTACK_EFFECT_TYPE_ROD4,
        ENEMY_ATTACK_EFFECT_TYPE_SLASH1,
        ENEMY_ATTACK_EFFECT_TYPE_SLASH2,
        ENEMY_ATTACK_EFFECT_TYPE_SLASH3,
        ENEMY_ATTACK_EFFECT_TYPE_SLASH4,
        ENEMY_ATTACK_EFFECT_TYPE_SWORD1,
        ENEMY_ATTACK_EFFECT_TYPE_SWORD2,
        ENEMY_ATTACK_EFFECT_TYPE_SWORD3,
        ENEMY_ATTACK_EFFECT_TYPE_SWORD4,
        ENEMY_ATTACK_EFFECT_TYPE_SWORD5,
        ENEMY_ATTACK_EFFECT_TYPE_ZEUS,
        ENEMY_ATTACK_EFFECT_TYPE_MAGIC1,
        ENEMY_ATTACK_EFFECT_TYPE_MAGIC2,
        ENEMY_ATTACK_EFFECT_TYPE_MAGIC3,
    };

	/// <summary>
	/// Value 0 means no sound. Values 1 to 10 select sounds whose scenes are named in the comments.
	/// </summary>
	public enum MAP_ENVIRONMENT_SOUND
	{
		MAP_ENVIRONMENT_SOUND_NONE = 0,		//なし（サウンドなし）
		MAP_ENVIRONMENT_SOUND_1 = 1,		//草原/大穴1崑崙1:アマノガワ(煩いやつ)
		MAP_ENVIRONMENT_SOUND_2 = 2,		//草原/大穴1崑崙1:アマノガワ(大人しいやつ)
		MAP_ENVIRONMENT_SOUND_3 = 3,		//草原/アイマの大森林:穏やか
		MAP_ENVIRONMENT_SOUND_4 = 4,		//雪森/アイマの大森林:曇天小雪
		MAP_ENVIRONMENT_SOUND_5 = 5,		//雨原/アヴァロン乱雨
		MAP_ENVIRONMENT_SOUND_6 = 6,		//夜落葉/陥落都市ノルン/夕焼荒野:夜
		MAP_ENVIRONMENT_SOUND_7 = 7,		//宇宙/バベルの塔
		MAP_ENVIRONMENT_SOUND_8 = 8,		//塔内/世界の頂
		MAP_ENVIRONMENT_SOUND_9 = 9,		//止水/鎮まりし亡者の宿
		MAP_ENVIRONMENT_SOUND_10 = 10,		//砦
	};

	public enum MAP_EFFECT_TYPE
	{
		MAP_EFFECT_TYPE_NONE = 0,	//なし
		MAP_EFFECT_TYPE_FLARE_1 = 1,//フレア（弱）
		MAP_EFFECT_TYPE_FLARE_2 = 2,//フレア（強）
		MAP_EFFECT_TYPE_THUNDER = 3,//落雷
	};

	/// <summary>
	/// Members 9 and 10 have no description here and are kept only as numbers.
	/// </summary>
	public enum MAP_FIELD_TYPE
	{
		MAP_FIELD_TYPE_NONE = 0,	//なし
		MAP_FIELD_TYPE_SOIL = 1,	//土
		MAP_FIELD_TYPE_SAND = 2,	//砂
		MAP_FIELD_TYPE_GRASS = 3,	//草
		MAP_FIELD_TYPE_TREE = 4,	//木の床
		MAP_FIELD_TYPE_STONE = 5,	//石
		MAP_FIELD_TYPE_MARBLE = 6,	//大理石
		MAP_FIELD_TYPE_PUDDLE = 7,	//水たまり
		MAP_FIELD_TYPE_SNOW = 8,	//雪
		MAP_FIELD_TYPE_9 = 9,
		MAP_FIELD_TYPE_10 = 10,

	};

	/// <summary>
	/// Day time is value 0, so a default-initialized field of this type reads as day time, not as a
	/// none value.
	/// </summary>
	public enum MAP_TYPE
	{
		MAP_TYPE_DAY_TIME = 0,	//昼	
		MAP_TYPE_CLOUDINESS = 1,//曇り
		MAP_TYPE_EVENING = 2,	//夕暮れ
		MAP_TYPE_NIGHT = 3,		//夜
	};

	/// <summary>
	/// Sunny is value 0, so a default field means sunny weather.
	/// </summary>
	public enum MAP_WEATHER
	{
		MAP_WEATHER_SUNNY = 0,	//晴れ
		MAP_WEATHER_RAIN = 1,	//雨
		MAP_WEATHER_SNOW = 2,	//雪
		MAP_WEATHER_FOG = 3,	//霧
		MAP_WEATHER_LIGHTNING = 4,	//雷雲
	};

	/// <summary>
	/// THUNDERHEAD is set apart from the coloured clouds. The comment notes that its background
	/// needs a separate setting.
	/// </summary>
	public enum MAP_CLOUD
	{
		MAP_CLOUD_NONE = 0,	//なし
		MAP_CLOUD_THUNDERHEAD = 1,//雷雲（雷雲の背景が特殊なので個別指定）
		MAP_CLOUD_NOMAL = 2,	//青
		MAP_CLOUD_NOMAL_PURPLE = 3,	//紫
		MAP_CLOUD_NOMAL_ORANGE = 4,	//橙
		MAP_CLOUD_NOMAL_GREEN = 5,	//緑
		MAP_CLOUD_NOMAL_YELLOW = 6,	//黄
		MAP_CLOUD_NOMAL_DARK_ORANGE = 7,//濃い橙
		MAP_CLOUD_AUROLA = 8,	//オーロラ
	};

    /// <summary>
    /// Only NONE is defined, so every puzzle skill effect stored as this type is 0 or unnamed.
    /// </summary>
    public enum PUZZLE_SKILL_EFFECT
    {
        PUZZLE_SKILL_EFFECT_NONE = 0,					//なし
    };
	/// <summary>
	/// Instance reads and sets this cache. Unity's overloaded null check also treats a destroyed
	/// manager as null, which sends the next access back to the search.
	/// </summary>
	private static masterDataManager instance;

	/// <summary>
	/// Lazily finds the scene instance on first access. If none exists, it logs and returns null,
	/// and it searches again on every later access.
	/// </summary>
	public static masterDataManager Instance
	{
		get{
			if(instance	== null)
			{
				// FindObjectOfType returns one loaded active object of the type. When Awake has
				// destroyed a duplicate, only the kept manager should remain to be found.
				instance	= (masterDataManager)FindObjectOfType(typeof(masterDataManager));


				if (instance	== null)
				{
					// The getter only logs and still returns null, so callers that dereference
					// Instance need a manager in the scene.
					Debug.Log ("masterDataManager Instance Error");
				}
			}
			return instance;
		}
	}



    /// <summary>
    /// ClearForTransferedUser sets this back to false.
    /// </summary>
    public  bool IsAreaCleared = false;

    // ユーザーデータ
    public TutorialData tutorialData = new TutorialData();
    /// <summary>
    /// Every user-data object is created with the component, so these fields start non-null.
    /// CheckBattleBackUpThenReady later swaps battleStatus and dungeonStartData for new objects.
    /// </summary>
    public userData userDataInfo = new userData();
    public UserMonster userMonster = new UserMonster();
    public PlayerFriendData userFriend = new PlayerFriendData();
    public PlayerPresentData userPresent = new PlayerPresentData();
    public PanelMissionData panelMissionData = new PanelMissionData();
    public WorldQuestData worldQuestData = new WorldQuestData();
    public ColosseumQuestData colosseumQuestData = new ColosseumQuestData();
    public BattleData battleData = new BattleData();
    public BattleStatus battleStatus = new BattleStatus();
    public ShakeData shakeData = new ShakeData();
    public GachaData gachaData = new GachaData();
    public ShopData shopData = new ShopData();
    public ProfileData profileData = new ProfileData();
    public PvpData pvpData = new PvpData();
    public CoopData coopData = new CoopData();
    public SubStoryData subStoryData = new SubStoryData();
    public SystemData systemData = new SystemData();
    public UserEtcData userEtcData = new UserEtcData();
    /// <summary>
    /// Holds m_oDictAssetBundleInfo, which IsDownloadForAssetBundleInfo reads to decide which files
    /// to fetch.
    /// </summary>
    public UserTemporary userTemporary = new UserTemporary();

    /// <summary>
    /// Regeneration timers are advanced by frame time every frame, which is why this object must
    /// persist across scenes.
    /// </summary>
    private void Update()
    {
        // 指定時間経過したら結晶力回復させる
        userDataInfo.UpdateOnClient(Time.deltaTime);
        
        // 指定時間経過したらPvPスタミナ回復させる
        pvpData.UpdateOnClient(Time.deltaTime);

        // 指定時間経過したらシェイク体力回復させる
        shakeData.UpdateOnClient(Time.deltaTime);

        // 指定時間経過したらリーグポイント回復させる
        colosseumQuestData.leagueBp.UpdateOnClient(Time.deltaTime);
		// The league timers advance with the same frame delta as the other three. All five updates
		// run every frame in this fixed order, whatever screen is open.
		colosseumQuestData.leaguePromitionLimit.UpdateOnClient(Time.deltaTime);
    }

	//201409179一連の流れが終わったタイミングで配列をクリアしてください
	public void ClearForTransferedUser()
	{
        // Only the area-cleared flag is reset. All user-data objects and master tables stay as
        // they are.
        IsAreaCleared = false;
	}

    /// <summary>
    /// The game part of the backup is stored as an empty string. Only the dungeon start settings
    /// are saved at battle start.
    /// </summary>
    public void StartBattleBackUp()
    {
        // No game state is serialized, and only the settings string carries data into the cache.
        string gameSave = string.Empty;

        // The dungeon start settings are serialized now, so a later CheckBattleBackUpThenReady can
        // rebuild them.
        string settingSave = masterDataManager.Instance.worldQuestData.dungeonStartData.GetDataString();

        // Starting the cache first gives the later UpdateBattleBackUp and EndBattleBackUp calls an
        // entry to work on.
        CacheBattleMgr.StartQuestBattle(gameSave, settingSave);
    }

    public void UpdateBattleBackUp() 
    {
        // The whole battleStatus is serialized on each call and passed to CacheBattleMgr.
        string statusSave = Instance.battleStatus.GetDataString();

        CacheBattleMgr.UpdateQuestBattle(statusSave);
    }

    public void EndBattleBackUp() 
    {
        // Ends the cached battle, so CheckQuestBattleRemaining no longer reports one, assuming
        // CacheBattleMgr clears its entry.
        CacheBattleMgr.EndQuestBattle();
    }

    /// <summary>
    /// Restores dungeon start data and battle status from the cached battle when one remains. The
    /// stored objects are replaced, not merged.
    /// </summary>
    public bool CheckBattleBackUpThenReady() 
    {
        // Without a remaining cached battle nothing is touched and the current objects stay.
        if (CacheBattleMgr.CheckQuestBattleRemaining())
        {
            string gameSave = CacheBattleMgr.GetQuestBattleGame();

            string settingSave = CacheBattleMgr.GetQuestBattleSetting();

            // A new DungeonStartData is built before loading, so no field from the old one
            // survives the restore.
            worldQuestData.dungeonStartData = new DungeonStartData();
            worldQuestData.dungeonStartData.LoadDataString(settingSave);

            string statusSave = CacheBattleMgr.GetQuestBattleStatus();

            // battleStatus is replaced too, so any reference to the old object held elsewhere no
            // longer points at the restored state.
            battleStatus = new BattleStatus();
            battleStatus.LoadDataString(statusSave);

            // true tells the caller both objects now hold the cached battle.
            return true;
        }
        
        return false;
    }


	public bool IsDailyDungeonReleased
    {
        get
        {
            // Always true, with no check.
            return true;            
        }
    }

    public bool IsEvolutionReleased
    {
        get
        {
            // Always true as well.
            return true;
        }
    }

	//TDB-827 VIP封印神殿の概念実装
    public bool IsSealDungeonReleased
    {
        get
        {
            // The server flag is checked first, and the local APIAgent value can also unlock the
            // seal dungeon without it.
            if (userEtcData.myPageStatus.IsRelease(MyPageStatus.GAME_FLAG.ENABLE_SEAL_DUNGEON))
            {
                return true;
            }

            // Any positive LocalSealDungeonType counts as unlocked.
            if (APIAgent.Instance.LocalSealDungeonType > 0)
            {
                return true;
            }

            return false;
        }
    }

    //初回限定パック購入済み状態なら真 
    //初回限定パック購入済みか否かを得る方法は、確定ダイヤ入手の有無だった時期があったので、取敢えずクライアント側でフラグを一本設置した。　基本的にIsFirstSaleDoneを指定すること。
    public bool IsFirstSaleDone
    {
        get
        {
            // Either the server flag or the local shop flag makes this true.
            if (userEtcData.myPageStatus.IsRelease(MyPageStatus.GAME_FLAG.FIRST_SALE_DONE))
            {
                return true;
            }

            if (Instance.shopData.isFirstSaleDoneOnLocal)
            {
                return true;
            }

            return false;
        }
    }

    //初回限定パック新要素印を使っていいなら真
    //取敢えずクライアント側でフラグを一本設置して取得するかPC上で完結することにした
    public bool IsMarkFirstSale()
    {
        // Once the client flag is set, the mark stays off for good.
        if (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FIRST_SALE))
        {
            return false;
        }

        if (this.IsFirstSaleDone)
        {
            // The flag is saved the first time the sale is seen as done, so later calls stop at
            // the first check without reading purchase state.
            ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_FIRST_SALE, true);
            return false;
        }

        // The mark shows while the flag is unset and the sale is not done.
        return true;
    }

    public bool IsMarkGachaNew()
    {
        // Shows the new-gacha mark until the NEW_GACHA client flag is set. This method never sets
        // it.
        if (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.NEW_GACHA))
        {
            return false;
        }

        return true;
    }

	//無限ダンジョンの解放判定
    public bool IsEndlessDungeonReleased
    {
        get
        {
			bool IsE = false;
			// Walks every user world with no early break. IsE only needs one endless-dungeon world
			// to become true.
			foreach (UserWorldData userWorld in masterDataManager.Instance.worldQuestData.userWorldDataList)
			{
				if (userWorld.IsEndlessDungeon)
				{
					IsE = true;
				}
			}
			if (IsE == false)
			{
				return false;
			}

			// Needs an endless world, plus either the server flag or the unlock-all switch.
			return userEtcData.myPageStatus.IsRelease(MyPageStatus.GAME_FLAG.ENABLE_ENDLESS_DUNGEON) || APIAgent.Instance.IsUnlockMenuAll;
		}
    }

    public bool IsReleasedWorld03Tower
    {
        get
        {
			bool IsE = false;
			foreach (UserWorldData userWorld in masterDataManager.Instance.worldQuestData.userWorldDataList)
			{
				if (userWorld.WorldId == 6)
				{
					IsE = true;
				}
			}
			if (IsE == false)
			{
				return false;
			}

			return false;
		}
    }

	//闘技場の解放判定
    public bool IsBattleColosseumReleased
    {
        get
        {
			bool IsE = false;
			// The user world list must contain world 7 before any flag is checked.
			foreach (UserWorldData userWorld in masterDataManager.Instance.worldQuestData.userWorldDataList)
			{
				if (userWorld.WorldId == 7)
				{
					IsE = true;
				}
			}
			if (IsE == false)
			{
				return false;
			}

			// The server flag is checked first, and the unlock-all switch is the fallback.
			if (userEtcData.myPageStatus.IsRelease(MyPageStatus.GAME_FLAG.ENABLE_BATTLE_COLOSSEUM))
			{
				return true;
			}

			return APIAgent.Instance.IsUnlockMenuAll;
		}
    }

	public bool IsClearedWorld01Area01
    {
        get
        {
			bool IsE = false;
			// True only when world 6 in the user list has an area 2 marked clear.
			foreach (UserWorldData userWorld in masterDataManager.Instance.worldQuestData.userWorldDataList)
			{
				if (userWorld.WorldId == 6)
				{
					foreach (UserAreaData userArea in userWorld.AreaDataList)
					{
						if (userArea.AreaId == 2 && userArea.IsClear == true )
						{
							IsE = true;
						}
					}
				}
			}
			if (IsE == false)
			{
				return false;
			}

			return true;
		}
    }
	
	
    //データ類
    public List<WorldStageMapMasterData> worldStageMapMasterDataList = new List<WorldStageMapMasterData>();

    public WorldStageMapMasterData getWorldStageMapMasterData(int _id)
    {
        // A linear scan that returns the first StageId match. A later duplicate is never returned,
        // and a miss gives null.
        for (int i = 0; i < worldStageMapMasterDataList.Count; i++)
        {
            if (worldStageMapMasterDataList[i].StageId == _id)
            {
                return worldStageMapMasterDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Only the IsUserDataValid property reads and writes this flag. The class never sets it on its
    /// own.
    /// </summary>
    private bool m_bUserDataValid = false;
    public bool IsUserDataValid
    {
        get { return m_bUserDataValid; }
        set { m_bUserDataValid = value; }
    }

    //購入したときの処理
    public void updateStarPieceAfterPurchase(string productId)
    {

        // When store purchase is on, this method changes nothing.
        if (!APIAgent.Instance.IsUseStorePurchase)
        {
            //変更処理
            int starPiece = userDataInfo.StarPiece + shopData.getProductNum(productId);
            userDataInfo.StarPiece = starPiece;          
        }
    }

    //ローカルでカケラを加算する
    public void addStarPieceOnLocal(int num)
    {
            // A negative num lowers the count. No bounds are applied here.
            int starPiece = userDataInfo.StarPiece + num;
            userDataInfo.StarPiece =starPiece;          
    }

    //アセットID指定でショップの商品IDを取得する
    public string getShopProductId(int assetId)
    {
        // Only passes the call on to shopData.getPruductId.
        return shopData.getPruductId(assetId);
    }

    // ゲームオブジェクトにデータ格納
    void Awake()
    {
        // マスターデータマネージャはゲーム全体で1つ。動作中シーン切り替わりで削除しちゃダメ
        GameObject[] gameObj = GameObject.FindGameObjectsWithTag("MasterDataManager");
        if (gameObj.Length > 1)
        {
            // Destroy takes effect later in the frame, so code in this Awake after the call still
            // runs on the duplicate.
            Destroy(this.gameObject);
        }
        else
        {
            // The surviving manager is kept across scene loads, which keeps the user data, master
            // tables and Update timers alive.
            DontDestroyOnLoad(this.gameObject);
        }
    }

    //////////////////
    // モンスターマスター
    //////////////////
    public Dictionary<int, monsterMasterData> monsterMasterDataList = new Dictionary<int, monsterMasterData>();
    public void clearMonsterMasterList()
    {
        monsterMasterDataList.Clear();
    }
    // データの追加
    public void addMonsterMasterList(monsterMasterData _data)
    {
        // Dictionary.Add throws on a MonsterId already present, so the table must be cleared
        // before reloading.
        monsterMasterDataList.Add(_data.MonsterId, _data);
    }
    // モンスターの総数
    public int getMonsterMasterDataNum()
    {
        return monsterMasterDataList.Count;
    }
    // データの取得
    public monsterMasterData getMonsterMasterData(int _id)
    {
        // Unknown IDs return null. There is no database fallback here, unlike the skill tables.
        if (monsterMasterDataList.ContainsKey(_id)) 
		{
            return monsterMasterDataList[_id];
        }
        return null;
    }
    // データの表示
    public void debugMonsterMasterListLog()
    {
    }

    //////////////////
    // 進化マスター
    //////////////////
    public List<evolutionMasterData> evolutionMasterDataList = new List<evolutionMasterData>();
    public void clearEvolutionMasterList()
    {
        evolutionMasterDataList.Clear();
    }
    // データの追加
    public void addEvolutionMasterList(evolutionMasterData _data)
    {
        evolutionMasterDataList.Add(_data);
    }
    // データの取得
    public evolutionMasterData getEvolutionMasterData(int _id)
    {
        // A linear scan by EvolutionID that returns the first match or null.
        for (int i = 0; i < evolutionMasterDataList.Count; i++)
        {
            if (evolutionMasterDataList[i].EvolutionID == _id)
            {
                return evolutionMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugEvolutionMasterListLog()
    {
    }


    //////////////////
    // 極限進化マスター
    //////////////////
    public List<evolutionUltimateMasterData> evolutionUltimateMasterDataList = new List<evolutionUltimateMasterData>();
    public void clearEvolutionUltimateMasterList()
    {
        evolutionUltimateMasterDataList.Clear();
    }
    // データの追加
    public void addEvolutionUltimateMasterList(evolutionUltimateMasterData _data)
    {
        evolutionUltimateMasterDataList.Add(_data);
    }
    // データの取得
    public evolutionUltimateMasterData getEvolutionUltimateMasterData(int _id)
    {
        // Searches by EvolutionUltimateID in the same first-match way.
        for (int i = 0; i < evolutionUltimateMasterDataList.Count; i++)
        {
            if (evolutionUltimateMasterDataList[i].EvolutionUltimateID == _id)
            {
                return evolutionUltimateMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugEvolutionUltimateMasterListLog()
    {
    }


    //////////////////
    // アクションスキルマスター
    //////////////////
    private Dictionary<int, actionSkillMasterData> actionSkillMasterDataList
	= new Dictionary<int, actionSkillMasterData>();
    public void clearActionSkillMasterList()
    {
        actionSkillMasterDataList.Clear();
    }
    // データの追加
    public void addActionSkillMasterList(actionSkillMasterData _data)
    {
        // Removing first means a reload overwrites an entry instead of throwing on the duplicate
        // key.
        if (actionSkillMasterDataList.ContainsKey(_data.SkillID)) 
		{
            actionSkillMasterDataList.Remove(_data.SkillID);
        }
        actionSkillMasterDataList.Add(_data.SkillID, _data);
    }
    // データの取得
    public actionSkillMasterData getActionSkillMasterData(int _id)
    {
        actionSkillMasterData actionSkillMasterData = null;
        // On a cache miss the row comes from SqlMgr and the built object is stored, so later calls
        // skip the query. A missing row returns null and stores nothing.
        if (actionSkillMasterDataList.ContainsKey(_id)) 
		{
            actionSkillMasterData = actionSkillMasterDataList[_id];
        }
        else
        {
            Dictionary<string, object> recordSkill = SqlMgr.GetMonsterActionSkillRecord(_id);
            if (recordSkill == null) 
			{
                return null;
            }

            actionSkillMasterData = actionSkillMasterData.makeInstance(recordSkill, true, _id);
            // The new object is cached under the requested ID, and later hits return the same
            // instance.
            actionSkillMasterDataList.Add(_id, actionSkillMasterData);
        }

        return actionSkillMasterData;
    }
    // データの取得2
    //  現在の保持レベル_location＋レベル_level
    public actionSkillMasterData checkActionSkillMasterData(int _id, int level, out int rank, out int maxRank)
    {
        // Loads the starting skill through the cache-or-query lookup, which may add it to the
        // cache.
        actionSkillMasterData tempActionSkillMasterData = getActionSkillMasterData(_id);
        if (tempActionSkillMasterData == null)
        {
            // With an unknown ID both outs are 1 and the result is null.
            rank = 1;
            maxRank = 1;
            return null;
        }

        int categoryId = tempActionSkillMasterData.CategoryId;
        // The goal rank is the starting rank plus level minus one. Example: rank 2 at level 3 aims
        // for rank 4.
        rank = tempActionSkillMasterData.Rank + level - 1;
        // maxRank starts at the skill's own rank and only grows as higher ranks of the category
        // turn up.
        maxRank = tempActionSkillMasterData.Rank;

        // Only skills already in the cache are scanned, so ranks of the category never loaded are
        // not considered.
        foreach (KeyValuePair<int, actionSkillMasterData> kv in actionSkillMasterDataList)
        {
            var actionSkillMasterData = kv.Value;
            if (actionSkillMasterData.CategoryId == categoryId)
            {
  
                if (maxRank < actionSkillMasterData.Rank)
                {
                    maxRank = actionSkillMasterData.Rank;
                }
                // Any cached skill of the category at or below the goal rank can replace the
                // result, and the last one met in enumeration order wins. Dictionary enumeration
                // order is not defined by .NET.
                if (rank >= actionSkillMasterData.Rank)
                {
                    tempActionSkillMasterData = actionSkillMasterData;
                }
            }
        }

        // rank is overwritten with the picked skill's rank, so the out value reports the chosen
        // skill, not the goal.
        rank = tempActionSkillMasterData.Rank;

        return tempActionSkillMasterData;
    }
    // データの取得（次のランク）
    public actionSkillMasterData getActionSkillMasterDataForNextRank(int _id)
    {
        actionSkillMasterData tempActionSkillMasterData = getActionSkillMasterData(_id);

        if (tempActionSkillMasterData == null)
        {
            return null;
        }

        int categoryId = tempActionSkillMasterData.CategoryId;
        // Example: a rank-3 skill asks the database for rank 4 in the same category.
        int rank = tempActionSkillMasterData.Rank + 1;

        Dictionary<string, object> recordSkills = SqlMgr.GetMonsterActionSkillRecordWithCategoryAndRank(categoryId, rank);
        if (recordSkills == null)
        {
            return null;
        }

        // The next-rank object is built fresh on each call and is not cached.
        actionSkillMasterData nexttempActionSkillMasterData = actionSkillMasterData.makeInstance(recordSkills);

        return nexttempActionSkillMasterData;
    }

    // データの表示
    public void debugActionSkillMasterListLog()
    {
    }

    //////////////////
    // オートスキルマスター
    //////////////////
    private Dictionary<int, autoSkillMasterData> autoSkillMasterDataList = new Dictionary<int, autoSkillMasterData>();
    public void clearAutoSkillMasterList()
    {
        autoSkillMasterDataList.Clear();
    }
    // データの追加
    public void addAutoSkillMasterList(autoSkillMasterData _data)
    {
        // Add throws on a duplicate SkillID, unlike addActionSkillMasterList, which replaces the
        // entry.
        autoSkillMasterDataList.Add(_data.SkillID, _data);
    }
    // データの取得
    public autoSkillMasterData getAutoSkillMasterData(int _id)
    {
        autoSkillMasterData autoSkillMasterData = null;
        // Uses the same cache-or-query pattern as action skills. A missing row returns null
        // without caching.
        if (autoSkillMasterDataList.ContainsKey(_id)) 
		{
            autoSkillMasterData = autoSkillMasterDataList[_id];
        }
        else
        {
            Dictionary<string, object> recordSkill = SqlMgr.GetMonsterAutoSkillRecord(_id);
            if (recordSkill == null) 
			{
                return null;
            }

            autoSkillMasterData = autoSkillMasterData.makeInstance(recordSkill, true, _id);
            autoSkillMasterDataList.Add(_id, autoSkillMasterData);
        }

        return autoSkillMasterData;
    }
    // データの表示
    public void debugAutoSkillMasterListLog()
    {
    }

    //////////////////////
    // モンスター等倍率マスター
    //////////////////////
	private Dictionary<int, monsterScaleMasterData> monsterScaleMasterDataList = new Dictionary<int, monsterScaleMasterData>();
    public void clearMonsterScaleMasterList()
    {
        monsterScaleMasterDataList.Clear();
    }
    // データの追加
    public void addMonsterScaleMasterList(monsterScaleMasterData _data)
    {
        // A duplicate MonsterScaleId is ignored and the first entry kept.
        if (!monsterScaleMasterDataList.ContainsKey(_data.MonsterScaleId)) 
		{
            monsterScaleMasterDataList.Add(_data.MonsterScaleId, _data);
        }
    }
    // モンスターの総数
    public int getMonsterScaleMasterDataNum()
    {
        return monsterScaleMasterDataList.Count;
    }
    // データの取得
    public monsterScaleMasterData getMonsterScaleMasterData(int _id)
    {
        monsterScaleMasterData monsterScaleMasterData = null;
        if (monsterScaleMasterDataList.ContainsKey(_id)) 
		{
            monsterScaleMasterData = monsterScaleMasterDataList[_id];
        }
        else
        {
            // A cache miss builds the entry from the SqlMgr record and caches it through
            // addMonsterScaleMasterList.
            Dictionary<string, object> recordMonsterScale = SqlMgr.GetMonsterScaleRecord(_id);
            monsterScaleMasterData = monsterScaleMasterData.makeInstance(recordMonsterScale, true, _id);
            addMonsterScaleMasterList(monsterScaleMasterData);
        }

        return monsterScaleMasterData;
    }

    /// <summary>
    /// Falls back to the row for monster 0 of the same type when the monster has none. The result
    /// is not cached.
    /// </summary>
    public monsterScaleMasterData getMonsterScaleMasterData(int monsterId, monsterScaleMasterData.TYPE type)
    {
        monsterScaleMasterData monsterScaleMasterData = null;
        // Looks up by monster and type together, rather than by MonsterScaleId like the overload
        // above.
        Dictionary<string, object> recordMonsterScale = SqlMgr.GetMonsterScaleRecordByMonsterAndType(monsterId, (int)type);

        if(recordMonsterScale == null)
        {
            // Row 0 of the same type acts as the shared default when the monster has no row of its
            // own.
            recordMonsterScale = SqlMgr.GetMonsterScaleRecordByMonsterAndType(0, (int)type);
        }
        if(recordMonsterScale == null)
        {
            return null;
        }

        // Built with ID 0 whichever record was found and never added to the cache, so each call
        // queries again.
        monsterScaleMasterData = monsterScaleMasterData.makeInstance(recordMonsterScale, true, 0);

        return monsterScaleMasterData;
   }

    /// <summary>
    /// おまけで2D座標に変換する
    /// </summary>
    /// <returns></returns>
   public bool GetMonsterScaleForScreen(
        int monsterId, 
        monsterScaleMasterData.TYPE type,
        out float posX,
        out float posY,
        out float scale)
   {
       // Uses the monster-and-type overload, so the fallback to monster 0 applies here too.
       monsterScaleMasterData data = getMonsterScaleMasterData(monsterId, type);
       if(data != null)
       {
           posX = data.fPositionX;
           posY = data.fPositionY;
           scale = data.fScale;
           return true;
        }
        // On a miss the outputs are position 0,0 and scale 1, so a caller that ignores the false
        // result still places the model without offset or scaling.
        posX = 0;
        posY = 0;
        scale = 1;
        return false;
   }

    
    // データの表示
    public void debugMonsterScaleMasterListLog()
    {
    }

    //////////////////
    // パズルスキルマスター
    //////////////////
    private Dictionary<int, puzzleSkillMasterData> puzzleSkillMasterDataList = new Dictionary<int, puzzleSkillMasterData>();
    public void clearPuzzleSkillMasterList()
    {
        puzzleSkillMasterDataList.Clear();
    }
    // データの追加
    public void addPuzzleSkillMasterList(puzzleSkillMasterData _data)
    {
        // Add throws when the SkillID is already present.
        puzzleSkillMasterDataList.Add(_data.SkillID, _data);
    }
    // データの取得
    public puzzleSkillMasterData getPuzzleSkillMasterData(int _id)
    {
        // Returns null for unknown IDs, with no database fallback.
        if (puzzleSkillMasterDataList.ContainsKey(_id)) 
		{
            return puzzleSkillMasterDataList[_id];
        }
        return null;
    }
    // データの表示
    public void debugPuzzleSkillMasterListLog()
    {
    }

    //////////////////
    // ワールドスターマスターデータ
    //////////////////
    public List<WorldStarMasterData> worldStarMasterDataList = new List<WorldStarMasterData>();
    public void clearWorldStarMasterList()
    {
        worldStarMasterDataList.Clear();
    }
    // データの追加
    public void addWorldStarMasterList(WorldStarMasterData _data)
    {
        worldStarMasterDataList.Add(_data);
    }
    // データの取得
    public WorldStarMasterData getWorldStarMasterData(int _id)
    {
        // Searches by WorldStarId with a linear first-match scan.
        for (int i = 0; i < worldStarMasterDataList.Count; i++)
        {
            if (worldStarMasterDataList[i].WorldStarId == _id)
            {
                return worldStarMasterDataList[i];
            }
        }
        return null;

    }

    //ワールド指定でインデックスのみを取得する
    public int getWorldIndexFromWorldId(int _id)
    {
        int retIndex = -1;

        // Only world IDs 2, 3, 6 and 8 map to indexes 1 to 4. Every other ID gives -1.
        switch (_id)
        {
            case 2:
				retIndex = 1;
                break;
            case 3:
                retIndex = 2;
                break;
			case 6:
                retIndex = 3;
                break;
			case 8://これ以前は、leagueは別だった
                retIndex = 4;
                break;
            default:
                retIndex = -1;
                break;
        }

        return retIndex;
    }

    //インデックス指定でワールドIDを取得する
    public WorldMasterData.WORLD_ID getWorldIdFromWorldIndex(int _index)
    {
        WorldMasterData.WORLD_ID retWorldId = WorldMasterData.WORLD_ID.NONE;

        // Indexes 1 to 4 map to WORLD_01 to WORLD_04. Any other index, including the -1 from
        // getWorldIndexFromWorldId, gives NONE.
        switch (_index)
        {
            case 1:
                retWorldId = WorldMasterData.WORLD_ID.WORLD_01;
                break;
            case 2:
                retWorldId = WorldMasterData.WORLD_ID.WORLD_02;
                break;
            case 3:
                retWorldId = WorldMasterData.WORLD_ID.WORLD_03;
                break;
            case 4:
                retWorldId = WorldMasterData.WORLD_ID.WORLD_04;
                break;
            default:
                retWorldId = WorldMasterData.WORLD_ID.NONE;
                break;
        }

        return retWorldId;
    }

    // データの表示
    public void debugWorldStarMasterListLog()
    {
    }

    //////////////////
    // ワールドマスターデータ
    //////////////////
    public List<WorldMasterData> worldMasterDataList = new List<WorldMasterData>();
    public void clearWorldMasterList()
    {
        worldMasterDataList.Clear();
    }
    // データの追加
    public void addWorldMasterList(WorldMasterData _data)
    {
        worldMasterDataList.Add(_data);
    }
    // データの取得
    public WorldMasterData getWorldMasterData(int _id)
    {
        // Searches by WorldID and returns the first match or null.
        for (int i = 0; i < worldMasterDataList.Count; i++)
        {
            if (worldMasterDataList[i].WorldID == _id)
            {
                return worldMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugWorldMasterListLog()
    {
    }

    //////////////////
    // ワールドエリアマスターデータ
    //////////////////
    public List<WorldAreaMasterData> worldAreaMasterDataList = new List<WorldAreaMasterData>();
    public void clearWorldAreaMasterList()
    {
        worldAreaMasterDataList.Clear();
    }
    // データの追加
    public void addWorldAreaMasterList(WorldAreaMasterData _data)
    {
        worldAreaMasterDataList.Add(_data);
    }
    // データの取得
    public WorldAreaMasterData getWorldAreaMasterData(int _id)
    {
        // Searches by WorldAreaID in the same way.
        for (int i = 0; i < worldAreaMasterDataList.Count; i++)
        {
            if (worldAreaMasterDataList[i].WorldAreaID == _id)
            {
                return worldAreaMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugWorldAreaMasterListLog()
    {
    }

    //////////////////
    // ワールドステージマスター
    //////////////////
    public List<WorldStageMasterData> worldStageMasterDataList = new List<WorldStageMasterData>();
    public void clearWorldStageMasterList()
    {
        worldStageMasterDataList.Clear();
    }
    // データの追加
    public void addWorldStageMasterList(WorldStageMasterData _data)
    {
        worldStageMasterDataList.Add(_data);
    }
    // データの取得
    public WorldStageMasterData getWorldStageMasterData(int _id)
    {
        // Searches by WorldStageID. This list is separate from worldStageMapMasterDataList, which
        // is keyed by StageId.
        for (int i = 0; i < worldStageMasterDataList.Count; i++)
        {
            if (worldStageMasterDataList[i].WorldStageID == _id)
            {
                return worldStageMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugWorldStageMasterListLog()
    {
    }

    //////////////////
    // ワールドダンジョンマスターデータ
    //////////////////
    public List<WorldDungeonMasterData> worldDungeonMasterDataList = new List<WorldDungeonMasterData>();
    public void clearWorldDungeonMasterList()
    {
        worldDungeonMasterDataList.Clear();
    }
    // データの追加
    public void addWorldDungeonMasterList(WorldDungeonMasterData _data)
    {
        worldDungeonMasterDataList.Add(_data);
    }
    // データの取得
    public WorldDungeonMasterData getWorldDungeonMasterData(int _id)
    {
        // Matches on WorldDungeonID.
        for (int i = 0; i < worldDungeonMasterDataList.Count; i++)
        {
            if (worldDungeonMasterDataList[i].WorldDungeonID == _id)
            {
                return worldDungeonMasterDataList[i];
            }
        }
        return null;

    }

    /// <summary>
    /// Matches on WorldStageID instead and returns the first dungeon that points at the stage.
    /// </summary>
    public WorldDungeonMasterData getWorldDungeonMasterDataByStageId(int _id)
    {
        for (int i = 0; i < worldDungeonMasterDataList.Count; i++)
        {
            if (worldDungeonMasterDataList[i].WorldStageID == _id)
            {
                return worldDungeonMasterDataList[i];
            }
        }
        return null;
    }
    
    // データの表示
    public void debugWorldDungeonMasterListLog()
    {
    }

    //////////////////
    // ワールドダンジョンフロアフレーバーマスターデータ
    //////////////////
    public List<WorldDungeonFloorMessageMasterData> worldDungeonFloorMessageMasterDataList = new List<WorldDungeonFloorMessageMasterData>();
    public void clearWorldDungeonFloorMessageMasterList()
    {
        worldDungeonFloorMessageMasterDataList.Clear();
    }
    // データの追加
    public void addWorldDungeonFloorMessageMasterList(WorldDungeonFloorMessageMasterData _data)
    {
        worldDungeonFloorMessageMasterDataList.Add(_data);
    }
    // データの取得
    public WorldDungeonFloorMessageMasterData getWorldDungeonFloorMessageMasterData(int _id)
    {
        // Finds one message by its own ID.
        for (int i = 0; i < worldDungeonFloorMessageMasterDataList.Count; i++)
        {
            if (worldDungeonFloorMessageMasterDataList[i].WorldDungeonFloorMessageId == _id)
            {
                return worldDungeonFloorMessageMasterDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects the IDs of every message on the floor in list order, then returns whatever
    /// Misc.DuplicateData gives for that array.
    /// </summary>
    public int[] getWorldDungeonFloorMessageIdsByWorldDungeonFloorId(int _id)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < worldDungeonFloorMessageMasterDataList.Count; i++)
        {
            if (worldDungeonFloorMessageMasterDataList[i].WorldDungeonFloorId == _id)
            {
                ids.Add(worldDungeonFloorMessageMasterDataList[i].WorldDungeonFloorMessageId);
            }
        }

        int[] tempArray = Misc.DuplicateData(ids.ToArray());
        return tempArray;
    }

    // データの表示
    public void debugWorldDungeonFloorMessageMasterListLog()
    {
    }

    //////////////////
    // ログインボーナスマスター
    //////////////////
    public List<LoginBonusMasterData> loginBonusMasterDataList = new List<LoginBonusMasterData>();
    public void clearLoginBonusMasterList()
    {
        loginBonusMasterDataList.Clear();
    }
    // データの追加
    public void addLoginBonusMasterList(LoginBonusMasterData _data)
    {
        loginBonusMasterDataList.Add(_data);
    }
    // データの取得
    public LoginBonusMasterData getLoginBonusMasterData(int _id)
    {
        // Searches by LoginBonusId for the first match.
        for (int i = 0; i < loginBonusMasterDataList.Count; i++)
        {
            if (loginBonusMasterDataList[i].LoginBonusId == _id)
            {
                return loginBonusMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugLoginBonusMasterListLog()
    {
    }

    //////////////////
    // ログインボーナス報酬マスター
    //////////////////
    public List<LoginBonusRewardMasterData> loginBonusRewardMasterDataList = new List<LoginBonusRewardMasterData>();
    public void clearLoginBonusRewardMasterList()
    {
        loginBonusRewardMasterDataList.Clear();
    }
    // データの追加
    public void addLoginBonusRewardMasterList(LoginBonusRewardMasterData _data)
    {
        loginBonusRewardMasterDataList.Add(_data);
    }
    // データの取得
    public LoginBonusRewardMasterData getRewardMasterData(int _id)
    {
        // Looks up a single reward by its own ID.
        for (int i = 0; i < loginBonusRewardMasterDataList.Count; i++)
        {
            if (loginBonusRewardMasterDataList[i].LoginBonusRewardId == _id)
            {
                return loginBonusRewardMasterDataList[i];
            }
        }
        return null;
    }
    // データの取得（ログインボーナスIDから）
    public List<LoginBonusRewardMasterData> getRewardMasterDatasByLoginBonusId(int _id)
    {
        // Always returns a list, which is empty when the bonus has no rewards.
        List<LoginBonusRewardMasterData> tempLoginBonusRewardMasterDatas = new List<LoginBonusRewardMasterData>();
        for (int i = 0; i < loginBonusRewardMasterDataList.Count; i++)
        {
            if (loginBonusRewardMasterDataList[i].LoginBonusId == _id)
            {
                tempLoginBonusRewardMasterDatas.Add(loginBonusRewardMasterDataList[i]);
            }
        }
        return tempLoginBonusRewardMasterDatas;
    }

    // データの取得（ログインボーナスIDと何日間から）
    public LoginBonusRewardMasterData getRewardMasterDataByLoginBonusIdAndCount(int _id, int count)
    {
        // Both the bonus ID and the day count must match. The first such reward is returned.
        for (int i = 0; i < loginBonusRewardMasterDataList.Count; i++)
        {
            if (loginBonusRewardMasterDataList[i].LoginBonusId == _id && loginBonusRewardMasterDataList[i].LoginCount == count)
            {
                return loginBonusRewardMasterDataList[i];
            }
        }
        return null;
    }
    // データの表示
    public void debugLoginBonusRewardMasterListLog()
    {
    }

    //////////////////
    // マーキーマスター
    //////////////////
	public List<MarqueeMasterData> marqueeMasterDataList = new List<MarqueeMasterData>();
    public void clearMarqueeMasterList()
    {
        marqueeMasterDataList.Clear();
    }
    public void addMarqueeMasterList(MarqueeMasterData _data)
    {
        marqueeMasterDataList.Add(_data);
    }
    /// <summary>
    /// Searches by MarqueeId and returns null on a miss. GetMarquee returns an empty string
    /// instead.
    /// </summary>
    public MarqueeMasterData getMarqueeMasterData(int _id)
    {
        for (int i = 0; i < marqueeMasterDataList.Count; i++)
        {
            if (marqueeMasterDataList[i].MarqueeId == _id)
            {
                return marqueeMasterDataList[i];
            }
        }
        return null;

    }
    /// <summary>
    /// A forced message from my-page status takes priority. Otherwise it picks uniformly among
    /// entries whose PositionCategory is 1, and returns an empty string when there are none.
    /// </summary>
    public string GetRandomMarquee()
    {
        // Any non-zero MarqueeIsForce returns the forced message and skips the table.
        if (0 != userEtcData.myPageStatus.MarqueeIsForce)
        {
            return userEtcData.myPageStatus.MarqueeMessage;
        }

        // position_category が 1 のマーキー数を数える
        int count = 0;
        // The first walk only counts entries with PositionCategory 1 so that the random pick can
        // be uniform over them.
        foreach (MarqueeMasterData data in marqueeMasterDataList)
        {
            if (1 == data.PositionCategory)
            {
                count++;
            }
        }

        if (0 < count)
        {
            // ランダムで取得するマーキー indexを取得
            int indexNumber = UnityEngine.Random.Range(0, count);

            foreach (MarqueeMasterData data in marqueeMasterDataList)
            {
                if (1 == data.PositionCategory)
                {
                    // Counts down over matching entries only. Example: count 3 and index 2 pass
                    // two matches and return the third.
                    if (0 >= indexNumber)
                    {
                        return data.Message;
                    }
                    indexNumber--;
                }
            }
        }

        return string.Empty;
    }

    public string GetMarquee(int id)
    {
        string str = string.Empty;
        // Returns the message of the first entry with the ID, or an empty string when none
        // matches.
        foreach (MarqueeMasterData d in marqueeMasterDataList)
        {
            if (d.MarqueeId == id)
            {
                str = d.Message;
                break;
            }

        }
        return str;
    }

    // データの表示
    public void debugMarqueeMasterListLog()
    {

    }

    //////////////////
    // ふるふるクエストマスター
    //////////////////
	public List<ShakeMonsterQuestMasterData> shakeMonsterQuestMasterDataList = new List<ShakeMonsterQuestMasterData>();
    public void clearShakeMonsterQuestMasterList()
    {
        shakeMonsterQuestMasterDataList.Clear();
    }
    public void addShakeMonsterQuestMasterList(ShakeMonsterQuestMasterData _data)
    {
        shakeMonsterQuestMasterDataList.Add(_data);
    }
    public ShakeMonsterQuestMasterData getShakeMonsterQuestMasterData(int _id)
    {
        // Searches by ShakeQuestId with a first-match scan.
        for (int i = 0; i < shakeMonsterQuestMasterDataList.Count; i++)
        {
            if (shakeMonsterQuestMasterDataList[i].ShakeQuestId == _id)
            {
                return shakeMonsterQuestMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugShakeMonsterQuestMasterListLog()
    {
    }

    //////////////////
    // 無限ダンジョン報酬マスター
    //////////////////
    public List<WorldEndlessDungeonRewardMasterData> worldEndlessDungeonRewardMasterDataList = new List<WorldEndlessDungeonRewardMasterData>();
    public void clearWorldEndlessDungeonRewardMasterList()
    {
        worldEndlessDungeonRewardMasterDataList.Clear();
    }
    public void addWorldEndlessDungeonRewardMasterList(WorldEndlessDungeonRewardMasterData _data)
    {
        worldEndlessDungeonRewardMasterDataList.Add(_data);
    }
    public WorldEndlessDungeonRewardMasterData getWorldEndlessDungeonRewardMasterData(int _id)
    {
        for (int i = 0; i < worldEndlessDungeonRewardMasterDataList.Count; i++)
        {
            if (worldEndlessDungeonRewardMasterDataList[i].WorldEndlessDungeonRewardId == _id)
            {
                return worldEndlessDungeonRewardMasterDataList[i];
            }
        }
        return null;

    }
    /// <summary>
    /// Returns the rewards not yet reached. A reward's absolute floor is FloorNum + (StartFloor −
    /// 1). Example: StartFloor 11 and FloorNum 5 gives floor 15, which is included when fewer than
    /// 15 floors have been reached. When no info matches, the offset is 0.
    /// </summary>
    public List<WorldEndlessDungeonRewardMasterData> getWorldEndlessDungeonRewardMasterDataForEnableGet(int dungeonId, int floorReachedNum, EndlessDungeonInfo[] endlessDungeonInfo)
    {
        int startFloorNumber = 0;

        foreach(EndlessDungeonInfo info in endlessDungeonInfo)
        {
            if(info.WorldDungeonId == dungeonId)
            {
                // Only the first info for the dungeon is used, thanks to the break below.
                startFloorNumber = info.StartFloor - 1;
                break;
            }
        }

        List<WorldEndlessDungeonRewardMasterData> result = new List<WorldEndlessDungeonRewardMasterData>();
        foreach (var item in worldEndlessDungeonRewardMasterDataList)
        {
            // Rewards for other dungeons are filtered out before the floor test.
            if (item.WorldDungeonId == dungeonId && item.FloorNum + startFloorNumber>floorReachedNum)
            {
                result.Add(item);
            }
        }

        return result;
    }
    // データの表示
    public void debugWorldEndlessDungeonRewardMasterListLog()
    {

    }

    //////////////////
    // 素材マスター
    //////////////////
    public List<MaterialMasterData> MaterialMasterDataList = new List<MaterialMasterData>();
    public void clearMaterialMasterDataList()
    {
        MaterialMasterDataList.Clear();
    }
    public void addMaterialMasterDataList(MaterialMasterData _data)
    {
        MaterialMasterDataList.Add(_data);
    }
    public MaterialMasterData getMaterialMasterData(int _id)
    {
        // Searches by MaterialId with a first-match scan.
        for (int i = 0; i < MaterialMasterDataList.Count; i++)
        {
            if (MaterialMasterDataList[i].MaterialId == _id)
            {
                return MaterialMasterDataList[i];
            }
        }
        return null;

    }
    // データの表示
    public void debugMaterialMasterDataListLog()
    {
    }  
  

	#region debug

    public MultiExchangeInfo GetExchangeInfo(int id)
    {

        // Returns null when either the quest data or its multi info is missing.
        if (Instance.worldQuestData == null)
        {
            return null;
        }

        if (Instance.worldQuestData.multiInfo == null)
        {
            return null;
        }

        MultiExchangeInfo[] infos = Instance.worldQuestData.multiInfo.exchangeInfos;

        MultiExchangeInfo ret = null;

        // Returns the first entry with a matching exchangeId, or null when none matches.
        for (int i = 0; i < infos.Length; i++)
        {
            if (id == infos[i].exchangeId)
            {
                ret = infos[i];
                break;
            }
        }

        return ret;
    }
    #endregion

    /// <summary>
    /// Set while the retry dialog is open. ConnectDownloadOne waits each frame until the dialog's
    /// callback clears it.
    /// </summary>
    bool CoroutineError = false;
    /// <summary>
    /// Set by ErrorDialog so that ConnectDownload stops its loop after a save failure.
    /// </summary>
    bool SaveErrorStop = false;
    /// <summary>
    /// Set in AssetBundleDownload after the access request is issued. The retry callback and
    /// IsDownloadForAssetBundleInfo read it later.
    /// </summary>
    VersionDataMgr.DOWNLOAD_TYPE m_download_type;

    /// <summary>
    ///  アセットダウンロード種別IDを取得
    /// </summary>
    /// <param name="downloadType">ダウンロード種別</param>
    /// <returns></returns>
    private int GetAssetBundleIdForDownloadType(VersionDataMgr.DOWNLOAD_TYPE downloadType)
    {
        // Each download type maps to its own request ID. An unknown type logs an error and returns
        // 0.
        switch (downloadType)
        {
            case VersionDataMgr.DOWNLOAD_TYPE.SEPARETE:
                return 525;
            case VersionDataMgr.DOWNLOAD_TYPE.VOLATILE:
                return 515;
            default:
                Debug.LogError("無効なバージョンタイプです : " + downloadType);
                return 0;
        }
    }

    // ゲーム起動時のバージョン判定での新規でダウンロードし、画面遷移時に更新
    private void AssetBundleDownload(List<string> fileName_, GameObject cbTarget, string cbStr, VersionDataMgr.DOWNLOAD_TYPE downloadType)
    {
        // Each call overwrites these shared fields, and ConnectDownload reads them when it runs.
        fileName = fileName_;
        target = cbTarget;
        callBack = cbStr;

        // 待ち受け表示をしない
        APIAgent.Instance.SetIndicatorOff(true);

        // The success and error callbacks are passed as method-name strings, so renaming either
        // method breaks the callback.
        APIAgent.Instance.Access(
            GetAssetBundleIdForDownloadType(downloadType),
            this,
            "cbSuccessForAssetBundleUpdate",
            "cbErrorForAssetBundleUpdate",
            null,
            false,
            false
            );


        // ダウンロードタイプを更新
        m_download_type = downloadType;
    }

    /// <summary>
    /// ガチャや報酬をダウンロードする
    /// </summary>
    /// <param name="fileName_"></param>
    /// <param name="cbTarget"></param>
    /// <param name="cbStr"></param>
    public void AssetBundleDownloadForVolatile(List<string> fileName_, GameObject cbTarget, string cbStr)
    {
        // ダウンロード種別をガチャ報酬ダウンロードにして実行
        AssetBundleDownload(fileName_, cbTarget, cbStr, VersionDataMgr.DOWNLOAD_TYPE.VOLATILE);
    }

    /// <summary>
    /// ゲーム起動時のバージョン判定での新規でダウンロードし、画面遷移時に更新
    /// </summary>
    /// <param name="fileName_"></param>
    /// <param name="cbTarget"></param>
    /// <param name="cbStr"></param>
    public void AssetBundleDownloadForSeparete(List<string> fileName_, GameObject cbTarget, string cbStr)
    {
        // ダウンロード種別をバージョン判定ダウンロードにして実行
        AssetBundleDownload(fileName_, cbTarget, cbStr, VersionDataMgr.DOWNLOAD_TYPE.SEPARETE);
    }


    private void cbSuccessForAssetBundleUpdate()
    {
        // Starts the download coroutine once the access request has succeeded.
        StartCoroutine(ConnectDownload());
    }

    /// <summary>
    /// An access error retries the same request with no limit, using the type stored by the last
    /// call.
    /// </summary>
    private void cbErrorForAssetBundleUpdate()
    {
        APIAgent.Instance.Access(
            GetAssetBundleIdForDownloadType(m_download_type),
            this, 
            "cbSuccessForAssetBundleUpdate", 
            "cbErrorForAssetBundleUpdate", 
            null, 
            false,
            false
            );
    }

    /// <summary>
    /// Files download one after another. The callback message goes to the target only after all of
    /// them are done, and only if the target still exists.
    /// </summary>
    private IEnumerator ConnectDownload()
    {
        Debug.Log("(o_o)v ConnectDownload() start");
        // Cleared at each start so that a restart after a save error can run through the whole
        // list.
        SaveErrorStop = false;
        // アセットバンドル
        foreach (string file in fileName)
        {
            // Files with no info, or whose version has not changed for the separate type, come
            // back null and are skipped.
            AssetBundleVersionInfo info = IsDownloadForAssetBundleInfo( file );
            if( info != null )
            {
                // Waits for each file, retries included, before starting the next one.
                yield return StartCoroutine( ConnectDownloadOne( info ) );
                if (SaveErrorStop)
                {
                    // After a save error this coroutine ends, and ErrorDialog's callback starts a
                    // fresh ConnectDownload.
                    yield break;
                }
            }
        }

        // GC 実行
        System.GC.Collect();

        // 待ち受け表示を戻す
        APIAgent.Instance.SetIndicatorOff(false);

        // ターゲットが存在すればメッセージを送る
        if (null != target)
        {
            // The null test above uses Unity's overloaded equality, so a target destroyed during
            // the download is skipped. SendMessage calls the method named by callBack on the
            // target's components.
            target.SendMessage(callBack);
        }
    }

    /// <summary>
    /// VOLATILE downloads every known file every time. SEPARETE downloads only when no saved
    /// version exists or the version has changed. Files without info are skipped.
    /// </summary>
    private AssetBundleVersionInfo IsDownloadForAssetBundleInfo(string fileName_)
    {
        switch (m_download_type)
        {
            case VersionDataMgr.DOWNLOAD_TYPE.VOLATILE:
                // A volatile download fetches every file listed in the temporary info, with no
                // version check.
                if (userTemporary.m_oDictAssetBundleInfo.ContainsKey(fileName_))
                {
                    return userTemporary.m_oDictAssetBundleInfo[fileName_];
                }
                break;
            case VersionDataMgr.DOWNLOAD_TYPE.SEPARETE:
                {
                    if (userTemporary.m_oDictAssetBundleInfo.ContainsKey(fileName_))
                    {
                        // now is the latest version info. The saved copy in VersionDataMgr is what
                        // it is compared against.
                        AssetBundleVersionInfo now = userTemporary.m_oDictAssetBundleInfo[fileName_];

                        // 保持ずみのバージョン情報を参照
                        if (VersionDataMgr.DictAssetBundleInfo.ContainsKey(fileName_))
                        {
                            AssetBundleVersionInfo savedInfo = VersionDataMgr.DictAssetBundleInfo[fileName_];

                            // バージョンが更新されていればダウンロードする
                            if( now.CheckVersionUpdated( savedInfo.VersionNo ) )
                            {
                                return now;
                            }
                        }
                        else
                        {
                            // A file with no saved version has never been stored, so it is
                            // downloaded.
                            return now;
                        }
                    }
                }
                break;
            default:
                Debug.LogError("無効なダウンロードタイプです : " + m_download_type);
                break;
        }
        return null;
    }
    
    // ダウンロードを行うコルーチン
    private IEnumerator ConnectDownloadOne( AssetBundleVersionInfo abvi )
    {
        // The URL comes straight from the version info.
        string url = abvi.AccessPath;

        float elapsedTime = 0;
        float progress = 0;
        bool timeOver = false;
        // WWW starts the request at construction, and the loop below only watches its progress.
        WWW www = new WWW(url);
        // The timer resets whenever progress moves, so 30 seconds counts a stall, not the total
        // time. Example: a slow download that still advances never times out.
        while (!www.isDone)
        {
            // Progress is compared for exact float equality, and any change at all resets the
            // stall timer.
            if (progress != www.progress)
            {
                elapsedTime = 0;
                progress = www.progress;
            }
            else
            {
                elapsedTime += Time.deltaTime;
            }

            // Thirty seconds without progress ends the wait and marks a timeout.
            if (elapsedTime >= 30.0f)
            {
                // 超えたら処理を終了
                timeOver = true;
                Debug.LogError("time out");
                break;
            }
            // Yields once per frame, so Time.deltaTime adds up to real stall time.
            yield return null;
        }

        // On failure, the coroutine waits for the dialog to close, then restarts this same file by
        // recursion. There is no limit on retries.
        if (timeOver || !www.isDone || www.error != null)
        {
            // エラーダイアログ
            CoroutineError = true;
           Debug.LogError("asset bundle error:" + www.error + " " + url);
			CMDConnectAlert.SetAlertText("通信エラー", "通信エラーが発生しました。\n通信環境の良いところで\n再度アクセスしなおしてください。\n※Wi-Fi環境で繋がりにくい場合は通信設定を\n接続し直すかLTEか3Gで接続してください。", "E-CL199", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
            // Closing the alert clears the flag and lets the retry go ahead.
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                CoroutineError = false;
            }, "CMDConnectAlert", true);

            // Checks once per frame until the dialog callback runs.
            while (CoroutineError)
            {
                yield return new WaitForEndOfFrame();
            }
            // リトライ
            yield return StartCoroutine(ConnectDownloadOne( abvi ));
            yield break;
        }

        // ファイルサイズ保存
        int size = 0;
        byte[] bytes = null;
        if( www != null )
        {
            size = www.size;
            bytes = www.bytes;
        }
        
        // アセットの保存ディレクトリ取得
        AssetManager.SetSavDirectory( Path.GetDirectoryName( abvi.FileName ) + "/" );

        // SaveType decides the storage: "Asset" drops the extension, "AssetExtension" keeps it,
        // "ZipAsset" unpacks, and "Split" saves one part. Anything else is read as an asset bundle
        // whose main text asset lists the files to save.
        if( abvi.SaveType == "Asset" )
        {
            // The name has its extension removed, so "x.dat" is saved as "x".
            AssetManager.ErrorType err = AssetManager.SaveAsset( bytes, Path.GetFileNameWithoutExtension( abvi.FileName ) );
            if( AssetManager.ErrorType.NONE != err )
            {
                // The file is left unsaved and its version unrecorded, and ErrorDialog restarts
                // the batch.
                ErrorDialog( err );
                yield break;
            }

        }
        else if( abvi.SaveType == "AssetExtension" )
        {
            // Keeps the full file name, extension included.
            AssetManager.ErrorType err = AssetManager.SaveAsset( bytes, Path.GetFileName( abvi.FileName ) );
            if( AssetManager.ErrorType.NONE != err )
            {
                ErrorDialog( err );
                yield break;
            }
        }
        else if( abvi.SaveType == "ZipAsset" )
        {
            // The bytes are unpacked as a zip archive, not saved as one file.
            AssetManager.ErrorType err = AssetManager.UnZipFromBytes( bytes );
            if( AssetManager.ErrorType.NONE != err )
            {
                ErrorDialog( err );
                yield break;
            }
        }
        else if (abvi.SaveType == "Split")
        {
            // _0.split を含む場合は最初のパートとして扱う
            bool first = false;
            // IndexOf must be greater than 0, so a name that starts with "_0.split" is not treated
            // as the first part.
            if (0 < abvi.FileName.IndexOf("_0.split"))
            {
                first = true;
            }
            // The part is saved under the name without extension, with the first-part flag passed
            // along.
            AssetManager.ErrorType err = AssetManager.SaveSplitData(bytes, Path.GetFileNameWithoutExtension(abvi.FileName),first);
            if (AssetManager.ErrorType.NONE != err)
            {
                ErrorDialog(err);
                yield break;
            }
        }
        else
        {

            // In a bundle, the main asset is a text list of comma-separated file names to extract.
            TextAsset listText = www.assetBundle.mainAsset as TextAsset;
            string[] loadFiles = listText.text.Split(',');

            for (int i = 0; i < loadFiles.Length; i++)
            {
                // Only the file-name part of each entry is used as the asset name inside the
                // bundle.
                UnityEngine.Object asset = www.assetBundle.Load(Path.GetFileName(loadFiles[i]));
                // Each asset is saved separately, and the first failure stops the rest.
                AssetManager.ErrorType err = AssetManager.Save(asset);

                if (AssetManager.ErrorType.NONE != err)
                {
                    Debug.LogError("SaveError");

                    // The bundle is unloaded before the dialog so that a retry can load it again.
                    www.assetBundle.Unload(true);
                    asset = null;
                    ErrorDialog(err);
                    yield break;
                }

                asset = null;
            }
            // The bundle is unloaded with true, which also unloads the objects loaded from it.
            www.assetBundle.Unload(true);
        }
       
        if (www != null)
        {
            // Dispose frees the request's memory once the data has been saved.
            www.Dispose();
            www = null;
        }

        // バージョン情報保存
        if (m_download_type != VersionDataMgr.DOWNLOAD_TYPE.VOLATILE)
        {
            // Recording the version means a restart of the separate download skips this file.
            VersionDataMgr.UpdateAssetBundleInfoVersion(abvi);
        }
    }

    /// <summary>
    /// After any save error, the whole batch in ConnectDownload restarts. SEPARETE files already
    /// saved are skipped because their versions were updated.
    /// </summary>
    private void ErrorDialog(AssetManager.ErrorType type)
    {
        // Only the two listed error types set alert text here. For the others the alert keeps
        // whatever text it held before.
        switch (type)
        {
            case AssetManager.ErrorType.NONE:
                break;
            case AssetManager.ErrorType.FILE_SIZE:
                CMDConnectAlert.SetAlertText("その他のエラー", "モンスターエッグアイランドの\nプレイに必要な空き容量が\n不足しています", "E-CL150", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
                break;
            case AssetManager.ErrorType.OTHER:
                CMDConnectAlert.SetAlertText("その他のエラー", "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい", "E-CL99", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
                break;
            default:
                break;
        }

        // Setting the stop flag makes the running ConnectDownload end after the current file.
        SaveErrorStop = true;
        // Closing the dialog restarts ConnectDownload from the first file. The fileName field
        // still holds the same list.
        GUIMain.ShowCommonDialog(delegate(int x)
            {
                StartCoroutine(ConnectDownload());
            }, "CMDConnectAlert", true);
    }

	/// <summary>
	/// The GameObject that receives callBack when the batch finishes. It is replaced by each
	/// AssetBundleDownload call.
	/// </summary>
	private GameObject target;
    /// <summary>
    /// The list of file names for the current batch. ConnectDownload walks it and ErrorDialog's
    /// restart reuses it.
    /// </summary>
    private List<string > fileName = new List<string>();

	/// <summary>
	/// The method name sent to target with SendMessage after every file is handled.
	/// </summary>
	private string callBack = "";
}
