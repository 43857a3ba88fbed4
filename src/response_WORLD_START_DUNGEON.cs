/*
 * Parses a JSON response for starting a dungeon into a tree of response objects, then turns that
 * tree into a DungeonStartData. The root constructor reads the scalar values and walks the deck
 * and dungeonFloor arrays. Each element constructor parses its own nested arrays in turn: a
 * floor's enemies, an enemy's drops, and its AI patterns and skills. Every object array is left as
 * a zero-length array when it is absent or rejected, so the Create methods can loop on Length
 * without null tests. CreateDungeonStartData calls each child's Create method from the top down.
 * Floor conversion also asks masterDataManager for the floor's message ids and splits them into
 * start and end lists.
 */
using System;
using JsonFx.Json;

/*
	exam :
{
	"fluke":5,
	"panelDiffic":0,
	"lead1":0,
	"lead2":0,
	"lead3":0,
	"leadDownRate":100,
	"leadStopChain":0,
	"bombRate":0,
	"clearBorderTurn":5,
	"addExp":5,
	"addMoney":0,
	"addFriendDeckCost":0,
	"recoveryPieceAppearRate":6.25,
	"attackUpPieceAppearRate":6.25,
	"recoveryPieceParameterRate":150,
	"attackUpPieceParameterRate":150,
	"deck":[],
	"dungeonFloor":[],
	"startId":0
}
*/

public class response_WORLD_START_DUNGEON : responseBase
{
    /// <summary>
    /// These scalars are read once in the constructor and copied unchanged by
    /// CreateDungeonStartData, so adding or renaming one means editing both places.
    /// </summary>
    public int fluke;
    public int panelDiffic;
    public int lead1;
    public int lead2;
    public int lead3;
    public int leadDownRate;
    public int leadStopChain;
    public int bombRate;
    public int clearBorderTurn;
    public int addExp;
    public int addMoney;
    public int addFriendDeckCost;

    /// <summary>
    /// Neither array is null after construction, because the constructor substitutes a zero-length
    /// array. CreateDungeonStartData sizes its output from these Length values.
    /// </summary>
    public response_WORLD_START_DUNGEON_DECK_MONSTER[] deck;
    public response_WORLD_START_DUNGEON_FLOOR[] dungeonFloor;

    public int startId;
    /// <summary>
    /// The fields use snake_case but are read from camelCase JSON keys such as
    /// recoveryPieceAppearRate. They are floats because values like 6.25 are fractional.
    /// </summary>
    public float recovery_piece_appear_rate;
    public float attack_up_piece_appear_rate;
    public float recovery_piece_parameter_rate;
    public float attack_up_piece_parameter_rate;

    /// <summary>
    /// All scalars are read first, then the two nested arrays. Each array element goes to its own
    /// element constructor, which parses deeper levels recursively, so one call builds the whole
    /// tree.
    /// </summary>
    public response_WORLD_START_DUNGEON(JSONObject json)
        : base()
    {
        fluke = json.GetInt("fluke");
        panelDiffic = json.GetInt("panelDiffic");
        lead1 = json.GetInt("lead1");
        lead2 = json.GetInt("lead2");
        lead3 = json.GetInt("lead3");
        leadDownRate = json.GetInt("leadDownRate");
        leadStopChain = json.GetInt("leadStopChain");
        bombRate = json.GetInt("bombRate");
        clearBorderTurn = json.GetInt("clearBorderTurn");
        addExp = json.GetInt("addExp");
        addMoney = json.GetInt("addMoney");
        addFriendDeckCost = json.GetInt("addFriendDeckCost");
        startId = json.GetInt("startId");
        recovery_piece_appear_rate = json.GetFloat("recoveryPieceAppearRate");
        attack_up_piece_appear_rate = json.GetFloat("attackUpPieceAppearRate");
        recovery_piece_parameter_rate = json.GetFloat("recoveryPieceParameterRate");
        attack_up_piece_parameter_rate = json.GetFloat("attackUpPieceParameterRate");

        JSONObject part = json.GetJSONObject("deck");
        // The deck only has to be a non-null, non-empty array. An empty array such as [] gives a
        // zero-length deck rather than null.
        if (part != null && part.IsArray && part.Count > 0)
        {
            deck = new response_WORLD_START_DUNGEON_DECK_MONSTER[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                deck[i] = new response_WORLD_START_DUNGEON_DECK_MONSTER(part[i]);
            }
        }
        else
        {
            deck = new response_WORLD_START_DUNGEON_DECK_MONSTER[0];
        }

        part = json.GetJSONObject("dungeonFloor");
        // dungeonFloor is gated on IsProperArray with the key floorNum rather than the plain
        // IsArray test used for deck. Any failure, including a missing key, leaves a zero-length
        // array.
        if (part != null && part.IsProperArray("floorNum"))
        {
            dungeonFloor = new response_WORLD_START_DUNGEON_FLOOR[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                dungeonFloor[i] = new response_WORLD_START_DUNGEON_FLOOR(part[i]);
            }
        }
        else
        {
            dungeonFloor = new response_WORLD_START_DUNGEON_FLOOR[0];
        }
    }

