/*
 * Represents one world area master row, read-only once built. The only way to get an instance is
 * makeInstance, which reads the same nine fields from a JSONObject. It uses camelCase keys for
 * server data and snake_case keys for the other source.
 */
using UnityEngine;
using JsonFx.Json;
using System.Security.Cryptography;
using System.Text;

public class WorldAreaMasterData {
	private int    world_area_id;
	private int    world_id;
	private int    priority;
	private string name;
	private string description;
	private int    type;
	private int    prerequisite_area_id;
	private string open_time;
	private string close_time;

	public int WorldAreaID {
		get{ return world_area_id; }
	}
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
	public int PrerequisiteAreaID {
		get{ return prerequisite_area_id; }
	}
	public string OpenTime {
		get{ return open_time; }
	}
	public string CloseTime {
		get{ return close_time; }
	}

	/// <summary>
	/// The private constructor makes makeInstance the only way to create an instance, so fields are
	/// set only there.
	/// </summary>
	private WorldAreaMasterData() {}

	public static WorldAreaMasterData makeInstance( JSONObject json, bool isFromServer, int i ) {
		WorldAreaMasterData data = new WorldAreaMasterData();
		// Both branches fill the same fields. Only the key names differ, for example "worldAreaId"
		// versus "world_area_id".
		if( isFromServer ) {
			data.world_area_id = json.GetInt("worldAreaId");
			data.world_id      = json.GetInt("worldId");
			data.priority      = json.GetInt("priority");
			data.name          = json.GetString("name");
			data.description   = json.GetString("description");
			data.type          = json.GetInt("type");
			// The JSON key names the prerequisite world area, while the property is exposed as
			// PrerequisiteAreaID.
			data.prerequisite_area_id = json.GetInt("prerequisiteWorldAreaId");
			// The open and close times are kept as raw strings. Any parsing is up to the caller.
			data.open_time            = json.GetString("openTime");
			data.close_time           = json.GetString("closeTime");
		} else {
			data.world_area_id = json.GetInt("world_area_id");
			data.world_id      = json.GetInt("world_id");
			data.priority      = json.GetInt("priority");
			data.name          = json.GetString("name");
			data.description   = json.GetString("description");
			data.type          = json.GetInt("type");
			data.prerequisite_area_id = json.GetInt("prerequisite_world_area_id");
			data.open_time            = json.GetString("open_time");
			data.close_time           = json.GetString("close_time");
		}
		
		return data;
	}
	public void DumpLog( int i ) {}
}
