/*
 * Maps battle-screen inputs (puzzle piece type and bomb level, block life, option type, monster
 * scale, attribute, tribe and rarity) to sprite or prefab name strings held in fixed tables.
 * Callers reach it through the static instance property, which builds the single object on first
 * use; the constructor registers only the first object made. Several getters turn an enum into a
 * row or column index with an if/else chain and then read an array, so each table's order has to
 * match its getter's mapping. In those chain getters an unmatched value falls back to index 0,
 * while the int-taking getters index directly and throw on out-of-range input.
 */
using System;
using UnityEngine;

public class GameBattle2Constant
{
    //-------------------------------------------------------------------------
    //	シングルトン
    //-------------------------------------------------------------------------

    // 実体
    static GameBattle2Constant m_instance;

    /// <summary>
    /// A second construction logs an error and returns without touching m_instance, so the first
    /// object stays the one served by instance; the extra object still exists but is not
    /// registered.
    /// </summary>
    public GameBattle2Constant()
    {
        // 存在するインスタンスは1つまでみたいです。
        if (m_instance != null)
        {
            Debug.LogError("Cannot have two instances of singleton. Self destruction in 3...");
            return;
        }
        m_instance = this;
    }



    //=========================================================================
    // 定数


    //-------------------------------------------------------------------------
    // パズル用

    // 次のレベルに行くのに必要なゲージの数
    public static string[] nextPuzzleGaugeSpriteName = new string[]{
        "ui2_01",
        "ui2_02",
        "ui2_03",
        "ui2_04",
        "ui2_05",
    };


    /// <summary>
    /// Eight rows by a single column: getPuzzleSpriteName uses the piece type cast to int as the
    /// row and _PUZZLE_SPRITE_NORMAL (0) as the column, so only column 0 is read there. Rows 5 and
    /// 7 hold the same stone sprite name.
    /// </summary>
    private string[,] puzzleSpriteName = new string[,]{
        { "ball_red1_01"  },
        { "ball_blue1_01" },
        { "ball_yellow1_01" },
        { "ball_green1_01" },
        { "ball_parple1_01" },
        { "egg_stone1_01" },
        { "egg_all1_01" },
        { "egg_stone1_01" },
    };

    /// <summary>
    /// Values run 0 to 3 in declaration order; puzzleSpriteName has one column, so only
    /// _PUZZLE_SPRITE_NORMAL is an in-range column index for it.
    /// </summary>
    public enum _PUZZLE_SPRITE
    {
        _PUZZLE_SPRITE_NORMAL   = 0,
		_PUZZLE_SPRITE_HP_RECOVER,
        _PUZZLE_SPRITE_SUPER_HP_RECOVER,
        _PUZZLE_SPRITE_ALL_ATTACK,
    };


    /// <summary>
    /// The per-color bomb tables share one layout: row = (int)bomb type - 1, column 0. A bomb type
    /// whose int value is 1 reads row 0 and value 3 reads row 2; only values 1 to 3 land inside the
    /// three rows.
    /// </summary>
    private string[,] puzzleRedBombSpriteName = new string[,]{
        { "egg_red1_01" },
        { "egg_red2_01" },
		{ "egg_redBomb1" },
    };

    private string[,] puzzleBlueBombSpriteName = new string[,]{
        { "egg_blue1_01" },
        { "egg_blue2_01" },
        { "egg_blueBomb1" },
    };

    private string[,] puzzleYellowBombSpriteName = new string[,]{
        { "egg_yellow1_01" },
        { "egg_yellow2_01" },
        { "egg_yellowBomb1" },
    };

    private string[,] puzzleGreenBombSpriteName = new string[,]{
        { "egg_green1_01" },
        { "egg_green2_01" },
        { "egg_greenBomb1" },
    };

    private string[,] puzzleParpleBombSpriteName = new string[,]{
        { "egg_parple1_01" },
        { "egg_parple2_01" },
        { "egg_parpleBomb1" },
    };


    /// <summary>
    /// Indexed by (int)option type - 1 in getOptionPrefabName, so option value 2 gives
    /// "OptionAttackPlsuIcon"; with two entries only values 1 and 2 are in range.
    /// </summary>
    private string[] puzzleOptionPrefabName = new string[]{
        "OptionRecoverIcon",
        "OptionAttackPlsuIcon",
    };