    /// <summary>
    /// Copies the scalars one to one, then builds DeckMonsters and Floors element by element
    /// through each child's Create method. The output arrays keep the order and length of the
    /// parsed ones. It relies on the constructor having set deck and dungeonFloor to non-null
    /// arrays.
    /// </summary>
    public DungeonStartData CreateDungeonStartData()
    {
        DungeonStartData startData = new DungeonStartData();
        startData.Fluke = fluke;
        startData.PanelDiffic = panelDiffic;
        startData.Lead1 = lead1;
        startData.Lead2 = lead2;
        startData.Lead3 = lead3;
        startData.LeadDownRate = leadDownRate;
        startData.LeadStopChain = leadStopChain;
        startData.BombRate = bombRate;
        startData.ClearBorderTurn = clearBorderTurn;
        startData.AddExp = addExp;
        startData.AddMoney = addMoney;
        startData.AddFriendDeckCost = addFriendDeckCost;
        startData.RecoveryPieceAppearRate = recovery_piece_appear_rate;
        startData.AttackUpPieceAppearRate = attack_up_piece_appear_rate;
        startData.RecoveryPieceParameterRate = recovery_piece_parameter_rate;
        startData.AttackUpPieceParameterRate = attack_up_piece_parameter_rate;

        DungeonDeckMonster[] deckMonsters = new DungeonDeckMonster[deck.Length];
        for (int i = 0; i < deck.Length; ++i)
        {
            deckMonsters[i] = deck[i].CreateDungeonDeckMonster();
        }
        startData.DeckMonsters = deckMonsters;

        DungeonFloor[] floors = new DungeonFloor[dungeonFloor.Length];
        for (int i = 0; i < dungeonFloor.Length; ++i)
        {
            floors[i] = dungeonFloor[i].CreateDungeonFloor();
        }
        startData.Floors = floors;

        return startData;
    }
}

/// <summary>
/// A single deck entry made only of flat values. CreateDungeonDeckMonster copies them into a
/// DungeonDeckMonster without transforming them.
/// </summary>
public class response_WORLD_START_DUNGEON_DECK_MONSTER : responseBase
{
    public int monsterId;
    public int level;
    public int hp;
    public int attack;
    public int magic;
    public int[] autoSkillIds;
    public int actionSkillId;
    public int puzzleSkillId;
    public int fellowFlg;

    public response_WORLD_START_DUNGEON_DECK_MONSTER(JSONObject json)
        : base()
    {
        monsterId = json.GetInt("monsterId");
        level = json.GetInt("level");
        hp = json.GetInt("hp");
        attack = json.GetInt("attack");
        magic = json.GetInt("magic");
        // autoSkillIds is the only array field here and is stored exactly as GetIntArray returns
        // it. It gets no empty-array fallback, unlike the object arrays in this file.
        autoSkillIds = json.GetIntArray("autoSkillIds");
        actionSkillId = json.GetInt("actionSkillId");
        puzzleSkillId = json.GetInt("puzzleSkillId");
        fellowFlg = json.GetInt("fellowFlg");
    }

    /// <summary>
    /// The AutoSkillIds int[] is assigned by reference, so this response and the new
    /// DungeonDeckMonster share one array instance.
    /// </summary>
    public DungeonDeckMonster CreateDungeonDeckMonster()
    {
        return new DungeonDeckMonster()
        {
            MonsterId = this.monsterId,
            Level = this.level,
            Hp = this.hp,
            Attack = this.attack,
            Magic = this.magic,
            AutoSkillIds = this.autoSkillIds,
            ActionSkillId = this.actionSkillId,
            PuzzleSkillId = this.puzzleSkillId,
            FellowFlg = this.fellowFlg
        };
    }
}

/// <summary>
/// A single floor: flat values plus an enemy list. Its Create method combines them with message ids
/// from master data.
/// </summary>
public class response_WORLD_START_DUNGEON_FLOOR : responseBase
{
    public int floorId;
    public int floorNum;
    public int floorType;
    /// <summary>
    /// Never null after construction; the constructor falls back to a zero-length array.
    /// </summary>
    public response_WORLD_START_DUNGEON_FLOOR_MONSTER[] enemy;
    public int exp;

