/*
 * Builds a vertical list of favourite-user parts from profile data and adds a trash mode that
 * shifts every part sideways and shows its delete button. AllBuild creates one part per favourite,
 * sets the panel height and clamps the scroll position, then turns trash mode off. ResetBuild
 * reuses the existing parts and refills them from fresh data. The insert-location methods turn a
 * screen point into a slot index and into a world position between slots, using the same step and
 * border as the layout.
 */
using UnityEngine;

public class GUISelectPanelUserFave : GUISelectPanelParts
{
	/// <summary>
	/// When true, the next AllBuild resets selectLoc to minLocate and then clears this flag.
	/// </summary>
	public bool	initLocation{
		get;
		set;
	}
	
	// Use this for initialization
	protected override void Awake() {
		base.Awake();
	}
	
	public void ResetBuild( ProfileData data ) {
		
		Debug.Log( "ResetBuild" );
		
		//パーツ作る　数にあわせて
		if( selectCollider != null ) {
			float itemDepth = selectCollider.height + verticalMargin;
			float panelDepth = partsCount * itemDepth + verticalBorder * 2;
			float upperEnd = panelDepth / 2 - verticalBorder - itemDepth / 2;
			
			int i = 0;
			//前回の配置情報よりパーツを取得

			foreach( ProfileFavoriteUserListItem item in data.favoriteUserListItems ) {
				// Parts are fetched by running index i, in the same order that AllBuild created
				// them and gave them their "ListPart (i)" names.
				GameObject partObject = GetOnePart( i );
				
				partObject.transform.localPosition = new Vector3( 0, upperEnd, -1 );	//Z軸は袖
				partObject.transform.localScale = Vector3.one;
			
				//ビルトしたパーツを更新する
				GUIListPartsUserFave listPart = partObject.GetComponent<GUIListPartsUserFave>();
				if( listPart != null ) {
					listPart.faveData = item;
				}
				upperEnd -= itemDepth;
				i++;
			}
		
		}
	}
	
	public void AllBuild( ProfileData data ) {
		InitBuid();
		
		ProfileFavoriteUserListItem[] items= data.favoriteUserListItems;
		// An empty list gives a partsCount of 0 and a panel that is only 2*verticalBorder tall,
		// and Update then deactivates the panel.
		partsCount = items.Length;
		
		//パーツ作る　数にあわせて
		if( selectCollider != null ) {
			
			float itemDepth = selectCollider.height + verticalMargin;
			float panelDepth = partsCount * itemDepth + verticalBorder * 2;
			float upperEnd = panelDepth / 2 - verticalBorder - itemDepth / 2;
			
			int i = 0;
			foreach( ProfileFavoriteUserListItem item in items ) {
				GameObject partObject = AddBuidPart( false );
				partObject.name = "ListPart (" + i.ToString() + ")";
				partObject.transform.localPosition = new Vector3( 0, upperEnd, 1 );	//Z軸は袖
				
				//ビルトしたパーツを更新する
				GUIListPartsUserFave listPart = partObject.GetComponent<GUIListPartsUserFave>();
				if( listPart != null ) {
					ProfileData profileData = masterDataManager.Instance.profileData;
					listPart.faveData = item;
				}
				upperEnd -= itemDepth;
				i++;
			}
			
			height = panelDepth;
			
			listViewRect = boundingRect;
			//階層をたどりスクリーン上でのY座標を求める
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			// maxLocate is where the panel's bottom lines up with the bottom of the parent's view,
			// measured from the same origin as minLocate.
			maxLocate = minLocate + panelDepth - parent2.listViewRect.height;
			if( maxLocate < minLocate ) {
				maxLocate = minLocate;
			}
			
			// The position goes back to the top when it lies above the range or when initLocation
			// asks for a reset.
			if( minLocate > selectLoc || initLocation ) {
				selectLoc = minLocate;	//MIN位置へ移動
				initLocation = false;
			}
			
			// This keeps the position from scrolling past the last part.
			if( maxLocate < selectLoc ) {
				selectLoc = maxLocate;
			}
			
		}
		// New parts start with their delete buttons hidden and at local x 0.
		ModeTrashOff();
	}
	
		
	private void InitMinMaxLocation() {
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		if( maxLocate < minLocate ) {
			maxLocate = minLocate;
		}
		
		if( minLocate > selectLoc || initLocation ) {
			selectLoc = minLocate;	//MIN位置へ移動
			initLocation = false;
		}
		
		if( maxLocate < selectLoc ) {
			selectLoc = maxLocate;
		}
	}
	
	public int GetInsertLoactionOfScreenPoint( Vector2 pos ) {
		GUIBaseNotification guiManager = Singleton< GUIManager >.Instance;
		Camera cam = guiManager.camera;
		Vector3 localpos = cam.ScreenToWorldPoint( pos ) - gameObject.transform.position;
		float itemHeight = selectCollider.height;
		float panelDepth = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		// For example, with a step of 50, border 5 and three parts (panel 160), local y 55 gives
		// -55+80+25=50, which is exactly index 1. Points above that y give 0, and points below
		// give 1 until the next step.
		float deltaDepth = -localpos.y + panelDepth / 2 + (selectCollider.height + verticalMargin) / 2;
		
		return (int)( deltaDepth / (selectCollider.height + verticalMargin) );
	}
	
	public Vector3 GetInsertLoactionOfPanelPoint( Vector2 pos ) {
		int index = GetInsertLoactionOfScreenPoint( pos );
		float itemDepth = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float panelDepth = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		// Unlike the layout's upperEnd, no half step is subtracted, so the result falls on the
		// boundary above slot index rather than on a part's centre.
		float upperEnd = panelDepth / 2 - itemDepth;
		
		Vector3 objPos = new Vector3( gameObject.transform.position.x, gameObject.transform.position.y + upperEnd, gameObject.transform.position.z -2 );
		return objPos;
	}
	
	public void ModeTrashOn() {
		foreach( GUIListPartsUserFave listPart in partObjs ) {
			listPart.ShowDeleteButton( true );
			// Each part moves to local x 85 in trash mode, and ModeTrashOff returns it to 0.
			listPart.gameObject.transform.SetLocalX( 85 );
		}
	}
	
	public void ModeTrashOff() {
		foreach( GUIListPartsUserFave listPart in partObjs ) {
			listPart.ShowDeleteButton( false );
			listPart.gameObject.transform.SetLocalX( 0 );
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		// An empty list hides the whole panel, and an inactive object gets no further Update
		// calls.
		if( partsCount <= 0 ) {
			gameObject.SetActive( false );
		}
	}
}