    //-------------------------------------------------------------------------
    // ゲージ

    private string[,] enemyHPBarSpriteName = new string[,]{

        // 小
        { "m_gauge4_00", "m_gauge4_01", "m_gauge4_03", "m_gauge4_02", "m_gauge4_04", "m_gauge4_06", "m_gauge4_07", },

        // 中
        { "m_gauge3_00", "m_gauge3_01", "m_gauge3_03", "m_gauge3_02", "m_gauge3_04", "m_gauge3_06", "m_gauge3_07", },

        // 大
        { "m_gauge2_00", "m_gauge2_01", "m_gauge2_03", "m_gauge2_02", "m_gauge2_04", "m_gauge2_06", "m_gauge2_07", },

    };

	/// <summary>
	/// Same 3 x 7 shape as enemyHPBarSpriteName: row 0 small, 1 middle, 2 large (also used for
	/// special-big), column from the attribute index 0 to 5 that the getter builds, so column 6 is
	/// not reached by these getters. Both tables must keep this row and column order because the
	/// getters hard-code the indexes.
	/// </summary>
	private string[,] enemyHPBarEffSpriteName = new string[,]{
		
		// 小
		{ "m_gauge4_07", "m_gauge4_08", "m_gauge4_08", "m_gauge4_08", "m_gauge4_08", "m_gauge4_07", "m_gauge4_08", },
		
		// 中
		{ "m_gauge3_07", "m_gauge3_08", "m_gauge3_08", "m_gauge3_08", "m_gauge3_08", "m_gauge3_07", "m_gauge3_08", },
		
		// 大
		{ "m_gauge2_07", "m_gauge2_08", "m_gauge2_08", "m_gauge2_08", "m_gauge2_08", "m_gauge2_07", "m_gauge2_08", },
		
	};


	/// <summary>
	/// Indexed directly by the tribe int in getTribeSpriteName; entry 0 is String.Empty, so tribe 0
	/// yields an empty name, and valid indexes are 0 to 10.
	/// </summary>
	private string[] monsterTribeSpriteNameArray = new string[]{
		String.Empty,
		"quest02_zokusei_god",
		"quest02_zokusei_evel",
		"quest02_zokusei_human",
		"quest02_zokusei_beast",
		"quest02_zokusei_undead",
		"quest02_zokusei_dragon",
		"quest02_zokusei_shizen",
		"quest02_zokusei_shinka",
		"quest02_zokusei_kyoka",
		"quest02_zokusei_sozai",

    };
    
	/// <summary>
	/// Indexed directly by getAttributeSpriteName; index 0 is String.Empty and 1 to 6 hold icon
	/// names. This order is separate from the attribute mappings used by the enemy-gauge getters.
	/// </summary>
	private string[] monsterAttributeSpriteNameArray = new string[]{
		String.Empty,
		"quest02_icon_property_hi",
        "quest02_icon_property_mizu",
        "quest02_icon_property_kaminari",
        "quest02_icon_property_hikari",
        "quest02_icon_property_yami",
		"quest02_icon_property_muzokusei",

    };
    
	/// <summary>
	/// Indexed directly by getRareSpriteName; index 0 is String.Empty and 1 to 7 hold rarity names.
	/// </summary>
	private string[] monsterRareSpriteNameArray = new string[]{
		String.Empty,
        "quest02_rare_N",
        "quest02_rare_NN",
        "quest02_rare_R",
        "quest02_rare_RR",
        "quest02_rare_SR",
        "quest02_rare_SSR",
        "quest02_rare_LR",
    };

    /// <summary>
    /// Read by getSkillDefIconName, which maps NONE 0, RED 1, BLUE 2, GREEN 3, YELLOW 4, PURPLE 5;
    /// GREEN and YELLOW sit the other way round from the enemy-gauge getters.
    /// </summary>
    private string[] skillDefIconNameArray = new string[]{
        "skill_icon_02",
        "skill_icon_03",
        "skill_icon_04",
        "skill_icon_05",
        "skill_icon_06",
        "skill_icon_07",
    };

    /// <summary>
    /// One frame per scale, read by getEnemyHpSprite; special-big shares index 2 with large.
    /// </summary>
    private string[] enemyHPFrameSpriteName = new string[]{
        "m_gauge4_05",  // 小
        "m_gauge3_05",  // 中
        "m_gauge2_05",  // 大
    };

