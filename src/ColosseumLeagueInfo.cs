/*
 * Holds a player's league standing on the client: battle points and their recovery time, the
 * promotion deadline, total attack and defense records, the latest rank move, the current league
 * and league point, and the point and win or loss thresholds for promotion and demotion. Every
 * member is a plain property with no checks. The constructor zeroes the numbers, sets the league
 * to RANK_1 and creates fresh record and rank move objects, so no reference member starts null.
 */
using UnityEngine;

public class ColosseumLeagueInfo
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int							Bp { get { return this.bp; } set { this.bp = value; } }
	/// <summary>
	/// BpRecoverTime and PromotionDeadlineTime are stored as given; nothing in this class counts
	/// them down.
	/// </summary>
	public int							BpRecoverTime { get { return this.bpRecoverTime; } set { this.bpRecoverTime = value; } }
	public int							PromotionDeadlineTime { get { return this.promotionDeadlineTime; } set { this.promotionDeadlineTime = value; } }
	public ColosseumMatchRecord			TotalAttackRecord { get { return this.totalAttackRecord; } set { this.totalAttackRecord = value; } }
	public ColosseumMatchRecord			TotalDefenseRecord { get { return this.totalDefenseRecord; } set { this.totalDefenseRecord = value; } }
	public ColosseumLeagueRankMove		RankMove { get { return this.rankMove; } set { this.rankMove = value; } }
	public ColosseumQuestData.LEAGUE_RANK				League { get { return this.league; } set { this.league = value; } }
	public int							LeaguePoint { get { return this.leaguePoint; } set { this.leaguePoint = value; } }
	public int							WinPointForPromotion { get { return this.winPointForPromotion; } set { this.winPointForPromotion = value; } }
	public int							LosePointForDemotion { get { return this.losePointForDemotion; } set { this.losePointForDemotion = value; } }
	public int							WinNumForPromotion { get { return this.winNumForPromotion; } set { this.winNumForPromotion = value; } }
	public int							LoseNumForDemotion { get { return this.loseNumForDemotion; } set { this.loseNumForDemotion = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int							bp;
	private int							bpRecoverTime;
	private int							promotionDeadlineTime;
	private ColosseumMatchRecord		totalAttackRecord;
	private ColosseumMatchRecord		totalDefenseRecord;
	private ColosseumLeagueRankMove		rankMove;
	private ColosseumQuestData.LEAGUE_RANK					league;
	private int							leaguePoint;
	private int							winPointForPromotion;
	private int							losePointForDemotion;
	private int							winNumForPromotion;
	private int							loseNumForDemotion;
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueInfo()
	{
		this.bp							= 0;
		this.totalAttackRecord			= new ColosseumMatchRecord();
		this.totalDefenseRecord			= new ColosseumMatchRecord();
		this.rankMove					= new ColosseumLeagueRankMove();
		// A fresh instance starts in the RANK_1 league, with every counter, point and timer at
		// zero.
		this.league						= ColosseumQuestData.LEAGUE_RANK.RANK_1;
		this.leaguePoint				= 0;
		this.winPointForPromotion		= 0;
		this.losePointForDemotion		= 0;
		this.winNumForPromotion			= 0;
		this.loseNumForDemotion			= 0;
		this.bpRecoverTime				= 0;
		this.promotionDeadlineTime		= 0;
	}

	/// <summary>
	/// Counts as a promotion game when at most one more win is needed: a winNumForPromotion of 1 or
	/// 0 returns true and 2 returns false. A negative count also returns true.
	/// </summary>
	public bool isPromotionGame()
	{
		return (bool)(this.winNumForPromotion <= 1);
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
