/// <summary>
/// Plain holder for one player's ranking entry: user id and name, score, rank, level and leader
/// monster id. The constructor sets the name to an empty string and every number to zero. It does
/// not derive from LocalBaseData and has no load or save methods of its own.
/// </summary>
public class DungeonRankingListItem
{
	private int userId;
	private string userName;
	private int score;
	private int rank;
	private int level;
	private int leaderMonsterId;

	public DungeonRankingListItem()
	{
		userId = 0;
		userName = string.Empty;
		score = 0;
		rank = 0;
		level = 0;
		leaderMonsterId = 0;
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

	public int Score
	{
		get { return score; }
		set { score = value; }
	}

	public int Rank
	{
		get { return rank; }
		set { rank = value; }
	}
	
	public int Level
	{
		get { return level; }
		set { level = value; }
	}
	
	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}
}
