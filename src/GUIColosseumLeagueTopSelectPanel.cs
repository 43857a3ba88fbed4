/*
 * Lays out a scrolling panel of league history rows stacked vertically. AllBuild reads the league
 * notice from master data and creates one row per item, or 5 empty rows without a notice. It
 * centres the rows on the panel origin, then computes the scroll range and clamps selectLoc into
 * it. ResetBuild repositions existing parts without creating any. The two insert-location methods
 * reuse the same row arithmetic to map screen points to row boundaries.
 */
using UnityEngine;

//-------------------------------------------------
// 選択肢の付いたパネル
//-------------------------------------------------

public class GUIColosseumLeagueTopSelectPanel : GUISelectPanelParts
{
	ColosseumInfoNoticeLeague pNotice;

	public bool initLocation { get; set; }

	//=================================================================================
	/// <summary>
	/// Awakes this instance.
	/// </summary>
	//=================================================================================
	protected override void Awake()
	{
		base.Awake();
	}


	//=================================================================================
	/// <summary>
	/// ビルドなしで再構成する
	/// </summary>
	//=================================================================================
	public void ResetBuild(ProfileData data)
	{
		Debug.Log ("ResetBuild");
		
		if( selectCollider != null )
		{
			float partsH = selectCollider.height + verticalMargin;
			float panelH = partsCount * partsH + verticalBorder * 2f;
			// Each row takes its height plus verticalMargin. For example, 3 rows of 100 with
			// margin 10 give partsH 110, and border 20 gives panelH 370. The first centre is then
			// 185−20−55 = 110, followed by 0 and −110.
			float currV = panelH / 2f - verticalBorder - partsH / 2f;

			for( int i = 0; i < partsCount; i ++ )
			{
				GameObject parts = GetOnePart( i );
				// A z of −1 places rows in front of the panel plane.
				parts.transform.localPosition = new Vector3( 0f, currV, -1 );
				parts.transform.localScale = Vector3.one;
				currV -= partsH;
			}
		}
	}

	//=================================================================================
	/// <summary>
	/// 全ビルド
	/// </summary>
	//=================================================================================
	public void AllBuild(ProfileData data)
	{
		InitBuid();

		pNotice = masterDataManager.Instance.colosseumQuestData.info.Notice.League;
		if(pNotice == null){
			// Without notice data, 5 rows are built with no Data assigned.
			partsCount = 5;
		}else{
			Debug.Log ("<<<<<<<<< ColosseumInfoNoticeLeague GET!! >>>>>>>>>");
			partsCount = pNotice.Items.Length;
		}


		//==================================
		//GUIColosseumLeagueTopParts 生成
		//==================================
		if( selectCollider != null )
		{
			Vector3 selectColSize =	selectCollider.GetComponent<BoxCollider>().size;
			float partsH = selectColSize.y + verticalMargin;
			float panelH = partsCount * partsH + verticalBorder * 2f;
			float currV  = panelH / 2f - verticalBorder - partsH / 2f;
			int n = 0;

			for( int i = 0; i < partsCount; i ++ )
			{
				GameObject parts = AddBuidPart( false );
				parts.name = "ListPart (" + n.ToString() + ")";
				parts.transform.localPosition = new Vector3( 0f, currV, -1 );

				GUIColosseumLeagueTopListParts listParts = parts.GetComponent<GUIColosseumLeagueTopListParts>();

				// Setting Data makes the row redraw itself.
				if( listParts != null && pNotice != null )
				{
					listParts.Data = pNotice.Items[i];
				}
				currV -= partsH;
				n ++;
			}

			//Loaction設定
			height = panelH;
			listViewRect = boundingRect;

			// minLocate is the gap between the bottoms of the panel and the parent viewport.
			// maxLocate adds the overflow, so a 370 panel in a 300 viewport gives min+70, and a
			// shorter panel is clamped to min with no scrolling.
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			maxLocate = minLocate + panelH - parent2.listViewRect.height;

			if( maxLocate < minLocate ) {
				maxLocate = minLocate;
			}
			// initLocation forces a single jump to the start and is then cleared, so later builds
			// keep the scroll position within the range.
			if( minLocate > selectLoc || initLocation ) {
				selectLoc = minLocate;
				initLocation = false;
			}
			if( maxLocate < selectLoc ) {
				selectLoc = maxLocate;
			}
		}
		//=======================================
	}

	private void InitMinMaxLocation()
	{
		//Loaction設定
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		if( maxLocate < minLocate ) {
			maxLocate = minLocate;
		}
		if( minLocate > selectLoc || initLocation ) {
			selectLoc = minLocate;
			initLocation = false;
		}
		if( maxLocate < selectLoc ) {
			selectLoc = maxLocate;
		}
	}

	//=================================================================================
	//	挿入位置カーソル	
	//=================================================================================
	//───────────────────────────────────────────────
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera  cam = GUIManager.Instance.camera;
		Vector3 wPos = cam.ScreenToWorldPoint(pos) - this.transform.position;
		float   panelH = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2f;
		// Converts the point to panel-centre space and measures downward from the top edge plus
		// half a row. With the example layout, the centre gives 240/110, and the int cast
		// truncates that to index 2.
		float   posHeight = - wPos.y  + panelH / 2f + (selectCollider.height + verticalMargin) / 2f;
		
		return	(int)(posHeight / (selectCollider.height + verticalMargin));
	}

	//───────────────────────────────────────────────
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int		insertNumber = GetInsertLoactionOfScreenPoint (pos);
		// Gives the boundary y at panelH/2 − (index·partsH + border). With the example layout,
		// index 2 gives 185 − 240 = −55, the line between the second and third rows. z − 2 places
		// the cursor in front of the rows.
		float	partsH = (selectCollider.height + verticalMargin) * insertNumber + verticalBorder;
		float   panelH = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2f;
		float   add_position = panelH / 2f - partsH;
		Vector3 position  = new Vector3(
			this.transform.position.x, 
			this.transform.position.y + add_position, 
			this.transform.position.z - 2f
		);
		
		return  position;
	}
}
