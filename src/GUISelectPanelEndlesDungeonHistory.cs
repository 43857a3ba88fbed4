/*
 * Builds a vertical, scrollable list of endless-dungeon history rows, at most 100, and keeps its
 * scroll bounds matched to the parent2 viewport. AllBuild places the rows downward around the
 * panel origin, passes each row its history item and shows it. It then computes minLocate and
 * maxLocate, clamps selectLoc and finally sets it to minLocate. The touch overrides drop input
 * while activeCollider is false; otherwise they record positions and defer to the base panel.
 */
using UnityEngine;

public class GUISelectPanelEndlesDungeonHistory : GUISelectPanelParts 
{
	public enum StartType
	{
		Top,
		Center,
		Bottom,
	}
	
	private GameObject _TopBorder = null;
	private GameObject _BottomBorder = null;
	private float _ListHalfSize = 0f;

	/// <summary>
	/// SetupPanelStartPosition maps Top to minLocate and Bottom to maxLocate; Center keeps 0.
	/// </summary>
	[SerializeField]
	private StartType _StartPoint = StartType.Top;

	
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	float hitWait = 0;
	
	public GameObject TopBorder
	{
		set {
			_TopBorder = value;
		}
	}

	public GameObject BottomBorder
	{
		set {
			_BottomBorder = value;
		}
	}
	
	
	public bool initLocation{get;set;}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void ShowGUI()
	{
			base.ShowGUI();
	}
	
	/// <summary>
	/// An inactive collider stops the touch here, before any position is stored or the base panel
	/// scrolls.
	/// </summary>
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		Debug.Log("OnTouchBegan");
		nowPostion = pos;
		beganPostion = pos;
		
		base.OnTouchBegan(touch,pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider)
			return;
		Debug.Log("OnTouchMoved");
		nowPostion = pos;
		
		
		base.OnTouchMoved(touch,pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag = false)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
	}
	
	
	public void AllBuild(EndlessDungeonHistoryListItem[] items)
	{
		InitBuid();
		partsCount = items.Length;
		// Only the first 100 entries get rows, as in the ranking lists.
		if(partsCount > 100)
			partsCount = 100;

		if (selectCollider != null) {
			float hmergin = selectCollider.height + verticalMargin;
          	float hsize = partsCount * hmergin + verticalBorder * 2;
			// With height 60, margin 10, border 20 and 4 rows, hmergin is 70 and hsize is 320, so
			// the rows fall at y 105, 35, -35 and -105.
			float tmpls = hsize/2.0f - verticalBorder - hmergin/2; //一個目の座標
			
			
			for(int i = 0; i < partsCount; i++)
			{
				GameObject obj = AddBuidPart(true);
				obj.name = i.ToString() + "_HistoryListItem" ;
				obj.transform.localPosition = new Vector3(0f, tmpls, -10);
				GUIListPartsEndlesDungeonHistory gui = obj.GetComponent<GUIListPartsEndlesDungeonHistory>();
				if(gui != null)
				{
					gui.historyData = items[i];
					// historyData is assigned first, so ShowGUI runs with this entry already in
					// place.
					gui.ShowGUI();
				}
				tmpls -= hmergin;
			}

			height = hsize;
			listViewRect = boundingRect;
			minLocate = listViewRect.y - parent2.listViewRect.y;
			// The travel is list height minus viewport height; for example, 320 in a 200 view
			// leaves 120 units beyond minLocate.
			maxLocate = minLocate + hsize - parent2.listViewRect.height;
			
			if(maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			if(minLocate > (selectLoc) || initLocation)
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			if(maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}
			
			// Every build finishes at minLocate, regardless of the clamped value before it.
			selectLoc = minLocate;
		}
	}

	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

	private void UpdateColliderArea()
	{
	}
	
	/// <summary>
	/// Assigns through the SelectLoc property rather than the selectLoc field written in AllBuild.
	/// </summary>
	private void SetupPanelStartPosition()
	{
		float locY = 0f;
		
		if( _StartPoint == StartType.Bottom ) {
			locY = maxLocate;
		} else if( _StartPoint == StartType.Top ) {
			locY = minLocate;
		}
		
		SelectLoc = locY;
	}

	/// <summary>
	/// Uses world-space border edges, falling back to half the screen height at each end. The
	/// result simplifies to minLocate = top - _ListHalfSize and maxLocate = bottom + _ListHalfSize;
	/// for example, top 200, bottom -200 and half-size 300 give -100 and 100.
	/// </summary>
	private void InitMinMaxLocation()
	{
		float size = 0f;
		
		float bottom = 0f;
		float top = 0f;
		
		BoxCollider bottomBorderCollider = null;
		
		if( _BottomBorder != null ) {
			bottomBorderCollider = _BottomBorder.collider as BoxCollider;
		}

		if( bottomBorderCollider != null ) {
			bottom = _BottomBorder.transform.position.y + bottomBorderCollider.extents.y;
		} else {
			bottom = ( ( float )Screen.height / 2f ) * -1f;
		}

		BoxCollider topBorderCollider = null;
		
		if( _TopBorder != null ) {			
			topBorderCollider = _TopBorder.collider as BoxCollider;
		}
		
		if( topBorderCollider != null ) {
			top = _TopBorder.transform.position.y - topBorderCollider.extents.y;
		} else {
			top = ( float )Screen.height / 2f;
		}
		
		size = top - bottom;
		
		minLocate = bottom - _ListHalfSize + size;
		maxLocate = top + _ListHalfSize - size;
	}
}
