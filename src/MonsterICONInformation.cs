/*
 * Choice of monster icon information: none, HP or cost.
 */
using UnityEngine;

public enum MonsterICONInformation
{
	None,
	HP,
	Cost
}
