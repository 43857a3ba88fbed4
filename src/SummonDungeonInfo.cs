/*
 * Holds a summon dungeon's open state, dungeon and monster ids, remaining times until open and
 * close, a first-challenge flag and the time the remaining values were taken, all zero by default.
 */
using UnityEngine;

public class SummonDungeonInfo
{
	public enum STATUS
	{
		CLOSE = 0,									// 開催終了
		OPEN = 1,									// 開催中
	}
	
	/// <summary>
	/// Stored as a plain int, so STATUS values need a cast: 0 is CLOSE and 1 is OPEN, making the
	/// default CLOSE.
	/// </summary>
	private int status;												// サモンダンジョン開催状態
	private int worldDungeonId;										// サモンダンジョンID
	private int summonMonsterId;									// サモンモンスターID
	private int openRemainingTime;									// 開催開始までの残り時間（ミリ秒）
	private int closeRemainingTime;									// 開催終了までの残り時間（ミリ秒）
	private int firstChallenge;										// 初回挑戦可能フラグ
	private float getTime;											// openRemainingTime値を取得した時間
	
	public SummonDungeonInfo ()
	{
		status = 0;
		worldDungeonId = 0;
		summonMonsterId = 0;
		openRemainingTime = 0;
		closeRemainingTime = 0;
		getTime = 0f;
		firstChallenge = 0;
	}
	
	public int Status
	{
		get { return status; }
		set { status = value; }
	}
	
	public int WorldDungeonId
	{
		get { return worldDungeonId; }
		set { worldDungeonId = value; }
	}
	
	public int SummonMonsterId
	{
		get { return summonMonsterId; }
		set { summonMonsterId = value; }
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
	
	public int FirstChallenge
	{
		get { return firstChallenge; }
		set { firstChallenge = value; }
	}
	
	public float GetTime
	{
		get { return getTime; }
		set { getTime = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
}
