/*
 * Holds one favourite-user row: id, name, description, level, login time and leader monster, opted
 * in for JsonFx mapping. Strings start empty, and a fresh userMonsterData is created, so
 * LeaderMonster is not null until a caller replaces it.
 */
using System;
using JsonFx.Json;
[JsonOptIn]
[Serializable]
public class ProfileFavoriteUserListItem
{
	private int			userId;
	private string		userName;
	private string		description;
	private int			level;
	private string	    loginTime;
	/// <summary>
	/// Kept apart from the loginTime string. This class never derives one from the other, so each
	/// has to be set on its own.
	/// </summary>
	private int			loginTimeSort;
	private userMonsterData	leaderMonster;

	public ProfileFavoriteUserListItem()
	{
		userId									= 0;		
		userName								= string.Empty;
		description								= string.Empty;
		level									= 0;
		loginTime								= string.Empty;
		loginTimeSort							= 0;
		// Each item gets its own userMonsterData instance, so changing one row's leader does not
		// change another's.
		leaderMonster 							= new userMonsterData();

	}

	//	DumpLog
	public void DumpLog(int id)
	{}

	//	setter,getter

	public int UserId
	{
		set { userId							= value; }
		get { return userId; }
	}

	public string UserName
	{
		set { userName = value; }
		get { return userName; }
	}

	public string Description
	{
		set { description						= value; }
		get { return description; }
	}

	public int Level
	{
		set { level								= value; }
		get { return level; }
	}

	public string LoginTime
	{
		set { loginTime							= value; }
		get { return loginTime; }
	}

	public int LoginTimeSort
	{
		set { loginTimeSort						= value; }
		get { return loginTimeSort; }
	}

	public userMonsterData LeaderMonster
	{
		set { leaderMonster						= value; }
		get { return leaderMonster; }
	}

}