    /// <summary>
    /// Reads the floor scalars first, then builds one monster response per element of the enemy
    /// array.
    /// </summary>
    public response_WORLD_START_DUNGEON_FLOOR(JSONObject json)
        : base()
    {
        floorId = json.GetInt("floorId");
        floorNum = json.GetInt("floorNum");
        floorType = json.GetInt("floorType");
        exp = json.GetInt("exp");

        JSONObject part = json.GetJSONObject("enemy");
        // Like the "dungeonFloor" check in the parent, "enemy" is null-tested before
        // IsProperArray.
        if (part != null && part.IsProperArray("monsterId"))
        {
            enemy = new response_WORLD_START_DUNGEON_FLOOR_MONSTER[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                enemy[i] = new response_WORLD_START_DUNGEON_FLOOR_MONSTER(part[i]);
            }
        }
        else
        {
            enemy = new response_WORLD_START_DUNGEON_FLOOR_MONSTER[0];
        }
    }

    /// <summary>
    /// Copies the scalars and casts floorType to DungeonFloor.TYPE; C# lets any int cast to an
    /// enum, including one that matches no defined member. It then splits the floor's message ids
    /// using master data and converts the enemies.
    /// </summary>
    public DungeonFloor CreateDungeonFloor()
    {
        DungeonFloor floor = new DungeonFloor();
        floor.FloorId = floorId;
        floor.FloorNo = floorNum;
        floor.FloorType = (DungeonFloor.TYPE)floorType;
		floor.Exp = exp;

		// §開始メッセージと終了メッセージのIDを識別して設定する
		int[] messageIds = masterDataManager.Instance.getWorldDungeonFloorMessageIdsByWorldDungeonFloorId(floorId);
		// The first pass only counts ids by their master record's Type, so the two result arrays
		// can be allocated at their exact size. Ids whose record is null, or whose Type is neither
		// 1 nor 2, go into neither count.
		int startLength = 0;
		int endLength = 0;
		for (int i = 0; i < messageIds.Length; i++)
		{
			WorldDungeonFloorMessageMasterData MasterData = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData(messageIds[i]);
			if ( MasterData != null )
			{
				if (MasterData.Type == 1)
					startLength++;
				else if (MasterData.Type == 2)
					endLength++;
			}
		}

		// The second pass repeats the same lookups and fills the arrays in messageIds order. Its
		// indexes stay in range only while the lookups return the same records as in the first
		// pass. Example: ids {10, 11, 12} with Types 1, 2, 1 give StartMessageIds {10, 12} and
		// EndMessageIds {11}.
		int startCount = 0;
		int endCount = 0;
		int[] startMessageIds = new int[startLength];
		int[] endMessageIds = new int[endLength];
		for (int i = 0; i < messageIds.Length; i++)
		{
			WorldDungeonFloorMessageMasterData MasterData = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData(messageIds[i]);
			if ( MasterData != null )
			{
				if (MasterData.Type == 1)
					startMessageIds[startCount++] = messageIds[i];
				else if (MasterData.Type == 2)
					endMessageIds[endCount++] = messageIds[i];
			}
		}
		floor.StartMessageIds = startMessageIds;
		floor.EndMessageIds = endMessageIds;

        // The monster response has no floor number, so FloorNo is stamped from this floor's
        // floorNum after each enemy is converted.
        DungeonFloorMonster[] enemies = new DungeonFloorMonster[enemy.Length];
        for (int i = 0; i < enemy.Length; i++)
        {
            enemies[i] = enemy[i].CreateDungeonFloorMonster();
            enemies[i].FloorNo = floorNum;
        }
        floor.Monsters = enemies;

        return floor;
    }
}

/// <summary>
/// A single enemy: flat stats, a drop list and one AI object. All three are converted together by
/// CreateDungeonFloorMonster.
/// </summary>
public class response_WORLD_START_DUNGEON_FLOOR_MONSTER : responseBase
{
    public int monsterId;
    public int type;
    public int level;
    public int hp;
    public int attack;
    public int defense;
    public int initAttackInterval;
    public int attackInterval;
    public int size;
    public response_ASSET_DATA[] drops;
    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI ai;

