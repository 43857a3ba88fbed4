/*
 * Builds a scroll list with one part per action skill rank of the monster held in
 * GUIMonsterConfirmationBasePanel.EX_monsterBase. AllBuild asks the master data manager for the
 * rank's skill IDs, creates a part for each, marks lock state, order and last entry, then sets the
 * scroll bounds and clamps selectLoc. ResetBuild re-lays out the parts and shows each one. The
 * insert-location methods map a screen point to a row boundary with the same pitch as the layout.
 */
using UnityEngine;

public class GUISelectPanelSkillMixerRank : GUISelectPanelParts
{
	public GUISelectPanelSkillMixerRank () { }
	/// <summary>
	/// When true, the next AllBuild snaps selectLoc to the top bound and clears the flag.
	/// </summary>
	public bool initLocation
	{
		get; set;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void ResetBuild(ProfileData data)
	{
		Debug.Log("ResetBuild");
		if ( selectCollider != null ) {

			// Row pitch here is selectCollider.height plus verticalMargin, while AllBuild uses the
			// BoxCollider's size.y, so both give the same layout only when these heights match.
			float size = selectCollider.height + verticalMargin;
			float height = partsCount * size + verticalBorder * 2f;
			float yPos = height / 2f - verticalBorder - size / 2f;
			int index = 0;
			for (int i = 0; i < partsCount; i++) {
				// Every pass fetches the part for its own slot, then positions and shows it at
				// that slot's y.
				var go = GetOnePart(i);
				go.transform.localPosition = new Vector3(0,yPos,-1f);
				go.transform.localScale = Vector3.one;

				GUIListPartsSkillMixerRank selScr = go.GetComponent<GUIListPartsSkillMixerRank>();
				if (selScr != null) {
					selScr.ShowGUI();
				}

				yPos -= size;
				index++;
			}
		}
	}

	public void AllBuild() {
		InitBuid();

		int[] listSkillIDs = masterDataManager.Instance.getSkillMixerActionSkillRankList(
															GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID);

		// One row per returned skill ID; an empty array builds no parts and leaves height at just
		// the two borders.
		partsCount = listSkillIDs.Length;

		string sss = string.Empty;
		// Logs each ID with its position, one per line, for example "0. 12" then "1. 40".
		for (int k=0; k<listSkillIDs.Length; k++)
		{
			sss = sss + k.ToString() + ". " + listSkillIDs[k].ToString() + "\n";
		}
		Debug.Log (sss);

		if ( selectCollider != null ) {
			Vector3 scale = selectCollider.GetComponent<BoxCollider>().size;

			float size = scale.y + verticalMargin;
			float height = partsCount * size + verticalBorder * 2f;
			// First row is centred in its slot from the top: 3 rows of pitch 100 with border 10
			// give height 320 and ys of 100, 0 and -100.
			float yPos = height / 2f - verticalBorder - size / 2f;
			int index = 0;
			for (int i = 0; i < partsCount; i++) {
				GameObject obj = AddBuidPart(false);
				obj.name = "ListPart (" + index.ToString() + ")";
				obj.transform.localPosition = new Vector3(0,yPos,1f);

				GUIListPartsSkillMixerRank selScr = obj.GetComponent<GUIListPartsSkillMixerRank>();
				if (selScr != null) {
					// A skill is unlocked if either status check returns true; the second check
					// runs only when the first one left it locked.
					selScr.bIsLock = !masterDataManager.Instance.getSkillMixerActionSkillRankStatus(
									GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, listSkillIDs[i]);
					if (selScr.bIsLock)
					{
						selScr.bIsLock = !masterDataManager.Instance.getSkillMixerActionSkillRankStatus2(
									GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, listSkillIDs[i]);
					}

					// sIndex is 1-based, and only the final part gets bIsLast, so 3 IDs give
					// sIndex 1, 2, 3 with bIsLast on the third.
					selScr.sIndex = i + 1;
					if (i == partsCount-1) {
						selScr.bIsLast = true;
					} else {
						selScr.bIsLast = false;
					}

					selScr.ActionSkillId = listSkillIDs[i];

					// The component sits on obj itself, so this moves the part from the z of 1 set
					// above to -1; a part without the component stays at 1.
					Util.SetLocalZ(selScr.transform, -1f);
				}

				yPos -= size;
				index++;
			}

			this.height = height;

			listViewRect = boundingRect;

			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			// Bottom bound is the top bound plus content height minus the visible parent height,
			// clamped below so the range never inverts.
			maxLocate = minLocate + height - parent2.listViewRect.height;

			if( maxLocate < minLocate ) maxLocate = minLocate;
			
			// Top bound or a requested reset wins first, then the bottom bound, leaving selectLoc
			// within [minLocate, maxLocate].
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
		Vector3 loc = targetCamera.ScreenToWorldPoint(pos) - transform.position;

		float size = selectCollider.height;
		float height = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2f;

		// Flipping y counts rows downward from the top, and the extra half pitch makes truncation
		// pick the nearer boundary.
		float nYpos = (-loc.y + height/2f + (selectCollider.height + verticalMargin)/2f);

		return (int)( nYpos / (selectCollider.height + verticalMargin) );
	}

	public Vector3 GetInsertLoactionOfPanelPoint( Vector2 pos )
	{
		int index = GetInsertLoactionOfScreenPoint(pos);

		float yPos = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float height = partsCount * ( selectCollider.height + verticalMargin ) + verticalBorder * 2f;
		float topYpos = height / 2f - yPos;

		Vector3 newLocation = new Vector3(transform.position.x, transform.position.y + topYpos, transform.position.z - 2f);

		return newLocation;
	}
	
	protected override void Update()
	{
		base.Update();
	}

}
