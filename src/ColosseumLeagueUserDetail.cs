/*
 * Extends the league user header with a displayed monster deck and before and after values for
 * league point and rate, which describe how a match changed them. The base constructor runs first
 * and sets up the header fields, then this constructor adds its own.
 */
using UnityEngine;

public class ColosseumLeagueUserDetail : ColosseumLeagueUserHeader
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumLeagueDisplayMonsterDeck			MonsterDeck { get { return this.monsterDeck; } set { this.monsterDeck = value; } }
	public int											BeforeLeaguePoint { get { return this.beforeLeaguePoint; } set { this.beforeLeaguePoint = value; } }
	public int											AfterLeaguePoint { get { return this.afterLeaguePoint; } set { this.afterLeaguePoint = value; } }
	public int											BeforeRate { get { return this.beforeRate; } set { this.beforeRate = value; } }
	public int											AfterRate { get { return this.afterRate; } set { this.afterRate = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private ColosseumLeagueDisplayMonsterDeck			monsterDeck;
	private int											beforeLeaguePoint;
	private int											afterLeaguePoint;
	private int											beforeRate;
	private int											afterRate;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueUserDetail()
	{
		this.monsterDeck			= new ColosseumLeagueDisplayMonsterDeck();	
		this.beforeLeaguePoint		= 0;	
		this.afterLeaguePoint		= 0;	
		this.beforeRate				= 0;	
		this.afterRate				= 0;	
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
