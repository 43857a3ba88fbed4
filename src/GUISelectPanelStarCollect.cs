/*
 * Lays out a vertical list of star-reward parts for a world quest and keeps the panel's scroll
 * range in step with the panel's height. AllBuild creates one part per reward and sets the scroll
 * limits. ResetBuild moves parts that were already built. The two insert-location methods map a
 * screen point to a slot index and to a world position between slots, using a step of collider
 * height plus verticalMargin and verticalBorder above and below.
 */
using UnityEngine;

public class GUISelectPanelStarCollect : GUISelectPanelParts
{
	/// <summary>
	/// When true, the next AllBuild moves selectLoc to minLocate and then clears this flag.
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
			// This is the centre of the top part. For example, with height 40, margin 10, border 5
			// and three parts, the step is 50 and the panel is 160, so the parts sit at
			// 80-5-25=50, then 0 and -50.
			float upperEnd = panelDepth / 2 - verticalBorder - itemDepth / 2;
			
			int i = 0;
			//前回の配置情報よりパーツを取得

			for( int j = 0; j < partsCount; j++ ) {
				// Parts are fetched by running index, using the partsCount left by the last
				// AllBuild.
				GameObject obj = GetOnePart( i );
				obj.transform.localPosition = new Vector3( 0, upperEnd, -1 );	//Z軸は袖
				obj.transform.localScale = Vector3.one;
				GUIListPartStarCollect comp = obj.GetComponent<GUIListPartStarCollect>();
				if( comp != null ) {
					comp.ShowGUI();
				}
				upperEnd -= itemDepth;
				i++;
			}
		
		}
	}
	
	public void AllBuild(  WorldQuestData pQuestData ) {
		InitBuid();
		
		GameObject obj;
		
		partsCount = pQuestData.starRewardListItems.Length;
		
		//パーツ作る　数にあわせて
		if( selectCollider != null ) {
			
			// Here the item height comes from the BoxCollider's size.y.
			Vector3 modelSize = selectCollider.GetComponent<BoxCollider>().size;
			float itemDepth = modelSize.y + verticalMargin;
			float panelDepth = partsCount * itemDepth + verticalBorder * 2;
			float upperEnd = panelDepth / 2 - verticalBorder - itemDepth / 2;
			
			int i = 0;
			for( int j = 0; j < partsCount; j++ ) {
				obj = AddBuidPart( false );
				obj.name = "ListPart (" + i.ToString() + ")";
				obj.transform.localPosition = new Vector3( 0, upperEnd, 1 );	//Z軸は袖
				
				//ビルトしたパーツを更新する
				GUIListPartStarCollect quC = obj.GetComponent<GUIListPartStarCollect>();
				if( quC != null ) {
					quC.DatData = pQuestData.starRewardListItems[j];
					// This overrides the z of 1 set above, so the part ends at local z -10.
					quC.transform.SetLocalZ( -10);
				}
				upperEnd -= itemDepth;
				i++;
			}
			
			height = panelDepth;
			
			listViewRect = boundingRect;
			//階層をたどりスクリーン上でのY座標を求める
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			// If the panel is shorter than the parent's view, max would fall below min, so it is
			// clamped and there is no scrolling.
			maxLocate = minLocate + panelDepth - parent2.listViewRect.height;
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
		GUIBaseNotification cs = Singleton< GUIManager >.Instance;
		Camera cam = cs.camera;
		Vector3 localpos = cam.ScreenToWorldPoint( pos ) - gameObject.transform.position;
		float itemHeight = selectCollider.height;
		float itemDepth = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		float deltaDepth = -localpos.y + itemDepth / 2 + (selectCollider.height + verticalMargin) / 2;
		
		// Casting truncates toward zero. In the example above, local y 50 (the first part's
		// centre) gives -50+80+25=55, which is index 1, because the step from 0 to 1 falls at y
		// 55.
		return (int)( deltaDepth / (selectCollider.height + verticalMargin) );
	}
	
	public Vector3 GetInsertLoactionOfPanelPoint( Vector2 pos ) {
		int index = GetInsertLoactionOfScreenPoint( pos );
		// Index 1 gives 50+5=55 from the top, and 80-55=25 is the gap between the first and second
		// parts.
		float itemDepth = (selectCollider.height + verticalMargin) * index + verticalBorder;
		float panelDepth = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
		float upperEnd = panelDepth / 2 - itemDepth;
		
		Vector3 objPos = new Vector3( gameObject.transform.position.x, gameObject.transform.position.y + upperEnd, gameObject.transform.position.z -2 );
		return objPos;
	}
	
	
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
}
