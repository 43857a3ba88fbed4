/*
 * Holds one enemy AI pattern row and copies its seven integers unchanged into a
 * DungeonFloorMonsterAIPattern. Its worldEnemyAiSkillId is the same key the AI class uses to
 * validate its skill list.
 */
using System;
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN( JSONObject json )
	{
		// firstFlg is kept as an int, not converted to bool.
		this.firstFlg				= json.GetInt( "firstFlg" );
		this.type					= json.GetInt( "type" );
		// minHpRange and maxHpRange are copied as given; nothing here checks that min does not
		// exceed max.
		this.minHpRange				= json.GetInt( "minHpRange" );
		this.maxHpRange				= json.GetInt( "maxHpRange" );
		this.priority				= json.GetInt( "priority" );
		this.rate					= json.GetInt( "rate" );
		this.worldEnemyAiSkillId	= json.GetInt( "worldEnemyAiSkillId" );
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public DungeonFloorMonsterAIPattern CreateDungeonFloorMonsterAIPattern()
	{
		return new DungeonFloorMonsterAIPattern {
			FirstFlg				= this.firstFlg,
			Type					= this.type,
			MinHpRange				= this.minHpRange,
			MaxHpRange				= this.maxHpRange,
			Priority				= this.priority,
			Rate					= this.rate,
			WorldEnemyAiSkillId		= this.worldEnemyAiSkillId
		};
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int					firstFlg;
	public int					type;
	public int					minHpRange;
	public int					maxHpRange;
	public int					priority;
	public int					rate;
	public int					worldEnemyAiSkillId;
}
