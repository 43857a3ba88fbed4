/*
 * Parses a friend list response into item objects and turns them into userFriendData records. The
 * outer constructor builds one response_FRIEND_GET_LIST_ITEM per array entry. Each item reads a
 * favourite flag, a nested userData object and a monsterData object. CreateUserFriendDataList then
 * calls CreateUserFriendData on each item in array order.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using JsonFx.Json;

public class response_FRIEND_GET_LIST : responseBase
{
	public response_FRIEND_GET_LIST_ITEM[] friendList;

	public response_FRIEND_GET_LIST (JSONObject json)
	{
		JSONObject tmp = json.GetJSONObject("friendList");
		// If the friendList node fails the IsProperArray check with "userData", friendList becomes
		// an empty array, so CreateUserFriendDataList returns an empty list rather than touching
		// null.
		if (tmp.IsProperArray("userData")) {
			friendList = new response_FRIEND_GET_LIST_ITEM[tmp.Count];
			for (int i = 0; i < tmp.Count; i++) {
				friendList [i] = new response_FRIEND_GET_LIST_ITEM (tmp [i]);
			}
		} else {
			friendList = new response_FRIEND_GET_LIST_ITEM[0];
		}
	}

	public List< userFriendData > CreateUserFriendDataList( )
	{
		List< userFriendData > tmp = new List< userFriendData >();

		for( int i = 0; i < friendList.Length; i++ ) {
			tmp.Add( friendList[i].CreateUserFriendData( ) );

		}
		return tmp;
	}
}

public class response_FRIEND_GET_LIST_ITEM : responseBase
{
	public int isFavorite;

	public int userId;
	public string nickname;
	public string description;
	public int level;
	public string loginTime;
	public int loginTimeSort;

	public response_MONSTER_DATA monsterData;
	public response_FRIEND_GET_LIST_ITEM (JSONObject json)
	{
		isFavorite = json.GetInt("isFavorite");

		JSONObject tmp = json.GetJSONObject ("userData");
		userId = tmp.GetInt("userId");
		nickname = tmp.GetString("nickname");
		description = tmp.GetString("description");
		level = tmp.GetInt("level");
		loginTime = tmp.GetString("loginTime");
		loginTimeSort = tmp.GetInt("loginTimeSort");

		monsterData = new response_MONSTER_DATA(json.GetJSONObject("monsterData"));
	}

	public userFriendData CreateUserFriendData( )
	{
		userFriendData r_data = new userFriendData ();
		r_data.UserId = userId;
		r_data.UserName = nickname;
		r_data.Description = description;
		r_data.UserLevel = level;
		r_data.LoginTime = loginTime;
		r_data.LoginTimeSort = loginTimeSort;

		// Only the value 1 counts as favourite; 0, 2 or any other value gives false.
		r_data.IsFavorite = isFavorite == 1 ? true : false;

		r_data.LeaderMonster = monsterData.CreateUserMonsterData ();

		return r_data;
	}
}
