/*
 * One row of a league ranking list: user id and name, score, rank, level and leader monster id. It
 * holds the same data as ColosseumLeagueRankingItem under different field names, for example
 * userName in place of nick_name, so code that moves data between the two must map each property
 * by hand.
 */
using UnityEngine;

public class ColosseumLeagueRankingListItem
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int							UserId { get { return this.userId; } set { this.userId = value; } }
	public string						UserName { get { return this.userName; } set { this.userName = value; } }
	public int							Score { get { return this.score; } set { this.score = value; } }
	public int							Rank { get { return this.rank; } set { this.rank = value; } }
	public int							Level { get { return this.level; } set { this.level = value; } }
	public int							LeaderMonsterId { get { return this.leaderMonsterId; } set { this.leaderMonsterId = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int							userId;
	private string						userName;
	private int							score;
	private int							rank;
	private int							level;
	private int							leaderMonsterId;
				
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueRankingListItem()
	{
		this.userId		= 0;
		// UserName starts empty, so a fresh row displays without a null check.
		this.userName	= string.Empty;
		this.score		= 0;
		this.rank		= 0;
		this.level		= 0;
		this.leaderMonsterId = 0;
	}
	//====================================================================================
	/*!
	@brief	デバッグプリント
	@param	なし
	@retval	戻り値	なし
	*/
	public void DumpLog( int id )
	{
	}
}
