/*
 * Builds a vertical list of shake history entries and keeps its frame and clipping in place. Awake
 * finds the two frame sprites among the children and loads two clip objects. Update repositions
 * the frames every frame, using GUIMain.VerticalSpaceSize for the top frame. It sets the clips'
 * ranges and a z one past the first part. AllBuild lays out one row per entry from top to bottom,
 * then derives the scroll range from this panel's and the parent's rects.
 */
using UnityEngine;


public class GUISelectPanelMShakeHistory : GUISelectPanelParts 
{
	/// <summary> /// 下画面リストの枠 /// </summary>
	private GameObject goListPanelFrame;
	private exSpriteBorder sprbListPanelFrame;
	private GameObject goListPanelFrameS;
	private exSprite sprListPanelFrameS;
	private GameObject goUPClip;
	private DrawClip csUPClip;
	private GameObject goDWClip;
	private DrawClip csDWClip;

	private float lastHeight;

	protected override void Awake()
	{
		base.Awake();

		foreach (Transform item in transform)
		{
			if(item.name == "ListPanelFrame"){
				goListPanelFrame = item.gameObject;
				if(goListPanelFrame != null){
					sprbListPanelFrame = goListPanelFrame.GetComponent<exSpriteBorder>();
				}
			}
			if(item.name == "ListPanelFrameS"){
				goListPanelFrameS = item.gameObject;
				if(goListPanelFrameS != null){
					sprListPanelFrameS = goListPanelFrameS.GetComponent<exSprite>();
				}
			}
		}

		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();

		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();

	}

	public bool initLocation{get;set;}

	/// <summary>
	/// Fixed frame and clip offsets used by Update; the frame height there is fixed at 850.
	/// </summary>
	float fixedListPanelFrameYTop = 210;
	float fixedListPanelFrameYBottom = 378;
	float listPanelFrameYTopOfs = 58;
	float listPanelFrameYTopAjust = 18;

	protected override void Update()
	{
		base.Update();
		if (goListPanelFrame != null) {

			float listPanelFrameYTop = fixedListPanelFrameYTop + GUIMain.VerticalSpaceSize;
			float listPanelFrameYBottom = fixedListPanelFrameYBottom;
			float listPanelFrameYHeight = 850;

			Util.SetY(goListPanelFrame.transform, listPanelFrameYTop);
			Util.SetY(goListPanelFrameS.transform, listPanelFrameYBottom);

			// Upper clip edge sits 58 above the lower frame; the clips use the first built part's
			// z + 1, so at least one part must exist.
			csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, listPanelFrameYBottom - listPanelFrameYTopOfs, GetOnePart(0).transform.position.z+1, 40);
			csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, listPanelFrameYBottom - listPanelFrameYHeight + listPanelFrameYTopAjust, GetOnePart(0).transform.position.z+1, 40);

			if (sprbListPanelFrame != null) {
				sprbListPanelFrame.height = listPanelFrameYHeight;
			}
		}
	}


	public void AllBuild(ShakeMonsterHistoryListItem[] shll)
	{
		InitBuid();
		partsCount = shll.Length;

		if (selectCollider != null) 
		{
			// Rows are centered on 0: height 100, margin 10, border 20 and 3 entries give pitch
			// 110, list height 370 and rows at 110, 0, -110.
			float pitch = selectCollider.height + verticalMargin;
			float listHeight = partsCount * pitch + verticalBorder * 2.0f;
			float rowY = listHeight / 2.0f - verticalBorder - pitch / 2.0f;
			float hoff = horizontalMargin;
			int partIndex = 0;
			foreach (var item in shll) 
			{
				GameObject partObject = AddBuidPart(false);
				partObject.name = partIndex.ToString();
				partObject.transform.localPosition = new Vector3(0, rowY, -5); 
				
				GUIListPartsMShakeHistory listPart = partObject.GetComponent<GUIListPartsMShakeHistory>();
				if (listPart != null) 
				{
					listPart.SHLData = item;
				}
				rowY -= pitch;
				partIndex += 1;
			}
			height = listHeight;

			lastHeight = height;
			
			listViewRect = boundingRect;
			
			// Scroll range runs from the list's offset inside the parent view to that offset plus
			// the overflow; a list shorter than the view gets max equal to min.
			minLocate = listViewRect.yMin - parent.listViewRect.yMin;
			maxLocate = minLocate + listHeight - parent.listViewRect.height;
			
			if (maxLocate < minLocate) {
				// 上は強制的に０＋ボーダーへ
				maxLocate = minLocate ;
			}

			// initLocation forces the view back to the top once, then clears itself.
			if (minLocate > selectLoc || initLocation) {
				selectLoc = minLocate;
				initLocation = false;
			}

			if (maxLocate < selectLoc) {
				selectLoc = maxLocate;
			}
			
			// Min＞Maxになった時の処理
			
			InitMinMaxLocation();

			// A range under 1 unit turns off drag scrolling.
			if (Mathf.Abs(maxLocate - minLocate) < 1)
			{
				EnableScroll = false;
			}
			else
			{
				EnableScroll = true;
			}
		}
	}

	/// <summary> /// Min=Maxを防ぐ /// </summary>
	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		
		minLocate = listViewRect.yMin - parent.listViewRect.yMin;
		maxLocate = minLocate + height - parent.listViewRect.height;
		
		if (maxLocate < minLocate) {
			// 上は強制的に０＋ボーダーへ
			maxLocate = minLocate ;
		}
		if (minLocate > selectLoc || initLocation) {
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if (maxLocate < selectLoc) {
			selectLoc = maxLocate;
		}
		
	}

}
