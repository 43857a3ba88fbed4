/*
 * Builds a scrollable list with one part per ShakeMonsterUserHistoryListItem, stacked top to
 * bottom. Extra VerticalSpaceSize padding goes above and below, and each row is shifted right by
 * horizontalBorder. After creating the parts, AllBuild records the content height and the scroll
 * limits against parent's viewport, and puts the scroll position back at the top. EnableScrollBar
 * toggles the bar and its background together. The insert-location helpers map screen points to
 * row indices and back to world positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelShakeMonsterUserHistoryList : GUISelectPanelParts {
	public bool initLocation {get; set;}


	protected override void Awake () {
		base.Awake ();
	}
	
	public void EnableScrollBar(bool InFlag)
	{
		if (scrollBar != null)
			scrollBar.SetActive(InFlag);
		
		if (scrollBarBG != null)
			scrollBarBG.SetActive(InFlag);
	}


	public void AllBuild (List<ShakeMonsterUserHistoryListItem> datas) {
		InitBuid();

		partsCount = datas.Count;
		
		if (selectCollider != null)
		{
			Debug.Log("selectCollider.height:" + selectCollider.height);
			
			// The row pitch is collider height plus margin. With 2 items, collider 100, margin 10,
			// border 5 and space 20, the total is 270 and the rows sit at y = 55 and -55.
			float verticalMarginTmp = selectCollider.height + verticalMargin;
			float heightTmp = partsCount * verticalMarginTmp + verticalBorder * 2.0f + GUIMain.VerticalSpaceSize * 2.0f;
			float locYTmp = heightTmp / 2.0f - verticalBorder - verticalMarginTmp / 2 - GUIMain.VerticalSpaceSize;
			float locXTmp = horizontalBorder;
			
			int jct = 0;
			foreach (ShakeMonsterUserHistoryListItem item in datas)
			{
				GameObject goTmp = AddBuidPart();
				goTmp.name = " (" + jct + ")";
				// The counter is incremented after naming, so names start at 0.
				jct++;
				goTmp.transform.localPosition = new Vector3(locXTmp, locYTmp, -5.0f);

				GUIListPartsShakeMonsterUserHistoryBase partsTemp = goTmp.GetComponent<GUIListPartsShakeMonsterUserHistoryBase>();
				if (partsTemp != null)
				{
					partsTemp.shakeMonsterUserHistoryListItem = item;
					Debug.Log("dt : " + item);
				}
				locYTmp -= verticalMarginTmp;
			}

			height = heightTmp;
			listViewRect = boundingRect;
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			maxLocate = minLocate + heightTmp - parent.listViewRect.height;
			// The list always returns to the top when rebuilt; the clamps below only matter if
			// minLocate exceeds maxLocate.
			selectLoc = minLocate;
			
			if (maxLocate < minLocate)
				maxLocate = minLocate;

			if ((minLocate > selectLoc) || (initLocation == true)) 
			{
				selectLoc = minLocate;
				initLocation = false;
			}

			if (maxLocate < selectLoc)
				selectLoc = maxLocate;


		}
	}

	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent.listViewRect.yMin;
		maxLocate = minLocate + height - parent.listViewRect.height;
		
		if (maxLocate < minLocate)
			maxLocate = minLocate;
		
		if ((minLocate > selectLoc) || (initLocation == true)) 
		{
			selectLoc = minLocate;
			initLocation = false;
		}

		if (maxLocate < selectLoc)
			selectLoc = maxLocate;
	}


	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cameraTemp = Singleton<GUIManager>.Instance.camera;
		
		Vector3 posTemp = cameraTemp.ScreenToWorldPoint((Vector3)pos) - this.transform.position;
		
		float objHeight = selectCollider.height;	// 一個幅

		float heightTmp = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
		
		float devPos = -posTemp.y + heightTmp / 2.0F + (selectCollider.height + verticalMargin) / 2 ;

		// Integer division of the flipped, offset y by the row pitch gives the row index under the
		// point.
		return (int)(devPos / (selectCollider.height + verticalMargin));
	}
	
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int intLoc = GetInsertLoactionOfScreenPoint(pos);
		float locYTmp = (selectCollider.height + verticalMargin) * intLoc + verticalBorder;
		float heightTmp = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
		float devPos = heightTmp / 2.0F - locYTmp;
		// The row index is turned back into a y offset from the panel centre, and the returned
		// point sits 2 units nearer in z.
		Vector3 locTemp = new Vector3(this.transform.position.x, this.transform.position.y + devPos, this.transform.position.z - 2.0f);
		
		return locTemp;
	}

}
