/*
 * Holds one sub-story's ID, display priority, name, description and prerequisite sub-story ID,
 * exposed only through getters. The private constructor leaves makeInstance as the only creator;
 * it reads camelCase keys when isFromServer is true and snake_case keys otherwise.
 */
using UnityEngine;

[System.Serializable]
public class WorldSubStoryMasterData {
	private int world_substory_id;				//< サブストーリーID
	private int priority;						//< 表示優先度
	private string name;						//< サブストーリー名
	private string description;					//< サブストーリー解説
	private int prerequisite_world_substory_id;	//< 前提サブストーリーID
	
	private WorldSubStoryMasterData()
	{
	}
	
	public int WorldSubstoryId{get{ return world_substory_id; }}
	public int Priority{get{ return priority; }}
	public string Name{get{ return name; }}
	public string Description{get{ return description; }}
	public int PrerequisiteWorldSubstoryId{get{ return prerequisite_world_substory_id; }}
	
	// インスタンス生成
	public static WorldSubStoryMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		WorldSubStoryMasterData masterData = new WorldSubStoryMasterData();
		// The prerequisite ID is stored as read, and nothing here checks that the sub-story it
		// refers to exists.
		if(isFromServer){
			masterData.world_substory_id = json.GetInt("worldSubstoryId");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.prerequisite_world_substory_id = json.GetInt("prerequisiteWorldSubstoryId");
		}else{
			masterData.world_substory_id = json.GetInt("world_substory_id");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.prerequisite_world_substory_id = json.GetInt("prerequisite_world_substory_id");
		}
		
		return masterData;
	}
	
	// DEBUG: 検査
	public void DumpLog( int i = 0 )
	{
	}
}
