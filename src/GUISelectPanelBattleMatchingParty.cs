/*
 * Builds a horizontal strip of party slots from a MonsterParty list and keeps a scroll range along
 * x. AllBuild walks the list backwards while placing slots from +x toward -x, so the first party
 * ends up at the smallest x but each slot keeps its original index. After the usual range clamp it
 * refocuses with GetLocationByIdxRev(0) and has InitMinMaxLocation recompute and re-clamp the
 * range, which is also logged. The insertion helpers turn a screen x into a slot boundary using
 * the same pitch as the layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelBattleMatchingParty : GUISelectPanelPartsLR 
{


	float lastWidth;
	public bool initLocation{get;set;}
	
	protected override void Awake()
	{
		base.Awake();
		// Assigned after base.Awake, so this is the value in effect once Awake finishes.
		FreeScrollMode = false;
	}


	private void UpdateParts()
	{

	}

	protected override void Update()
	{
		UpdateParts();
		base.Update();
	}
	
	public void AllBuild(List<MonsterParty> wdatas)
	{
		InitBuid();
		partsCount = wdatas.Count;
		if (selectCollider != null)
		{
			float hmergin = selectCollider.width + horizontalMargin;
          	float hsize = partsCount * hmergin + horizontalBorder * 2;
			float tmpls = hsize/2.0f - horizontalBorder - hmergin/2; //一個目の座標
			
			int cnt = 0;
			// With 3 parties, wdatas[2] gets the largest x and wdatas[0] the smallest; gui.Index
			// receives i, so each slot still refers to its source entry.
			for(int i = (wdatas.Count -1);  i >=0; i--)
			{
				GameObject obj = AddBuidPart();
				obj.name =  wdatas[i].monsterData.Count + " (" +  cnt.ToString() + ")";
				obj.transform.localPosition = new Vector3(tmpls, 0f , -5);
				GUIListPartsBattleMatchingParty gui = obj.GetComponent<GUIListPartsBattleMatchingParty>();
				if(gui != null)
				{
					gui.Index = i;
					gui.MonsterParty = wdatas[i];
					gui.ShowGUI();
				}
				tmpls -= hmergin;
				cnt++;
			}

			width = hsize;
			lastWidth = width;

			listViewRect = boundingRect;

			minLocate = listViewRect.xMin - parent.listViewRect.xMin;
			maxLocate = minLocate + hsize - parent.listViewRect.width;
			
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
			
			//フォーカスロケーションの再設定
			selectLoc = GetLocationByIdxRev(0);
			// Pulls the index-0 focus assigned just above back into a range recomputed from the
			// current boundingRect and width.
			InitMinMaxLocation();
		}
	}
	
	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		minLocate = listViewRect.xMin - parent.listViewRect.xMin;
		maxLocate = minLocate + width - parent.listViewRect.width;
		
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

		Debug.Log("############_MIN_LOCATE = " + minLocate.ToString());
		Debug.Log("############_MAX_LOCATE = " + maxLocate.ToString());
	}
	
	//タッチポイントからの挿入位置を求める
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cam = GUIManager.Instance.camera;
		Vector3 p1 = cam.ScreenToWorldPoint(pos) - base.transform.position;
		
		float hmergin = selectCollider.width;
		float hsize = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder * 2;
		float tmpls = ( -p1.x + hsize/2.0f  ) + ((selectCollider.width + horizontalMargin)/2.0f); //＋下半分に設置するためマージン半分足す
		
		
		// The slot number grows as x decreases. With width 100, margin 20, border 10 and 2 slots,
		// the pitch is 120, hsize is 260 and the slots sit at x 60 and -60; x 100 gives 90/120,
		// which is 0, and x 0 gives 190/120, which is 1.
		int loc = (int)(tmpls/(selectCollider.width + horizontalMargin));
		
		return loc;
	}

	//画面のタッチポイントからの座標
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int loc = GetInsertLoactionOfScreenPoint(pos);
		
		float cp =  (selectCollider.width + horizontalMargin) * loc + horizontalBorder;
		float cs = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder * 2;
		
		// With the same sizes, loc 1 gives cp 130 against a half-size of 130, an offset of 0,
		// exactly between the two slots. The z value is 2 less than the panel's.
		float tmpls = cs/2.0f - cp; 
		
		Vector3 p = new Vector3( base.transform.position.x + tmpls, base.transform.position.y, base.transform.position.z -2);
		return p;
	}
}