    public response_WORLD_START_DUNGEON_FLOOR_MONSTER(JSONObject json)
        : base()
    {
        monsterId = json.GetInt("monsterId");
        type = json.GetInt("type");
        level = json.GetInt("level");
        hp = json.GetInt("hp");
        attack = json.GetInt("attack");
        defense = json.GetInt("defense");
        initAttackInterval = json.GetInt("initAttackInterval");
        attackInterval = json.GetInt("attackInterval");
        size = json.GetInt("size");

        JSONObject part = json.GetJSONObject("drops");
        // Drops are accepted only when IsProperArray passes with the key assetCategoryId.
        // Otherwise drops becomes zero-length and the monster converts with an empty Drops array.
        if (part != null && part.IsProperArray("assetCategoryId"))
        {
            drops = new response_ASSET_DATA[part.Count];
            for (int i = 0; i < part.Count; ++i)
            {
                drops[i] = new response_ASSET_DATA(part[i]);
            }
        }
        else
        {
            drops = new response_ASSET_DATA[0];
        }

        // ai is always constructed, even when the ai key is missing, because the AI constructor
        // turns a null argument into empty arrays. CreateDungeonFloorMonster therefore calls ai
        // without a check.
        ai = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI(json.GetJSONObject("ai"));
    }

    /// <summary>
    /// The local array drops shadows the field of the same name, so this.drops refers to the parsed
    /// source. Each entry is converted through CreateAssetData into a fresh array of the same
    /// length.
    /// </summary>
    public DungeonFloorMonster CreateDungeonFloorMonster()
    {
        AssetData[] drops = new AssetData[this.drops.Length];
        for (int i = 0; i < drops.Length; ++i)
            drops[i] = this.drops[i].CreateAssetData();

        return new DungeonFloorMonster()
        {
            MonsterId = this.monsterId,
            Type = this.type,
            Level = this.level,
            Hp = this.hp,
            Attack = this.attack,
            Defense = this.defense,
            InitAttackInterval = this.initAttackInterval,
            AttackInterval = this.attackInterval,
            Size = this.size,
            Drops = drops,
            AI = this.ai.CreateDungeonFloorMonsterAI()
        };
    }
}

/// <summary>
/// Holds an enemy's AI as two parallel lists, patterns and skills. Both are guaranteed non-null by
/// the constructor.
/// </summary>
public class response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI : responseBase
{
    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN[] pattern;
    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL[] skill;

    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI(JSONObject json)
        : base()
    {
        // A missing ai object yields two empty lists, so CreateDungeonFloorMonsterAI later
        // produces empty Patterns and Skills instead of failing.
        if (json == null)
        {
            pattern = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
            skill = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
            return;
        }

        JSONObject part = json.GetJSONObject("pattern");
        // Both the pattern and skill arrays are gated on the key worldEnemyAiSkillId, which
        // elements of both kinds carry.
        if (part != null && part.IsProperArray("worldEnemyAiSkillId"))
        {
            pattern = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN[part.Count];
            for (int i = 0; i < part.Count; ++i)
            {
                pattern[i] = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN(part[i]);
            }
        }
        else
        {
            pattern = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
        }

        part = json.GetJSONObject("skill");
        if (part != null && part.IsProperArray("worldEnemyAiSkillId"))
        {
            skill = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL[part.Count];
            for (int i = 0; i < part.Count; ++i)
            {
                skill[i] = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL(part[i]);
            }
        }
        else
        {
            skill = new response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
        }
    }

    /// <summary>
    /// Converts both lists element by element into new arrays of equal length and order. An AI
    /// parsed from null returns two empty arrays.
    /// </summary>
    public DungeonFloorMonsterAI CreateDungeonFloorMonsterAI()
    {
        DungeonFloorMonsterAIPattern[] pats = new DungeonFloorMonsterAIPattern[this.pattern.Length];
        for (int i = 0; i < pats.Length; ++i)
            pats[i] = this.pattern[i].CreateDungeonFloorMonsterAIPattern();
        DungeonFloorMonsterAISkill[] skills = new DungeonFloorMonsterAISkill[this.skill.Length];
        for (int i = 0; i < skills.Length; ++i)
            skills[i] = this.skill[i].CreateDungeonFloorMonsterAISkill();

        return new DungeonFloorMonsterAI()
        {
            Patterns = pats,
            Skills = skills
        };
    }
}

/// <summary>
/// Flat values for one AI pattern, copied one to one by CreateDungeonFloorMonsterAIPattern.
/// </summary>
public class response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN : responseBase
{
    public int firstFlg;
    public int type;
    public int minHpRange;
    public int maxHpRange;
    public int priority;
    public int rate;
    public int worldEnemyAiSkillId;

    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_PATTERN(JSONObject json)
        : base()
    {
        firstFlg = json.GetInt("firstFlg");
        type = json.GetInt("type");
        minHpRange = json.GetInt("minHpRange");
        maxHpRange = json.GetInt("maxHpRange");
        priority = json.GetInt("priority");
        rate = json.GetInt("rate");
        worldEnemyAiSkillId = json.GetInt("worldEnemyAiSkillId");
    }

