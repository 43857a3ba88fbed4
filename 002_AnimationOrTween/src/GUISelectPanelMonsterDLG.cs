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

	private readonly int rowNum = 5;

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
			partsCount++;
		}

		int row = (partsCount - 1) / rowNum + 1;
		float framHeight = selectCollider.height + verticalMargin;
		float framWidth = selectCollider.width + horizontalMargin;
		float totalHeight = framHeight * row + verticalBorder * 2;
		float y = totalHeight / 2.0f - verticalBorder - framHeight / 2.0f;
		float left = -(framWidth * rowNum - horizontalMargin) / 2.0f + selectCollider.width / 2.0f;
		float x = left;
		int index = 0;

		partObjs2 = new List<GUIListPart>();
		if (haveRemovePanel_) {
			GameObject remove = AddBuidPart();
			remove.transform.localPosition = new Vector3(x, y, -5f);
			GUICollider col = remove.GetComponent<GUICollider>();
			if (col != null && selectRemove != null) {
				col.onTouchEnded += selectRemove;
			}
			index++;
			x += framWidth;
		}
		foreach (MonsterData item in items) {
			GameObject obj = item.MonsterPrefab;
			if (obj != null) {
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3(x, y, -5f);
				GUIListPartMonster part = obj.GetComponent<GUIListPartMonster>();
				if (part != null) {
					partObjs2.Add(part);
					part.ForceActive(!UseOnOff);
					part.ShowGUI();
				}
			}
			index++;
			x += framWidth;
			if (index % rowNum == 0) {
				y -= framHeight;
				x = left;
			}
		}

		height = totalHeight;
		InitMinMaxLocation();
	}
}
