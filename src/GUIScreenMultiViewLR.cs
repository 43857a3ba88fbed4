/*
 * The left/right variant of the multi list screen: before the base display, ShowGUI calls ShowGUI
 * on every GUISelectPanelLR found on the non-null objects in multilistViewObject.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class GUIScreenMultiViewLR : GUIScreenListViewLR {
	public	List< GameObject >	multilistViewObject;		//マルチ用.

	//表示.
	public override void ShowGUI()
	{
        if (multilistViewObject != null)
        {
            foreach (GameObject obj in multilistViewObject)
            {
                if (obj == null)
                {
                    continue;
                }

                GUISelectPanelLR  panel = obj.GetComponent<GUISelectPanelLR>();
                if ( panel != null )
                {
                    panel.ShowGUI();
                }
            }
        }

		base.ShowGUI();
	}
}
