/*
 * Drives a vertically scrolling list of GUIListPart objects cloned from one prefab, plus a scroll
 * bar thumb and track that are also placed horizontally. InitBuid clears the part list and moves
 * the scroll bar objects out from under the panel; the add, insert and remove helpers then edit
 * it. InitMinMaxLocation derives the scroll range and clamps the position into it, without turning
 * scrolling off. Update refreshes parts while moving, sizes the bars vertically and sets their x
 * from the window's right edge, horizontalBorder and scrollOfs. ClosePanel hides both bars and
 * stops Update work past the base call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GUISelectPanelBSPartsUD2 : GUISelectPanelBSUD2
{
	public float verticalBorder = 32.0f;
	/// <summary>
	/// Gap below each row, added to the prefab collider height when SetSelectedIndex steps between
	/// rows.
	/// </summary>
	public float verticalMargin = 8.0f;
	/// <summary>
	/// Pulls both bars in from the window's right edge before scrollOfs is added.
	/// </summary>
	public float horizontalBorder = 32.0f;
	public float horizontalMargin = 8.0f;

	public float verticalScrollBorder = 16.0f;


	[SerializeField] GameObject _selectParts;
	[SerializeField] GameObject _scrollBar;
	exSpriteBorder scrollBarPart;

	[SerializeField] GameObject _scrollBarBG;
	exSpriteBorder scrollBarBGPart;
	
	GUICollider _selectCollider;

    /// <summary>
    /// Added to the bars' x after horizontalBorder; positive values shift them right.
    /// </summary>
    public float scrollOfs;

	/// <summary>
	/// Zero or less makes Update hide both bars.
	/// </summary>
	public int partsCount;

	public GameObject selectParts
	{
		set {
			_selectParts = value;
			GetSelectCollider();
		}
		get { return _selectParts; }
	}
	
	protected GameObject scrollBar
	{
		set { _scrollBar = value;}
		get { return _scrollBar; }
	}
	
	protected GameObject scrollBarBG
	{
		set { _scrollBarBG = value;}
		get { return _scrollBarBG; }
	}
	
	protected GUICollider selectCollider{
		get{
			if (_selectCollider == null){
				GetSelectCollider();
			}
			
			return _selectCollider;
		}
	}
	
	
	/// <summary>
	/// Caches the prefab's GUICollider, or clears the cache when no prefab is set.
	/// </summary>
	GUICollider GetSelectCollider(){
		if( _selectParts != null ) 
		{
			_selectCollider = _selectParts.GetComponent<GUICollider>();
			return _selectCollider;
		}else
		{
			_selectCollider = null;
			return null;
		}
	}

	/// <summary>
	/// One-shot request: the next InitMinMaxLocation jumps to the top and clears it.
	/// </summary>
	public bool initLocation { get; set; } // = false
	public void InitMinMaxLocation()
	{
		listViewRect = boundingRect;

		minLocate = listViewRect.yMin + ListWindowViewRect.yMax;
		maxLocate = minLocate + height - ListWindowViewRect.height;

		// Content shorter than the window would put max below min, so the range collapses to one
		// point.
		if( maxLocate < minLocate ) maxLocate = minLocate;

		// Reset to the top when above the range or on request; the next line clamps the bottom
		// end.
		if( minLocate > selectLoc || initLocation ){
			selectLoc = minLocate;
			initLocation = false;
		}
		if( maxLocate < selectLoc ) selectLoc = maxLocate;

		Util.SetLocalY(transform, selectLoc);
	}

	public void SetSelectedIndex(int _index)
	{
		// Example: collider height 100 and margin 8 give 108 per row, so index 2 targets minLocate
		// + 216, then clamped.
		float swap = selectCollider.height + verticalMargin;
		selectLoc = minLocate + swap * _index;
		if( maxLocate < selectLoc ) selectLoc = maxLocate;
		if( minLocate > selectLoc ) selectLoc = minLocate;
	}

	
	//----------------------------------------
	public GameObject GetOnePart(int idx)
	{
		return partObjs[idx].gameObject;
	}
	
	
	
	protected override void Awake ()
	{
		GetSelectCollider();
		base.Awake();
	}

	protected void InitBuid()
	{
		if( null != partObjs )
		{
			foreach (GUIListPart obj in partObjs) {
				GameObject.Destroy(obj.gameObject);
			}
			
			partObjs = null;
		}
		
		partObjs = new List<GUIListPart>();
		
		//scroll bar
		if (_scrollBar != null)
		{
			// The panel is moved to selectLoc, so the bar is reparented to keep it still while the
			// parts scroll.
			if (_scrollBar.transform.parent == transform)
			{
				_scrollBar.transform.parent = transform.parent;
			}
			scrollBarPart = _scrollBar.GetComponent<exSpriteBorder>();
		}
		
		if (_scrollBarBG != null)
		{
			if (_scrollBarBG.transform.parent == transform)
			{
				_scrollBarBG.transform.parent = transform.parent;
			}
			scrollBarBGPart = _scrollBarBG.GetComponent<exSpriteBorder>();
		}
	}
	
	protected GameObject AddBuidPart()
	{
		GameObject obj;
		obj = GameObject.Instantiate(selectParts) as GameObject;
		obj.transform.parent = transform;
		
		if( null != partObjs ){
			GUIListPart tmpS = obj.GetComponent<GUIListPart>();
			
			if( null != tmpS )
			{
				// IDX is the list position at append time.
				tmpS.IDX = partObjs.Count;
				partObjs.Add(tmpS);
			}
		}
		
		return obj;
	}
	
	/// <summary>
	/// Unlike AddBuidPart, this gives the new part no IDX.
	/// </summary>
	protected GameObject InsertBuildPart( int loc )
	{
		GameObject obj;
		obj = GameObject.Instantiate(selectParts) as GameObject;
		obj.transform.parent = transform;
		
		if( null != partObjs ){
			// Clamping keeps Insert from throwing; out-of-range loc inserts at the front or the
			// end.
			if( loc < 0 ) loc = 0;
			if( loc > partObjs.Count ) loc = partObjs.Count;
			
			GUIListPart tmpS = obj.GetComponent<GUIListPart>();
			
			if( null != tmpS )
			{
				partObjs.Insert(loc, tmpS);
			}
		}
		
		return obj;
	}
	
	protected void RemoveAtPart( int loc )
	{
		if( null != partObjs ){
			if( loc < 0 ) loc = 0;
			if( loc >= partObjs.Count ) loc = partObjs.Count - 1;
			
			GameObject.Destroy(partObjs[loc].gameObject);
			partObjs.RemoveAt(loc);
		}
	}
	
	public override void ShowGUI ()
	{
		GetSelectCollider();
		
		base.ShowGUI();
		
		// Makes the next Update refresh every part once.
		refreshPanel = true;
	}
	
	
	bool refreshPanel = true;
	protected override void Update ()
	{
		base.Update();
		
		//選択中のパネルが閉じられているならそれ以上は更新しない。
		if(closeing) return;
		
		// Parts refresh only after a request or while the panel moves faster than 0.01 either way.
		if ( refreshPanel || panelSpeed >= 0.01f || panelSpeed <= -0.01f  ) {
			refreshPanel = false;
			if( null != partObjs ){
				partObjs.ForEach(o => o.UpdateShowCard());
			}
		}
		
		if (scrollBarPart != null) {
			
			if (GUIMain.runingInEffect || GUIMain.runingOutEffect || partsCount <= 0) {
				scrollBarPart.gameObject.SetActive (false);
			} else {
				scrollBarPart.gameObject.SetActive (true);
				
				float scrTop = ListWindowViewRect.yMax - verticalScrollBorder;
				float scrBottom = ListWindowViewRect.yMin + verticalScrollBorder;
				float scrSliderSpace = scrTop - scrBottom;
				
				// Thumb share equals visible share. Example: window yMin 0, yMax 400, border 16
				// give space 368; min 100, max 468 give range 736 and a thumb 184 high.
				float locateRange = maxLocate - minLocate + scrSliderSpace;
				float height = scrSliderSpace / locateRange * scrSliderSpace;
				
				
				scrollBarPart.height = height;
				
				float swap = Mathf.Min(Mathf.Max(selectLoc, minLocate), maxLocate);
				
				float swap2 = (swap - minLocate) / locateRange;
				
				// Continuing: selectLoc 284 gives fraction 0.25 and center 384 - 92 - 92 = 200; at
				// maxLocate the thumb bottom meets scrBottom.
				float vOffset = scrTop - swap2 * scrSliderSpace - height / 2.0f;
				
				Util.SetY(scrollBarPart.transform, vOffset);

                // Example: right edge 600, horizontalBorder 32 and scrollOfs 10 put the bar at x
                // 578.
                float hScroll = ListWindowViewRect.xMax - horizontalBorder;
                float hOffset = hScroll + scrollOfs;
                Util.SetX(scrollBarPart.transform, hOffset);
			}
		}
		
		if (scrollBarBGPart != null) {
			
			if (GUIMain.runingInEffect || GUIMain.runingOutEffect || partsCount <= 0) {
				scrollBarBGPart.gameObject.SetActive (false);
			} else {
				scrollBarBGPart.gameObject.SetActive (true);
				
				float scrTop = ListWindowViewRect.yMax - verticalScrollBorder;
				float scrBottom = ListWindowViewRect.yMin + verticalScrollBorder;
				
				// The track is centered in the window and spans the full slider space.
				Util.SetY(scrollBarBGPart.transform, ListWindowViewRect.center.y); 
				
				float scrSliderSpace = scrTop - scrBottom;
				
				float height = scrSliderSpace;
				
				
				scrollBarBGPart.height = height;
				
                // Same x as the thumb, so track and thumb stay aligned.
                float hScroll = ListWindowViewRect.xMax - horizontalBorder;
                float hOffset = hScroll + scrollOfs;
                Util.SetX(scrollBarBGPart.transform, hOffset);
			}
		}
	}

	bool closeing;

	/// <summary>
	/// Hides the bars directly, because once the flag is set Update returns before it would show or
	/// hide them.
	/// </summary>
	public void ClosePanel()
	{
		closeing = true;
		_scrollBar.SetActive (false);
		_scrollBarBG.SetActive (false);
	}
}
