/*
 * Builds a scrollable history list with one part per ShakeMonsterHistoryListItem, stacked top to
 * bottom and centred on the panel. AllBuild creates the parts, gives each part its item and a
 * 1-based ListIndex, then sets the content height and the scroll range against parent's viewport.
 * Each build resets the scroll position to the top. The insert helpers convert between screen
 * points and row indices with the same row pitch, though their height formula leaves out the extra
 * vertical spacing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelShakeMonsterHistory : GUISelectPanelParts {
	public bool initLocation {get; set;}


	protected override void Awake () {
		base.Awake ();
	}
	
	public void EnableScrollBar(bool InFlag)
	{
		// Shows or hides the scroll bar and its background together; either one may be missing.
		if (scrollBar != null)
			scrollBar.SetActive(InFlag);
		
		if (scrollBarBG != null)
			scrollBarBG.SetActive(InFlag);
	}


	public void AllBuild (List<ShakeMonsterHistoryListItem> datas) {
		InitBuid();

		partsCount = datas.Count;
		
		if (selectCollider != null)
		{
			float verticalMarginTmp = selectCollider.height + verticalMargin;
			// Extra VerticalSpaceSize padding is added at the top and bottom. With 3 items,
			// collider 100, margin 10, border 5 and space 20, the total is 380 and the rows sit at
			// y = 110, 0 and -110.
			float heightTmp = partsCount * verticalMarginTmp + verticalBorder * 2.0f + GUIMain.VerticalSpaceSize * 2.0f;
			float locYTmp = heightTmp / 2.0f - verticalBorder - verticalMarginTmp / 2 - GUIMain.VerticalSpaceSize;
			float locXTmp = horizontalBorder;
			
			int jct = 0;
			foreach (ShakeMonsterHistoryListItem item in datas)
			{
				GameObject goTmp = AddBuidPart();

				goTmp.name = " (" + jct + ")";
				goTmp.transform.localPosition = new Vector3(locXTmp, locYTmp, -5.0f);

				GUIListPartsShakeMonsterHistoryBase partsTemp = goTmp.GetComponent<GUIListPartsShakeMonsterHistoryBase>();
				if (partsTemp != null)
				{
					// ListIndex is 1-based, while the object name uses the 0-based count.
					partsTemp.ListIndex = jct+1;
					partsTemp.shakeMonsterHistoryListItem = item;
				}
				jct++;
				locYTmp -= verticalMarginTmp;
			}

			height = heightTmp;
			listViewRect = boundingRect;
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			maxLocate = minLocate + heightTmp - parent.listViewRect.height;
			// Assigning minLocate here means the list always starts at the top after a rebuild,
			// before the clamps below.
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

		// Flips y so that downward is positive and offsets by half the height plus half a row,
		// then divides by the row pitch; the cast truncates toward zero.
		return (int)(devPos / (selectCollider.height + verticalMargin));
	}
	
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int intLoc = GetInsertLoactionOfScreenPoint(pos);
		float locYTmp = (selectCollider.height + verticalMargin) * intLoc + verticalBorder;
		float heightTmp = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
		float devPos = heightTmp / 2.0F - locYTmp;
		// Returns the world position for that row, 2 units nearer in z than the panel.
		Vector3 locTemp = new Vector3(this.transform.position.x, this.transform.position.y + devPos, this.transform.position.z - 2.0f);
		
		return locTemp;
	}

}
