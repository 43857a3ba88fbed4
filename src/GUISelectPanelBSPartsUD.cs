/*
 * Drives a vertically scrolling list of parts cloned from one prefab, together with a scroll bar
 * thumb and its background track. InitBuid clears the part list and moves the scroll bar objects
 * out from under the panel, after which AddBuidPart, InsertBuildPart and RemoveAtPart edit the
 * list. InitMinMaxLocation derives the scroll range and clamps the panel position into it, and
 * SetSelectedIndex uses the prefab collider height to jump to a row. Each Update refreshes the
 * parts while the panel moves or after ShowGUI, then sizes and places the bar from the current
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GUISelectPanelBSPartsUD : GUISelectPanelBSUD
{
	public float verticalBorder = 32.0f;
	/// <summary>
	/// Gap below each row; SetSelectedIndex steps by the prefab collider height plus this value.
	/// </summary>
	public float verticalMargin = 8.0f;
	public float horizontalBorder = 32.0f;
	public float horizontalMargin = 8.0f;

	/// <summary>
	/// Inset at the top and bottom of the list window that the thumb and track stay inside.
	/// </summary>
	public float verticalScrollBorder = 16.0f;


	[SerializeField] GameObject _selectParts;
	[SerializeField] GameObject _scrollBar;
	exSpriteBorder scrollBarPart;

	[SerializeField] GameObject _scrollBarBG;
	exSpriteBorder scrollBarBGPart;

	GUICollider _selectCollider;

	/// <summary>
	/// Zero or less makes Update hide both the thumb and the track.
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
	/// Caches the prefab's GUICollider, or clears the cache when no prefab is set so a stale
	/// collider is not kept.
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
	/// One-shot request: the next InitMinMaxLocation jumps to the top of the range and clears it.
	/// </summary>
	public bool initLocation { get; set; } // = false
	public void InitMinMaxLocation()
	{
		listViewRect = boundingRect;

		minLocate = listViewRect.yMin + ListWindowViewRect.yMax;
		maxLocate = minLocate + height - ListWindowViewRect.height;

		// When the content fits in the window, max falls below min, so the range collapses to one
		// point.
		if( maxLocate < minLocate ) maxLocate = minLocate;

		// Reset to the top when above the range or when a reset was requested; the next line
		// clamps the bottom end.
		if( minLocate > selectLoc || initLocation ){
			selectLoc = minLocate;
			initLocation = false;
		}
		if( maxLocate < selectLoc ) selectLoc = maxLocate;

		// A range under one unit leaves nothing to scroll.
		if( Mathf.Abs(maxLocate - minLocate) < 1.0f)
		{
			EnableScroll = false;
		}

		Util.SetLocalY(transform, selectLoc);
	}

	public void SetSelectedIndex(int _index)
	{
		// Example: collider height 100 and margin 8 give a step of 108, so index 3 targets
		// minLocate + 324 before clamping.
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
			foreach (GUIListPartBS obj in partObjs) {
				GameObject.Destroy(obj.gameObject);
			}

			partObjs = null;
		}

		partObjs = new List<GUIListPartBS>();

		//scroll bar
		if (_scrollBar != null)
		{
			// The panel itself is moved to selectLoc, so the bar is reparented to keep it from
			// scrolling with the parts.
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
			GUIListPartBS tmpS = obj.GetComponent<GUIListPartBS>();

			if( null != tmpS )
			{
				// IDX is the list position at the time of appending.
				tmpS.IDX = partObjs.Count;
				partObjs.Add(tmpS);
			}
		}

		return obj;
	}

	/// <summary>
	/// Unlike AddBuidPart, sets no IDX on the new part.
	/// </summary>
	protected GameObject InsertBuildPart( int loc )
	{
		GameObject obj;
		obj = GameObject.Instantiate(selectParts) as GameObject;
		obj.transform.parent = transform;

		if( null != partObjs ){
			// Out-of-range loc is clamped so Insert cannot throw, inserting at the front or the
			// end.
			if( loc < 0 ) loc = 0;
			if( loc > partObjs.Count ) loc = partObjs.Count;

			GUIListPartBS tmpS = obj.GetComponent<GUIListPartBS>();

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

		// Makes the next Update refresh every part once after showing.
		refreshPanel = true;
	}

	public void SetActiveScrollBar(bool flag)
	{
		_scrollBar.SetActive(flag);
		_scrollBarBG.SetActive(flag);
	}





	bool refreshPanel = true;
	protected override void Update ()
	{
		base.Update();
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
				
				// Scroll range plus one slider space counts as the whole content, so the thumb's
				// share is the visible share. Example: window yMin 0, yMax 400, border 16 give
				// space 368; min 100 and max 468 give range 736 and a thumb 184 high.
				float locateRange = maxLocate - minLocate + scrSliderSpace;
				float height = scrSliderSpace / locateRange * scrSliderSpace;
				
				
				scrollBarPart.height = height;
				
				float swap = Mathf.Min(Mathf.Max(selectLoc, minLocate), maxLocate);

				float swap2 = (swap - minLocate) / locateRange;

				// Continuing: selectLoc 284 gives fraction 0.25 and center 384 - 92 - 92 = 200; at
				// minLocate the thumb top meets scrTop, at maxLocate its bottom meets scrBottom.
				float offset = scrTop - swap2 * scrSliderSpace - height / 2.0f;
				
				Util.SetY(scrollBarPart.transform, offset);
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
				
			}
		}
	}
}
