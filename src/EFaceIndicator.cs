/*
 * Face indicator and face kinds. FaceIndicatorType adds Title and HideTitle, so its Outside is 4
 * while FaceType's Outside is 2.
 */
using UnityEngine;

public enum FaceIndicatorType
{
	Default,
	Insert,
	Title,
	HideTitle,
	Outside
}

public enum FaceType
{
	Default,
	Insert,
	Outside
}
