//  ゲームバランスダミー入力用　ランキングユーザリスト 要素
public class PvpRankingListItem
{
	private int userId;
	private string userName;
	private int rank;
	private int leagueId;
	private int battlePoint;
	private int leaderMonsterId;

	/// <summary>
	/// Zeros and an empty name for every field except leaderMonsterId.
	/// </summary>
	public PvpRankingListItem()
	{
		userId = 0;
		userName = string.Empty;
		rank = 0;
		leagueId = 0;
		battlePoint = 0;
		// Unlike the other fields, the leader monster defaults to ID 1 rather than 0, so a fresh
		// item already points at a non-zero monster ID.
		leaderMonsterId = 1;
	}

	public int UserId
	{
		get { return userId; }
		set { userId = value; }
	}

	public string UserName
	{
		get { return userName; }
		set { userName = value; }
	}

	public int Rank
	{
		get { return rank; }
		set { rank = value; }
	}

	public int LeagueId
	{
		get { return leagueId; }
		set { leagueId = value; }
	}

	public int BattlePoint
	{
		get { return battlePoint; }
		set { battlePoint = value; }
	}

	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}

	public void DumpLog(int id)
	{
	}
}
