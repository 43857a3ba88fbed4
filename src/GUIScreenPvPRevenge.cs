/*
 * Builds a PvP revenge screen on the left/right multi-view base. ShowGUI loads a revenge
 * select-list panel into multi-view slot 0, builds it from a five-entry list of PvPRevenger and
 * adds a page indicator lower on screen. After setup, and then every frame in Update, the panel's
 * selected index is stored in the static recentStairIndex and passed to the indicator. Because
 * that field is static, the page selected last is where the indicator starts the next time the
 * screen is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenPvPRevenge : GUIScreenMultiViewLR
{
	private static GUIScreenPvPRevenge Instance;
	private GUISelectPanelPvPRevenge PvPRevengePanel;
	
	private GameObject goIndicator;
	private GUIPageIndicator csIndicator;
	
	/// <summary>
	/// Static so it survives the screen being closed; SetUp uses it as the starting page.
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
		// Nothing is loaded unless the UIPvPRevenge GUI is already loaded.
		if( GUIManager.IsLoadedGUI("UIPvPRevenge") )
		{
			GameObject objectPanel=GUIManager.LoadCommonGUI("PvP/PvPRevengeSelectListPanel", gameObject);
			if(objectPanel==null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
				return;
			}
			// Only x is forced to 0, and the collider's original position is set to the same
			// vector.
			Vector3 panelPos=objectPanel.transform.localPosition;
			panelPos.x=0f;
			objectPanel.transform.localPosition=panelPos;
			GUICollider pCol=objectPanel.GetComponent<GUICollider>();
			pCol.SetOriginalPos(panelPos);
			
			// last event list.
			GameObject goEvent=GUIManager.LoadCommonGUI("PVP/PvPRevengeBasePanel", gameObject);
			GUISelectPanelPvPRevenge pEvent=objectPanel.GetComponent<GUISelectPanelPvPRevenge>();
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
			
			// Reusing slot 0 keeps repeated ShowGUI calls from growing the list.
			if(multilistViewObject.Count<=0)
				multilistViewObject.Add(objectPanel);
			else
				multilistViewObject[0]=objectPanel;
		}
	}

	public override void ShowGUI()
	{
		// The same PvPRevenger is added five times, giving AllBuild five entries and the indicator
		// five pages.
		PvPRevenger revenger = new PvPRevenger();
		List<PvPRevenger> listRevenger = new List<PvPRevenger>();
		listRevenger.Add(revenger);
		listRevenger.Add(revenger);
		listRevenger.Add(revenger);
		listRevenger.Add(revenger);
		listRevenger.Add(revenger);

		GUIFaceIndicator.ShowReturnButton();

		SetCommonUI();

		base.ShowGUI();
		
		if( multilistViewObject != null )
		{
			foreach(GameObject go in multilistViewObject)
			{
				// The last object named with a "Panel" ending that has the component becomes
				// PvPRevengePanel, which the index reads below rely on.
				if(go.name.EndsWith("Panel"))
				{
					PvPRevengePanel=go.GetComponent<GUISelectPanelPvPRevenge>();
					if(PvPRevengePanel!=null)
					{
						PvPRevengePanel.initLocation=true;
						PvPRevengePanel.AllBuild(listRevenger);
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
					csIndicator.SetUp( listRevenger.Count, recentStairIndex, true, 20f );
				}
				goIndicator.transform.localPosition = new Vector3( 0f, -320f, -2.5f );	// ページ番表示位置
			}
		
		// Reading the selection right after SetUp makes the indicator match the panel before the
		// first Update.
		recentStairIndex = PvPRevengePanel.GetSelectedIdxRev();
		if(csIndicator!=null)
			csIndicator.Refresh( recentStairIndex );
	}

	protected override void Update()
	{
		base.Update();
		
		// Runs every frame so the indicator and the static index follow the current selection.
		recentStairIndex = PvPRevengePanel.GetSelectedIdxRev();
		if(csIndicator!=null)
			csIndicator.Refresh( recentStairIndex );
	}

	public static int RecentStairIndex
	{
		get { return recentStairIndex; }
		set { recentStairIndex = value; }
	}
}
