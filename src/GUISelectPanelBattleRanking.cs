/*
 * Builds a vertical list of battle ranking rows, one per ColosseumData entry, each given its entry
 * through GUIListPartsBattleRankingBase. AllBuild centres the stacked rows on the panel, stores
 * their height and bounds selectLoc by a scroll range measured against the parent's listViewRect.
 * InitMinMaxLocation reapplies that range calculation from the stored height. The insertion
 * helpers translate a touch into a row-boundary index and world point with the row pitch used for
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelBattleRanking : GUISelectPanelParts 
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
			// For 2 rows of height 80 with margin 10 and border 20, hsize is 220 and the rows land
			// at y 45 and -45.
			float tmpls = hsize/2.0f - verticalBorder - hmergin/2; //一個目の座標
			
			
			int cnt = 0;
			foreach( var v in datas )
			{
				GameObject obj = AddBuidPart(false);
				obj.name = v.name + " (" +  cnt.ToString() + ")";
				obj.transform.localPosition = new Vector3(0f, tmpls, -5);
				GUIListPartsBattleRankingBase gui = obj.GetComponent<GUIListPartsBattleRankingBase>();
				if(gui != null)
				{
					gui.colosseumData = v;
				}
				cnt++;
				tmpls -= hmergin;
			}

			height = hsize;

			listViewRect = boundingRect;
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			// A list taller than the parent view scrolls by the difference; one shorter than it
			// gets maxLocate equal to minLocate.
			maxLocate = minLocate + hsize - parent.listViewRect.height;
			
			if(maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			// initLocation is one-shot: it sends the list to the top and then clears itself.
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
		
		
		// Counted from the top edge plus half a pitch, so a boundary falls at each row centre
		// shifted by verticalBorder. Truncation toward zero also maps points just above the list
		// to 0.
		int loc = (int)(tmpls/(selectCollider.height + verticalMargin));
		
		return loc;
	}

	//画面のタッチポイントからの座標
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int loc = GetInsertLoactionOfScreenPoint(pos);
		
		float cp =  (selectCollider.height + verticalMargin) * loc + verticalBorder;
		float cs = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		
		// Half the list height minus the boundary's distance from the top, giving the y offset of
		// that boundary from the panel centre.
		float tmpls = cs/2.0f - cp; 
		
		Vector3 p = new Vector3( base.transform.position.x, base.transform.position.y + tmpls, base.transform.position.z -2);
		return p;
	}
}
