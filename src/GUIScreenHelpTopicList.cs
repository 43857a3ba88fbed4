/*
 * Shows help topics as a left/right paged list built from the static helpData dictionary, with a
 * page indicator underneath. ShowGUI loads the list panel and its parts through SetCommonUI,
 * builds the panel from helpData, restores the selection from helpCursor, and sizes the indicator
 * by the number of entries under "topic". After that, Update copies the panel's selected index
 * into helpCursor every frame and refreshes the indicator. helpCursor is static, so the last page
 * viewed is restored when the screen is shown again. helpData must hold an IList under "topic"
 * before ShowGUI runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenHelpTopicList : GUIScreenMultiViewLR{

	public static GUIScreenHelpTopicList instance = null;
	private GUISelectPanelHelpTopic selectPanelHelpTopic;
	private GameObject goIndicator;
	private GUIPageIndicator csIndicator;
	public static int helpCursor = 0;
	public static IDictionary helpData;

	//========================================================================================================

	protected override void Awake()
	{
 		instance = this;
		base.Awake();
	}
  	
 	//========================================================================================================
	
 	[SerializeField]
	private void SetCommonUI(){
    	    // Nothing is loaded unless the "UIHelpTopicList" GUI is loaded; otherwise
    	    // multilistViewObject keeps whatever it already held.
    	    if( GUIManager.IsLoadedGUI("UIHelpTopicList") == true){
				GameObject goSelectPanel = GUIManager.LoadCommonGUI("Help/HelpTopicSelectListPanel", gameObject);
				if(goSelectPanel == null){
					Debug.LogError("CommonUI Parts Load Failed!!");
					return;
				}
				
				// The panel is moved to x 0, y 20 and keeps its own z.
				Vector3 scrollPanelPos = goSelectPanel.transform.localPosition;
				scrollPanelPos.x = 0.0f;
				scrollPanelPos.y = 20.0f;

				goSelectPanel.transform.localPosition = scrollPanelPos;
				
				GUICollider col = goSelectPanel.GetComponent<GUICollider>();
				// The collider's original position is given the same moved value, so it matches
				// where the panel now sits.
				col.SetOriginalPos(scrollPanelPos);
				
				// 表示パーツを取得。
				// 表示パーツ.
				GameObject goSelectParts = GUIManager.LoadCommonGUI( "Help/HelpTopicLRPanel", gameObject );
				
				if( goSelectParts == null )
				{
					Debug.LogError( "CommonUI Parts Load Failed!!" );
				}
				else
				{
					// パンパンに格納.
					GUISelectPanelHelpTopic gsp = goSelectPanel.GetComponent<GUISelectPanelHelpTopic>();
					gsp.selectParts = goSelectParts;
				}

				// The parts object is pushed far back on local z (-100000).
				Util.SetLocalZ( goSelectParts.transform, -100000 );	
				
				goSelectPanel.GetComponent<GUISelectPanelHelpTopic>().SetParentListView( gameObject );
					
				// The panel always occupies slot 0, replaced rather than appended, so repeated
				// ShowGUI calls do not grow the list.
				if ( multilistViewObject.Count <= 0 )
				{
					multilistViewObject.Add( goSelectPanel );
				}
				else
				{
					multilistViewObject[ 0 ] = goSelectPanel;
				}
			}
	}

 	//========================================================================================================
 
  	public override void ShowGUI()
	{
		SetCommonUI();
		
		// 全部生成.
		if ( multilistViewObject != null )
		{
			foreach ( GameObject go in multilistViewObject )
			{
				// Only objects whose name ends in "Panel" are built; selectPanelHelpTopic is left
				// pointing at the last such panel, which Update then reads.
				if ( go.name.EndsWith( "Panel" ) )
				{
					// 全部
					selectPanelHelpTopic = go.GetComponent< GUISelectPanelHelpTopic >();

					if ( selectPanelHelpTopic != null )
					{
						selectPanelHelpTopic.initLocation = true;
						selectPanelHelpTopic.AllBuild( helpData );
						// Restores the page the user was on the last time the screen was shown.
						selectPanelHelpTopic.SetSelectedIndexRev( helpCursor );
					}
				}
			}
		}
		
		// A new indicator is loaded on each ShowGUI call and placed at y -180, z -2.5.
		goIndicator = GUIManager.LoadCommonGUI("Util/PageIndicator", gameObject);
		if (goIndicator != null)
			{
				csIndicator = goIndicator.GetComponent<GUIPageIndicator>();
				if ( csIndicator != null)
					csIndicator.SetUp(((IList)helpData["topic"]).Count, helpCursor, true, 20.0f);
				goIndicator.transform.localPosition = new Vector3(0.0f, -180.0f, -2.5f);
			}

		base.ShowGUI();
	}

 	//========================================================================================================
 
	void Update()
	{
		// Update does nothing until ShowGUI has found a help topic panel.
		if (selectPanelHelpTopic == null)
			return;
		helpCursor = selectPanelHelpTopic.GetSelectedIdxRev();
		if (csIndicator != null)
			{
				csIndicator.Refresh(helpCursor);
			}
	}

 	//========================================================================================================
	
	public static void ReturnToShopItems()
	{
		// Requests the "UIMenu" screen through GUIMain.ReqScreen.
		GUIMain.ReqScreen( "UIMenu", true );
	}

 	//========================================================================================================
	
}
