/*
 * Holds one player's colosseum entry: identity, leader, rank, points and a team split into stairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumData {
	public int uniqueID;
	public string name;
	public MonsterData leader;
	public int rank;
	public List<ColosseumStairData> stairDataList;
	public int battlePoint;
	public int getBattlePoint;
	public int duelPoint;
}
