/*
 * Builds a PvP information screen on the left/right multi-view base. ShowGUI loads a select-list
 * panel into the first multi-view slot, fills it with a five-entry list and adds a page indicator.
 * Update copies the panel's selected index into the static recentStairIndex each frame and passes
 * it to the indicator, so the next showing starts from the last page. SetCommonUI runs before
 * base.ShowGUI, so the panel is already in multilistViewObject when the loop looks for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenPvPInformation : GUIScreenMultiViewLR
{
	private static GUIScreenPvPInformation Instance;
	private GUISelectPanelPvPInformation PvPInformationPanel;
	
	private GameObject goIndicator;
	private GUIPageIndicator csIndicator;
	
	/// <summary>
	/// Static, so the value outlives any one screen instance and seeds the indicator in ShowGUI.
	/// </summary>
	private static int recentStairIndex = 0;			// 最後に選択されていたページのIndex値

	protected override void Awake()
	{
		Instance = this;
		base.Awake();
	}
	
	//============================================================================
	// CommonUI.
	private void SetCommonUI()
	{
		// Nothing is loaded unless the UIPvPInformation GUI is already loaded.
		if( GUIManager.IsLoadedGUI("UIPvPInformation") )
		{
			GameObject objectPanel=GUIManager.LoadCommonGUI("PvP/PvPInformationSelectListPanel", gameObject);
			if(objectPanel==null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
				return;
			}
			// Only x is reset to 0, and the collider's original position gets the same vector so
			// both agree.
			Vector3 panelPos=objectPanel.transform.localPosition;
			panelPos.x=0f;
			objectPanel.transform.localPosition=panelPos;
			GUICollider pCol=objectPanel.GetComponent<GUICollider>();
			pCol.SetOriginalPos(panelPos);
			
			// last event list.
			GameObject goEvent=GUIManager.LoadCommonGUI("PVP/PvPInformationBasePanel", gameObject);
			GUISelectPanelPvPInformation pEvent=objectPanel.GetComponent<GUISelectPanelPvPInformation>();
			if(goEvent==null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
			}
			else
			{
				pEvent.selectParts=goEvent;
			}
			Util.SetLocalZ(goEvent.transform, -10000f);

			pEvent.SetParentListView(gameObject);
			
			// Slot 0 is reused once it exists, so calling ShowGUI again replaces the panel instead
			// of adding another.
			if(multilistViewObject.Count<=0)
				multilistViewObject.Add(objectPanel);
			else
				multilistViewObject[0]=objectPanel;
		}
	}

	public override void ShowGUI()
	{
		// The list holds five references to one PvPMyLevel, so AllBuild receives five entries and
		// the indicator shows five pages.
		PvPMyLevel level = new PvPMyLevel();
		List<PvPMyLevel> listLevel = new List<PvPMyLevel>();
		listLevel.Add(level);
		listLevel.Add(level);
		listLevel.Add(level);
		listLevel.Add(level);
		listLevel.Add(level);

		GUIFaceIndicator.ShowReturnButton();

		SetCommonUI();

		base.ShowGUI();
		
		if( multilistViewObject != null )
		{
			foreach(GameObject go in multilistViewObject)
			{
				// Each object whose name ends in "Panel" is checked, and the last one with the
				// component stays in PvPInformationPanel for Update.
				if(go.name.EndsWith("Panel"))
				{
					PvPInformationPanel=go.GetComponent<GUISelectPanelPvPInformation>();
					if(PvPInformationPanel!=null)
					{
						PvPInformationPanel.initLocation=true;
						PvPInformationPanel.AllBuild(listLevel);
					}
				}
			}
		}
		
		// List Index Indicator.
			goIndicator = GUIManager.LoadCommonGUI("Util/PageIndicator", gameObject);
			if(goIndicator!=null)
			{
				csIndicator = goIndicator.GetComponent<GUIPageIndicator>();
				if(csIndicator!=null)
				{
					csIndicator.SetUp( listLevel.Count, recentStairIndex, true, 20f );
				}
				goIndicator.transform.localPosition = new Vector3( 0f, -44f, -2.5f );	// ページ番表示位置
			}
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Update runs every frame, so the indicator follows the panel's current selection.
		recentStairIndex = PvPInformationPanel.GetSelectedIdxRev();
		if(csIndicator!=null)
			csIndicator.Refresh( recentStairIndex );
	}
	
	public static int RecentStairIndex
	{
		get { return recentStairIndex; }
		set { recentStairIndex = value; }
	}	
}