    /// <summary>
    /// Read by getEnemyAttributeSprite, which maps RED 0, BLUE 1, YELLOW 2, GREEN 3, PURPLE 4, GRAY
    /// 5 and any other attribute to 0.
    /// </summary>
    private string[] enemAttributeSpriteName = new string[]{
        "m_gauge1_00",  // 無
        "m_gauge1_01",  // 炎
        "m_gauge1_03",  // 水
        "m_gauge1_02",  // 雷
        "m_gauge1_04",  // 光
        "m_gauge1_05",  // 闇
    };

    // 壊れるスプライト
    public enum _PUZZLE_BREAK_SPRITE
    {
        _PUZZLE_BREAK_SPRITE_ANM1 = 0,
        _PUZZLE_BREAK_SPRITE_ANM2,
        _PUZZLE_BREAK_SPRITE_ANM3,
        _PUZZLE_BREAK_SPRITE_ANM4,
        _PUZZLE_BREAK_SPRITE_ANM5,
        _PUZZLE_BREAK_SPRITE_ANM6,
        _PUZZLE_BREAK_SPRITE_ANM7,
        _PUZZLE_BREAK_SPRITE_ANM8,
        /// <summary>
        /// _PUZZLE_BREAK_SPRITE_ANM_MAX equals 8, the count of animation frames declared before it.
        /// </summary>
        _PUZZLE_BREAK_SPRITE_ANM_MAX,
    }


    /// <summary>
    /// No range check: a tribe outside 0 to 10 throws IndexOutOfRangeException.
    /// </summary>
    public string getTribeSpriteName( int _tribe )
    {
        return monsterTribeSpriteNameArray[_tribe];
    }


    /// <summary>
    /// No range check: an attribute outside 0 to 6 throws IndexOutOfRangeException.
    /// </summary>
    public string getAttributeSpriteName( int _attribute )
    {
        return monsterAttributeSpriteNameArray[_attribute];
    }

    /// <summary>
    /// No range check: a rarity outside 0 to 7 throws IndexOutOfRangeException.
    /// </summary>
    public string getRareSpriteName( int _rare )
    {
        return monsterRareSpriteNameArray[_rare]; 
    }
    public string getSkillDefIconName(monsterMasterData.MONSTER_ATTRIBUTE _attribute)
    {
        // Any attribute not in the chain, such as ATTRIBUTE_GRAY, keeps ptr at 0 and so gets the
        // same icon as ATTRIBUTE_NONE.
        int ptr = 0;

        // 中立
        if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_NONE)
        {
            ptr = 0;
        }
        // 火
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
        {
            ptr = 1;
        }
        // 水
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
        {
            ptr = 2;
        }
        // 雷
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
        {
            ptr = 3;
        }
        // 光
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
        {
            ptr = 4;
        }
        // 闇
        else if( _attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE )
        {
            ptr = 5;
        }

