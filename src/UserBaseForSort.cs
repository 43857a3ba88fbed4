/*
 * Holds the minimum user fields used for sorting user lists: id, name, level, last login as text
 * and as an int, and a leader monster. DungeonFellowListItem extends it, and the fields are
 * protected so subclasses can read them directly.
 */
using UnityEngine;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	ユーザ情報をソートする為の最小限のデータ
*/

public class UserBaseForSort
{
	protected int user_id;				//!< ユーザID
	protected string user_name;			//!< ユーザ名
	protected int user_level;			//!< ユーザレベル
	/// <summary>
	/// Display text only; login_time_sort holds the numeric value kept for ordering.
	/// </summary>
	protected string login_time;		//!< 最終ログイン時間
	protected int login_time_sort;		//!< ソート用最終ログイン時間
	protected userMonsterData leader_monster;	//!< リーダーモンスター

	public UserBaseForSort()
	{
		user_id = 0;
		user_name = string.Empty;
		user_level = 0;
		login_time = string.Empty;
		login_time_sort = 0;
		// A new userMonsterData is created for each instance, so LeaderMonster is not null on a
		// fresh object.
		leader_monster = new userMonsterData();
	}
	public int UserId {
		get{return user_id;}
		set{user_id = value;}
	}
	public string UserName
	{
		get { return user_name; }
		set { user_name = value; }
	}
	public int UserLevel {
		get{return user_level;}
		set{user_level = value;}
	}
	public string LoginTime
	{
		get { return login_time; }
		set { login_time = value; }
	}
	public int LoginTimeSort {
		get{return login_time_sort;}
		set{login_time_sort = value;}
	}
	public userMonsterData LeaderMonster {
		get{return leader_monster;}
		set{leader_monster = value;}
	}

	public void DumpLog()
	{
	}
};
