/*
 * Builds a scroll list of stage-dungeon parts, one per unlocked entry in the given list, and sets
 * the scroll bounds. Each part receives its UserDungeonData. The insert-location methods turn a
 * screen point into a row boundary and a world position using the same pitch as the layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelStageDungeon : GUISelectPanelParts {

	public GUISelectPanelStageDungeon () {
	}
	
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

	public void AllBuild(List<UserDungeonData> datas) {
		InitBuid();
		// partsCount and height count every entry, locked ones included, while only unlocked
		// entries get a part.
		partsCount = datas.Count;
		if ( selectCollider != null ) {
			float size = selectCollider.height + verticalMargin;
			float height = partsCount * size + verticalBorder * 2f;
			// Parts stack down from the top slot, so with 4 entries of which 1 is locked, three
			// parts fill the top three slots and the fourth slot stays empty.
			float topYpos = height / 2f - verticalBorder - size / 2f;
			int index = 0;
			foreach (var dt in datas) {
				if (dt.IsLocked) {
					continue;
				}
				GameObject obj = AddBuidPart(false);
				// Names carry a running number that counts only built parts, followed by the
				// dungeon name, for example "0:" plus the first unlocked name.
				obj.name = index.ToString() + ":" + dt.DungeonName;
				index++;

				obj.transform.localPosition = new Vector3(0,topYpos,-5f);
				GUIListPartsStageDungeon part = obj.GetComponent<GUIListPartsStageDungeon>();
				if (part != null) {
					part.stageData = dt;
				}
				topYpos -= size;
			}
			this.height = height;
			Debug.Log ("boundingRect1:" + boundingRect.width);
			listViewRect = boundingRect;

			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			maxLocate = minLocate + height - parent2.listViewRect.height;

			// Clamping keeps maxLocate at or above minLocate when the content is shorter than the
			// view.
			if( maxLocate < minLocate ) maxLocate = minLocate;
			
			// selectLoc moves to the top bound when above it or when a reset was requested, then
			// is capped at the bottom bound.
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

		// Flipped y plus half a pitch, divided by the pitch and truncated, gives the nearest row
		// boundary; the result is not clamped to the part count.
		float nYpos = (-loc.y + height/2f + (selectCollider.height + verticalMargin)/2f);

		return (int)( nYpos / (selectCollider.height + verticalMargin) );
	}

	public Vector3 GetInsertLoactionOfPanelPoint( Vector2 pos )
	{
		int index = GetInsertLoactionOfScreenPoint(pos);

		float yPos = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float height = partsCount * ( selectCollider.height + verticalMargin ) + verticalBorder * 2f;
		float topYpos = height / 2f - yPos;

		// Returns the boundary's world position on the panel's x, 2 units further along -z than
		// the panel.
		Vector3 newLocation = new Vector3(transform.position.x, transform.position.y + topYpos, transform.position.z - 2f);

		return newLocation;
	}
}
