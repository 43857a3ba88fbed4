/*
 * Lays out a scroll list that holds exactly one part, sized to fit the monster list in rows of
 * five, and keeps the scroll position inside its bounds. AllBuild creates that part and sets
 * height, minLocate, maxLocate and selectLoc. The two insert-location methods turn a screen point
 * into a row boundary using the same row pitch. Update, on its first frame only, shifts every
 * built part vertically by an offset worked out from the panel's own local y and
 * GUIMain.VerticalSpaceSize.
 */
using UnityEngine;


public class GUISelectPanelSkillMixer : GUISelectPanelParts
{
	/// <summary>
	/// Guards the one-time part shift in Update; it must stay true afterwards, or the parts would
	/// move again on every frame.
	/// </summary>
	bool bOnce = false;

	public GUISelectPanelSkillMixer () { }
	/// <summary>
	/// When true, the next AllBuild snaps selectLoc to the top bound and clears the flag, so it
	/// acts only once per request.
	/// </summary>
	public bool initLocation
	{
		get; set;
	}

	protected override void Awake()
	{
		base.Awake();

		bOnce = false;
	}

	public void ResetBuild(ProfileData data)
	{
		Debug.Log("ResetBuild");

		// Lays out only part 0 (the loop runs once), fetched through GetOnePart, at the first
		// row's y, using selectCollider.height plus verticalMargin as the row pitch.
		if ( selectCollider != null ) {
			float size = selectCollider.height + verticalMargin;
			float height = partsCount * size + verticalBorder * 2f;
			float yPos = height / 2f - verticalBorder - size / 2f;
			int index = 0;
			for (int i = 0; i < 1; i++) {
				var go = GetOnePart(i);
				go.transform.localPosition = new Vector3(0,yPos,-1f);
				go.transform.localScale = Vector3.one;

				GUIListPartsSkillMixer selScr = go.GetComponent<GUIListPartsSkillMixer>();
				if (selScr != null) {
					selScr.DumDummy = 0;
				}

				yPos -= size;
				index++;
			}
		}
	}

	public void AllBuild() {
		InitBuid();

		// The list always holds one part; its height grows with the monster count rather than with
		// partsCount.
		partsCount = 1;
		if ( selectCollider != null ) {
			Vector3 scale = selectCollider.GetComponent<BoxCollider>().size;

			int num = 0;
			// Row count is the monster count divided by five, rounded up: 12 monsters give 2 full
			// rows plus 1 for the remaining 2, so 3 rows.
			num = GUIMonsterConfirmationBasePanel.EX_listMonsterData.Count / 5;
			if (GUIMonsterConfirmationBasePanel.EX_listMonsterData.Count % 5 > 0)
				++num;

			float size = scale.y*num + verticalMargin;
			float height = partsCount * size + verticalBorder * 2f;
			// With one part the first y comes out as 0: height/2 equals size/2 plus
			// verticalBorder, so the part sits centred on the panel.
			float yPos = height / 2f - verticalBorder - size / 2f;
			int index = 0;
			for (int i = 0; i < partsCount; i++) {
				GameObject obj = AddBuidPart(false);
				obj.name = "ListPart (" + index.ToString() + ")";
				obj.transform.localPosition = new Vector3(0,yPos,-1f);
				obj.transform.localScale = Vector3.one;

				GUIListPartsSkillMixer selScr = obj.GetComponent<GUIListPartsSkillMixer>();
				if (selScr != null) {
					selScr.DumDummy = 0;
				}

				yPos -= size;
				index++;
			}

			this.height = height;

			listViewRect = boundingRect;

			// Scroll bounds: with minLocate 0, height 400 and a visible parent height of 300,
			// maxLocate is 100.
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			maxLocate = minLocate + height - parent2.listViewRect.height;

			// Content shorter than the view would give a maxLocate below minLocate; clamping makes
			// the range a single point so the list cannot scroll.
			if( maxLocate < minLocate ) maxLocate = minLocate;
			
			// selectLoc is pulled up to the top bound if it lies above it or a reset was
			// requested, then pulled down to the bottom bound, so it always ends within
			// [minLocate, maxLocate].
			if( minLocate > selectLoc || initLocation ) { 
				selectLoc = minLocate;
				initLocation = false;
			}
			
			if ( maxLocate < selectLoc ) selectLoc = maxLocate;
		}
	}

