/*
 * Pairs an array of monster ids with a CEFM_MonsterList. Both start empty rather than null, so a
 * result can be read before anything is assigned.
 */
using UnityEngine;

public class CheckEvolutionForDungeonResult
{
	private int[] monster_ids;
	private CEFM_MonsterList monster_list;

	public CheckEvolutionForDungeonResult()
	{
		monster_ids = new int[0];
		monster_list = new CEFM_MonsterList();
	}

	public int[] MonsterIds {
		get { return monster_ids; }
		set { monster_ids = value; }
	}

	public CEFM_MonsterList MonsterList {
		get { return monster_list; }
		set { monster_list = value; }
	}

	public void DumpLog()
	{
	}
}
