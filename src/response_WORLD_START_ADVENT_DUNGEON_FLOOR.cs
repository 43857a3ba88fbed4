/*
 * Holds one dungeon floor from the start data, with its enemies, and builds a DungeonFloor from
 * them. Besides copying the floor values, CreateDungeonFloor looks up the floor's message ids in
 * master data and splits them into appear and defeated lists. It also converts each enemy and
 * stamps it with this floor's number.
 */
using System;
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_FLOOR : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR( JSONObject json )
	{
		this.floorId			= json.GetInt( "floorId" );
		this.floorNum			= json.GetInt( "floorNum" );
		this.floorType			= json.GetInt( "floorType" );
		this.exp				= json.GetInt( "exp" );

		JSONObject jsonEnemy	= json.GetJSONObject( "enemy" );
		// A missing enemy list, or one that fails IsProperArray with monsterId, leaves the floor
		// with no enemies rather than null.
		if( jsonEnemy != null && jsonEnemy.IsProperArray( "monsterId" ) ) {
			this.enemy			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER[ jsonEnemy.Count ];
			for( int i = 0; i < jsonEnemy.Count; i++ ) {
				this.enemy[ i ]		= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER( jsonEnemy[ i ] );
			}
		} else {
			this.enemy			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// external interface

	public DungeonFloor CreateDungeonFloor()
	{
		var dungeonFloor		= new DungeonFloor();
		dungeonFloor.FloorId	= this.floorId;
		dungeonFloor.FloorNo	= this.floorNum;
		dungeonFloor.FloorType	= (DungeonFloor.TYPE)this.floorType;
		dungeonFloor.Exp		= this.exp;
		int[] messageIds = masterDataManager.Instance.getWorldDungeonFloorMessageIdsByWorldDungeonFloorId( this.floorId );
		int startMessageCount = 0;
		int endMessageCount = 0;
		// The first pass only counts each message type, so the two arrays can be sized exactly;
		// ids whose master record is null or of another type are skipped in both passes.
		for( int i = 0; i < messageIds.Length; i ++){
			var floorMessage = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData (messageIds [i]);
			if (floorMessage != null){
				if (floorMessage.Type == (int)WorldDungeonFloorMessageMasterData.TYPE.APPEAR) {
					startMessageCount ++;
				} else if (floorMessage.Type == (int)WorldDungeonFloorMessageMasterData.TYPE.DEFEATED) {
					endMessageCount ++;
				}
			}
		}
		int startMessageIndex = 0;
		int endMessageIndex = 0;
		int[] startMessageIds = new int[startMessageCount];
		int[] endMessageIds = new int[endMessageCount];
		// The second pass repeats the same lookups and tests, so it writes exactly the counted
		// number of ids. For example, ids 10, 11 and 12 with types APPEAR, DEFEATED and APPEAR
		// give start ids 10 and 12 and end id 11, in their original order.
		for( int i = 0; i < messageIds.Length; i ++){
			var floorMessage = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData (messageIds [i]);
			if (floorMessage != null){
				if (floorMessage.Type == (int)WorldDungeonFloorMessageMasterData.TYPE.APPEAR) {
					startMessageIds [startMessageIndex] = messageIds [i];
					startMessageIndex += 1;
				} else if (floorMessage.Type == (int)WorldDungeonFloorMessageMasterData.TYPE.DEFEATED) {
					endMessageIds [endMessageIndex] = messageIds [i];
					endMessageIndex ++;
				}
			}
		}
		dungeonFloor.StartMessageIds = startMessageIds;
		dungeonFloor.EndMessageIds = endMessageIds;
		DungeonFloorMonster[] monsters = new DungeonFloorMonster[enemy.Length];
		for( int i = 0; i < enemy.Length; i++ ) {
			monsters[i] = this.enemy[i].CreateDungeonFloorMonster();
			// This is set after conversion, so each monster carries this floor's floorNum.
			monsters[i].FloorNo = floorNum;
		}
		dungeonFloor.Monsters	= monsters;
		return dungeonFloor;
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int										floorId;
	public int										floorNum;
	public int										floorType;
	public int										exp;
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER[]	enemy;
}
