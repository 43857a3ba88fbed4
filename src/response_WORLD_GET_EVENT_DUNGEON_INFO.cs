/*
 * Parses event dungeon information for a world: the event id, the maintenance flag and message,
 * the event stages with their ranks and scores, and the evolution materials each dungeon can drop.
 * An instance can also be created empty and filled with a single stage through SetupDungeonRecord.
 * UpdateUserWorldDataListForEventDungeon uses the event stages to block every dungeon of event
 * worlds and reopen the ones listed, and GetDungeon returns the first stage.
 */
using System.Collections.Generic;

public class response_WORLD_GET_EVENT_DUNGEON_INFO : responseBase
{
	public int eventId;
	public int isMaintenanceFlg;
	public string maintenanceMsg;
	public response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON[] eventDungeon;
	public response_WORLD_GET_SKILL_EVOLUTION_MATERIAL[] dropEvolutionMaterial;
	public string errorCode;

	public response_WORLD_GET_EVENT_DUNGEON_INFO( JSONObject json )
	{
		eventId = json.GetInt( "worldEventId" );
		isMaintenanceFlg = json.GetInt( "isMaintenanceFlg" );
		maintenanceMsg = json.GetString( "maintenanceMsg" );

		//  イベント情報
		JSONObject jsonWorldEventDungeonInfo = json.GetJSONObject( "worldEventDungeonInfo" );
		JSONObject jsonEventDungeon = jsonWorldEventDungeonInfo.GetJSONObject( "eventDungeon" );
		if ( jsonEventDungeon.IsProperArray( "stageId" ) ) {
			eventDungeon = new response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON[jsonEventDungeon.Count];
			for ( int i = 0; i < jsonEventDungeon.Count; ++i ) {
				eventDungeon[i] = new response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON( jsonEventDungeon[i] );
			}
		} else {
			eventDungeon = new response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON[0];
		}
		JSONObject jsonDropMonster = jsonWorldEventDungeonInfo.GetJSONObject( "dropMonster" );
		if ( jsonDropMonster.IsProperArray( "worldDungeonId" ) ) {
			dropEvolutionMaterial = new response_WORLD_GET_SKILL_EVOLUTION_MATERIAL[jsonDropMonster.Count];
			for ( int i = 0; i < jsonDropMonster.Count; ++i ) {
				// The key names passed match the constructor's defaults, so each entry reads
				// "worldDungeonId" and "dropMonster".
				dropEvolutionMaterial[i] = new response_WORLD_GET_SKILL_EVOLUTION_MATERIAL( jsonDropMonster[i], "worldDungeonId", "dropMonster" );
			}
		} else {
			dropEvolutionMaterial = new response_WORLD_GET_SKILL_EVOLUTION_MATERIAL[0];
		}

		// errorCode is read from the "subject" field.
		errorCode = json.GetString( "subject" );
	}

	/// <summary>
	/// Leaves every field unset; SetupDungeonRecord must run before GetDungeon, because GetDungeon
	/// reads eventDungeon.Length.
	/// </summary>
	public response_WORLD_GET_EVENT_DUNGEON_INFO()
	{
	}

	/// <summary>
	/// Searches areas, then stages, then dungeons in order and returns IsClear of the first dungeon
	/// with the given id; an id found nowhere counts as not cleared.
	/// </summary>
	private static bool IsClearedDungeon( UserWorldData world, int id )
	{
		foreach ( var area in world.AreaDataList ) {
			foreach ( var stage in area.StageDataList ) {
				foreach ( var dungeon in stage.DungeonDataList ) {
					if ( dungeon.DungeonId == id ) {
						return dungeon.IsClear;
					}
				}
			}
		}
		return false;
	}

	public void UpdateUserWorldDataListForEventDungeon( List<UserWorldData> listWorld )
	{
		foreach ( var world in listWorld ) {
			if ( world.IsEventDungeon ) {
				// Blocking everything first and then unblocking the listed ids leaves open only
				// the dungeons named by some event stage. Worlds that are not event worlds are
				// left as they are.
				world.SetDungeonBlockedAll();
				foreach ( var dungeon in eventDungeon ) {
					world.SetDungeonBlockedOffForIds( dungeon.dungeonList );
				}
			}
		}
	}

	public DungeonEvolutionMaterial[] CreateDungeonEvolutionMaterials()
	{
		DungeonEvolutionMaterial[] materials = new DungeonEvolutionMaterial[dropEvolutionMaterial.Length];
		for ( int i = 0; i < dropEvolutionMaterial.Length; ++i ) {
			materials[i] = dropEvolutionMaterial[i].CreateDungeonEvolutionMaterial();
		}
		return materials;
	}

	public void SetupDungeonRecord( int stageId, int rank, int score, int knockdownRank, int knockdownTotalCount, int[] dungeonList )
	{
		// Replaces any parsed stages with exactly one, so GetDungeon afterwards returns this
		// record.
		this.eventDungeon = new response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON[1];
		this.eventDungeon[0] = new response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON( stageId, rank, score, knockdownRank, knockdownTotalCount, dungeonList );
	}

	public response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON GetDungeon()
	{
		// Only the first event stage is returned, and an empty list gives null.
		if ( this.eventDungeon.Length > 0 ) {
			return this.eventDungeon[0];
		} else {
			return null;
		}
	}
}

public class response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON : responseBase
{
	public int stageId;
	public int intrusionFlg;
	public int rank;
	public int score;
	public int knockdownRank;
	public int knockdownTotalCount;
	public int[] dungeonList;

	public response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON( JSONObject json )
	{
		stageId = json.GetInt( "stageId" );
		intrusionFlg = json.GetInt( "intrusionFlg" );
		rank = json.GetInt( "rank" );
		score = json.GetInt( "score" );
		knockdownRank = json.GetInt( "knockdownRank" );
		knockdownTotalCount = json.GetInt( "knockdownTotalCount" );
		dungeonList = json.GetIntArray( "dungeonList" );
	}

	/// <summary>
	/// Builds a stage from values at hand rather than JSON; intrusionFlg stays 0.
	/// </summary>
	public response_WORLD_GET_EVENT_DUNGEON_INFO_EVENT_DUNGEON( int _stageId, int _rank, int _score, int _knockdownRank, int _knockdownTotalCount, int[] _dungeonList )
	{
		this.stageId = _stageId;
		this.rank = _rank;
		this.score = _score;
		this.knockdownRank = _knockdownRank;
		this.knockdownTotalCount = _knockdownTotalCount;
		this.dungeonList = _dungeonList;
	}

	public int GetStageId()
	{
		return stageId;
	}

	public int GetRank()
	{
		return rank;
	}

	public int GetScore()
	{
		return score;
	}

	public int GetKnockdownRank()
	{
		return knockdownRank;
	}

	public int GetKnockdownTotalCount()
	{
		return knockdownTotalCount;
	}

	public int[] GetDungeonList()
	{
		return dungeonList;
	}

	public int GetIntrusionFlg()
	{
		return intrusionFlg;
	}
};
