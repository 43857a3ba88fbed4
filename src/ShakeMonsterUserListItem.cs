// ふるふる可能対象ユーザリスト 要素
public class ShakeMonsterUserListItem : ShakeMonsterUserStatus
{
	private int userId;
	private string userName;
	private int leaderMonsterId;

	/// <summary>
	/// The same as the history item except that it has no user level; the inherited countdown is
	/// also ticked by ShakeData.UpdateOnClient.
	/// </summary>
	public ShakeMonsterUserListItem()
	{
		userId = 0;
		userName = string.Empty;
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

	public int LeaderMonsterId
	{
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}

	public void DumpLog()
	{
	}
}
