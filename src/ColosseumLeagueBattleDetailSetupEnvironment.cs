/// <summary>
/// Carries the match-wide setup for a battle detail: the turn limit, and for each side a rank, win
/// and lose counts, a leader monster id and a nickname. Each value sits in a private field behind a
/// plain get/set property with no checks, so any int, negative included, is stored as given. The
/// naming is not symmetric: the own side's counts are attack win and lose counts, while the
/// opponent's are plain win and lose counts.
/// </summary>
public class ColosseumLeagueBattleDetailSetupEnvironment
{
	private int maxTurn;

	private int own_attack_lose_count;

	private int own_attack_win_count;

	private int own_rank;

	private int opponent_lose_count;

	private int opponent_win_count;

	private int opponent_rank;

	private int own_leader_monster_id;

	private string own_nick_name;

	private int opponent_leader_monster_id;

	private string opponent_nick_name;

	public int MaxTurn
	{
		get
		{
			return maxTurn;
		}
		set
		{
			maxTurn = value;
		}
	}

	public int OwnAttackLoseCount
	{
		get
		{
			return own_attack_lose_count;
		}
		set
		{
			own_attack_lose_count = value;
		}
	}

	public int OwnAttackWinCount
	{
		get
		{
			return own_attack_win_count;
		}
		set
		{
			own_attack_win_count = value;
		}
	}

	public int OwnRank
	{
		get
		{
			return own_rank;
		}
		set
		{
			own_rank = value;
		}
	}

	public int OpponentLoseCount
	{
		get
		{
			return opponent_lose_count;
		}
		set
		{
			opponent_lose_count = value;
		}
	}

	public int OpponentWinCount
	{
		get
		{
			return opponent_win_count;
		}
		set
		{
			opponent_win_count = value;
		}
	}

	public int OpponentRank
	{
		get
		{
			return opponent_rank;
		}
		set
		{
			opponent_rank = value;
		}
	}

	public int OwnLeaderMonsterId
	{
		get
		{
			return own_leader_monster_id;
		}
		set
		{
			own_leader_monster_id = value;
		}
	}

	public string OwnNickName
	{
		get
		{
			return own_nick_name;
		}
		set
		{
			own_nick_name = value;
		}
	}

	public int OpponentLeaderMonsterId
	{
		get
		{
			return opponent_leader_monster_id;
		}
		set
		{
			opponent_leader_monster_id = value;
		}
	}

	public string OpponentNickName
	{
		get
		{
			return opponent_nick_name;
		}
		set
		{
			opponent_nick_name = value;
		}
	}

	/// <summary>
	/// The nicknames start as empty strings rather than null, so they can be concatenated or
	/// measured before anything is set. The setters still accept null.
	/// </summary>
	public ColosseumLeagueBattleDetailSetupEnvironment()
	{
		maxTurn = 0;
		own_attack_lose_count = 0;
		own_attack_win_count = 0;
		own_rank = 0;
		opponent_lose_count = 0;
		opponent_win_count = 0;
		opponent_rank = 0;
		own_leader_monster_id = 0;
		own_nick_name = string.Empty;
		opponent_leader_monster_id = 0;
		opponent_nick_name = string.Empty;
	}

	public void DumpLog()
	{
	}
}
