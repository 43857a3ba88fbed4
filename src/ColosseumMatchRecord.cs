/*
 * Counts wins, losses and draws for one set of matches and works out the match total from them
 * each time it is read.
 */
using UnityEngine;

public class ColosseumMatchRecord
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int						WinNum { get { return this.winNum; } set { this.winNum = value; } }
	public int						LoseNum { get { return this.loseNum; } set { this.loseNum = value; } }
	public int						DrawNum { get { return this.drawNum; } set { this.drawNum = value; } }
	/// <summary>
	/// MatchNum has no setter or field of its own; it adds the three counts on each read, so 5
	/// wins, 3 losses and 1 draw give 9. Counts are not checked, so a negative count lowers the
	/// total.
	/// </summary>
	public int						MatchNum { get { return this.winNum + this.loseNum + this.drawNum; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int						winNum;
	private int						loseNum;
	private int						drawNum;
				
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumMatchRecord()
	{
		this.winNum		= 0;
		this.loseNum	= 0;
		this.drawNum	= 0;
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
