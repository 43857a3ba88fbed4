/*
 * Builds a vertical list of battle-history rows, one per ColosseumData entry, and maps touch
 * points to insertion slots between the rows. AllBuild stacks rows downward from the top, stores
 * the total height and clamps selectLoc into the scroll range measured against the parent's
 * listViewRect. InitMinMaxLocation repeats that range step from the stored height. The two
 * insertion methods reuse the same row pitch, so they line up with the rows only while partsCount
 * and the margins match the last build.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelBattleHistory : GUISelectPanelParts 
{
	public bool initLocation{get;set;}
	

	protected override void Awake()
	{
		base.Awake();
	}
	
	public void AllBuild(List<ColosseumData> datas)
	{
		InitBuid();
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			float hmergin = selectCollider.height + verticalMargin;
          	float hsize = partsCount * hmergin + verticalBorder * 2;
			float tmpls = hsize/2.0f - verticalBorder - hmergin/2; //一個目の座標
			
			int cnt = 0;
			foreach (var v in datas)
			{
				GameObject obj = AddBuidPart(false);
				obj.name = v.name + " (" +  cnt.ToString() + ")";
				obj.transform.localPosition = new Vector3(0f, tmpls, -5);
				GUIListPartsBattleHistoryBase gui = obj.GetComponent<GUIListPartsBattleHistoryBase>();
				if(gui != null)
				{
					gui.colosseumData = v;
				}
				cnt++;
				tmpls -= hmergin;
			}

			height = hsize;

			listViewRect = boundingRect;
			// The range is list height minus viewport height, so a list shorter than the viewport
			// gets maxLocate equal to minLocate and does not scroll.
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			maxLocate = minLocate + hsize - parent.listViewRect.height;
			
			if(maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			// initLocation forces one jump to the top and is then cleared; otherwise the previous
			// position is kept and only pulled back inside the new range.
			if(minLocate > (selectLoc) || initLocation)
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			if(maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}
		}		
	}
	
	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent.listViewRect.yMin;
		maxLocate = minLocate + height - parent.listViewRect.height;
		
		if(maxLocate < minLocate)
		{
			maxLocate = minLocate;
		}
		if(minLocate > (selectLoc) || initLocation)
		{
			selectLoc = minLocate;
			initLocation = false;
		}
		if(maxLocate < selectLoc)
		{
			selectLoc = maxLocate;
		}
	}
	
	//タッチポイントからの挿入位置を求める
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cam = GUIManager.Instance.camera;
		Vector3 p1 = cam.ScreenToWorldPoint(pos) - base.transform.position;
		
		float hmergin = selectCollider.height;
		float hsize = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		float tmpls = ( -p1.y + hsize/2.0f  ) + ((selectCollider.height + verticalMargin)/2.0f); //＋下半分に設置するためマージン半分足す
		
		
		// Counts row pitches down from the list's top edge, plus half a pitch. With height 80,
		// margin 10, border 0 and 3 rows, local y 100 gives 0 and y 50 gives 1. The cast truncates
		// toward zero, and nothing limits loc to 0..partsCount.
		int loc = (int)(tmpls/(selectCollider.height + verticalMargin));
		
		return loc;
	}

	//画面のタッチポイントからの座標
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int loc = GetInsertLoactionOfScreenPoint(pos);
		
		float cp =  (selectCollider.height + verticalMargin) * loc + verticalBorder;
		float cs = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		
		// Gives the gap above row loc. With the sizes above, loc 1 gives 135 - 90 = 45, halfway
		// between the rows at y 90 and y 0.
		float tmpls = cs/2.0f - cp; 
		
		Vector3 p = new Vector3( base.transform.position.x, base.transform.position.y + tmpls, base.transform.position.z -2);
		return p;
	}
}
