/*
 * Builds the decoration for the sally-confirmation screen and starts the battle request. Awake
 * finds the PanelAnim, PanelLeft and PanelRight children. For each side panel that exists, it
 * loads one DrawClip part per entry of a fixed five-entry table and places and rotates it. Awake
 * then hooks every direct child named StartButton, so a touch ending with flag true calls
 * ToBattle. ToBattle sends an API request whose success and error callbacks are named by string.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Placement for one clip part: pos_x and pos_y become the mask position, wide is the third
/// SetUpRotateMask argument and rotZ goes to SetRotate.
/// </summary>
public class ClipPartsInfo
{
	public float pos_x;
	public float pos_y;
	public float wide;
	public float rotZ;
}

public class GUIScreenPvPSallyConfirmation : GUIScreen
{
	#region 継承関数

	GameObject goPanelAnim;
	GameObject goPanelRight;
	GameObject goPanelLeft;

	List<ClipPartsInfo> clipRightInfoList = new List<ClipPartsInfo>();
	List<ClipPartsInfo> clipLeftInfoList = new List<ClipPartsInfo>();
	
	List<GameObject> goRightClipList = new List<GameObject>();
	/// <summary>
	/// Holds only parts whose loaded object had a DrawClip, so it can be shorter than
	/// goRightClipList and the two lists' indices need not match.
	/// </summary>
	List<DrawClip> csRightClipList = new List<DrawClip>();
	
	List<GameObject> goLeftClipList = new List<GameObject>();
	List<DrawClip> csLeftClipList = new List<DrawClip>();
	
	protected override void Awake()
	{
		base.Awake();
		
		// 白線用のコントローラー処理
		foreach (Transform obj in transform) {
			// Only direct children are checked, and with no null test a later child of the same
			// name replaces an earlier match.
			if (obj.name == "PanelAnim") {
				goPanelAnim = obj.gameObject;
			}
			if (obj.name == "PanelLeft") {
				goPanelLeft = obj.gameObject;
			}
			if (obj.name == "PanelRight") {
				goPanelRight = obj.gameObject;
			}
		}
		// パーツ情報
 		if(goPanelRight != null) {
			ClipPartsInfo info; 
			info = new ClipPartsInfo() { pos_x = -63.8f, pos_y = -61.81f, wide=580.0f, rotZ=52.29f };
			clipRightInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = 115.8f, pos_y = 88.49f, wide=400.0f, rotZ=90.0f };
			clipRightInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = 242.0f, pos_y = 368.0f, wide=300.0f, rotZ=32.78f };
			clipRightInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = -299.99f, pos_y = -427.99f, wide=300.0f, rotZ=65.864f };
			clipRightInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = -347.99f, pos_y = -433.99f, wide=200.0f, rotZ=32.0f };
			clipRightInfoList.Add(info);

			for(int i=0;i < clipRightInfoList.Count; i++) {
				ClipPartsInfo p = clipRightInfoList[i];
				var objRight = GUIManager.LoadCommonGUI("ClipParts/DrawClip", goPanelRight);
				if(objRight != null) {
					goRightClipList.Add( objRight );
					var cs = objRight.GetComponent<DrawClip>();
					if(cs != null) {
						// Right-side masks sit at z 20 and left-side masks at z 10; both use 4.0
						// as the second argument.
						cs.SetUpRotateMask( new Vector3(p.pos_x,p.pos_y,20.0f),4.0f, p.wide);
						cs.SetRotate( p.rotZ );
						csRightClipList.Add( cs );
					}
				}
			}
		}
        if (goPanelLeft != null) {
			ClipPartsInfo info; 
			// Each left rotation is the matching right rotation plus 180 (52.29 becomes 232.29, 90
			// becomes 270), while the positions and widths differ.
			info = new ClipPartsInfo() { pos_x = -65.8f, pos_y = -61.81f, wide=580.0f, rotZ=232.29f };
			clipLeftInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = 111.8f, pos_y = 418.47f, wide=500.0f, rotZ=270.0f };
			clipLeftInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = 239.98f, pos_y = 371.138f, wide=400.0f, rotZ=212.78f };
			clipLeftInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = -226.55f, pos_y = -258.54f, wide=300.0f, rotZ=245.864f };
			clipLeftInfoList.Add(info);
			info = new ClipPartsInfo() { pos_x = -372.77f, pos_y = -447.8f, wide=200.0f, rotZ=212.0f };
			clipLeftInfoList.Add(info);

			for (int i = 0; i < clipLeftInfoList.Count; i++) {
				ClipPartsInfo p = clipLeftInfoList[i];
				var objLeft = GUIManager.LoadCommonGUI("ClipParts/DrawClip", goPanelLeft);
				if (objLeft != null) {
					goLeftClipList.Add(objLeft);
					var cs = objLeft.GetComponent<DrawClip>();
					if (cs != null) {
						cs.SetUpRotateMask( new Vector3(p.pos_x,p.pos_y,10.0f),4.0f, p.wide);
						cs.SetRotate( p.rotZ );
						csLeftClipList.Add(cs);
					}
				}
			}
		}
		
		foreach(Transform child_obj in transform) {
			if (child_obj.name == "StartButton") {
				GUICollider col = child_obj.GetComponent<GUICollider>();
				if (col != null) {
					// Added with += once per Awake; a touch ending with flag false does nothing.
					col.onTouchEnded += (Touch, pos, flag) => {
						if (flag) {
							ToBattle();
						}
					};
				}
			}
		}
	}
	
	void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UICutInVS")) {
		}
	}

	public override void ShowGUI()
	{
		SetCommonUI();
		
		base.ShowGUI();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	#endregion
	#region 外部ディスパッチ

	public void OnClickedNext()
	{
	}

	#endregion

	#region パーソナルメソッド

	// 対戦準備リクエスト
	public void ToBattle() {

        APIAccessParameter param = new APIAccessParameter();
		// Sends request 1 with PvP user id 0. The callback strings match the method names below,
		// so renaming those methods means changing these strings too.
		param.m_nPvpUserId = 0;
		APIAgent.Instance.Access(1, this, "battleConnectSuccess", "battleConnectError", param, false, false);
	}

    
	// リクエスト結果コールバック
	void battleConnectSuccess(){
	}

	void battleConnectError(){
	}


	#endregion
}
