using UnityEngine;

/// <summary>
/// Read-only master row for a world; fields are filled only by makeInstance.
/// </summary>
public class WorldMasterData {
	/// <summary>
	/// ワールドID（ワールドの並び順 1〜4 に対応）.
	/// </summary>
	public enum WORLD_ID
	{
		NONE = 0,
		WORLD_01,
		WORLD_02,
		WORLD_03,
		WORLD_04,
	}

	private int    world_id;
	private int    priority;
	private string name;
	private string description;
	private int    type;			// 2:デイリー 3:イベント 4:エンドレス
	private int    prerequisite_world_id;

	public int WorldID {
		get{ return world_id; }
	}
	public int Priority {
		get{ return priority; }
	}
	public string Name {
		get{ return name; }
	}
	public string Description {
		get{ return description; }
	}
	public int Type {
		get{ return type; }
	}
	public int PrerequisiteWorldID {
		get{ return prerequisite_world_id; }
	}

	private WorldMasterData() {}

	/// <summary>
	/// The server (camelCase) and the local WorldParameter file (snake_case) carry the same
	/// fields, as for WorldAreaMasterData. The i argument is not used here.
	/// </summary>
	public static WorldMasterData makeInstance( JSONObject json, bool isFromServer, int i ) {
		WorldMasterData data = new WorldMasterData();
		if( isFromServer ) {
			data.world_id     = json.GetInt("worldId");
			data.priority     = json.GetInt("priority");
			data.name         = json.GetString("name");
			data.description  = json.GetString("description");
			data.type         = json.GetInt("type");
			data.prerequisite_world_id = json.GetInt("prerequisiteWorldId");
		} else {
			data.world_id     = json.GetInt("world_id");
			data.priority     = json.GetInt("priority");
			data.name         = json.GetString("name");
			data.description  = json.GetString("description");
			data.type         = json.GetInt("type");
			data.prerequisite_world_id = json.GetInt("prerequisite_world_id");
		}

		return data;
	}
}
