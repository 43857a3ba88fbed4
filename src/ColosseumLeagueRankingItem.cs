/*
 * One entry of a league ranking: the user's id, nickname, level, leader monster, rank and score.
 * All values are stored as given. The constructor sets the numbers to 0 and the nickname to an
 * empty string, so a blank entry can be displayed without null checks.
 */
using UnityEngine;

public class ColosseumLeagueRankingItem
{
	//====================================================================================
	//パブリックメンバ
	//====================================================================================
	public int			LeaderMonsterId { get { return this.leader_monster_id; } set { this.leader_monster_id = value; } }
	public int			Level { get { return this.level; } set { this.level = value; } }
	public string		NickName { get { return this.nick_name; } set { this.nick_name = value; } }
	public int			Rank { get { return this.rank; } set { this.rank = value; } }
	public int			Score { get { return this.score; } set { this.score = value; } }
	public int			UserId { get { return this.user_id; } set { this.user_id = value; } }
	//====================================================================================
	//プライベートメンバ
	//====================================================================================
	private int			leader_monster_id;
	private int			level;
	private string		nick_name;
	private int			rank;
	private int			score;
	private int			user_id;
				
	//====================================================================================
	//パブリックメソッド
	//====================================================================================
	public ColosseumLeagueRankingItem()
	{
		this.leader_monster_id		= 0;
		this.level					= 0;
		// NickName starts as an empty string, so string operations on a fresh entry need no null
		// check.
		this.nick_name				= string.Empty;
		this.rank					= 0;
		this.score					= 0;
		this.user_id				= 0;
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
