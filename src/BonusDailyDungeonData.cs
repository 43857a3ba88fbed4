/*
 * Exposes status and point values for a daily dungeon bonus; every getter returns a fixed number
 * and the constructor sets no state.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	デイリーダンジョン
*/

public class BonusDailyDungeonData
{
//	status
//		0:非表示
//		1:制限（NOW BOOST 非表示になる）
//		2:通常
//		3:覚醒	


	public enum STATUS
	{
		NONE = 0, 
		LOCKED,
		ENABLE,
		FEVER,
	};

	public BonusDailyDungeonData()
	{
	}

	public int Status
	{
		// Returns 1, which is the value of STATUS.LOCKED in the enum above.
		get{ return 1; }
	}

	public int Point
	{
		get{ return 0; }
	}

	public int PointMax
	{
		get{ return 100000; }
	}

	public int PointRest
	{
		get{ return 100000; }
	}

	public void DumpLog()
	{
	}
}
