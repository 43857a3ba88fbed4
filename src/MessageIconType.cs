/*
 * Message icon kinds: item at 0, monster at 1.
 */
using UnityEngine;

public enum MessageIconType
{
	ICON_TYPE_ITEM,
	ICON_TYPE_MONSTER
}
