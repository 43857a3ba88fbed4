/*
 * Records how a league rank changed after matches: the league before and after, a resulting point
 * value, and counts of wins and losses. The helper methods compare these numbers directly and
 * treat a lower league number after the change as a move down.
 */
using UnityEngine;

public class ColosseumLeagueRankMove
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int			BeforeLeague { get { return this.beforeLeague; } set { this.beforeLeague = value; } }
	public int			AfterLeague { get { return this.afterLeague; } set { this.afterLeague = value; } }
	public int			ResultPoint { get { return this.resultPoint; } set { this.resultPoint = value; } }
	public int			WinNum { get { return this.winNum; } set { this.winNum = value; } }
	public int			LoseNum { get { return this.loseNum; } set { this.loseNum = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int			beforeLeague;
	private int			afterLeague;
	private int			resultPoint;
	private int			winNum;
	private int			loseNum;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueRankMove()
	{
		this.beforeLeague		= 0;
		this.afterLeague		= 0;
		this.resultPoint		= 0;
		this.winNum				= 0;
		this.loseNum			= 0;
	}
	/// <summary>
	/// True only when the league number fell, for example from 3 to 2. When isRankDown and
	/// isRankSame are both false, the league number rose.
	/// </summary>
	public bool isRankDown()
	{
		return (bool)( beforeLeague > afterLeague );
	}
	public bool isRankSame()
	{
		return (bool)( beforeLeague == afterLeague );
	}
	/// <summary>
	/// True when at least one win or loss was recorded. With both counts at zero, the constructor
	/// default, it is false.
	/// </summary>
	public bool isMatch()
	{
		return (bool)( winNum + loseNum > 0 );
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
