/*
 * Shows each GUISelectPanelLR found on the objects in multilistViewObject, skipping null entries
 * and objects without one and logging each name. It then shows the base horizontal list screen and
 * its single list panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUICommonMultiViewLR : GUICommonListViewLR {
	
	public List<GameObject> multilistViewObject;
	public override void ShowGUI() {
		if( null != multilistViewObject ) {
			foreach(var listViewLRObject in multilistViewObject) {
				if( listViewLRObject == null) continue;
				Debug.Log("multilistViewObject " + listViewLRObject.name);
				GUISelectPanelLR sp = listViewLRObject.GetComponent<GUISelectPanelLR>();
				if(null != sp ) {
					Debug.Log("multilistViewObject SHOW");
					sp.ShowGUI();
				}
			}
		}
		base.ShowGUI();
	}
}
