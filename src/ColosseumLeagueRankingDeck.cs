/*
 * Carries the monster ids of a deck shown in a league ranking. The array starts empty, so a loop
 * over MonsterIds on a fresh instance runs zero times. The property hands out and accepts the
 * array object itself, so a caller that changes its elements changes this deck.
 */
using UnityEngine;

public class ColosseumLeagueRankingDeck
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int[]					MonsterIds { get { return this.monster_ids; } set { this.monster_ids = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int[]					monster_ids;
	
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueRankingDeck()
	{
		this.monster_ids				= new int[0];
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
