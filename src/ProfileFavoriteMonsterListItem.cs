/*
 * Holds one monster user id for JsonFx mapping, starting at zero.
 */
using System;
using JsonFx.Json;

[JsonOptIn]
[JsonName("ProfileFavoriteUserListItem")]
[Serializable]
public class ProfileFavoriteMonsterListItem
{
	private int monsterUserId;

	public ProfileFavoriteMonsterListItem()
	{
		monsterUserId = 0;
	}

	public void DumpLog(int id)
	{}

	public int MonsterUserId{
		set{ monsterUserId = value; }
		get{ return monsterUserId; }
	}
}
