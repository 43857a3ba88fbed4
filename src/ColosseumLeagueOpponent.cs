/*
 * Wraps one opponent's league user header. It starts with an empty header, so Header is not null
 * after construction, and a selected header can replace it.
 */
using UnityEngine;

public class ColosseumLeagueOpponent
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumLeagueUserHeader					Header { get { return this.header; } set { this.header = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private ColosseumLeagueUserHeader				header;					
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueOpponent()
	{
		this.header					= new ColosseumLeagueUserHeader();	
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
	/// <summary>
	/// Stores the passed header object itself, not a copy, so later changes to that object show
	/// through Header; passing null leaves Header null.
	/// </summary>
	public void ColosseumUserSelectSet( ColosseumLeagueUserHeader _header )
	{
		this.header = _header;
	}
}
