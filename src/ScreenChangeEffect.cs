/*
 * Screen transition kinds: none, or one of four dissolve variants.
 */
using UnityEngine;

public enum ScreenChangeEffect
{
	None,
	Dissolve,
	DissolveHorizontal,
	DissolveVertical,
	DissolveScale
}
