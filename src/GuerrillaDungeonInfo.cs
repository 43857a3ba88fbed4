/*
 * Holds one guerrilla dungeon's ids and timing: its own id, a world dungeon, a prerequisite
 * dungeon, the world, area and stage ids, remaining times until open and close, the time those
 * were read, a limit count, a clear count and an arrival flag. The constructor zeroes every field,
 * and each property is a plain get/set with no range checks.
 */
using UnityEngine;

public class GuerrillaDungeonInfo
{
	private int worldGuerrillaDungeonId;					// ゲリラダンジョンID
	private int worldDungeonId;								// ワールドダンジョンID
	private int prerequisiteWorldDungeonId;					// クリアが必要なワールドダンジョンID
	private int worldId;									// ワールドID
	private int worldAreaId;								// ワールドエリアID
	private int worldStageId;								// ワールドステージID
	/// <summary>
	/// Milliseconds held in an int top out at 2147483647, roughly 24.8 days.
	/// </summary>
	private int openRemainingTime;							// 開催開始までの残り時間（ミリ秒）
	private int closeRemainingTime;							// 開催終了までの残り時間（ミリ秒）
	private float getTime;									// openRemainingTime値を取得した時間
	private int limitCount;									// 挑戦制限回数 ※ミッションの場合のみ（メインの場合は使わない）
	private int clearCount;									// クリア回数 ※ミッションの場合のみ（メインの場合は使わない）
	private int hasArrive;									// 敵発見フラグ ※メインの場合のみ（ミッションの場合は使わない）
	
	public GuerrillaDungeonInfo ()
	{
		worldGuerrillaDungeonId = 0;
		worldDungeonId = 0;
		prerequisiteWorldDungeonId = 0;
		worldId = 0;
		worldAreaId = 0;
		worldStageId = 0;
		openRemainingTime = 0;
		closeRemainingTime = 0;
		getTime = 0f;
		limitCount = 0;
		clearCount = 0;
		hasArrive = 0;
	}
	
	public int WorldGuerrillaDungeonId
	{
		get { return worldGuerrillaDungeonId; }
		set { worldGuerrillaDungeonId = value; }
	}
	
	public int WorldDungeonId
	{
		get { return worldDungeonId; }
		set { worldDungeonId = value; }
	}
	
	public int PrerequisiteWorldDungeonId
	{
		get { return prerequisiteWorldDungeonId; }
		set { prerequisiteWorldDungeonId = value; }
	}
	
	public int WorldId
	{
		get { return worldId; }
		set { worldId = value; }
	}
	
	public int WorldAreaId
	{
		get { return worldAreaId; }
		set { worldAreaId = value; }
	}
	
	public int WorldStageId
	{
		get { return worldStageId; }
		set { worldStageId = value; }
	}
	
	public int OpenRemainingTime
	{
		get { return openRemainingTime; }
		set { openRemainingTime = value; }
	}
	
	public int CloseRemainingTime
	{
		get { return closeRemainingTime; }
		set { closeRemainingTime = value; }
	}
	
	/// <summary>
	/// A float, unlike the int millisecond counts, so it holds whatever unit the setter supplies;
	/// nothing here converts between them.
	/// </summary>
	public float GetTime
	{
		get { return getTime; }
		set { getTime = value; }
	}
	
	public int LimitCount
	{
		get { return limitCount; }
		set { limitCount = value; }
	}
	
	public int ClearCount
	{
		get { return clearCount; }
		set { clearCount = value; }
	}
	
	public int HasArrive
	{
		get { return hasArrive; }
		set { hasArrive = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
}
