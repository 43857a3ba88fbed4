/*
 * Party selection screen for battle matching. When shown, it sets a return-button header, runs the
 * base show, and loads the shared parts and list panel under this object. It links the panel to
 * the child named BattleMatchingPartyParts and stores the panel in the first list slot. It then
 * has every list view whose name ends in Panel rebuild from the static party list. ToBattle opens
 * the sally confirmation screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenBattleMatchingParty : GUIScreenMultiViewLR
{
    public static GUIScreenBattleMatchingParty instance;
    
    [SerializeField]
	private GUISelectPanelBattleMatchingParty matchingPartyPanel;
	
	// MatchPartyMonster
    public static List<MonsterParty> monsterParty = MonsterManager.GetMonsterParty();
    
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
	}
	
	private void SetCommonUI(){
	    // Loads the common parts only when this screen is registered as loaded; otherwise slot 0
	    // of the list views stays as it was.
	    if( GUIManager.IsLoadedGUI("UIBattleMatchingParty") ){
	        GameObject parts2 = GUIManager.LoadCommonGUI("BattleMatchingParty/Parts", this.gameObject);
            GameObject list = GUIManager.LoadCommonGUI("BattleMatchingParty/SelectListPanel", this.gameObject);
            
            foreach (Transform o in parts2.transform)
            {
                if( o.gameObject.name == "BattleMatchingPartyParts" ){
                    list.GetComponent<GUISelectPanelBattleMatchingParty>().selectParts = o.gameObject;
                    list.GetComponent<GUISelectPanelBattleMatchingParty>().SetParentListView(this.gameObject);
                }
            }
            multilistViewObject[0] = list;
        }
	}
	
	public override void ShowGUI()
	{
		// ヘッダを変更
		GUIFaceIndicator.ShowReturnButton();
		
		base.ShowGUI();
		SetCommonUI();
		
		if( multilistViewObject != null ){
		    foreach (GameObject l in multilistViewObject) {
		        if ( l.name.EndsWith("Panel") ) {
                    GUISelectPanelBattleMatchingParty panel = l.GetComponent<GUISelectPanelBattleMatchingParty>();
                    if (panel != null) {
                        panel.initLocation = true;
                        panel.AllBuild(monsterParty);
                    }
                }
            }
        }
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	
	}
    
	
	public void ToBattle(GUICollider col)
	{
	    GUIMain.ReqScreen("UIPvPSallyConfirmation", true);
	}
	
	// 取得完了
	private void battleConnectSuccess() {
	    
    }
    // 失敗
    private void battleConnectError() {
    }
}
