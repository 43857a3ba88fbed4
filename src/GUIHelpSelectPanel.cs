/*
 * Sets the scroll limits and size of a selection panel from its parent list view after the base
 * ShowGUI.
 */
using UnityEngine;

public class GUIHelpSelectPanel :  GUISelectPanel {
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		minLocate = listViewRect.yMin- parent.listViewRect.yMin;
		// Computed with the height before the padding added below.
		maxLocate = height + minLocate - parent.listViewRect.height;
		selectLoc = minLocate;
		width = parent.listViewRect.width;
		height += (parent.listViewRect.height*2);
	}
}
