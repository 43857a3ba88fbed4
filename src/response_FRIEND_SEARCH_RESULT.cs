/*
 * Parses friend search results, where each entry holds a response_USER_DATA and a
 * response_MONSTER_DATA, and builds userFriendData records from them. Unlike the friend list, the
 * mapping is done inline in CreateUserFriendDataList rather than on the item class, and IsFavorite
 * is not assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class response_FRIEND_SEARCH_RESULT : responseBase
{
	public response_FRIEND_SEARCH_RESULT_ITEM[] friendList;

	public response_FRIEND_SEARCH_RESULT (JSONObject json)
	{
		JSONObject tmp = json.GetJSONObject("friendList");
		// An entry list that fails the IsProperArray check with "userData" yields an empty array,
		// so CreateUserFriendDataList returns an empty list.
		if (tmp.IsProperArray("userData")) {
			friendList = new response_FRIEND_SEARCH_RESULT_ITEM[tmp.Count];
			for (int i = 0; i < tmp.Count; i++) {
				friendList [i] = new response_FRIEND_SEARCH_RESULT_ITEM (tmp [i]);
			}
		} else {
			friendList = new response_FRIEND_SEARCH_RESULT_ITEM[0];
		}
	}

	public List< userFriendData > CreateUserFriendDataList()
	{
		List< userFriendData > tmp = new List< userFriendData >();

		for (int i = 0; i < friendList.Length; i++) {
			userFriendData friendData = new userFriendData ();
			friendData.UserId = friendList[i].userData.userId;
			friendData.UserName = friendList[i].userData.nickname;
			friendData.Description = friendList[i].userData.description;
			friendData.UserLevel = friendList[i].userData.level;
			friendData.LoginTime = friendList[i].userData.loginTime;
			friendData.LoginTimeSort = friendList[i].userData.loginTimeSort;

			friendData.LeaderMonster = friendList [i].monsterData.CreateUserMonsterData ();

			tmp.Add( friendData );
		}

		return tmp;
	}
}

public class response_FRIEND_SEARCH_RESULT_ITEM : responseBase {
	public response_USER_DATA userData;
	public response_MONSTER_DATA monsterData;

	public response_FRIEND_SEARCH_RESULT_ITEM (JSONObject json) {
		// Each entry's userData and monsterData objects are handed to their own response classes
		// for parsing.
		this.userData = new response_USER_DATA (json.GetJSONObject ("userData"));
		monsterData = new response_MONSTER_DATA(json.GetJSONObject("monsterData"));
	}
}
