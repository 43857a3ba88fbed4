/// <summary>
/// ふるふる結果画面表示用に変換して持っておくデータクラス
/// </summary>
public class ShakeMonsterResultTempData
{
	private int userId;
	private int leaderMonsterId;
	private string userName;
	private int userLv;
	private string logDate;
	private int shakeMonsterId;
	private int shakeCount;
	/// <summary>
	/// Held as ready-made text rather than seconds; nothing in this class counts it down or
	/// reformats it.
	/// </summary>
	private string remainingTime;
	private int friendUserId;
	private int friendLeaderMonsterId;	
	private string friendName;

	/// <summary>
	/// Nothing is set here, so UserName, LogDate, RemainingTime and FriendName read as null until
	/// assigned, unlike the string.Empty defaults used by the list item classes.
	/// </summary>
	public ShakeMonsterResultTempData()
	{
	}
	
	public int UserId
	{
		get { return userId; }
		set { userId = value; }
	}
	
	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}
	
	public string UserName
	{
		get { return userName; }
		set { userName = value; }
	}
		
	public int UserLv
	{
		get { return userLv; }
		set { userLv = value; }
	}
		
	public string LogDate
	{
		get { return logDate; }
		set { logDate = value; }
	}
	
	public int ShakeMonsterId
	{
		get { return shakeMonsterId; }
		set { shakeMonsterId = value; }
	}
	
	public int ShakeCount
	{
		get { return shakeCount; }
		set { shakeCount = value; }
	}
	
	public string RemainingTime
	{
		get { return remainingTime; }
		set { remainingTime = value; }
	}
	
	public int FriendUserId
	{
		get { return friendUserId; }
		set { friendUserId = value; }
	}
	
	public int FriendLeaderMonsterId
	{
		get { return friendLeaderMonsterId; }
		set { friendLeaderMonsterId = value; }
	}
	
	public string FriendName
	{
		get { return friendName; }
		set { friendName = value; }
	}
}
