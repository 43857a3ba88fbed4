/*
 * Holds one side's monsters at the end of a battle, starting as an empty array.
 */
using UnityEngine;

public class ColosseumLeagueBattleDetailFinishUser
{
	private ColosseumLeagueBattleDetailFinishUserMonster[] monsters;

	public ColosseumLeagueBattleDetailFinishUser()
	{
		monsters = new ColosseumLeagueBattleDetailFinishUserMonster[0];
	}

	public ColosseumLeagueBattleDetailFinishUserMonster[] Monsters {
		get { return monsters; }
		set { monsters = value; }
	}

	public void DumpLog()
	{
	}
}
