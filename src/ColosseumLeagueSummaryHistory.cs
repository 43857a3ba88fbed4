/*
 * Summarizes a player's league match history: overall win and loss counts, separate win and loss
 * counts for attacking and for defending, a history object for each side, and two list limits.
 * Each count is stored on its own as given. Nothing here keeps the overall totals equal to the
 * attack counts plus the defense counts, so whoever fills this object must keep them consistent.
 */
using UnityEngine;

public class ColosseumLeagueSummaryHistory
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int							SummaryWinCount { get { return this.summaryWinCount; } set { this.summaryWinCount = value; } }
	public int							SummaryLoseCount { get { return this.summaryLoseCount; } set { this.summaryLoseCount = value; } }
	public int							AttackWinCount { get { return this.attackWinCount; } set { this.attackWinCount = value; } }
	public int							AttackLoseCount { get { return this.attackLoseCount; } set { this.attackLoseCount = value; } }
	public int							DefenseWinCount { get { return this.defenseWinCount; } set { this.defenseWinCount = value; } }
	public int							DefenseLoseCount { get { return this.defenseLoseCount; } set { this.defenseLoseCount = value; } }
	public ColosseumLeagueHistory		AttackHistory { get { return this.attackHistory; } set { this.attackHistory = value; } }
	public ColosseumLeagueHistory		DefenseHistory { get { return this.defenseHistory; } set { this.defenseHistory = value; } }
	/// <summary>
	/// ListNewLimit and ListDayLimit are plain ints that start at 0. This class only stores them
	/// and applies neither of them to either history.
	/// </summary>
	public int							ListNewLimit { get { return this.listNewLimit; } set { this.listNewLimit = value; } }
	public int							ListDayLimit { get { return this.listDayLimit; } set { this.listDayLimit = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int							summaryWinCount;
	private int							summaryLoseCount;
	private int							attackWinCount;
	private int							attackLoseCount;
	private int							defenseWinCount;
	private int							defenseLoseCount;
	private ColosseumLeagueHistory		attackHistory;
	private ColosseumLeagueHistory		defenseHistory;
	private int							listNewLimit;
	private int							listDayLimit;
				
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueSummaryHistory()
	{
		this.summaryWinCount	= 0;
		this.summaryLoseCount	= 0;
		this.attackWinCount		= 0;
		this.attackLoseCount	= 0;
		this.defenseWinCount	= 0;
		this.defenseLoseCount	= 0;
		// Each history starts as its own new object, so attack and defense records share an
		// instance only if a setter assigns the same one to both.
		this.attackHistory		= new ColosseumLeagueHistory();
		this.defenseHistory		= new ColosseumLeagueHistory();
		this.listNewLimit		= 0;
		this.listDayLimit		= 0; 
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
