// ふるふる可能対象ユーザリスト 要素
public class ShakeMonsterUserHistoryListItem : ShakeMonsterUserStatus
{
	private int userId;
	private string userName;
	private int leaderMonsterId;
	private int userLv;

	/// <summary>
	/// The countdown, percentage and status come from ShakeMonsterUserStatus. FixRestTime starts
	/// the countdown, and ShakeData ticks these items each frame.
	/// </summary>
	public ShakeMonsterUserHistoryListItem()
	{
		userId = 0;
		userName = string.Empty;
		leaderMonsterId = 0;
		userLv = 0;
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

	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}

	public int UserLv
	{
		get { return userLv; }
		set { userLv = value; }
	}

	public void DumpLog()
	{
	}
}