        return skillDefIconNameArray[ ptr ];
    }



    // エネミーバーのスプライト
    public string getEnemyHpBarSprite(monsterMasterData._MONSTER_SCALE _scale, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
    {
        // Both indexes start at 0, so an unmatched scale reads the small row and an unmatched
        // attribute such as ATTRIBUTE_NONE reads the RED column. Example: SCALE_SPECIAL_BIG with
        // ATTRIBUTE_PURPLE gives [2, 4] = "m_gauge2_04".
        int scalePtr = 0;
        int attributePtr = 0;

		// 小型
        if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SMALL)
        {
            scalePtr = 0;
        }
        // 中型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_MIDDLE)
        {
            scalePtr = 1;
        }
        // 大型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_BIG)
        {
            scalePtr = 2;
        }
        // 巨大
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SPECIAL_BIG)
        {
            // Special-big has no row of its own and reuses the large row.
            scalePtr = 2;
        }

        // 火
        if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
        {
            attributePtr = 0;
        }
        // 水
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
        {
            attributePtr = 1;
        }
        // 雷
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
        {
            attributePtr = 2;
        }
        // 光
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
        {
            attributePtr = 3;
        }
        // 闇
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
        {
            attributePtr = 4;
        }
        // 中立
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
        {
            attributePtr = 5;
        }


        return enemyHPBarSpriteName[ scalePtr, attributePtr ];

    }

    // ダメージ時のエネミーバーのスプライト
    public string getEnemyHpBarSpriteEff(monsterMasterData._MONSTER_SCALE _scale, monsterMasterData.MONSTER_ATTRIBUTE _attribute)
    {
        // Same scale and attribute mapping as getEnemyHpBarSprite, read from
        // enemyHPBarEffSpriteName; for example SCALE_MIDDLE with ATTRIBUTE_GRAY gives [1, 5] =
        // "m_gauge3_07".
        int scalePtr = 0;
        int attributePtr = 0;
        
        // 小型
        if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SMALL)
        {
            scalePtr = 0;
        }
        // 中型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_MIDDLE)
        {
            scalePtr = 1;
        }
        // 大型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_BIG)
        {
            scalePtr = 2;
        }
        // 巨大
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SPECIAL_BIG)
        {
            scalePtr = 2;
        }
        
        // 火
        if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
        {
            attributePtr = 0;
        }
        // 水
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
        {
            attributePtr = 1;
        }
        // 雷
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
        {
            attributePtr = 2;
        }
        // 光
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
        {
            attributePtr = 3;
        }
        // 闇
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
        {
            attributePtr = 4;
        }
        // 中立
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
        {
            attributePtr = 5;
        }
        
        
        return enemyHPBarEffSpriteName [ scalePtr, attributePtr];
        
    }

    public string getEnemyHpSprite(monsterMasterData._MONSTER_SCALE _scale)
    {
        // An unmatched scale stays at 0 (small frame); SCALE_BIG and SCALE_SPECIAL_BIG both give
        // "m_gauge2_05".
        int ptr = 0;
        
        // 小型
        if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SMALL)
        {
            ptr = 0;
        }
        // 中型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_MIDDLE)
        {
            ptr = 1;
        }
        // 大型
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_BIG)
        {
            ptr = 2;
        }
        // 巨大
        else if (_scale == monsterMasterData._MONSTER_SCALE.SCALE_SPECIAL_BIG)
        {
            ptr = 2;
        }

        return enemyHPFrameSpriteName[ ptr ];
    }


    public string getEnemyAttributeSprite(monsterMasterData.MONSTER_ATTRIBUTE _attribute)
    {
        // ATTRIBUTE_NONE and any other unmatched value keep ptr at 0 and so share RED's entry.
        int ptr = 0;

        // 火
        if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
        {
            ptr = 0;
        }
        // 水
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
        {
            ptr = 1;
        }
        // 雷
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
        {
            ptr = 2;
        }
        // 光
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
        {
            ptr = 3;
        }
        // 闇
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
        {
            ptr = 4;
        }
        // 中立
        else if (_attribute == monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
        {
            ptr = 5;
        }

        return enemAttributeSpriteName[ ptr ];
    }





    //-------------------------------------------------------------------------
    //	プロパティ
    //-------------------------------------------------------------------------

    // 実体の取得
    public static GameBattle2Constant instance
    {
        // The constructor stores itself in m_instance, so the discarded result of new is still
        // what this getter returns.
        get
        {
            // まだ生成されていないとき
            if (m_instance == null)
            {
                // 生成する
                // GameObjectに直接つけずに自動生成する
                new GameBattle2Constant();
            }
            return m_instance;
        }
    }


    /// <summary>
    /// Normal and rainbow bomb types both show the plain piece sprite; any other bomb type picks
    /// the per-color bomb table at row (int)bomb - 1. A piece type outside the five colors with a
    /// non-normal bomb type falls through the switch and gets null, so callers must handle a null
    /// name.
    /// </summary>
    public string getPuzzleSpriteName(gb2Puzzle._PZL_TYPE _type, gb2Puzzle._BOM_TYPE _bombType)
    {
        // けしたいスプライト名ゲット
        if (_bombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_NORMAL ||
            _bombType == gb2Puzzle._BOM_TYPE._BOM_TYPE_RAINBOW)
        {
            return puzzleSpriteName[(int)_type, (int)_PUZZLE_SPRITE._PUZZLE_SPRITE_NORMAL];
        }
        else
        {
            switch (_type)
            {
                case gb2Puzzle._PZL_TYPE._PZL_TYPE_RED:
                    // Example: a red piece with a bomb type of int value 2 reads row 1,
                    // "egg_red2_01".
                    return puzzleRedBombSpriteName[(int)(_bombType) - 1, 0];

                case gb2Puzzle._PZL_TYPE._PZL_TYPE_BLUE:
                    return puzzleBlueBombSpriteName[(int)(_bombType) - 1, 0];

                case gb2Puzzle._PZL_TYPE._PZL_TYPE_YELLOW:
                    return puzzleYellowBombSpriteName[(int)(_bombType) - 1, 0];

                case gb2Puzzle._PZL_TYPE._PZL_TYPE_GREEN:
                    return puzzleGreenBombSpriteName[(int)(_bombType) - 1, 0];

                case gb2Puzzle._PZL_TYPE._PZL_TYPE_PURPLE:
                    return puzzleParpleBombSpriteName[(int)(_bombType) - 1, 0];
            }
        }

        return null;
    }


    /// <summary>
    /// Picks one of three stone sprites by remaining life: 1 or less (including 0 and negatives)
    /// gives stage 1, exactly 2 gives stage 2, and 3 or more gives stage 3.
    /// </summary>
    public string getBlockSpriteName(int _life, int _maxLife)
    {
        if (_life <= 1)
        {
            return "egg_stone1_01";
        }
        else if (_life <= 2)
        {
            return "egg_stone2_01";
        }
        else
        {
            return "egg_stone3_01";
        }
    }

    /// <summary>
    /// Same life thresholds as getBlockSpriteName, but returns the name prefix without the frame
    /// suffix; for example life 2 gives "egg_stone2_".
    /// </summary>
    public string getBlockNamePrefix(int _life)
    {
        if (_life <= 1)
        {
            return "egg_stone1_";
        }
        else if (_life <= 2)
        {
            return "egg_stone2_";
        }
        else
        {
            return "egg_stone3_";
        }
    }

    public string getOptionPrefabName(gb2Puzzle._OPTION_TYPE _optionType)
    {
        // NONE is handled first so it never reaches the -1 index, and it returns an empty string
        // rather than null.
        if (_optionType == gb2Puzzle._OPTION_TYPE._OPTION_TYPE_NONE)
        {
            return string.Empty;
        }

        return puzzleOptionPrefabName[(int)_optionType-1];
    }



    /// <summary>
    /// 自動発動スキルの開始演出の種類。GameBattle2.autoSkillStartEffectType (int) に入れ、
    /// getAutoSkillName がその名前を出すので、値は演出を起こしたオートスキルの効果番号
    /// (masterDataManager.AUTO_SKILL_EFFECT) そのもの。
    /// </summary>
    public static class _AUTO_SKILL_START_EFFECT_TYPE
    {
        /// <summary>
        /// Each member is const from an enum cast, so it is a compile-time int equal to that enum
        /// member's number and can serve as a case label in a switch on an int.
        /// </summary>
        public const int _AUTO_SKILL_START_EFFECT_TYPE_RECOVER = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_RECOVER_EGG;			// HP自動回復
        public const int _AUTO_SKILL_START_EFFECT_TYPE_AOE_HEAL = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAGIC_COUNTER;		// スキルカウンター(全体回復)
        public const int _AUTO_SKILL_START_EFFECT_TYPE_COUNTER = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_COUNTER;				// カウンター攻撃
        public const int _AUTO_SKILL_START_EFFECT_TYPE_POWER_UP = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MIN_POWER;			// checkAutoSkillHpFewParam
        public const int _AUTO_SKILL_START_EFFECT_TYPE_CHANGE_COLOR_AED = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_MAX_POWER;	// checkAutoSkillHpMaxParam
        public const int _AUTO_SKILL_START_EFFECT_TYPE_FURIOUS = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_CONST_UPPER_POWER;	// checkAutoSkillHpUpperParam
        public const int _AUTO_SKILL_START_EFFECT_TYPE_DESPERATION = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_HP_CONST_LOWER_POWER;	// checkAutoSkillHpLowerParam
        public const int _AUTO_SKILL_START_EFFECT_TYPE_DEMON_KILLER = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_BOSS_KILLER;		// ロイヤルキラー
        public const int _AUTO_SKILL_START_EFFECT_TYPE_PAINT_YELLOW = (int)masterDataManager.AUTO_SKILL_EFFECT.AUTO_SKILL_EFFECT_ATTRIBUTE_NUM_REFRESH;	// パズルリフレッシュ
    }
}
