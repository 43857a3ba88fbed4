/*
 * Holds the user headers returned by a league opponent search. Items starts as an empty array, so
 * a fresh instance reports Length 0 and can be looped over directly. The setter replaces the array
 * with whatever it is given.
 */
using UnityEngine;

public class ColosseumLeagueSearchResult
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumLeagueUserHeader[]						Items { get { return items; } set { this.items = value; } }		
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private ColosseumLeagueUserHeader[]						items;		// 検索結果
	
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueSearchResult()
	{
		items						= new ColosseumLeagueUserHeader[0];	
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
