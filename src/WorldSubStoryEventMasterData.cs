/*
 * Holds one sub-story event record: its own ID, the parent detail ID, type, display priority,
 * frame position, NPC ID, and the displayed name and message. makeInstance is its only creator,
 * since the constructor is private, and copies each field from a JSONObject, choosing camelCase
 * keys for server responses and snake_case keys otherwise. Type and frame position stay plain
 * ints, and nothing here checks their range.
 */
using UnityEngine;

[System.Serializable]
    public class WorldSubStoryEventMasterData {
	private int world_substory_event_id;		//< サブストーリーイベントID
	private int world_substory_detail_id;		//< サブストーリー詳細ID
	private int type;							//< イベントタイプ
	private int priority;						//< 表示優先度
	private int frame_position;					//< フレーム配置位置
	private int npc_id;							//< NPCID

	private string name;						//< 会話名（表示用）
	private string message;						//< 会話セリフ
	
	private WorldSubStoryEventMasterData()
	{
	}
	
	public int WorldSubstoryEventId{get{ return world_substory_event_id; }}
	public int WorldSubstoryDetailId{get{ return world_substory_detail_id; }}
	public int Type{get{ return type; }}
	public int Priority{get{ return priority; }}
	public int FramePosition{get{ return frame_position; }}
	public int NpcId{get{ return npc_id; }}
	public string Name{get{ return name; }}
	public string Message{get{ return message; }}
	
	// インスタンス生成
	public static WorldSubStoryEventMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		WorldSubStoryEventMasterData masterData = new WorldSubStoryEventMasterData();
		// Single-word keys (type, priority, name, message) are the same in both branches; only
		// multi-word keys change spelling, for example npcId versus npc_id.
		if(isFromServer){
			masterData.world_substory_event_id = json.GetInt("worldSubstoryEventId");
			masterData.world_substory_detail_id = json.GetInt("worldSubstoryDetailId");
			masterData.type = json.GetInt("type");
			masterData.priority = json.GetInt("priority");
			masterData.frame_position = json.GetInt("framePosition");
			masterData.npc_id = json.GetInt("npcId");
			masterData.name = json.GetString("name");
			masterData.message = json.GetString("message");
		}else{
			masterData.world_substory_event_id = json.GetInt("world_substory_event_id");
			masterData.world_substory_detail_id = json.GetInt("world_substory_detail_id");
			masterData.type = json.GetInt("type");
			masterData.priority = json.GetInt("priority");
			masterData.frame_position = json.GetInt("frame_position");
			masterData.npc_id = json.GetInt("npc_id");
			masterData.name = json.GetString("name");
			masterData.message = json.GetString("message");
		}	
		return masterData;
	}
	
	// DEBUG: 検査
	public void DumpLog( int i = 0 )
	{
	}
}
