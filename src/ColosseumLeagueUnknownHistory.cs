/*
 * Holds win and loss counts, a resulting point value and one history list for a league record. The
 * constructor zeroes the numbers and creates an empty ColosseumLeagueHistory, so History can be
 * used on a fresh instance. The counts are stored as given and are not derived from the history.
 */
using UnityEngine;

public class ColosseumLeagueUnknownHistory
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int							WinCount { get { return this.winCount; } set { this.winCount = value; } }
	public int							LoseCount { get { return this.loseCount; } set { this.loseCount = value; } }
	/// <summary>
	/// ResultPoint is a separate value; nothing computes it from WinCount and LoseCount.
	/// </summary>
	public int							ResultPoint { get { return this.resultPoint; } set { this.resultPoint = value; } }
	public ColosseumLeagueHistory		History { get { return this.history; } set { this.history = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int							winCount;
	private int							loseCount;
	private int							resultPoint;
	private ColosseumLeagueHistory		history;
				
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueUnknownHistory()
	{
		this.winCount		= 0;
		this.loseCount		= 0;
		this.resultPoint	= 0; 
		this.history		= new ColosseumLeagueHistory();
	}
	//====================================================================================
	/*!
	@brief	デバッグプリント
	@param	なし
	@retval	戻り値	なし
	*/
	public void DumpLog()
	{
	}
}
