/*
 * Builds and scrolls a vertical monster list. AllBuild clears old parts and has LayOut place each
 * monster's own icon object in a five-column grid. It then derives the scroll range from the total
 * height and the view rectangle of a parent panel. LayOut is static so the dialog list can share
 * the same grid.
 */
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

	private const int rowNum = 5;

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

		// partsCount is set even when the template has no collider and the build stops early.
		partsCount = items.Count;
		if (selectCollider == null) {
			return;
		}
		if (haveRemovePanel_) {
			partsCount++;
		}

		partObjs2 = new List<GUIListPart>();
		height = LayOut(transform, selectCollider, verticalMargin, horizontalMargin, verticalBorder, items,
			haveRemovePanel_ ? () => AddBuidPart() : (Func<GameObject>)null, selectRemove, partObjs2, UseOnOff);

		listViewRect = boundingRect;
		Rect view = parent != null ? parent.listViewRect : (parent2 != null ? parent2.listViewRect : listViewRect);
		// Example: height 1000 and a view with yMin −300 and height 600 give minLocate −200 and
		// maxLocate 200. A list shorter than the view gets maxLocate equal to minLocate and cannot
		// scroll.
		minLocate = -height / 2 - view.yMin;
		maxLocate = minLocate + height - view.height;
		if (maxLocate < minLocate) {
			maxLocate = minLocate;
		}
		// initLocation sends the list back to its start once, then clears itself.
		if (minLocate > selectLoc || initLocation) {
			selectLoc = minLocate;
			initLocation = false;
		}
		if (maxLocate < selectLoc) {
			selectLoc = maxLocate;
		}
	}

	/// <summary>
	/// items のアイコンを panel の下に 5 列で並べ (addRemovePart があれば、それで作った「外す」パネルを
	/// 先頭に置く)、並べたアイコンを parts に加えて、全体の高さを返す。GUISelectPanelMonsterDLG も使う。
	/// </summary>
	internal static float LayOut(Transform panel, GUICollider cell, float verticalMargin, float horizontalMargin, float verticalBorder,
		List<MonsterData> items, Func<GameObject> addRemovePart, Action<Touch, Vector2, bool> selectRemove, List<GUIListPart> parts, bool useOnOff)
	{
		// The remove panel takes one cell. Example: 7 monsters plus the remove panel give (8 − 1)
		// / 5 + 1 = 2 rows. An empty list still gives 1 row, since −1 / 5 truncates to 0.
		int row = (items.Count + (addRemovePart != null ? 1 : 0) - 1) / rowNum + 1;
		float framHeight = cell.height + verticalMargin;
		float framWidth = cell.width + horizontalMargin;
		float totalHeight = framHeight * row + verticalBorder * 2;
		float y = totalHeight / 2.0f - verticalBorder - framHeight / 2.0f;
		// Centers the five columns; a cell 100 wide with margin 10 puts x at −220, −110, 0, 110
		// and 220.
		float left = -(framWidth * rowNum - horizontalMargin) / 2.0f + cell.width / 2.0f;
		float x = left;
		int index = 0;

		if (addRemovePart != null) {
			GameObject remove = addRemovePart();
			remove.transform.localPosition = new Vector3(x, y, -5f);
			GUICollider col = remove.GetComponent<GUICollider>();
			if (col != null && selectRemove != null) {
				// A null selectRemove leaves the remove panel without a touch handler.
				col.onTouchEnded += selectRemove;
			}
			// index counts the remove panel, so the first row holds only four monsters before
			// wrapping.
			index++;
			x += framWidth;
		}
		foreach (MonsterData item in items) {
			// an icon that went with an unloaded screen's list is made anew, as MonsterManager makes a new monster's
			if (item.MonsterPrefab == null) {
				MonsterManager.RefreshMonsterPrefab(item);
			}
			GameObject obj = item.MonsterPrefab;
			if (obj != null) {
				obj.transform.parent = panel;
				obj.transform.localPosition = new Vector3(x, y, -5f);
				GUIListPartMonster part = obj.GetComponent<GUIListPartMonster>();
				if (part != null) {
					parts.Add(part);
					part.ForceActive(!useOnOff);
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
		return totalHeight;
	}
}
