using System;
using UnityEngine;

/// <summary>
/// Resources に prefab が無い時の、空の prefab の代わり (作られた絵と部品はここに無い)。
/// クラスを付けた空の GameObject を作る (type が null なら、クラスの無い空の GameObject)。部品の埋め方と、探された部品を空で答える印は
/// エンジンの代役 (Placeholder) が持つ。
/// </summary>
public static class BlankPrefab
{
	public static GameObject Create (string name, Type type)
	{
		return Placeholder.Create (name, type);
	}
}
