/*
 * Holds an endless dungeon id with a start and an end floor; the parameterless constructor zeroes
 * all three, and the other stores them as given, with no check that the start lies at or below the
 * end.
 */
using UnityEngine;

public class EndlessDungeonInfo
{
	private int worldDungeonId;				// エンドレスダンジョンID
	private int startFloor;					// 開始フロア数
	private int endFloor;					// 終了フロア数
	
	public EndlessDungeonInfo ()
	{
		worldDungeonId = 0;
		startFloor = 0;
		endFloor = 0;
	}
	
	public EndlessDungeonInfo ( int _worldDungeonId, int _startFloor, int _endFloor )
	{
		worldDungeonId = _worldDungeonId;
		startFloor = _startFloor;
		endFloor = _endFloor;
	}
	
	public int WorldDungeonId
	{
		get { return worldDungeonId; }
		set { worldDungeonId = value; }
	}
	
	public int StartFloor
	{
		get { return startFloor; }
		set { startFloor = value; }
	}
	
	public int EndFloor
	{
		get { return endFloor; }
		set { endFloor = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
}
