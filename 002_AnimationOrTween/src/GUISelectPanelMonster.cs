using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// モンスターのアイコン (GUIListPartMonster) を 5 列で並べる縦スクロールの一覧。
/// haveRemovePanel なら先頭に「外す」パネル (selectParts のひな形) を置き、押されると selectRemove を呼ぶ。
/// </summary>
public class GUISelectPanelMonster : GUISelectPanelParts
{
	[SerializeField]
	private bool haveRemovePanel_;

	private readonly int rowNum = 5;

	public bool haveRemovePanel {
		set {
			haveRemovePanel_ = value;
		}
	}

	public bool initLocation {
		get; set;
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
		listViewRect = boundingRect;
		Rect view = parent != null ? parent.listViewRect : (parent2 != null ? parent2.listViewRect : listViewRect);
		minLocate = -height / 2 - view.yMin;
		maxLocate = minLocate + height - view.height;
		if (maxLocate < minLocate) {
			maxLocate = minLocate;
		}
		if (minLocate > selectLoc || initLocation) {
			selectLoc = minLocate;
			initLocation = false;
		}
		if (maxLocate < selectLoc) {
			selectLoc = maxLocate;
		}
	}
}
