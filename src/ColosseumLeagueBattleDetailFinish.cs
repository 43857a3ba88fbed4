/*
 * Holds a battle's outcome: the final state of each side's monsters, each side's rank and league
 * points for a win and a loss, and the turn count. Both users start with no monsters, and every
 * number starts at zero. DumpLog does nothing.
 */
using UnityEngine;

public class ColosseumLeagueBattleDetailFinish
{
	private ColosseumLeagueBattleDetailFinishUser own;
	private ColosseumLeagueBattleDetailFinishUser opponent;
	/// <summary>
	/// Rank and win and loss points are kept as matching own and opponent pairs, so any change to
	/// one side should be mirrored on the other.
	/// </summary>
	private int own_rank;
	private int own_win_league_point;
	private int own_lose_league_point;
	private int opponent_rank;
	private int opponent_win_league_point;
	private int opponent_lose_league_point;
	private int turn;

	public ColosseumLeagueBattleDetailFinish()
	{
		own = new ColosseumLeagueBattleDetailFinishUser();
		opponent = new ColosseumLeagueBattleDetailFinishUser();
		own_rank = 0;
		own_win_league_point = 0;
		own_lose_league_point = 0;
		opponent_rank = 0;
		opponent_win_league_point = 0;
		opponent_lose_league_point = 0;
		turn = 0;
	}

	public ColosseumLeagueBattleDetailFinishUser Own {
		get { return own; }
		set { own = value; }
	}

	public ColosseumLeagueBattleDetailFinishUser Opponent {
		get { return opponent; }
		set { opponent = value; }
	}

	public int OwnRank {
		get { return own_rank; }
		set { own_rank = value; }
	}

	public int OwnWinLeaguePoint {
		get { return own_win_league_point; }
		set { own_win_league_point = value; }
	}

	public int OwnLoseLeaguePoint {
		get { return own_lose_league_point; }
		set { own_lose_league_point = value; }
	}

	public int OpponentRank {
		get { return opponent_rank; }
		set { opponent_rank = value; }
	}

	public int OpponentWinLeaguePoint {
		get { return opponent_win_league_point; }
		set { opponent_win_league_point = value; }
	}

	public int OpponentLoseLeaguePoint {
		get { return opponent_lose_league_point; }
		set { opponent_lose_league_point = value; }
	}

	public int Turn {
		get { return turn; }
		set { turn = value; }
	}

	public void DumpLog()
	{
	}
}
