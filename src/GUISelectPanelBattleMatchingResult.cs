/*
 * Builds a vertical list of matching-result rows from ColosseumData, logging the row size, margin
 * and total height as it computes them. AllBuild centres the rows on the panel, records the height
 * and fits selectLoc into a scroll range taken against the parent's listViewRect.
 * InitMinMaxLocation redoes only that range step. The insertion helpers convert a touch point into
 * a row boundary index and its world position using the same pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelBattleMatchingResult : GUISelectPanelParts 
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
			
			Debug.Log("selectCollider.height:" + selectCollider.height);
			Debug.Log("verticalMargin:" + verticalMargin);
			
          	float hsize = partsCount * hmergin + verticalBorder * 2;
			
			Debug.Log("hsize:" + hsize);
			
			float tmpls = hsize/2.0f - verticalBorder - hmergin/2; //一個目の座標
			
			
			int cnt = 0;
			foreach( var v in datas )
			{
				GameObject obj = AddBuidPart(false);
				obj.name = v.name + " (" +  cnt.ToString() + ")";
				// The counter advances after the name is built, so the names still number from 0.
				cnt++;
				obj.transform.localPosition = new Vector3(0f, tmpls, -5);
				GUIListPartsBattleMatchingResult gui = obj.GetComponent<GUIListPartsBattleMatchingResult>();
				if(gui != null)
				{
					gui.colosseumData = v;
				}
				tmpls -= hmergin;
			}

			height = hsize;

			listViewRect = boundingRect;
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			// Scrolling spans the list height minus the viewport; for example, hsize 310 in a 200
			// view gives 110 units of travel, and a shorter list is clamped to no travel.
			maxLocate = minLocate + hsize - parent.listViewRect.height;
			
			if(maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			// A pending initLocation snaps to the top once; without it, the existing position
			// survives unless it now lies outside the range.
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
		
		
		// Divides by the pitch and truncates toward zero. With height 80, margin 10, border 0 and
		// 3 rows, a touch at local y 50 becomes 130/90, which is 1. The result is not bounded by
		// partsCount.
		int loc = (int)(tmpls/(selectCollider.height + verticalMargin));
		
		return loc;
	}

	//画面のタッチポイントからの座標
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int loc = GetInsertLoactionOfScreenPoint(pos);
		
		float cp =  (selectCollider.height + verticalMargin) * loc + verticalBorder;
		float cs = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		
		// With those sizes, loc 0 gives 135, the top edge of the first row, and loc 1 gives 45,
		// between the first and second rows.
		float tmpls = cs/2.0f - cp; 
		
		Vector3 p = new Vector3( base.transform.position.x, base.transform.position.y + tmpls, base.transform.position.z -2);
		return p;
	}
}
