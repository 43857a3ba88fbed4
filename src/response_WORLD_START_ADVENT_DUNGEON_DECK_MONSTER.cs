/*
 * Holds one deck monster from the dungeon start data and copies its stats and skill ids one to one
 * into a DungeonDeckMonster. autoSkillIds is the only array; it is read with GetIntArray, and the
 * same array instance is handed to the DungeonDeckMonster rather than copied.
 */
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER( JSONObject json )
	{
		this.monsterId			= json.GetInt( "monsterId" );
		this.level				= json.GetInt( "level" );
		this.hp					= json.GetInt( "hp" );
		this.attack				= json.GetInt( "attack" );
		this.magic				= json.GetInt( "magic" );
		this.autoSkillIds		= json.GetIntArray( "autoSkillIds" );
		this.actionSkillId		= json.GetInt( "actionSkillId" );
		this.puzzleSkillId		= json.GetInt( "puzzleSkillId" );
		// fellowFlg stays an int here and in DungeonDeckMonster; this class does not convert it to
		// bool.
		this.fellowFlg			= json.GetInt( "fellowFlg" );
	}

	// ---------------------------------------------------------------------------
	// external interface

	public DungeonDeckMonster CreateDungeonDeckMonster()
	{
		return new DungeonDeckMonster {
			MonsterId			= this.monsterId,
			Level				= this.level,
			Hp					= this.hp,
			Attack				= this.attack,
			Magic				= this.magic,
			AutoSkillIds		= this.autoSkillIds,
			ActionSkillId		= this.actionSkillId,
			PuzzleSkillId		= this.puzzleSkillId,
			FellowFlg			= this.fellowFlg
		};
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int				monsterId;
	public int				level;
	public int				hp;
	public int				attack;
	public int				magic;
	public int[]			autoSkillIds;
	public int				actionSkillId;
	public int				puzzleSkillId;
	public int				fellowFlg;
}
