/*
 * Shows the PvP ranking list, with tabs that switch between the overall ranking and the friend
 * ranking. ShowGUI loads the two per-tab part prefabs and a shared list panel, then keeps that
 * panel in a static field. The tab listener then picks one ranking list from PVPManager, points
 * the panel at the matching parts, brings the chosen tab forward and rebuilds the panel. ActionTab
 * relies on ShowGUI having run first, because it indexes partTabs and uses rankingSelectPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//============================================================================
// PVPランキング
//============================================================================
public class GUIScreenBattleRanking : GUIScreenMultiView {
	public static GUIScreenBattleRanking instance;

	[SerializeField]
	private static GUISelectPanelBattleRanking rankingSelectPanel;		// ランキング用パネル

	[SerializeField]
	private GUITripleTab tab;	// 個人・フレンド切り替えタブ

	static	private List<ColosseumData> colosseumList;	// ランキングデータ

	GameObject		 goUPClip;		// UP用色抜け矩形
	DrawClip		 csUPClip;		// UP用色抜け矩形
	private int sortId;

	/// <summary>
	/// SetCommonUI fills this in load order: index 0 holds the person parts and index 1 the friend
	/// parts.
	/// </summary>
	private List<GameObject> partTabs = new List<GameObject>();
	private static Dictionary<string, int> agi;

	protected override void Awake() {
		instance = this;
		base.Awake();

		// UP用色抜け矩形生成
		goUPClip = GUIManager.LoadCommonGUI( "ClipParts/DrawClip" ,this.gameObject);
		// The clip object is created only here, and ShowGUI only reconfigures it.
		csUPClip = goUPClip.GetComponent<DrawClip>();
	}
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	
	//---------------------------------------
	// セレクトタブリスナ
	//---------------------------------------
	private void ActionTab( GameObject go ) {
		Debug.Log("go.name:" + go.name );
		// Any tab name other than "person" falls through to the friend ranking, including "friend"
		// itself.
		switch( go.name ) {
		case "person":
			colosseumList = PVPManager.allRankingList;
			SetParts( partTabs[ 0 ] );
			break;
		case "friend":
		default:
			colosseumList = PVPManager.friendRankingList;
			SetParts( partTabs[ 1 ] );
			break;
		}
		// タブZ
		SetTabZ( tab, go.name );

		Debug.Log("AllBuild");
		// 初期ロケーションの移動を要求
	    rankingSelectPanel.initLocation = true;
		// The flag is set before AllBuild so that the rebuild sees it.
		rankingSelectPanel.AllBuild( colosseumList );
	}
	
	//---------------------------------------
	// 選択タブのZ位置設定
	//---------------------------------------
	private void SetTabZ( GUITripleTab tripleTab, string active ) {
	    // Puts the active tab at z -2 and every other tab at z 0, keeping x and y. For example,
	    // choosing "friend" after "person" moves person from -2 to 0 and friend from 0 to -2.
	    foreach( GameObject tab in tripleTab.TabList ) {
			if( active == tab.name ) {
				tab.transform.localPosition = new Vector3(tab.transform.localPosition.x
					, tab.transform.localPosition.y, -2.0f);
			} else {
				tab.transform.localPosition = new Vector3(tab.transform.localPosition.x
					, tab.transform.localPosition.y, 0.0f);
			}
		}
	}
	
	//---------------------------------------
	// セレクトパネル用リスト表示
	//---------------------------------------
	private void SetCommonUI() {
		// Parts load only while the "UIBattleRanking" screen is loaded. Otherwise partTabs and
		// slot 0 stay as they were.
		if( GUIManager.IsLoadedGUI( "UIBattleRanking" ) ) {
			// Each call appends two entries, so repeated ShowGUI calls make the list grow. Indices
			// 0 and 1 still point at the first pair.
			partTabs.Add(GUIManager.LoadCommonGUI( "BattleRanking/RankingPersonParts" ,this.gameObject));
			partTabs.Add(GUIManager.LoadCommonGUI( "BattleRanking/RankingFriendParts" ,this.gameObject));

			GameObject listPanel = GUIManager.LoadCommonGUI( "BattleRanking/SelectListPanel" ,this.gameObject);
			listPanel.GetComponent<GUISelectPanelBattleRanking>().SetParentListView( this.gameObject );
			listPanel.GetComponent<GUISelectPanelBattleRanking>().PanelMode = 1;	// FW側表示非表示はDisableのみでおこなう
			listPanel.GetComponent<GUISelectPanelBattleRanking>().upBtnOfs = 30.0f;

			Debug.Log("multilistViewObject:" + multilistViewObject.Count );

			// The panel replaces slot 0, which SetParts and ShowGUI then read.
			multilistViewObject[ 0 ] = listPanel;
		}		
	}
	
	//------------------------------------
	// セレクト項目をリストに登録
	//------------------------------------
	private void SetParts( GameObject parts ) {
		// Only direct children are checked. If no child is named "RankingList", the panel keeps
		// its previous selectParts.
		foreach( Transform C in parts.transform ) {
			if( C.gameObject.name == "RankingList" ) {
				multilistViewObject[ 0 ].GetComponent<GUISelectPanelBattleRanking>().selectParts = C.gameObject;
			}
		}
	}

    public override void ShowGUI()
    {
		csUPClip.SetUpUDRLParam( DrawClip.STATE.CLIP_UP , 237.0f + GUIMain.VerticalSpaceSize, -4.0f , 20.0f );

		SetCommonUI();
		
		// The list panel is found by its name ending in "Panel". If several objects match, the
		// last one wins.
		if( multilistViewObject != null ) {
			foreach( GameObject SelectPartsPanel in multilistViewObject ) {
				if( SelectPartsPanel.name.EndsWith( "Panel" ) ) {
					rankingSelectPanel = SelectPartsPanel.GetComponent<GUISelectPanelBattleRanking >();
				}
			}
		}
		GUIFaceIndicator.ShowReturnButton();
        base.ShowGUI();


    }

	// 個人ランキングボタンリスナー
	static public void ListPartsPersonSelected(ColosseumData colosseumData) {
		Debug.Log ("ListPartsPersonSelected");

	}

	// フレンドランキングボタンリスナー
	static public void ListPartsFriendSelected(ColosseumData colosseumData) {
		Debug.Log ("ListPartsFriendSelected");
	}
}
