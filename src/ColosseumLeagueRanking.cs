/*
 * Holds a league ranking list together with the player's own entry. Both are public fields that
 * start as an empty array and a blank item, so callers can loop over rankings and read myrank on a
 * fresh instance.
 */
using UnityEngine;

public class ColosseumLeagueRanking
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumLeagueRankingItem[]					rankings;
	public ColosseumLeagueRankingItem					myrank;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueRanking()
	{
		this.rankings						= new ColosseumLeagueRankingItem[0];
		this.myrank							= new ColosseumLeagueRankingItem();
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
