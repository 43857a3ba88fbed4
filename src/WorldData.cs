/*
 * Holds one world's scroll area, the ids of its neighbor worlds, and its stages.
 */
using UnityEngine;

public class WorldData
{
	public int id;
	public string name;
	public float scrollX;
	public float scrollY;
	public float scrollW;
	public float scrollH;
	public int beforeWorldId;
	public int nextWorldId;
	
	public int stageNum;
	public StageData[] stageData;
}
