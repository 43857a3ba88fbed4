/*
 * Shows news messages as a vertical scrolling list and records touch positions on it. The touch
 * overrides store the starting and latest positions and pass events to the base handlers only
 * while activeCollider is set. AllBuild lays out one part per MessageData and always resets
 * selectLoc to minLocate, and the insert-location methods map between screen points and row
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelNewsDialog : GUISelectPanelParts
{
	public bool initLocation {set;get;}
	Vector2 nowPostion;
	Vector2 beganPostion;

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	/// <summary>
	/// When activeCollider is false the touch is dropped entirely, and the base class never sees
	/// it.
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
		{
			return;
		}
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
		{
			return;
		}
		nowPostion = pos;	
		base.OnTouchMoved(touch, pos);
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider)
		{
			return;
		}
		nowPostion = pos;	
		base.OnTouchEnded(touch, pos, flag);
	}

	/// <summary>
	/// initLocation is set before the bounds step, so every rebuild resets selectLoc to minLocate.
	/// Rows start 8 units below the centred top slot and are inset horizontally by
	/// horizontalBorder; e.g. 3 messages, rows of 100 and border 10 give hsize 320 and rows at 92,
	/// -8 and -108.
	/// </summary>
	public void AllBuild(List<MessageData> datas)
	{
		InitBuid();
		
		partsCount = datas.Count;
		initLocation = true;
		if (selectCollider != null)
		{
			float ph = (this.selectCollider.height + this.verticalMargin);
			float hsize = partsCount * ph + (verticalBorder*2);
			float hpos = (hsize/2) - verticalBorder - (ph/2) - 8;
			float wpos = horizontalBorder;
			int index = 0;
			foreach (MessageData dt in datas)
			{
				Debug.Log("dt : " + dt);
				GameObject obj = AddBuidPart(false);
				obj.name = dt.uniqueID.ToString() + " (" + index.ToString() + ")";
				index++;
				obj.transform.localPosition = new Vector3(wpos, hpos, -5) ;
		
				GUIListPartsNewsDialog pData = obj.GetComponent<GUIListPartsNewsDialog>();
				if (pData != null)
				{
					pData.messageData = dt;
					// index has already been incremented, so index - 1 is each part's zero-based
					// position in datas.
					pData.Index = index-1;
				}
				hpos -= ph;
			}
			
			height = hsize;
			
			listViewRect = this.boundingRect;
			// The bounds here come from parent2's view, not from parent's.
			minLocate = listViewRect.yMin - this.parent2.listViewRect.yMin;
			maxLocate = minLocate + hsize - this.parent2.listViewRect.height;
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
	
	private void InitMinMaxLocation()
	{
		Debug.Log("FInitMinMaxLocation");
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
		// Index 2 there maps back to y = 210 and a y offset of 160 - 210 = -50, 2 units lower in
		// z.
		int idx = GetInsertLoactionOfScreenPoint(pos);
		float y = (selectCollider.height + verticalMargin) * idx + verticalBorder;
		
		float hh = partsCount * (selectCollider.height + verticalMargin) + verticalBorder*2;
		
		float ph = (hh/2) - y;
		
		Vector3 pp = new Vector3(this.transform.position.x, this.transform.position.y+ph, this.transform.position.z-2);
		
		return pp;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
