/*
 * Holds one message attached to a world dungeon floor, read-only once built. makeInstance fills
 * its six fields from a JSONObject, choosing camelCase or snake_case key names by source. Type
 * holds a value matching the nested TYPE enum.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using JsonFx.Json;

public class WorldDungeonFloorMessageMasterData
{
	/// <summary>
	/// These values correspond to the int held in the type field. To compare, cast them, for
	/// example (int)TYPE.APPEAR == 1.
	/// </summary>
	public enum TYPE {
		NONE     = 0,	// なし
		APPEAR   = 1,	// 出現
		DEFEATED = 2,	// 撃破
	}
	
	private int    world_dungeon_floor_message_id;
	private int    world_dungeon_floor_id;
	/// <summary>
	/// This is stored as a plain int, so a value outside TYPE is kept as read, without any check.
	/// </summary>
	private int    type;
	private int    priority;
	private string name;
	private string message;
	
	public int WorldDungeonFloorMessageId
	{
		get { return world_dungeon_floor_message_id; }
	}
	public int WorldDungeonFloorId
	{
		get { return world_dungeon_floor_id; }
	}
	public int Type
	{
		get { return type; }
	}
	public int Priority
	{
		get { return priority; }
	}
	public string Name
	{
		get { return name; }
	}
	public string Message
	{
		get { return message; }
	}
	
	/// <summary>
	/// Being private, the constructor leaves makeInstance as the only factory.
	/// </summary>
	private WorldDungeonFloorMessageMasterData() {}
	
	public static WorldDungeonFloorMessageMasterData makeInstance(JSONObject json, bool isFromServer, int i )
	{
		WorldDungeonFloorMessageMasterData data = new WorldDungeonFloorMessageMasterData();
		// The two branches differ only in the id keys. The type, priority, name and message keys
		// are the same for both sources.
		if( isFromServer ) {
			data.world_dungeon_floor_message_id = json.GetInt("worldDungeonFloorMessageId");
			data.world_dungeon_floor_id         = json.GetInt("worldDungeonFloorId");
			data.type                           = json.GetInt("type");
			data.priority                       = json.GetInt("priority");
			data.name                           = json.GetString("name");
			data.message                        = json.GetString("message");
		} else {
			data.world_dungeon_floor_message_id = json.GetInt("world_dungeon_floor_message_id");
			data.world_dungeon_floor_id         = json.GetInt("world_dungeon_floor_id");
			data.type                           = json.GetInt("type");
			data.priority                       = json.GetInt("priority");
			data.name                           = json.GetString("name");
			data.message                        = json.GetString("message");
		}
		
		return data;
	}
	
	public void DumpLog( int i ) {}
}
