/*
 * Keeps the world and stage progress in static fields, with a debug builder that fills a single
 * seven-stage world. GetWorldData finds a world by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData {
	public int id;
	public string name;
	public float positionX;
	public float positionY;
	public _WORLD_MANAGER_STAGE_STATE state;
}

public class WolrdManager : Singleton<WolrdManager> {

	private const int				NOT_WORLD_ID = -1;	//そのワールドが無い場合は-1がはいる
	
	private static List<WorldData> worldData = new List<WorldData>();
	
	//自分が、今いるワールドID
	private static int nowWorldId = 0;
	/// <summary>
	/// Linear search by id that returns null when no world has that id, so callers must check the
	/// result.
	/// </summary>
	public static WorldData GetWorldData(int _id)
	{
		for(int i=0;i<worldData.Count;i++) {
			if(worldData[i].id == _id) {
				return worldData[i];
			}
		}
		return null;
	}
	
	public static int GetNowWorldId() {
		return nowWorldId;
	}
		
	private static int			nowStageId;
	public static int GetNowStageId() {
		return nowStageId;
	}
	
	private static int			allWorldNum;
	private static int			clearWorldNum;
	
	
	
	public static int GetAllWorldNum() {
		return allWorldNum;
	}
		
	public static int GetClearWorldNum() {
		return clearWorldNum;
	}

	private		csvFiler     worldCSV;
	private		csvFiler     stageCSV;

	/// <summary>
	/// Resets the counters and replaces all worlds with one world: id 1, a 640 by 960 scroll area
	/// and no neighbors. Its seven stages get ids 1 to 7 and are all in the appear state. They are
	/// placed 100 units apart in height, so the stage at index 2 sits at y 200.
	/// </summary>
	public static void			DebugMakeWorldData() {
		nowStageId = 1;
		allWorldNum = 1;
		clearWorldNum = 0;
		
		worldData.Clear();
		WorldData world = new WorldData();
		world.id = 1;
		world.name = "testWorld";
		world.scrollX = 0;
		world.scrollY = 0;
		world.scrollW = 640;
		world.scrollH = 960;
		world.beforeWorldId = NOT_WORLD_ID;
		world.nextWorldId = NOT_WORLD_ID;
			world.stageNum = 7;
			world.stageData = new StageData[world.stageNum];
			for(int j = 0; j < world.stageNum; j ++) {
				world.stageData[j] = new StageData();
				world.stageData[j].id = j + 1;
				world.stageData[j].name = "testStage" + j;
				world.stageData[j].positionX = 0f;
				world.stageData[j].positionY = 100 * j;
				world.stageData[j].state = _WORLD_MANAGER_STAGE_STATE._WORLD_MANAGER_STAGE_STATE_APPEAR;
			}
		worldData.Add(world);
	}
}
