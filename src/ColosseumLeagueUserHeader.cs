/*
 * Describes a league user as shown in lists and searches: total match record, name, id, leader
 * monster, rank, league point, win and lose points, defense win and loss counts, displayed deck
 * and a comment. The constructor fills every reference member with an empty object or string, so a
 * fresh header can be displayed without null checks. ColosseumLeagueUserDetail builds on it, and
 * ColosseumLeagueOpponent.ColosseumUserSelectSet swaps in a whole header at once.
 */
using UnityEngine;
using System;

public class ColosseumLeagueUserHeader
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public ColosseumMatchRecord							TotalRecord { get { return this.totalRecord; } set { this.totalRecord = value; } }
	public string										UserName { get { return this.userName; } set { this.userName = value; } }
	public int											UserId { get { return this.userId; } set { this.userId = value; } }
	public int											LeaderMonsterId { get { return this.leaderMonsterId; } set { this.leaderMonsterId = value; } }
	public int											Rank { get { return this.rank; } set { this.rank = value; } }
	public int											LeaguePoint { get { return this.leaguePoint; } set { this.leaguePoint = value; } }
	public int											WinPoint { get { return this.winPoint; } set { this.winPoint = value; } }
	public int											LosePoint { get { return this.losePoint; } set { this.losePoint = value; } }
	/// <summary>
	/// DefenseWinCount and DefenseLoseCount are kept apart from the counts inside TotalRecord, and
	/// nothing here keeps them in step.
	/// </summary>
	public int											DefenseWinCount { get { return this.defenseWinCount; } set { this.defenseWinCount = value; } }
	public int											DefenseLoseCount { get { return this.defenseLoseCount; } set { this.defenseLoseCount = value; } }
	public ColosseumLeagueDisplayMonsterDeck			Deck { get { return this.deck; } set { this.deck = value; } }
	public string										Comment { get { return this.comment; } set { this.comment = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	protected ColosseumMatchRecord						totalRecord;
	protected string									userName;
	protected int										userId;
	protected int										leaderMonsterId;
	private int											rank;
	private int											leaguePoint;
	protected int										winPoint;
	protected int										losePoint;
	protected int										defenseWinCount;
	protected int										defenseLoseCount;
	private ColosseumLeagueDisplayMonsterDeck			deck;
	private string										comment;

	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueUserHeader()
	{
		this.totalRecord			= new ColosseumMatchRecord();
		this.userName				= string.Empty; 
		this.userId					= 0; 
		this.leaderMonsterId		= 0;
		this.rank					= 0;
		this.leaguePoint			= 0;
		this.winPoint				= 0;
		this.losePoint				= 0;
		this.defenseWinCount		= 0;
		this.defenseLoseCount		= 0; 
		this.deck					= new ColosseumLeagueDisplayMonsterDeck();	
		this.comment				= String.Empty;	
	}
	public void DumpLog( int id, bool isShowTitle = true )
	{
	}
}
