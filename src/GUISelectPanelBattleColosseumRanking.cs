/*
 * Builds a vertical, scrollable list of up to 100 colosseum ranking rows and keeps its scroll
 * range matched to the parent2 viewport. AllBuild lays the rows out downward around the panel
 * origin and stretches the panel's BoxCollider to the full list height. It then derives minLocate
 * and maxLocate, clamps selectLoc into that range and finally parks it at minLocate. The touch
 * overrides ignore input while activeCollider is false and otherwise record positions before
 * passing the touch to the base panel.
 */
using UnityEngine;

public class GUISelectPanelBattleColosseumRanking : GUISelectPanelParts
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
	/// Chooses the end SetupPanelStartPosition scrolls to; Center matches neither branch there and
	/// leaves the location at 0.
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
	/// Returning before the base call means a panel whose collider is inactive neither records
	/// positions nor scrolls.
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
	
	
	public void AllBuild(ColosseumLeagueRankingItem[] rankList, ColosseumQuestData.RANKING_TYPE rankType)
	{
		InitBuid();
		// Only the first 100 entries become rows: for 150 entries partsCount stays 100 and
		// rankList[100] onward is ignored.
		partsCount = rankList.Length;
		if(rankList.Length >  100)
			partsCount = 100;//全部ランキング100位制限

		if (selectCollider != null) {
			float hmergin = selectCollider.height + verticalMargin;
          	float hsize = partsCount * hmergin + verticalBorder * 2;
			// With height 80, verticalMargin 10, verticalBorder 20 and 3 rows, hmergin is 90 and
			// hsize is 310, so the rows sit at y 90, 0 and -90, centred on the panel.
			float tmpls = hsize/2.0f - verticalBorder - hmergin/2; //一個目の座標
			
			
			for(int i = 0; i < partsCount; i++)
			{
				GameObject obj = AddBuidPart(true);
				obj.name = i.ToString() + "_RankingListItem" ;
				obj.transform.localPosition = new Vector3(0f, tmpls, -10);
				GUIListPartsBattleColosseumRanking gui = obj.GetComponent<GUIListPartsBattleColosseumRanking>();
				if(gui != null)
				{
					gui.RankType = rankType;
					gui.Data = rankList[i];
				}
				tmpls -= hmergin;
			}

			height = hsize;
			_ListHalfSize = hsize/2.0f;
			// Depends on _ListHalfSize being set just above, because the collider height becomes
			// _ListHalfSize * 2, which is hsize.
			UpdateColliderArea();
			listViewRect = boundingRect;
			minLocate = listViewRect.y - parent2.listViewRect.y;
			// With minLocate 0, hsize 310 and a parent view 200 high, maxLocate is 110; a list
			// shorter than the view gives a negative span, and the next check clamps it.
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
			
			// Every build ends at minLocate, whatever the clamping above produced.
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
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		
		if( boxCollider != null ) {
			Vector3 size = boxCollider.size;
			size.y = _ListHalfSize * 2f;
			boxCollider.size = size;
		}
	}
	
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
	/// Top is the lower edge of _TopBorder's box and bottom the upper edge of _BottomBorder's, each
	/// falling back to half the screen height. The algebra reduces to minLocate = top -
	/// _ListHalfSize and maxLocate = bottom + _ListHalfSize; for example, top 300, bottom -300 and
	/// half-size 500 give -200 and 200.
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
