/*
 * Holds the recent-fellow summary: how many fellows, the friend points gained and the list of
 * fellows. It derives before and after point totals from the user's current friend points.
 */
using UnityEngine;

/// <summary>
/// 最近助けてくれたほかのユーザー
/// </summary>
public class WorldFellowHistory
{
	private int fellow_count;  // 最近スタミナを受け取ってくれた人数
	private int friend_point;  // 最近もらったフレンドポイント
	private WorldFellowHistoryListItem[] fellows;  // 最近スタミナを受け取ってくれた人

	#region Method

	public WorldFellowHistory ()
	{
		fellow_count = 0;
		friend_point = 0;
		fellows      = new WorldFellowHistoryListItem[0];
	}

	public int FellowCount {
		get {
			return fellow_count;
		}
		set {
			fellow_count = value;
		}
	}

	public int FriendPoint {
		get {
			return friend_point;
		}
		set {
			friend_point = value;
		}
	}

	//もらう前のフレンドポイント
	public int FriendPointBefore
    {
		get {
            // Treats the user's current total as already including friend_point and subtracts it:
            // 1200 now with 200 gained gives 1000 before.
            int nBefore = masterDataManager.Instance.userDataInfo.FriendPoint;
            nBefore -= friend_point;

			return nBefore;
		}
	}

	//もらった後のフレンドポイント
	public int FriendPointAfter
    {
		get {
            int nAfter = masterDataManager.Instance.userDataInfo.FriendPoint;
		    return nAfter;
		}
	}

	public WorldFellowHistoryListItem[] Fellows {
		get {
			return fellows;
		}
		set {
			fellows = value;
		}
	}


	#endregion

	#region Folk
	//釘付け
	public void DumpLog()
	{
		
	}
	#endregion
}
