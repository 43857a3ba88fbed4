using System;
using UnityEngine;

/// <summary>
/// Resources に prefab が無い時の、空の prefab の代わり (作られた絵と部品はここに無い)。
/// クラスを付けた空の GameObject を作る (type が null なら、クラスの無い空の GameObject)。部品の埋め方と、
/// 探された部品を空で答える印はエンジンの代役 (Placeholder) が持つ。選択ダイアログ (GUICommonSelectPartsDialog) は、
/// 返す番号のボタンとして空の子 Button0〜Button2 を持つ (名前順で 0, 1, 2)。
/// </summary>
public static class BlankPrefab
{
	public static GameObject Create (string name, Type type)
	{
		if (typeof(GUICommonSelectPartsDialog).IsAssignableFrom (type)) {
			return Placeholder.Create (name, type, "Button0", "Button1", "Button2");
		}
		return Placeholder.Create (name, type);
	}
}
