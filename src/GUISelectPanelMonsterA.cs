/*
 * Scrolling grid of monster list parts, five per row. AllBuild parents each item's prefab under
 * this panel and lays the items out row by row from the top-left. It then computes the panel
 * height and the scroll limits minLocate and maxLocate, and clamps selectLoc into them. An extra
 * slot is counted when haveRemovePanel is set. Update hides the panel when no parts were counted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUISelectPanelMonsterA : GUISelectPanelParts
{
    [SerializeField]
	private bool haveRemovePanel_;
	[SerializeField]
	private bool showAlbumInformation_;

	// １行に表示する個数
	private readonly int rowNum = 5;

	public bool haveRemovePanel {
		set {
			haveRemovePanel_ = value;
		}
	}

	public bool initLocation {
		get;set;
	}
	
	protected override void Awake() {
		base.Awake();
	}

	public bool showAlbumInformation {
		get {
			return showAlbumInformation_;
		}
		set {
			showAlbumInformation_ = value;
		}
	}
	
    public void AllBuild(List<MonsterData> items, Action<Touch,Vector2,bool> selectRemove = null)
	{
		InitBuid();

		// partsCount is set even when selectCollider is null, but the layout and the extra slot
		// happen only when it is set.
		partsCount = items.Count;
		if (selectCollider != null) {		
			if (haveRemovePanel_) {
				partsCount++;
			}

			// Rows are rounded up: 7 parts give 6/5+1 = 2, 5 give 1, and 0 give 1 because integer
			// division truncates toward zero.
			var row = (partsCount -1)/rowNum + 1;

			float framHeight = selectCollider.height + verticalMargin;
			
			// 1列の幅
			float framWidth = selectCollider.width + horizontalMargin;
			
			// 1スクリプトの高さ
			float totalHeight = framHeight * row + verticalBorder * 2;
			// Centre y of the first row: half the total height, minus the border, minus half a
			// row. For example, rows 100 high with 2 rows and a border of 10 give 120/2-10-50 = 0.
			float iniV = totalHeight / 2.0f - verticalBorder - framHeight / 2.0f;

			// 1カラム目のX位置
			var wid = framWidth * rowNum - horizontalMargin;
			// Centre x of the first column, so that five columns are centred on the panel.
			var wi = -wid / 2.0f + selectCollider.width / 2.0f;
			var x = wi;

			int indexY = 0;
			
			partObjs2 = new List<GUIListPart>();
			foreach (MonsterData item in items)
			{			
				// パーツ設置
				var obj = item.MonsterPrefab;
				// An item with no prefab is not placed but still takes its grid slot, because the
				// counters advance below.
				if(obj != null) {
					obj.transform.parent = this.transform;
					obj.transform.localPosition = new Vector3(x, iniV, -5f);
					GUIListPartMonsterA part = obj.GetComponent<GUIListPartMonsterA>();
					part.monster = item;
					partObjs2.Add(part);

					if(UseOnOff){
						part.ForceActive(false);
					}else{
						part.ForceActive(true);
					}
					part.showAlbumInformation = showAlbumInformation;
					part.ShowGUI();
				}	
				
				indexY++;
				x += framWidth;
				
				// After every fifth slot, y moves down one row and x returns to the first column.
				if (indexY % rowNum == 0) {
					iniV -= framHeight;
					x = wi;
				}
			}

			height = totalHeight;
			
			listViewRect = boundingRect;
			// Limits come from the computed height. maxLocate is pulled up to minLocate when the
			// content is shorter than the parent view, so the range never inverts.
			minLocate = -height / 2 - parent.listViewRect.yMin;
			maxLocate = minLocate + height - parent.listViewRect.height;
			if(maxLocate < minLocate) {
				maxLocate = minLocate;
			}
			
			// その時点で引き継いでいたselectLocに合うように初期の位置を合わせる
			// initLocationはSetSelectLocation()で使うためtrueの間をちょっとでも描画せずに維持しておく必要がある
			if( minLocate > selectLoc || initLocation) {
				// An initLocation request, or a selectLoc above the top, resets the position to
				// the top, and the request is consumed here.
				selectLoc = minLocate;
				initLocation = false;
			}
			
			if(maxLocate < selectLoc) {
				selectLoc = maxLocate;
			}
		}
	}
	
	private void InitMinMaxLocation() {
		
		listViewRect = boundingRect;
		// Same clamping as at the end of AllBuild, except that minLocate comes from the bounding
		// rect's yMin instead of the computed height.
		minLocate = listViewRect.yMin - parent.listViewRect.yMin;
		maxLocate = minLocate + height - parent.listViewRect.height;
		if(maxLocate < minLocate) {
			maxLocate = minLocate;
		}
		
		// その時点で引き継いでいたselectLocに合うように初期の位置を合わせる
		// initLocationはSetSelectLocation()で使うためtrueの間をちょっとでも描画せずに維持しておく必要がある
		if( minLocate > selectLoc || initLocation) {
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if(maxLocate < selectLoc) {
			selectLoc = maxLocate;
		}
	}

	private void OnDestroy() {
	}

	protected override void Update() {
		base.Update();

		// With zero or fewer parts the panel deactivates itself.
		if (partsCount <= 0) {
			gameObject.SetActive(false);
		}
	}
	
}
