/*
 * Turns the collider children of a dialog into numbered choices. InitChild collects and disables
 * them, and ShowGUI orders them by name or by position. Each then gets a touch handler that passes
 * its index to the callback given to ShowGUI. A dialog with no such children answers 0 when the
 * dialog itself is touched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUICommonSelectPartsDialog : GUICollider {
	
	public enum ReturnOrder {
		SortTransform =0,
		SortName,
		SortVerticalTransform,
	}
	public ReturnOrder returnOrder = ReturnOrder.SortName;
	
	private System.Action<int> finish;
	private List<GUICollider> touchPanels = new List<GUICollider>();
	protected int returnVal;
	
	protected List<Action<Touch, Vector2, bool>> eventList;
	
	/// <summary>
	/// Runs for each child during base initialisation, which fills touchPanels before Awake checks
	/// its count.
	/// </summary>
	protected override void InitChild(Transform tran) {
		GUICollider col = tran.GetComponent<GUICollider>();
		if(null != col) {
			touchPanels.Add(col);
			col.enabled = false;
		}
		base.InitChild(tran);
	}
	
	protected override void Awake() {
		//"(Clone)"がついていたらとるす。
		if(gameObject.name.EndsWith("(Clone)") ) {
			// Seven is the length of the suffix "(Clone)", so the name matches the prefab's again.
			gameObject.name = gameObject.name.Substring(0,gameObject.name.Length-7);
		}
		
		base.Awake();
		if(touchPanels.Count == 0) {
			onTouchEnded += (Touch touch, Vector2 pos, bool flag) =>{
				if(flag) {
					returnVal=0;
					finish(returnVal);
				}
			};
		}
		touchBehavior = TouchBehavior.None;
	}
	public void ShowGUI(System.Action<int> f) {
		finish = f;
		switch(returnOrder) {
			case ReturnOrder.SortName:
				// Order decides the returned index: with SortName, children named A and B return 0
				// and 1.
				touchPanels.Sort((GUICollider x, GUICollider y) => string.Compare(x.name,y.name));
				break;
			case ReturnOrder.SortTransform:
				// Left to right by local x; Math.Sign turns the float difference into the -1, 0 or
				// 1 that the comparison needs.
				touchPanels.Sort((GUICollider x, GUICollider y) => Math.Sign(x.gObject.transform.localPosition.x-y.gObject.transform.localPosition.x));
				break;
			case ReturnOrder.SortVerticalTransform:
				// Top to bottom: the larger local y sorts first.
				touchPanels.Sort((GUICollider x, GUICollider y) =>Math.Sign(-x.gObject.transform.localPosition.y+y.gObject.transform.localPosition.y));
				break;
		}
		
		touchPanels.ForEach(x=>x.enabled=false);
		
		eventList = new List<System.Action<Touch, Vector2, bool>>();
		int index =0;
		foreach(GUICollider col in touchPanels) {
			AddButtonAction(index, col);
			index++;
		}
	}
	
	public virtual void AddButtonAction(int index, GUICollider col) {
		// The loop index is copied so each handler keeps its own value rather than sharing the
		// variable.
		int tmp = index;
		Action<Touch, Vector2, bool> act = (Touch touch, Vector2 pos, bool flag) =>{
				if(flag) {
					returnVal=tmp;
					finish(returnVal);
				}
			};
		eventList.Add(act);
		col.onTouchEnded += act;
	}
}
