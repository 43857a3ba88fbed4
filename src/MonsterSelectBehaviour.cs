/*
 * Monster selection modes, from All at 0 to EnhanceRare1to2 at 5.
 */
using UnityEngine;

public enum MonsterSelectBehaviour
{
	All,
	Evolution,
	MonsterID,
	EnhanceAll,
	EnhanceMaterial,
	EnhanceRare1to2
}
