/*
 * One league notice entry: a result value, the leader monster id, a user name and a time. The time
 * is kept as text, and all fields start at zero or empty.
 */
using UnityEngine;

public class ColosseumInfoNoticeLeagueItem
{
	private int result;
	private int leaderMonsterId;
	private string userName;
	private string time;

	public ColosseumInfoNoticeLeagueItem()
	{
		result = 0;
		leaderMonsterId = 0;
		userName = string.Empty;
		time = string.Empty;
	}

	public int Result {
		get { return result; }
		set { result = value; }
	}

	public int LeaderMonsterId {
		get { return leaderMonsterId; }
		set { leaderMonsterId = value; }
	}

	public string UserName {
		get { return userName; }
		set { userName = value; }
	}

	public string Time {
		get { return time; }
		set { time = value; }
	}

	public void DumpLog(int id)
	{
	}
}
