/*
 * Battle matching screen that switches the header to a return button on show and offers three tap
 * handlers: one only logs, one requests auto-matching from the server, and one opens the ID
 * matching screen.
 */
using UnityEngine;

public class GUIScreenBattleMatching : GUIScreenMultiView
{
    public static GUIScreenBattleMatching instance;
    
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
	}
	
	public override void ShowGUI()
	{
		// ヘッダを変更
		GUIFaceIndicator.ShowReturnButton();
		
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
    
    public void ToShake(GUICollider col)
	{
	    Debug.Log("ToShake");
	}
    
    public void ToAuto(GUICollider col)
	{
	    Debug.Log("ToAuto");
	    riquestAutoMatchingData();
	}
    
    public void ToId(GUICollider col)
	{
	    Debug.Log("ToId");
	    GUIMain.ReqScreen("UIBattleMatchingID", true);
	}
	
	// オートマッチングリスト取得
	private void riquestAutoMatchingData() {
	    // The success and error callbacks are passed by name as strings, so renaming either
	    // private method breaks the response handling.
	    APIAgent.Instance.Access(APIAccessId.PVP_SEARCH_BY_AUTO, this, "pvpGetAutoMatchingSuccess", "pvpGetAutoMatchingError",
                                    null, false, false);
	}
	// 取得完了
	private void pvpGetAutoMatchingSuccess() {
	    print("call pvpGetAutoMatchingSuccess");
	    PVPManager.pvpMatchingListUpData();
	    GUIMain.ReqScreen("UIBattleMatchingResult", true);
    }
    // 失敗
    private void pvpGetAutoMatchingError() {
        print("call pvpGetAutoMatchingSuccess");
        
    }
}
