/*
 * Holds one stair's monsters, plus a working copy that is used while the stair is being edited.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumStairData
{
	public List<MonsterData> stairMonsterList;
	public int stairNum;
	public List<int> attributeList;
	/// <summary>
	/// Filled by PVPManager's PUSH or Write and copied back into stairMonsterList by POP.
	/// </summary>
	public List<MonsterData> stairMonsterListTMP;

}
