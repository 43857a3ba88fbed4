/*
 * Shows a scrolling list of information lines. The static SetInfo splits incoming text into
 * GUIInfoText entries and keeps them in a static list. ShowGUI shows the return button, loads the
 * list panel and its parts through SetCommonUI, then passes that list to the panel's AllBuild, so
 * SetInfo must be called first for anything to appear. ReturnToBack leaves through
 * GUIMain.BackScreen.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenInformation : GUIScreenMultiView{
	public static GUIScreenInformation instance;
	private static List<GUIInfoText> infoTextS;

	//========================================================================================================
	
	public static void SetInfo(string text)
	{
		// Empty text returns early, leaving any previously stored list in place.
		if (text.Length <= 0) return;
		// Each non-empty call replaces the whole list rather than adding to it.
		infoTextS = new List<GUIInfoText>();
		// Splits on '\r' only: "A\rB" gives "A" and "B", "A\r\nB" gives "A" and "\nB", and a
		// trailing '\r' adds an empty last entry.
		string[] s = text.Split('\r');

		for(int i = 0; i < s.Length; i ++)
		{
			GUIInfoText t = new GUIInfoText();
			t.text = s[i];
			infoTextS.Add(t); 
		}
	}
		
	//========================================================================================================

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}
  	
 	//========================================================================================================
	
	void SetCommonUI(){
		GameObject goSelectPanel = GUIManager.LoadCommonGUI("Menu/InfoSelectListPanel", gameObject);
		if(goSelectPanel == null){
			Debug.LogError("CommonUI Parts Load Failed!!");
			return;
		}
		
		Vector3 scrollPanelPos = goSelectPanel.transform.localPosition;
		scrollPanelPos.x = 0.0f;
		// Only x is reset to 0; y and z keep the loaded values, and the collider's original
		// position is given the same vector.
		goSelectPanel.transform.localPosition = scrollPanelPos;
		
		GUICollider col = goSelectPanel.GetComponent<GUICollider>();
		col.SetOriginalPos(scrollPanelPos);
		
		// 表示パーツを取得。
		// 表示パーツ.
		GameObject goSelectParts = GUIManager.LoadCommonGUI( "Menu/Parts", gameObject );
		
		if( goSelectParts == null )
		{
			Debug.LogError( "CommonUI Parts Load Failed!!" );
		}
		else
		{
			// selectParts first points at the whole parts object; the loop below replaces it with
			// the "ListPartsInformation" child when one exists.
			goSelectPanel.GetComponent<GUISelectPanelInformation>().selectParts = goSelectParts;
		}
		// パンパンに格納.
		foreach( Transform tr1 in goSelectParts.transform )
		{
			if( tr1.gameObject.name == "ListPartsInformation" )
			{
				goSelectPanel.GetComponent<GUISelectPanelInformation>().selectParts = tr1.gameObject;
				goSelectPanel.GetComponent<GUISelectPanelInformation>().SetParentListView( gameObject );
			}
		}
		// The panel's GUISelectPanelParts component is linked to this list view as well.
		goSelectPanel.GetComponent<GUISelectPanelParts>().SetParentListView( gameObject );
			
		// The panel always occupies slot 0, so repeated ShowGUI calls replace it instead of adding
		// entries.
		if ( multilistViewObject.Count <= 0 )
		{
			multilistViewObject.Add( goSelectPanel );
		}
		else
		{
			multilistViewObject[ 0 ] = goSelectPanel;
		}
	}

 	//========================================================================================================
 
  	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		
		SetCommonUI();
		
		// 全部生成.
		if ( infoTextS != null && infoTextS.Count > 0 && multilistViewObject != null )
		{
			foreach ( GameObject go in multilistViewObject )
			{
				if(go == null) continue;
                if ( go.name.EndsWith( "Panel" ) )
				{
					// 全部
					GUISelectPanelInformation gspInfo = go.GetComponent< GUISelectPanelInformation >();

					if ( gspInfo != null)
					{
						gspInfo.initLocation = true;
						gspInfo.AllBuild( infoTextS );
					}
				}
			}
		}

		base.ShowGUI();
	}

	//--------------------------------------------------------------------------------
	
	public override void HideGUI()
	{	
		base.HideGUI();		
	}
	
	//--------------------------------------------------------------------------------
	// ボタンのイベント.
	//--------------------------------------------------------------------------------
	public static void ReturnToBack() {
		GUIMain.BackScreen(true);
	}
}
