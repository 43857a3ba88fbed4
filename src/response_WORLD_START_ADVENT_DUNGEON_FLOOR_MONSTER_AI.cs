/*
 * Holds an enemy's AI as two lists, behaviour patterns and skills, both carrying
 * worldEnemyAiSkillId, and converts them into a DungeonFloorMonsterAI. After construction neither
 * array is null, which lets the converter loop over both without checks.
 */
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI( JSONObject json )
	{
		// A null JSON object is accepted and gives an AI with no patterns and no skills, so a
		// missing AI block needs no special handling by the caller.
		if( json == null ) {
			this.pattern	= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[ 0 ];
			this.skill		= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[ 0 ];
			return;
		}

		JSONObject jsonPattern	= json.GetJSONObject( "pattern" );
		// Both lists are validated with the worldEnemyAiSkillId key; a list that is missing or
		// fails the check becomes empty on its own, without affecting the other list.
		if( jsonPattern != null && jsonPattern.IsProperArray( "worldEnemyAiSkillId" ) ) {
			this.pattern		= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[ jsonPattern.Count ];
			for( int i = 0; i < jsonPattern.Count; i++ ) {
				this.pattern[ i ]	= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN( jsonPattern[ i ] );
			}
		} else {
			this.pattern		= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[ 0 ];
		}

		JSONObject jsonSkill	= json.GetJSONObject( "skill" );
		if( jsonSkill != null && jsonSkill.IsProperArray( "worldEnemyAiSkillId" ) ) {
			this.skill			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[ jsonSkill.Count ];
			for( int i = 0; i < jsonSkill.Count; i++ ) {
				this.skill[ i ]	= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL( jsonSkill[ i ] );
			}
		} else {
			this.skill			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public DungeonFloorMonsterAI CreateDungeonFloorMonsterAI()
	{
		// Conversion keeps each list's order and length, so pattern i and skill i map to index i
		// in the result.
		DungeonFloorMonsterAIPattern[]	patterns	= new DungeonFloorMonsterAIPattern[ this.pattern.Length ];
		for( int i = 0; i < this.pattern.Length; i++ ) {
			patterns[ i ]	= this.pattern[ i ].CreateDungeonFloorMonsterAIPattern();
		}

		DungeonFloorMonsterAISkill[]	skills		= new DungeonFloorMonsterAISkill[ this.skill.Length ];
		for( int i = 0; i < this.skill.Length; i++ ) {
			skills[ i ]		= this.skill[ i ].CreateDungeonFloorMonsterAISkill();
		}

		return new DungeonFloorMonsterAI {
			Patterns = patterns,
			Skills = skills
		};
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_PATTERN[]	pattern;
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL[]		skill;
}
