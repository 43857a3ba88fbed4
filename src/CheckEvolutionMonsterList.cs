/*
 * Wraps an array of monster items, starting as an empty array; DumpLog does nothing.
 */
using UnityEngine;

public class CheckEvolutionMonsterList
{
	private CheckEvolutionMonsterListItem[] monsters;

	public CheckEvolutionMonsterList()
	{
		monsters = new CheckEvolutionMonsterListItem[0];
	}

	public CheckEvolutionMonsterListItem[] Monsters {
		get { return monsters; }
		set { monsters = value; }
	}

	public void DumpLog(int id)
	{
	}
}
