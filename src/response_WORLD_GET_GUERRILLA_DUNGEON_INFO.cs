/// <summary>
/// Parses the listed guerrilla dungeons and turns each into a GuerrillaDungeonInfo. Each entry
/// records the dungeon's ids and location, the open and close remaining times, the play limit, the
/// clear count and the arrival flag. It also records the Unity time at which the response was
/// parsed.
/// </summary>
public class response_WORLD_GET_GUERRILLA_DUNGEON_INFO : responseBase
{
		public response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM[] dungeons;

		public response_WORLD_GET_GUERRILLA_DUNGEON_INFO( JSONObject json )
		{
				JSONObject jsonInfo = json.GetJSONObject( "guerrillaInfo" );
				// A missing or empty "guerrillaInfo" gives an empty array.
				if ( jsonInfo != null && jsonInfo.Count > 0 ) {
						this.dungeons = new response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM[jsonInfo.Count];
						for ( int i = 0; i < jsonInfo.Count; ++i ) {
								this.dungeons[i] = new response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM( jsonInfo[i] );
						}
				} else {
						this.dungeons = new response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM[0];
				}
		}

		public GuerrillaDungeonInfo[] CreateGuerrillaDungeonInfo()
		{
				var items = new GuerrillaDungeonInfo[this.dungeons.Length];
				for ( int i = 0; i < this.dungeons.Length; ++i ) {
						// A null entry leaves a null slot at the same index, so the output length
						// always equals the parsed count.
						if ( this.dungeons[i] != null ) {
								items[i] = this.dungeons[i].CreateGuerrillaDungeonInfoItem();
						}
				}
				return items;
		}
}

public class response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM : responseBase
{
		public int guerrillaDungeonId;
		public int dungeonId;
		public int prerequisiteWorldDungeonId;
		public int worldId;
		public int areaId;
		public int stageId;
		public int openRemainingTime;
		public int closeRemainingTime;

		public float getTime;
		public int limitCount;
		public int clearCount;
		public int hasArrive;

		public response_WORLD_GET_GUERRILLA_DUNGEON_INFO_ITEM( JSONObject json )
		{
				// guerrillaDungeonId comes from "worldGuerrillaId"; the other fields drop the
				// "world" prefix of their JSON keys.
				this.guerrillaDungeonId = json.GetInt( "worldGuerrillaId" );
				this.dungeonId = json.GetInt( "worldDungeonId" );
				this.prerequisiteWorldDungeonId = json.GetInt( "prerequisiteWorldDungeonId" );
				this.worldId = json.GetInt( "worldId" );
				this.areaId = json.GetInt( "worldAreaId" );
				this.stageId = json.GetInt( "worldStageId" );
				this.openRemainingTime = json.GetInt( "openRemainingTime" );
				this.closeRemainingTime = json.GetInt( "closeRemainingTime" );

				// getTime is Unity's Time.time at parse, in seconds since the game started, and is
				// passed on as GetTime beside the remaining times read from the same response.
				this.getTime = UnityEngine.Time.time;
				this.limitCount = json.GetInt( "playLimit" );
				this.clearCount = json.GetInt( "clearCnt" );
				this.hasArrive = json.GetInt( "hasArrive" );
		}

		public GuerrillaDungeonInfo CreateGuerrillaDungeonInfoItem()
		{
				return new GuerrillaDungeonInfo() {
						WorldGuerrillaDungeonId = this.guerrillaDungeonId,
						WorldDungeonId = this.dungeonId,
						PrerequisiteWorldDungeonId = this.prerequisiteWorldDungeonId,
						WorldId = this.worldId,
						WorldAreaId = this.areaId,
						WorldStageId = this.stageId,
						OpenRemainingTime = this.openRemainingTime,
						CloseRemainingTime = this.closeRemainingTime,
						GetTime = this.getTime,
						LimitCount = this.limitCount,
						ClearCount = this.clearCount,
						HasArrive = this.hasArrive,
				};
		}
}