	private void InitMinMaxLocation() {
		listViewRect = boundingRect;
		
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		
		if( maxLocate < minLocate ) maxLocate = minLocate;
		
		if( minLocate > selectLoc || initLocation ) { 
			selectLoc = minLocate;
			initLocation = false;
		}
		
		if ( maxLocate < selectLoc ) selectLoc = maxLocate;
	}

	public int GetInsertLoactionOfScreenPoint( Vector2 pos )
	{
		Camera targetCamera = Singleton<GUIManager>.Instance.camera;
		// Screen point to world space through the GUI camera, then made relative to the panel's
		// world position.
		Vector3 loc = targetCamera.ScreenToWorldPoint(pos) - transform.position;

		float size = selectCollider.height;
		float height = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2f;

		// With a pitch of 100, border 10 and 3 parts (height 320), a point at loc.y 160 gives
		// -160+160+50 = 50, index 0; loc.y 60 gives 150, index 1.
		float nYpos = (-loc.y + height/2f + (selectCollider.height + verticalMargin)/2f);

		// The int cast truncates and nothing clamps the result, so points well above or below the
		// list yield indices below 0 or at or past partsCount.
		return (int)( nYpos / (selectCollider.height + verticalMargin) );
	}

	public Vector3 GetInsertLoactionOfPanelPoint( Vector2 pos )
	{
		int index = GetInsertLoactionOfScreenPoint(pos);

		// Continuing the example, index 1 gives yPos 110 and topYpos 160-110 = 50 above the panel
		// centre.
		float yPos = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float height = partsCount * ( selectCollider.height + verticalMargin ) + verticalBorder * 2f;
		float topYpos = height / 2f - yPos;

		Vector3 newLocation = new Vector3(transform.position.x, transform.position.y + topYpos, transform.position.z - 2f);

		return newLocation;
	}
	
	protected override void Update()
	{
		base.Update();

		if (bOnce) return;
		bOnce = true;

		// まず、親要素の座標を取得する 親の座標はわかっている(-50.0)
		float fCOMMON_OFFSET_POS_Y = 0.0f;
		Vector3 vMyPos = transform.localPosition;
		// The parent must carry a GUIScreenSkillMixer, since its listViewRect is read with no null
		// check.
		GUIScreenSkillMixer ssSSM = transform.parent.GetComponent<GUIScreenSkillMixer>();
		float fOffsetY = ssSSM.listViewRect.y;
		
		float fCOMMON_OFFSET_POS_Y2 = -50.0f;							// すべてのスクリーンでの.Y座標が-50である
		// With a local y of 0 and VerticalSpaceSize 20, the offset is -(0-50-20) = 70, so every
		// part moves up by 70.
		fCOMMON_OFFSET_POS_Y = vMyPos.y + fCOMMON_OFFSET_POS_Y2;
		fCOMMON_OFFSET_POS_Y -= GUIMain.VerticalSpaceSize * 1f;		// GUIMain.VerticalSpaceSizeでの調整で帳消しにする（参：ResolutionAdjuster.cs）
		fCOMMON_OFFSET_POS_Y *= -1;		// 上下反転

		Debug.Log ("HAX : " + vMyPos.y +" / "+fOffsetY);

		foreach ( var part in partObjs )
		{
			Vector3 vCurPos = part.transform.localPosition;

			vCurPos.y += fCOMMON_OFFSET_POS_Y;
							
			part.transform.localPosition = vCurPos;
		}
	}

}
