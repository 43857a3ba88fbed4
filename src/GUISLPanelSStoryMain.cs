using UnityEngine;

/// <summary>
/// Vertical scrolling panel for main sub-story rows. Awake finds the frame sprite child and loads
/// two DrawClip parts. Each frame, Update pins the frame at y 0 and sets the clips just outside the
/// view rect. AllBuild replaces the rows with one GUIListPartsSStoryMain per item, stacked top to
/// bottom around y 0. It then updates the height and the scroll limits.
/// </summary>
public class GUISLPanelSStoryMain : GUISelectPanelBSPartsUD {

	private GameObject goListPanelFrameS;
	private exSprite sprListPanelFrameS;

	GameObject goUPClip;
	DrawClip	csUPClip;

	GameObject goDWClip;
	DrawClip	csDWClip;

	protected override void Awake (){

		base.Awake ();
		// Searches direct children only.
		foreach (Transform t in transform) 
		{

			if (t.name == "ListPanelFrameS")
			{
				goListPanelFrameS = t.gameObject;
				if ( goListPanelFrameS != null )
				{
					sprListPanelFrameS = goListPanelFrameS.GetComponent<exSprite>();
				}
			}
		}

		goUPClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip> ();

		goDWClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip> ();

	}

	protected override void Update ()
	{
		base.Update ();

		// The frame's y is forced back to 0 on every frame.
		Util.SetY (goListPanelFrameS.transform, 0);

		// The clips are offset 4 units beyond the rect edges. With the main dialog's rect (y from
		// -270 to 246), they sit at y 250 and y -274, one unit behind the first row in z.
		csUPClip.SetUpUDRLParam (DrawClip.STATE.CLIP_UP, ListWindowViewRect.yMax + 4, GetOnePart(0).transform.position.z + 1, 40);
		csDWClip.SetUpUDRLParam (DrawClip.STATE.CLIP_DW, ListWindowViewRect.yMin - 4, GetOnePart(0).transform.position.z + 1, 40);
	}

	public void AllBuild (SubStoryListItem[] dtl)
	{
		
		// 一度消さないと実行中や常時処理でGameObjectを消さないといけない
		InitBuid ();
		
		// 子オブジェクト数を保存しておく
		partsCount = dtl.Length;
		
		if (selectCollider != null ) {
			float add = selectCollider.height + verticalMargin;
			float totalHeight = partsCount * add + verticalBorder * 2;
			// Example: collider height 80, margin 0, border 10 and 2 items give add 80 and total
			// 180, so the rows sit at 90-10-40 = 40 and -40.
			float fYpos = totalHeight / 2 - verticalBorder - add / 2;
			float dwLimitPos = 0;
			int ctt = 0;
			foreach (SubStoryListItem	dta in dtl) {
				GameObject go = AddBuidPart ();
				go.name = ctt.ToString ();
				go.transform.localPosition = new Vector3 (0, fYpos, -5);
				// ここでデータを受け渡し
				GUIListPartsSStoryMain gui = go.GetComponent<GUIListPartsSStoryMain> ();
				
				if (gui != null) {
					
					// Assigning Data also calls the row's ShowGUI.
					gui.Data = dta;
				}
				
				fYpos -= add;
				ctt++;
			}
			// Height is set and the limits are recomputed once, after all rows exist.
			height = totalHeight;
			InitMinMaxLocation ();
		}
	}

}
