/*
 * Holds one sub-story detail record: its own ID, its parent sub-story ID, display priority, name,
 * description, the ID of a prerequisite detail and the ID of a hidden area to unlock. The linked
 * IDs stay plain ints that nothing here resolves. makeInstance is the only creator because the
 * constructor is private, and it fills the fields from a JSONObject using camelCase keys for
 * server data and snake_case keys otherwise.
 */
using UnityEngine;

[System.Serializable]
public class WorldSubStoryDetailMasterData {
	private int world_substory_detail_id;		//< サブストーリー詳細ID
	private int world_substory_id;				//< サブストーリーID
	private int priority;						//< 表示優先度
	private string name;						//< サブストーリー詳細名
	private string description;					//< サブストーリー解説
	private int prerequisite_world_substory_detail_id;	//< 前提サブストーリー詳細ID
	private int unlock_world_hidden_area_id;	//< 解放される隠しエリアID
	
	private WorldSubStoryDetailMasterData()
	{
	}
	
	public int WorldSubstoryDetailId{get{ return world_substory_detail_id; }}
	public int WorldSubstoryId{get{ return world_substory_id; }}
	public int Priority{get{ return priority; }}
	public string Name{get{ return name; }}
	public string Description{get{ return description; }}
	public int PrerequisiteWorldSubstoryDetailId{get{ return prerequisite_world_substory_detail_id; }}
	public int UnlockWorldHiddenAreaId{get{ return unlock_world_hidden_area_id; }}	
	
	// インスタンス生成
	public static WorldSubStoryDetailMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		WorldSubStoryDetailMasterData masterData = new WorldSubStoryDetailMasterData();
		// Both branches read the same seven fields and only the key spelling changes, for example
		// worldSubstoryDetailId versus world_substory_detail_id; priority, name and description
		// use one key for both.
		if(isFromServer){
			masterData.world_substory_detail_id = json.GetInt("worldSubstoryDetailId");
			masterData.world_substory_id = json.GetInt("worldSubstoryId");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.prerequisite_world_substory_detail_id = json.GetInt("prerequisiteWorldSubstoryDetailId");
			masterData.unlock_world_hidden_area_id = json.GetInt("unlockWorldHiddenAreaId");
		}else{
			masterData.world_substory_detail_id = json.GetInt("world_substory_detail_id");
			masterData.world_substory_id = json.GetInt("world_substory_id");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.prerequisite_world_substory_detail_id = json.GetInt("prerequisite_world_substory_detail_id");
			masterData.unlock_world_hidden_area_id = json.GetInt("unlock_world_hidden_area_id");
		}
		
		return masterData;
	}
	
	// DEBUG: 検査
	public void DumpLog( int i = 0 )
	{
	}
}
