/*
 * List panel for album reward entries. AllBuild makes one part per item, stacked from the top and
 * centred on the panel, then sets the scroll limits from the content height against the parent
 * view. Each Update pins the frame and two DrawClip objects loaded in Awake to fixed heights
 * shifted by GUIMain.VerticalSpaceSize.
 */
using UnityEngine;

public class GUISelectPanelAlbumReward : GUISelectPanelParts
{
	public bool initLocation{get;set;}

	GameObject goListPanelFrameS = null;
	exSpriteBorder	sprListPanelFrameS = null;
	
	GameObject goUPClip = null;
	DrawClip csUPClip = null;
	
	GameObject goDWClip = null;
	DrawClip csDWClip = null;
	
	protected override void Awake()
	{
		base.Awake();
		
		foreach(Transform tran in transform)
		{
			if(tran.name == "ListPanelFrameS")
			{
				goListPanelFrameS = tran.gameObject;
				if(goListPanelFrameS!=null)
				{
					sprListPanelFrameS = goListPanelFrameS.GetComponent<exSpriteBorder>();
				}
			}
		}
		
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip" , this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
		
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip" , this.gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();
	}

	float lastHeight = 0;

	protected override void Update ()
	{
		base.Update ();
		
		if(goListPanelFrameS!=null)
		{
			// The frame top is at 468; the top clip sits 58 below it, and both clips are one unit
			// in front of the first part's z.
			float SH = 468f;
			float WH = 58f;
			float ITEM_SPACE = 18f;
			
			Util.SetY( goListPanelFrameS.transform, SH + GUIMain.VerticalSpaceSize );
			
			csUPClip.SetUpUDRLParam( DrawClip.STATE.CLIP_UP , (SH-WH) + GUIMain.VerticalSpaceSize
			                        , GetOnePart(0).transform.position.z + 1f//フレームより浮かす
			                        , 50f
			                        );
			float FH = sprListPanelFrameS.height ;//リスト高さ
			
			// The bottom clip follows the frame's current height, plus 18 for item spacing.
			csDWClip.SetUpUDRLParam( DrawClip.STATE.CLIP_DW, (SH-FH+ITEM_SPACE) + GUIMain.VerticalSpaceSize
			                        , GetOnePart(0).transform.position.z + 1f//フレームより浮かす
			                        , 50f
			                        );
		}
	}

	public void AllBuild(AlbumPresentListItem[] apl)
	{
		InitBuid();
		
		partsCount = apl.Length;
		
		// Without selectCollider no parts are laid out; only partsCount is set.
		if(selectCollider!=null)
		{
			
			float radiusY = selectCollider.height + verticalMargin;
			
			// Example: 3 items, collider height 100, margin 10 and border 20 give radiusY 110,
			// boardHeight 370 and rows at y 110, 0 and -110.
			float boardHeight = partsCount * radiusY + verticalBorder*2f;//全体の高さ
			

			float locY = boardHeight/2f - verticalBorder - radiusY/2f;
			
			float locX = 0f;
			
			
			int idx = 0;
			
			for(var i=0;i<apl.Length;i++)
			{
				var data = apl[i];
				
				GameObject partsObject = AddBuidPart(false);
				partsObject.name = idx.ToString();
				
				// Each row is placed at z -5.
				partsObject.transform.localPosition = new Vector3(locX , locY ,-5f);
				
				GUIListPartsAlbumReward partsS = partsObject.GetComponent<GUIListPartsAlbumReward>();
				if(partsS!=null)
				{
					partsS.APData = data;
				}
				
				locY -= radiusY;
				
				idx ++;
			}
			height = boardHeight;
			lastHeight = height;
			
			
			listViewRect = boundingRect;
			
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			
			// The maximum adds the part of the content that overflows the view; shorter content
			// leaves the maximum equal to the minimum.
			maxLocate = minLocate + boardHeight - parent.listViewRect.height;
			
			if(maxLocate < minLocate)
			{
				//スクロールしない
				maxLocate = minLocate;
			}
			
			// initLocation forces one return to the top, then clears itself.
			if(minLocate > selectLoc || initLocation == true)
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			
			
			if(maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}
			

			// Repeats the limit calculation using height, which now equals boardHeight.
			InitMinMaxLocation();
			
			
			// A range under one unit turns scrolling off.
			if(Mathf.Abs(maxLocate - minLocate)<1f)
			{
				//スクロールしない
				EnableScroll = false;
			}
			else{
				EnableScroll = true;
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
			//スクロールしない
			maxLocate = minLocate;
		}
		
		if(minLocate > selectLoc || initLocation == true)
		{
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if(maxLocate < selectLoc)
		{
			selectLoc = maxLocate;
		}
	}

	private void OnClickedRet()
	{
		GUIMain.BackScreen(true);
	}
}
