/*
 * Parses a JSON response for starting an endless dungeon and turns it into DungeonStartData, using
 * the same parse-then-Create tree as the dungeon start response. Here the deck is a list of decks,
 * each with its own monster list. CreateDungeonStartData maps that list onto exactly three slots
 * in DeckEndlessMonsters. clearBorderTurn, addExp, addMoney, addFriendDeckCost and each deck
 * monster's fellowFlg are set to zero instead of being read. Floors, enemies, drops and AI are
 * parsed and converted the same way, including splitting the floor message ids through master
 * data.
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
	"recoveryPieceAppearRate":6.25,
	"attackUpPieceAppearRate":6.25,
	"recoveryPieceParameterRate":150,
	"attackUpPieceParameterRate":150,
	"deck":[],
	"dungeonFloor":[],
	"startId":0
}
*/

public class response_WORLD_START_ENDLESS_DUNGEON : responseBase
{
    /// <summary>
    /// These scalars mirror the dungeon start response so CreateDungeonStartData can fill the same
    /// DungeonStartData fields. Four of them are never read from JSON.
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
    public int startId;

    /// <summary>
    /// Each element is a whole deck, not a single monster. It becomes one slot of
    /// DeckEndlessMonsters.
    /// </summary>
    public response_WORLD_START_ENDLESS_DUNGEON_DECK[] deck;
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR[] dungeonFloor;

    public float recovery_piece_appear_rate;
    public float attack_up_piece_appear_rate;
    public float recovery_piece_parameter_rate;
    public float attack_up_piece_parameter_rate;

    public response_WORLD_START_ENDLESS_DUNGEON(JSONObject json)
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
        // These four are set to 0 instead of being read from the JSON, and CreateDungeonStartData
        // forwards the zeros unchanged.
        clearBorderTurn = 0;
        addExp = 0;
        addMoney = 0;
        addFriendDeckCost = 0;
        startId = json.GetInt("startId");
        recovery_piece_appear_rate = json.GetFloat("recoveryPieceAppearRate");
        attack_up_piece_appear_rate = json.GetFloat("attackUpPieceAppearRate");
        recovery_piece_parameter_rate = json.GetFloat("recoveryPieceParameterRate");
        attack_up_piece_parameter_rate = json.GetFloat("attackUpPieceParameterRate");

        JSONObject part = json.GetJSONObject("deck");
        // A non-empty array gives one deck response per element. Anything else leaves deck
        // zero-length, which CreateDungeonStartData turns into three placeholder slots.
        if (part.IsArray && part.Count > 0)
        {
            deck = new response_WORLD_START_ENDLESS_DUNGEON_DECK[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                deck[i] = new response_WORLD_START_ENDLESS_DUNGEON_DECK(part[i]);
            }
        }
        else
        {
            deck = new response_WORLD_START_ENDLESS_DUNGEON_DECK[0];
        }

        part = json.GetJSONObject("dungeonFloor");
        // A rejected array leaves dungeonFloor zero-length, so Floors comes out empty.
        if (part.IsProperArray("floorNum"))
        {
            int len = part.Count;
            dungeonFloor = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR[len];
            for (int i = 0; i < len; i++)
            {
                dungeonFloor[i] = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR(part[i]);
            }
        }
        else
        {
            dungeonFloor = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR[0];
        }
    }

    /// <summary>
    /// Copies the scalars, then builds the jagged deck array and the floor list. Unlike the dungeon
    /// start response it fills DeckEndlessMonsters and not DeckMonsters.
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

        // The slot count is fixed at three regardless of how many decks arrived. Decks past index
        // 2 are never read, and missing ones are padded. Example: with deck.Length 1, slot 0 gets
        // deck[0]'s monsters and slots 1 and 2 each get a placeholder.
        DungeonDeckMonster[][] deckMonsters = new DungeonDeckMonster[3][];
        for (int i = 0; i < deckMonsters.Length; ++i)
        {
            if (i < deck.Length)
            {
                deckMonsters[i] = deck[i].CreateDungeonDeckMonster();
            }
            else
            {
                // A placeholder slot is a one-element array holding a default-constructed
                // DungeonDeckMonster, so no slot is null or empty.
                deckMonsters[i] = new DungeonDeckMonster[1];
                deckMonsters[i][0] = new DungeonDeckMonster();
            }
        }
        startData.DeckEndlessMonsters = deckMonsters;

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
/// One deck in the deck list. Its position in DeckEndlessMonsters follows its index in the deck
/// array.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_DECK : responseBase
{
    public int deckNum;
    public response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER[] monsters;

    public response_WORLD_START_ENDLESS_DUNGEON_DECK(JSONObject json)
        : base()
    {
        deckNum = json.GetInt("deckNum");

        // Monsters come from the monsterList key. A missing or empty list gives a zero-length
        // array, so the deck converts to an empty DungeonDeckMonster[] rather than null.
        JSONObject part = json.GetJSONObject("monsterList");
        if (part.IsArray && part.Count > 0)
        {
            monsters = new response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                monsters[i] = new response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER(part[i]);
            }
        }
        else
        {
            monsters = new response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER[0];
        }
    }

    /// <summary>
    /// Returns a new array in the same order as monsters; each element comes from that monster's
    /// own Create method.
    /// </summary>
    public DungeonDeckMonster[] CreateDungeonDeckMonster()
    {
        DungeonDeckMonster[] monsters = new DungeonDeckMonster[this.monsters.Length];
        for (int i = 0; i < monsters.Length; ++i)
        {
            monsters[i] = this.monsters[i].CreateDungeonDeckMonster();
        }
        return monsters;
    }
}

