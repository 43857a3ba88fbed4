/*
 * Dialog version of the monster grid. It builds with the same static LayOut as
 * GUISelectPanelMonster but leaves the scroll range to InitMinMaxLocation from its own base class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ダイアログの中で使うモンスター一覧。GUISelectPanelMonster と同じく 5 列で並べ、
/// 表示範囲はダイアログの窓 (ListWindowViewRect) で決める。
/// </summary>
public class GUISelectPanelMonsterDLG : GUISelectPanelBSPartsUD2
{
	[SerializeField]
	private bool haveRemovePanel_;

	public bool haveRemovePanel {
		set {
			haveRemovePanel_ = value;
		}
	}

	public void AllBuild(List<MonsterData> items, Action<Touch, Vector2, bool> selectRemove = null)
	{
		InitBuid();

		partsCount = items.Count;
		if (selectCollider == null) {
			return;
		}
		if (haveRemovePanel_) {
			// The remove panel counts as a part, so partsCount is one more than the number of
			// monsters.
			partsCount++;
		}

		partObjs2 = new List<GUIListPart>();
		height = GUISelectPanelMonster.LayOut(transform, selectCollider, verticalMargin, horizontalMargin, verticalBorder, items,
			haveRemovePanel_ ? AddBuidPart : (Func<GameObject>)null, selectRemove, partObjs2, UseOnOff);
		InitMinMaxLocation();
	}
}
