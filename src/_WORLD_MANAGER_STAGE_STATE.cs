/*
 * Stage states in order: none at 0, appear at 1, clear at 2.
 */
using UnityEngine;

public enum _WORLD_MANAGER_STAGE_STATE
{
	_WORLD_MANAGER_STAGE_STATE_NONE,
	_WORLD_MANAGER_STAGE_STATE_APPEAR,
	_WORLD_MANAGER_STAGE_STATE_CLEAR
}
