/*
 * Holds one enemy AI skill row, seventeen integers including worldEnemyAiSkillId plus the name and
 * description strings, and copies every value unchanged into a DungeonFloorMonsterAISkill. Nothing
 * is converted or validated here; ranges, enum meanings and flags are left to the code that reads
 * DungeonFloorMonsterAISkill.
 */
using System;
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI_SKILL( JSONObject json )
	{
		this.worldEnemyAiSkillId	= json.GetInt( "worldEnemyAiSkillId" );
		this.name					= json.GetString( "name" );
		this.description			= json.GetString( "description" );
		this.type					= json.GetInt( "type" );
		this.attribute				= json.GetInt( "attribute" );
		this.tribe					= json.GetInt( "tribe" );
		this.target					= json.GetInt( "target" );
		// Targets, motion counts, effective times and points each come as a Min and Max pair; both
		// ends are stored separately, and no order between them is enforced.
		this.targetNumMin			= json.GetInt( "targetNumMin" );
		this.targetNumMax			= json.GetInt( "targetNumMax" );
		this.motionCountMin			= json.GetInt( "motionCountMin" );
		this.motionCountMax			= json.GetInt( "motionCountMax" );
		this.effectiveTimeMin		= json.GetInt( "effectiveTimeMin" );
		this.effectiveTimeMax		= json.GetInt( "effectiveTimeMax" );
		this.pointMin				= json.GetInt( "pointMin" );
		this.pointMax				= json.GetInt( "pointMax" );
		// The before and after piece values are copied as raw integers.
		this.puzzlePieceBefore		= json.GetInt( "puzzlePieceBefore" );
		this.puzzlePieceAfter		= json.GetInt( "puzzlePieceAfter" );
		// viewFlg and detailViewFlg stay ints, not bools, in both this class and the result.
		this.viewFlg				= json.GetInt( "viewFlg" );
		this.detailViewFlg			= json.GetInt( "detailViewFlg" );
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public DungeonFloorMonsterAISkill CreateDungeonFloorMonsterAISkill()
	{
		// Adding a field needs three matching edits: the field, its read in the constructor and
		// its line here; otherwise the new value never reaches DungeonFloorMonsterAISkill.
		return new DungeonFloorMonsterAISkill {
			WorldEnemyAiSkillId		= this.worldEnemyAiSkillId,
			Name					= this.name,
			Description				= this.description,
			Type					= this.type,
			Attribute				= this.attribute,
			Tribe					= this.tribe,
			Target					= this.target,
			TargetNumMin			= this.targetNumMin,
			TargetNumMax			= this.targetNumMax,
			MotionCountMin			= this.motionCountMin,
			MotionCountMax			= this.motionCountMax,
			EffectiveTimeMin		= this.effectiveTimeMin,
			EffectiveTimeMax		= this.effectiveTimeMax,
			PointMin				= this.pointMin,
			PointMax				= this.pointMax,
			PuzzlePieceBefore		= this.puzzlePieceBefore,
			PuzzlePieceAfter		= this.puzzlePieceAfter,
			ViewFlg					= this.viewFlg,
			DetailViewFlg			= this.detailViewFlg
		};
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int				worldEnemyAiSkillId;
	public string			name;
	public string			description;
	public int				type;
	public int				attribute;
	public int				tribe;
	public int				target;
	public int				targetNumMin;
	public int				targetNumMax;
	public int				motionCountMin;
	public int				motionCountMax;
	public int				effectiveTimeMin;
	public int				effectiveTimeMax;
	public int				pointMin;
	public int				pointMax;
	public int				puzzlePieceBefore;
	public int				puzzlePieceAfter;
	public int				viewFlg;
	public int				detailViewFlg;
}
