/// <summary>
/// Holds one friend's endless dungeon record: a time string, the friend's name, a floor, a clear
/// time sort value, a champion flag and a leader monster id, each read and written through a plain
/// get/set property with no checks. The parameterless constructor sets both strings to empty and
/// every number to zero, so a default instance holds no null strings until a setter or the other
/// constructor passes one in.
/// </summary>
public class EndlessDungeonFriendHistory
{
	private string			time;
	private string			friendName;
	private int				floor;
	private int				clearTimeSort;
	private int				championFlg;					// 上位フラグ
	private int				leaderMonsterId;				// リーダーモンスター
	
	public EndlessDungeonFriendHistory ()
	{
		time = string.Empty;
		friendName = string.Empty;
		floor = 0;
		championFlg = 0;
		clearTimeSort = 0;
		leaderMonsterId = 0;
	}
	
	public EndlessDungeonFriendHistory ( 
		string			_time,
		string			_friendName,
		int				_floor,
		int				_clearTimeSort,
		int				_championFlg,				// 上位フラグ
		int				_leaderMonsterId			// リーダーモンスター
	)
	{
		time = _time;
		friendName = _friendName;
		floor = _floor;
		clearTimeSort = _clearTimeSort;		
		championFlg = _championFlg;
		leaderMonsterId = _leaderMonsterId;
	}

	public string Time
	{
		get { return time; }
		set { time = value; }
	}
	
	public string FriendName
	{
		get { return friendName; }
		set { friendName = value; }
	}
	
	public int Floor
	{
		get { return floor; }
		set { floor = value; }
	}
	
	public int ClearTimeSort
	{
		get { return clearTimeSort; }
		set { clearTimeSort = value; }
	}
	
	public int ChampionFlg
	{
		get { return championFlg; }
		set { championFlg = value; }
	}
	
	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
}
