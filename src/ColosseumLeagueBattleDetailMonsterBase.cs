/*
 * Carries the user id and slot index that identify a monster in a league battle. Both start at
 * zero.
 */
using UnityEngine;

public class ColosseumLeagueBattleDetailMonsterBase
{
	private int userId;
	private int monsterIndex;

	public ColosseumLeagueBattleDetailMonsterBase()
	{
		userId = 0;
		monsterIndex = 0;
	}

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}

	public int MonsterIndex {
		get { return monsterIndex; }
		set { monsterIndex = value; }
	}

	public void DumpLog()
	{
	}
}
