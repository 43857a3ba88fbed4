/*
 * League ranks from RANK_S at 1 to RANK_G at 8, so no rank is 0.
 */
using UnityEngine;

public enum LEAGUE_RANK
{
	RANK_S = 1,
	RANK_A,
	RANK_B,
	RANK_C,
	RANK_D,
	RANK_E,
	RANK_F,
	RANK_G
}
