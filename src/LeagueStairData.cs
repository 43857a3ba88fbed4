/*
 * Describes one league's battle point thresholds, team limits, and gold and stone bonuses.
 */
using UnityEngine;

public class LeagueStairData {
	public string name;
	public LEAGUE_RANK rank;
	public int passBattlePoint;
	public int passBattlePointZero;
	public int maxStairs;
	public int maxCost;
	public int maxRare;
	public int bounsGold;
	public int bounsStone;
}
