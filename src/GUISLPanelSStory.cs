/*
 * Vertical scrolling panel for sub-story sub-list rows. Awake finds the frame sprite child and
 * loads two DrawClip parts. Each frame, Update keeps the frame at y 0 and places the clips just
 * above and below the view rect. AllBuild clears the old rows and stacks one GUIListPartsSStory
 * per item, centred on y 0. It then sets the panel height and recomputes the scroll limits.
 */
using UnityEngine;

public class GUISLPanelSStory : GUISelectPanelBSPartsUD {

	private GameObject goListPanelFrameS;
	private exSprite sprListPanelFrameS;

	GameObject goUPClip;
	DrawClip	csUPClip;

	GameObject goDWClip;
	DrawClip	csDWClip;

	protected override void Awake (){

		base.Awake ();
		// Only direct children are searched for the frame.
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

		// The frame is reset to y 0 every frame.
		Util.SetY (goListPanelFrameS.transform, 0);

		// The clips sit 4 units outside the view rect, one unit behind the first row in z. With
		// the sub-list dialog's rect (y from -360 to 0), they sit at y 4 and y -364.
		csUPClip.SetUpUDRLParam (DrawClip.STATE.CLIP_UP, ListWindowViewRect.yMax + 4, GetOnePart(0).transform.position.z + 1, 40);
		csDWClip.SetUpUDRLParam (DrawClip.STATE.CLIP_DW, ListWindowViewRect.yMin - 4, GetOnePart(0).transform.position.z + 1, 40);
	}

	public void AllBuild (SubStorySubListItem[] dtl)
	{

		// 一度消さないと実行中や常時処理でGameObjectを消さないといけない
		InitBuid ();

		// 子オブジェクト数を保存しておく
		partsCount = dtl.Length;

		if (selectCollider != null ) {
			float add = selectCollider.height + verticalMargin;
			float totalHeight = partsCount * add + verticalBorder * 2;
			// Rows are centred on 0. Example: collider height 100, margin 10, border 20 and 3
			// items give add 110 and total 370, so the first row is at 185-20-55 = 110, then 0,
			// then -110.
			float fYpos = totalHeight / 2 - verticalBorder - add / 2;
			float dwLimitPos = 0;
			int ctt = 0;
			foreach (SubStorySubListItem	dta in dtl) {
				GameObject go = AddBuidPart ();
				// Rows are named by their index: "0", "1", and so on.
				go.name = ctt.ToString ();
				go.transform.localPosition = new Vector3 (0, fYpos, -5);
				// ここでデータを受け渡し
				GUIListPartsSStory gui = go.GetComponent<GUIListPartsSStory> ();

				if (gui != null) {

					// The Data setter also triggers the row's ShowGUI.
					gui.Data = dta;
				}

				fYpos -= add;
				ctt++;
			}
			// Height and scroll limits are set only after every row is placed.
			height = totalHeight;
			InitMinMaxLocation ();
		}
	}

}
