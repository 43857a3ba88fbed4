/// <summary>
/// Holds a player's league state as a rank, an entry status and a league point total, all freely
/// settable.
/// </summary>
public class ProfilePlayDataLeagueInfo
{
	/** ステータス */
	public enum STATUS
	{
		NO_ENTRY,		// 未参加
		ENTRY,			// 参加中
	};

	private int						rank;
	private STATUS					status;
	private int						league_point;

	/// <summary>
	/// The starting state is not entered, with the rank and the points at 0.
	/// </summary>
	public ProfilePlayDataLeagueInfo(){
		rank		= 0;
		status		= STATUS.NO_ENTRY;
		league_point	= 0;
	}

	public int Rank{
		get{return rank;}
		set{rank = value;}
	}
	public STATUS Status{
		get{return status;}
		set{status = value;}
	}
	public int LeaguePoint{
		get{return league_point;}
		set{league_point = value;}
	}

	public void DumpLog(){
	}
}
