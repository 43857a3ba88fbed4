/*
 * Shows the revenge-call list of PvP opponents and moves the player to party selection when an
 * entry is picked. ShowGUI loads the parts prefab and the list panel, and wires the
 * "BattleRevengeCall" part into the panel. It then finds the panel again and builds it from the
 * revenge list held by PVPManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//============================================================================
// 対戦リベンジ用
//============================================================================
public class GUIScreenBattleRevengeCall : GUIScreenMultiView {
	public static GUIScreenBattleRevengeCall instance;

	[SerializeField]
	private static GUISelectPanelBattleRevengeCall battleRevengeCallSelectPanel;		// バトルリベンジ用パネル

	GameObject		 goUPClip;		// UP用色抜け矩形
	DrawClip		 csUPClip;		// UP用色抜け矩形
	private int sortId;

	// データ設定
	static List<ColosseumData> colosseumList = PVPManager.revengeCallList;
		
	protected override void Awake() {
		instance = this;
		base.Awake();

		// UP用色抜け矩形生成
		goUPClip = GUIManager.LoadCommonGUI( "ClipParts/DrawClip" ,this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
	}
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	
	//---------------------------------------
	// セレクトパネル用リスト表示
	//---------------------------------------
	private void SetCommonUI() {
		// Nothing is loaded unless the "UIBattleRevengeCall" screen is loaded. In that case
		// ShowGUI works only with what multilistViewObject already holds.
		if( GUIManager.IsLoadedGUI( "UIBattleRevengeCall" ) ) {
			GameObject parts = GUIManager.LoadCommonGUI( "BattleRevengeCall/Parts" ,this.gameObject);
			GameObject listPanel = GUIManager.LoadCommonGUI( "BattleRevengeCall/SelectListPanel" ,this.gameObject);
			listPanel.GetComponent<GUISelectPanelBattleRevengeCall>().SetParentListView( this.gameObject );
			listPanel.GetComponent<GUISelectPanelBattleRevengeCall>().PanelMode = 1;	// FW側表示非表示はDisableのみでおこなう
			listPanel.GetComponent<GUISelectPanelBattleRevengeCall>().upBtnOfs = 30.0f;
			
			// Assigned before the child loop, because the loop reaches the panel through this
			// slot.
			multilistViewObject[ 0 ] = listPanel;

			foreach( Transform C in parts.transform ) {
				if( C.gameObject.name == "BattleRevengeCall" ) {
					multilistViewObject[ 0 ].GetComponent<GUISelectPanelBattleRevengeCall>().selectParts = C.gameObject;
				}
			}			
		}
	}

    public override void ShowGUI()
    {
		csUPClip.SetUpUDRLParam( DrawClip.STATE.CLIP_UP , 221 + GUIMain.VerticalSpaceSize, -4.0f , 20.0f );

		SetCommonUI();

		// リストパネルを取得
		if( multilistViewObject != null ) {
			foreach( GameObject SelectPartsPanel in multilistViewObject ) {
				if( SelectPartsPanel.name.EndsWith( "Panel" ) ) {
					battleRevengeCallSelectPanel = SelectPartsPanel.GetComponent<GUISelectPanelBattleRevengeCall >();
					// The null check skips objects whose name ends in "Panel" but that have no
					// GUISelectPanelBattleRevengeCall.
					if(battleRevengeCallSelectPanel != null) {
				 	    battleRevengeCallSelectPanel.initLocation = true;
						battleRevengeCallSelectPanel.AllBuild( colosseumList );
					}
				}
			}
		}
		GUIFaceIndicator.ShowReturnButton();
        base.ShowGUI();
    }

    public override void HideGUI(){
		base.HideGUI();
	}

	private void SendMessage(GUICollider col){
		Debug.Log("SendMessage");
	}

	// リベンジリストボタンリスナー
	static public void ListPartsEnemy(ColosseumData colosseumData) {
		Debug.Log("ListPartsEnemy:" + colosseumData.battlePoint);
		GUIMain.ReqScreen("UIBattleMatchingParty", true);
	}
}
