/*
 * Holds a world star's ID and name, exposed only through getters. makeInstance is the only creator
 * because the constructor is private; it reads worldStarId from server JSON and world_star_id
 * otherwise, with name using the same key in both.
 */
using UnityEngine;

[System.Serializable]
public class WorldStarMasterData {
	private int world_star_id;					//< ワールドスターID
	private string name;						//< ワールドスター名
	
	private WorldStarMasterData()
	{
	}
	
	public int WorldStarId{get{ return world_star_id; }}
	public string Name{get{ return name; }}
	
	// インスタンス生成
	public static WorldStarMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		WorldStarMasterData masterData = new WorldStarMasterData();
		if(isFromServer){
			masterData.world_star_id = json.GetInt("worldStarId");
			masterData.name = json.GetString("name");
		}else{
			masterData.world_star_id = json.GetInt("world_star_id");
			masterData.name = json.GetString("name");
		}
	
		return masterData;
	}
	
	// DEBUG: 検査
	public void DumpLog( int i = 0 )
	{
	}
}
