/*
 * Extends RewardBase with the league the reward belongs to, kept as a plain int that starts at 0.
 * ColosseumLeagueInfo keeps its league as the LEAGUE_RANK enum, so comparing the two needs a cast.
 */
using UnityEngine;

public class ColosseumLeagueReward : RewardBase
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int						League { get { return this.league; } set { this.league = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int						league;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueReward()
	{
		this.league = 0;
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
