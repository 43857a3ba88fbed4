/*
 * Reads the player's friend counters from the friendInfo object of the response.
 * CreatePlayerFriendStatus later copies six of them into a PlayerFriendStatus.
 */
using UnityEngine;
using JsonFx.Json;

public class response_FRIEND_GET_STATUS : responseBase
{
	public int friendMaxCount;				// フレンド登録可能最大数
	public int friendCount;					// フレンド登録数
	public int friendApplicationCount;		// 申請中数
	public int friendUnapprovedCount;		// 申請未承認数
	public int addFriendDeckCost;			// フレンド追加時のデッキコスト
	public int friendFreeCount;				// フレンド登録可能追加数
	public int isFriendInviteFlg;					// フレンド招待フラグ
	public response_FRIEND_GET_STATUS (JSONObject json)
	{
		JSONObject jsonFriendInfo = json.GetJSONObject("friendInfo");
		// When GetJSONObject returns null, every counter stays at the int default of 0.
		if (jsonFriendInfo != null) {
			friendMaxCount = jsonFriendInfo.GetInt ("friendMaxCount");
			friendCount = jsonFriendInfo.GetInt ("friendCount");
			friendApplicationCount = jsonFriendInfo.GetInt ("friendApplicationCount");
			friendUnapprovedCount = jsonFriendInfo.GetInt ("friendUnapprovedCount");
			addFriendDeckCost = jsonFriendInfo.GetInt ("addFriendDeckCost");
			friendFreeCount =jsonFriendInfo.GetInt ("friendFreeCount");
			isFriendInviteFlg = jsonFriendInfo.GetInt ("isFriendInviteFlg");
		}
	}

	/// <summary>
	/// Names change on the way: friendApplicationCount becomes FriendRequestCount and
	/// friendUnapprovedCount becomes FriendRequestedCount.
	/// </summary>
	public PlayerFriendStatus CreatePlayerFriendStatus( )
	{
		PlayerFriendStatus r_tmp = new PlayerFriendStatus ();
		r_tmp.FriendCount = friendCount;
		r_tmp.FriendMaxCount = friendMaxCount;
		r_tmp.FriendRequestCount = friendApplicationCount;
		r_tmp.FriendRequestedCount = friendUnapprovedCount;
		r_tmp.AddFriendDeckCost = addFriendDeckCost;
		r_tmp.FriendFreeCount = friendFreeCount;
		return r_tmp;
	}
}
