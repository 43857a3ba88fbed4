/*
 * Represents one world substory requirement row as read-only integers. The only way to build an
 * instance is the static makeInstance factory, which reads a JSONObject. The isFromServer flag
 * picks which naming of the keys to read.
 */
using UnityEngine;
using System;

public class WorldSubStoryRequirementMasterData
{
	/// <summary>
	/// All eight fields are assigned only in makeInstance and exposed through getter-only
	/// properties, so this class never changes an instance after it is built.
	/// </summary>
	int world_substory_requirement_id;
	int world_substory_detail_id;
	int type;
	int dungeon_type;
	int dungeon_id;
	int requirement_category;
	int requirement_value;
	int requirement_num;

	/// <summary>
	/// The constructor is private so that instances can only come from makeInstance.
	/// </summary>
	private WorldSubStoryRequirementMasterData(){}

	public int WorldSubstoryRequirementId{
		get{return world_substory_requirement_id;}
	}

	public int WorldSubstoryDetailId{
		get{return world_substory_detail_id;}
	}

	public int Type{
		get{return type;}
	}

	public int DungeonType{
		get{return dungeon_type;}
	}

	public int DungeonId{
		get{return dungeon_id;}
	}

	public int RequirementCategory{
		get{return requirement_category;}
	}

	public int RequirementValue{
		get{return requirement_value;}
	}

	public int RequirementNum{
		get{return requirement_num;}
	}

	public static WorldSubStoryRequirementMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		WorldSubStoryRequirementMasterData w = new WorldSubStoryRequirementMasterData();
		
		// Server payloads use camelCase keys and other sources use snake_case keys, for example
		// "dungeonId" versus "dungeon_id". The key "type" is spelled the same in both.
		if(isFromServer)
		{
			w.world_substory_requirement_id    = json.GetInt("worldSubstoryRequirementId");
			w.world_substory_detail_id 		   = json.GetInt("worldSubstoryDetailId");
			w.type 							   = json.GetInt("type");
			w.dungeon_type					   = json.GetInt("dungeonType");
			w.dungeon_id					   = json.GetInt("dungeonId");
			w.requirement_category			   = json.GetInt("requirementCategory");
			w.requirement_value				   = json.GetInt("requirementValue");
			w.requirement_num				   = json.GetInt("requirementNum");
		}
		else
		{
			w.world_substory_requirement_id    = json.GetInt("world_substory_requirement_id");
			w.world_substory_detail_id 		   = json.GetInt("world_substory_detail_id");
			w.type 							   = json.GetInt("type");
			w.dungeon_type					   = json.GetInt("dungeon_type");
			w.dungeon_id					   = json.GetInt("dungeon_id");
			w.requirement_category			   = json.GetInt("requirement_category");
			w.requirement_value				   = json.GetInt("requirement_value");
			w.requirement_num				   = json.GetInt("requirement_num");
		}
		
		return w;
	}

	public void DumpLog(int i)
	{
	}
}