/// <summary>
/// A single monster in an endless-dungeon deck. It matches the dungeon start deck monster except
/// that fellowFlg is not read.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER : responseBase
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

    public response_WORLD_START_ENDLESS_DUNGEON_DECK_MONSTER(JSONObject json)
        : base()
    {
        monsterId = json.GetInt("monsterId");
        level = json.GetInt("level");
        hp = json.GetInt("hp");
        attack = json.GetInt("attack");
        magic = json.GetInt("magic");
        autoSkillIds = json.GetIntArray("autoSkillIds");
        actionSkillId = json.GetInt("actionSkillId");
        puzzleSkillId = json.GetInt("puzzleSkillId");
        // fellowFlg is fixed at 0 rather than read from JSON, so every converted deck monster
        // carries FellowFlg 0.
        fellowFlg = 0;
    }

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
/// A single floor of the endless dungeon. It parses and converts exactly as the dungeon start floor
/// does, including the master-data message split.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_FLOOR : responseBase
{
    public int floorId;
    public int floorNum;
    public int floorType;
	public int exp;
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER[] enemy;

    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR(JSONObject json)
        : base()
    {
        floorId = json.GetInt("floorId");
        floorNum = json.GetInt("floorNum");
        floorType = json.GetInt("floorType");
		exp = json.GetInt("exp");

        JSONObject part = json.GetJSONObject("enemy");
        // A missing or rejected enemy array leaves enemy zero-length, and the floor then converts
        // with no monsters.
        if (part != null && part.IsProperArray("monsterId"))
        {
            enemy = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER[part.Count];
            for (int i = 0; i < part.Count; i++)
            {
                enemy[i] = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER(part[i]);
            }
        }
        else
        {
            enemy = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER[0];
        }
    }

    /// <summary>
    /// Copies the scalars, casts floorType to DungeonFloor.TYPE without a range check, then adds
    /// start and end message ids and the converted enemies.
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
		// Counts ids per master Type first so both arrays can be allocated at their exact size.
		// Null records and Types other than 1 or 2 are skipped.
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

		// Fills in messageIds order using a second, identical lookup. Example: Types 2, 1 for ids
		// {7, 8} give StartMessageIds {8} and EndMessageIds {7}.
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

        // FloorNo is copied from floorNum onto each converted enemy, because the monster response
        // carries no floor of its own.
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
/// A single endless-dungeon enemy with stats, drops and AI. Its fields are the same as in the
/// dungeon start enemy.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER : responseBase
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
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI ai;

    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER(JSONObject json)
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
        // Drops need IsProperArray to pass with assetCategoryId; otherwise the array stays
        // zero-length.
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

        // Constructed even for a null ai object, which produces empty lists, so the Create method
        // can call ai directly.
        ai = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI(json.GetJSONObject("ai"));
    }

    /// <summary>
    /// The local drops array shadows the field, so this.drops is the parsed source. Each drop goes
    /// through CreateAssetData before the monster and its AI are built.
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
/// An enemy AI as separate pattern and skill lists. Both are always non-null after the constructor.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI : responseBase
{
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN[] pattern;
    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL[] skill;

    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI(JSONObject json)
        : base()
    {
        // With no ai object, both lists start empty and the constructor returns before any key
        // lookup.
        if (json == null)
        {
            pattern = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
            skill = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
            return;
        }

        JSONObject part = json.GetJSONObject("pattern");
        if (part != null && part.IsProperArray("worldEnemyAiSkillId"))
        {
            pattern = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN[part.Count];
            for (int i = 0; i < part.Count; ++i)
            {
                pattern[i] = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN(part[i]);
            }
        }
        else
        {
            pattern = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN[0];
        }

        part = json.GetJSONObject("skill");
        if (part != null && part.IsProperArray("worldEnemyAiSkillId"))
        {
            skill = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL[part.Count];
            for (int i = 0; i < part.Count; ++i)
            {
                skill[i] = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL(part[i]);
            }
        }
        else
        {
            skill = new response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_SKILL[0];
        }
    }

    /// <summary>
    /// Converts patterns and skills into new arrays of the same length and order. Empty inputs give
    /// empty Patterns and Skills.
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
/// Flat pattern values read from JSON.
/// </summary>
public class response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN : responseBase
{
    public int firstFlg;
    public int type;
    public int minHpRange;
    public int maxHpRange;
    public int priority;
    public int rate;
    public int worldEnemyAiSkillId;

    public response_WORLD_START_ENDLESS_DUNGEON_FLOOR_MONSTER_AI_PATTERN(JSONObject json)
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

    /// <summary>
    /// Copies each pattern value one to one into a new DungeonFloorMonsterAIPattern.
    /// </summary>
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