    public DungeonFloorMonsterAIPattern CreateDungeonFloorMonsterAIPattern()
    {
        return new DungeonFloorMonsterAIPattern()
        {
            FirstFlg = this.firstFlg,
            Type = this.type,
            MinHpRange = this.minHpRange,
            MaxHpRange = this.maxHpRange,
            Priority = this.priority,
            Rate = this.rate,
            WorldEnemyAiSkillId = this.worldEnemyAiSkillId
        };
    }
}

/// <summary>
/// This is the only class here that reads strings (name, description), via GetString. Every other
/// field is an int copied unchanged.
/// </summary>
public class response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL : responseBase
{
    public int worldEnemyAiSkillId;
    public string name;
    public string description;
    public int type;
    public int attribute;
    public int tribe;
    public int target;
    public int targetNumMin;
    public int targetNumMax;
    public int motionCountMin;
    public int motionCountMax;
    public int effectiveTimeMin;
    public int effectiveTimeMax;
    public int pointMin;
    public int pointMax;
    public int puzzlePieceBefore;
    public int puzzlePieceAfter;
    public int viewFlg;
    public int detailViewFlg;
    public int multiTargetNum;
    public int multiTargetPriorityFirst;
    public int multiTargetPrioritySecond;
    public int multiTargetPriorityThird;

    public response_WORLD_START_DUNGEON_FLOOR_MONSTER_AI_SKILL(JSONObject json)
        : base()
    {
        worldEnemyAiSkillId = json.GetInt("worldEnemyAiSkillId");
        name = json.GetString("name");
        description = json.GetString("description");
        type = json.GetInt("type");
        attribute = json.GetInt("attribute");
        tribe = json.GetInt("tribe");
        target = json.GetInt("target");
        targetNumMin = json.GetInt("targetNumMin");
        targetNumMax = json.GetInt("targetNumMax");
        motionCountMin = json.GetInt("motionCountMin");
        motionCountMax = json.GetInt("motionCountMax");
        effectiveTimeMin = json.GetInt("effectiveTimeMin");
        effectiveTimeMax = json.GetInt("effectiveTimeMax");
        pointMin = json.GetInt("pointMin");
        pointMax = json.GetInt("pointMax");
        puzzlePieceBefore = json.GetInt("puzzlePieceBefore");
        puzzlePieceAfter = json.GetInt("puzzlePieceAfter");
        viewFlg = json.GetInt("viewFlg");
        detailViewFlg = json.GetInt("detailViewFlg");
        multiTargetNum = json.GetInt("multiTargetNum");
        multiTargetPriorityFirst = json.GetInt("multiTargetPriorityFirst");
        multiTargetPrioritySecond = json.GetInt("multiTargetPrioritySecond");
        multiTargetPriorityThird = json.GetInt("multiTargetPriorityThird");
    }

    /// <summary>
    /// Builds the DungeonFloorMonsterAISkill by straight assignment. name and description are
    /// handed on as the same string references.
    /// </summary>
    public DungeonFloorMonsterAISkill CreateDungeonFloorMonsterAISkill()
    {
        return new DungeonFloorMonsterAISkill()
        {
            WorldEnemyAiSkillId = this.worldEnemyAiSkillId,
            Name = this.name,
            Description = this.description,
            Type = this.type,
            Attribute = this.attribute,
            Tribe = this.tribe,
            Target = this.target,
            TargetNumMin = this.targetNumMin,
            TargetNumMax = this.targetNumMax,
            MotionCountMin = this.motionCountMin,
            MotionCountMax = this.motionCountMax,
            EffectiveTimeMin = this.effectiveTimeMin,
            EffectiveTimeMax = this.effectiveTimeMax,
            PointMin = this.pointMin,
            PointMax = this.pointMax,
            PuzzlePieceBefore = this.puzzlePieceBefore,
            PuzzlePieceAfter = this.puzzlePieceAfter,
            ViewFlg = this.viewFlg,
            DetailViewFlg = this.detailViewFlg,
            MultiTargetNum = this.multiTargetNum,
            MultiTargetPriorityFirst = this.multiTargetPriorityFirst,
            MultiTargetPrioritySecond = this.multiTargetPrioritySecond,
            MultiTargetPriorityThird = this.multiTargetPriorityThird
        };
    }
}
