/*
 * Builds a vertical scrolling list with one part per MonsterShakeUserData and keeps its scroll
 * position inside the parent view. AllBuild stacks the parts from top to bottom, gives each part
 * its data, then derives minLocate and maxLocate and clamps selectLoc. The insert-location methods
 * convert between screen points and row positions using the same spacing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelMonsterShakeUserSelect : GUISelectPanelParts
{
	public bool initLocation {set;get;}

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Each row is selectCollider.height + verticalMargin tall and the stack is centred; e.g. 4
	/// entries, rows of 100 and border 10 give hsize 420 and rows at 200, 100, 0 and -100. An empty
	/// list still gets a height of 2 * verticalBorder.
	/// </summary>
	public void AllBuild(List<MonsterShakeUserData> datas)
	{
		InitBuid();

		partsCount = datas.Count;
		if (selectCollider != null)
		{
			float ph = (this.selectCollider.height + this.verticalMargin);
			float hsize = partsCount * ph + (verticalBorder*2);
			float hpos = (hsize/2) - verticalBorder - (ph/2);
			
			int index = 0;
			foreach (MonsterShakeUserData dt in datas)
			{
				GameObject obj = AddBuidPart(false);
				obj.name = dt.uniqueID.ToString() + " (" + index.ToString() + ")";
				index++;
				obj.transform.localPosition = new Vector3(0, hpos, -5) ;

				GUIListPartsMonsterShakeUserSelect pData = obj.GetComponent<GUIListPartsMonsterShakeUserSelect>();
				if (pData != null)
				{
					pData.monsterShakeUserData = dt;
				}
				hpos -= ph;
			}
			
			height = hsize;
			
			listViewRect = this.boundingRect;
			minLocate = listViewRect.yMin - this.parent.listViewRect.yMin;
			// maxLocate is the overflow beyond the parent's view height; if the content fits, it
			// equals minLocate and the list cannot scroll.
			maxLocate = minLocate + hsize - this.parent.listViewRect.height;
			if (maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			if (minLocate > selectLoc || initLocation)
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			if (maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}
		}
	}

	//リストを初期化
	public void clearList()
	{
		// Only calls InitBuid; partsCount and height keep their old values until the next
		// AllBuild.
		InitBuid();
	}

	private void InitMinMaxLocation()
	{
		
		listViewRect = this.boundingRect;
		minLocate = listViewRect.yMin - this.parent.listViewRect.yMin;
		maxLocate = minLocate + height - this.parent.listViewRect.height;
		if (maxLocate < minLocate)
		{
			maxLocate = minLocate;
		}
		if (minLocate > selectLoc || initLocation)
		{
			selectLoc = minLocate;
			initLocation = false;
		}
		if (maxLocate < selectLoc)
		{
			selectLoc = maxLocate;
		}
	}

	// 画面座標からパーツ挿入位置を検索する
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		// The row is counted from the top: the point's distance below the list top plus half a
		// row, divided by the row pitch and truncated. E.g. 4 rows of 100 with border 10 give hh
		// 420, so the panel centre gives y = 260 and index 2.
		Camera cam = GUIManager.Instance.camera;
		Vector3 v = cam.ScreenToWorldPoint(pos) - this.transform.position;

		float ph = selectCollider.height;
		float hh = partsCount * (selectCollider.height + verticalMargin) + verticalBorder*2;

		float y = -v.y + (hh/2) + (selectCollider.height + verticalMargin)/2;

		return (int)(y / (selectCollider.height + verticalMargin));
	}

	// 挿入位置からパネルの座標を検索する
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		// In that example, index 2 maps back to y = 210 and an offset of 0, so the result lies on
		// the panel centre, 2 units lower in z.
		int idx = GetInsertLoactionOfScreenPoint(pos);
		float y = (selectCollider.height + verticalMargin) * idx + verticalBorder;

		float hh = partsCount * (selectCollider.height + verticalMargin) + verticalBorder*2;

		float ph = (hh/2) - y;

		Vector3 pp = new Vector3(this.transform.position.x, this.transform.position.y+ph, this.transform.position.z-2);

		return pp;
	}
}
