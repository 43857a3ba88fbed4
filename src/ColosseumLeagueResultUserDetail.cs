/*
 * Pairs a user's detailed league data with the outcome of one match and the points that match
 * moved. The detail starts as a fresh ColosseumLeagueUserDetail, so its nested members, such as
 * its decks, exist even on a blank result.
 */
using UnityEngine;

public class ColosseumLeagueResultUserDetail
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumLeagueUserDetail				Detail { get { return this.detail; } set { this.detail = value; } }		
	public ColosseumQuestData.MATCH_RESULT			Result { get { return this.result; } set { this.result = value; } }		
	public int										MovePoint { get { return this.movePoint; } set { this.movePoint = value; } }		
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private ColosseumLeagueUserDetail				detail;					// 詳細
	private ColosseumQuestData.MATCH_RESULT			result;					// 試合結果
	private int										movePoint;				// ポイント
	
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueResultUserDetail()
	{
		this.detail					= new ColosseumLeagueUserDetail();	
		// A fresh result defaults to LOSE with 0 points moved, so an entry that is never filled in
		// reads as a loss.
		this.result					= ColosseumQuestData.MATCH_RESULT.LOSE;			
		this.movePoint				= 0;	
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
