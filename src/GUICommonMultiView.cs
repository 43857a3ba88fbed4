/*
 * Extends the vertical list screen with several list panels and a modal parts-selection dialog.
 * ShowGUI shows each GUISelectPanel in multilistViewObject, and BuildMonsterList fills each panel
 * whose name ends in Panel with all monsters. InListViewDialog copies a tapped part and slides the
 * copy and its panel so the part sits under the list top. It then loads a dialog prefab and, once
 * the tweens end, gives the stored callback to its GUICommonSelectPartsDialog. CloseDialog
 * reverses those moves, and CloseHandler destroys the copy and dialog, then runs the end callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUICommonMultiView : GUICommonListView {
	public List<GameObject> multilistViewObject;
	
	//ダイアログ系
	static private System.Action<int> callBack;
	/// <summary>
	/// Both callbacks are static, so they are shared by every instance, and opening a dialog on one
	/// screen replaces the callback stored by another.
	/// </summary>
	static private System.Action endCallBack;
	private readonly static float fadeTime = 0.1f;
	/// <summary>
	/// The dialog is placed one unit in front of this z.
	/// </summary>
	private readonly static float dialogBarrierZ = -192;
	private Vector3 usePartPosition;
	private GameObject selectPart;
	protected GameObject uiPartSelectObj;
	private Vector3 topPartPosition;
	private GUISelectPanelParts selectPanel;
	/// <summary>
	/// When true, CloseHandler destroys the copied part and the dialog before running the end
	/// callback.
	/// </summary>
	protected bool isCloseDestory = true;

	public override void ShowGUI() {
		if( null != multilistViewObject ) {
			foreach(var listViewLRObject in multilistViewObject) {
				if( listViewLRObject == null) continue;
				GUISelectPanel sp = listViewLRObject.GetComponent<GUISelectPanel>();
				if(null != sp ) {
					sp.ShowGUI();
				}
			}
		}
		base.ShowGUI();
	}
	
	/// <summary>
	/// The monster list is fetched again for each matching panel, and initLocation is set before
	/// AllBuild runs.
	/// </summary>
	public void BuildMonsterList() {
		if(multilistViewObject != null) {
			foreach(GameObject lgObj in multilistViewObject) {
				if(lgObj != null && lgObj.name.EndsWith("Panel")) {
					GUISelectPanelMonster selectPanel = lgObj.GetComponent<GUISelectPanelMonster>();
					if(selectPanel != null) {
						selectPanel.initLocation = true;
						List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All,true);
						selectPanel.AllBuild(monsterList);
					}
				}
			}
		}
	}
	
		// ダイアログ内容位置再調整--------------------------------------
	protected void ReSetTopPartPosition() {
		if(null != selectPanel) {
			GUICollider col = selectPanel.selectCollider;
			if(null != col) {
				// The target y negates the top of listViewRect and then lowers it by the panel's
				// border, its margin and half the collider height, so the part lands just under
				// the top border. The x adds the panel's x to the part's x.
				topPartPosition = new Vector3 (selectPanel.transform.position.x + selectPart.transform.position.x,
										 -listViewRect.yMin - selectPanel.verticalBorder - selectPanel.verticalMargin - col.height / 2, //ダイアログ位置設定
										 selectPanel.transform.position.z);
			}
		}
	}
	
	// ダイアログ作成--------------------------------------
	protected void InListViewDialog(System.Action<int> f, GameObject obj, string partName, 	GUISelectPanelParts panel, bool verticalspace=true) {
		// The passed object must still be in place, because its position is saved here and used to
		// send the copy back on close.
		selectPanel=panel;
		
		// コールバック保存
		callBack = f;
		
		//ピースの位置情報保存
		usePartPosition = obj.transform.position;
		
		//ピースを作る
		selectPart = (Instantiate(obj)) as GameObject;
		// The copy's colliders are disabled so it takes no touches while shown; it is drawn one
		// unit nearer than the original.
		Util.DisableCollider(selectPart);
		
		// ダイアログ位置再調整
		ReSetTopPartPosition();
		
		//ピースの位置調整
		selectPart.transform.position = new Vector3(usePartPosition.x, usePartPosition.y,usePartPosition.z -1 );
		
		//上に移動
		if(null != selectPart) {
		  	iTween.MoveTo(selectPart, iTween.Hash("islocal",true,
				"position", topPartPosition,
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//使用場所のパネルも必要なだけ移動。
		if(null != selectPanel) {
			// The panel moves by the same offset as the part, so the original stays under the
			// copy. The panel is disabled until CloseDialog enables it again.
			Vector3 dif = topPartPosition - usePartPosition;
			iTween.MoveTo(selectPanel.gameObject, iTween.Hash("islocal",false,
				"position", selectPanel.transform.position + new Vector3(dif.x, dif.y,0), //横移動なしなので縦だけ調整
		   		"time", fadeTime,
		   		"easeType", "linear")); 
			selectPanel.enabled = false;

		}
		
		//選択ダイアログ
		uiPartSelectObj = GUIManager.LoadCommonGUI(partName,gameObject);
		
		//Zを設定
		Util.SetLocalZ(uiPartSelectObj.transform, dialogBarrierZ-1);
		
		//縦の空間を調整
		if(verticalspace) {
			// When verticalspace is true, GUIMain.VerticalSpaceSize shifts the dialog up from its
			// loaded position.
			Util.SetLocalY(uiPartSelectObj.transform, uiPartSelectObj.transform.localPosition.y +  GUIMain.VerticalSpaceSize);
		}
		
		if(null != uiPartSelectObj) {
			iTween.ScaleTo(uiPartSelectObj, iTween.Hash("islocal",true,
				"scale", uiPartSelectObj.transform.localScale,
		   		"time", fadeTime,
		  		"easeType", "linear")); 
		 	// The scale is zeroed after the tween is given the prefab scale as its target, so the
		 	// dialog grows from nothing to full size.
		 	uiPartSelectObj.transform.localScale = new Vector3(0,0,0);
		}
		
		//完了するまで待つ
		iTween.MoveTo(gameObject, iTween.Hash("islocal",true,
				"time", fadeTime,
				"oncomplete", "CompleteHandler",
		   		"easeType", "linear")); 
	}
	
	/// <summary>
	/// Invoked by name when the positionless tween on this object ends after fadeTime. It hands the
	/// static callback to the dialog, which calls it with the chosen index.
	/// </summary>
	private void CompleteHandler() {
		if(null != uiPartSelectObj) {
			GUICommonSelectPartsDialog gscpd = uiPartSelectObj.GetComponent<GUICommonSelectPartsDialog>();
			if(null != gscpd) {
				gscpd.ShowGUI(callBack);
			}
		}
	}
	
	//ダイアログ片づけ
	protected void CloseDialog(System.Action closeEnd = null) {
		// Stored statically and run by CloseHandler once the closing tweens have finished.
		endCallBack = closeEnd;
		//ダイアログを消す
		if(null != selectPart) {
		  	iTween.MoveTo(selectPart, iTween.Hash("islocal",true,
				"position", usePartPosition,
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//使用場所のパネルも必要なだけ移動。
		if(null != selectPanel) {
			selectPanel.enabled = true;
			// The panel is moved back by the opposite of the offset used when the dialog opened.
			Vector3 dif = topPartPosition - usePartPosition;
			iTween.MoveTo(selectPanel.gameObject, iTween.Hash("islocal",false,
				"position", selectPanel.transform.position + new Vector3(-dif.x, -dif.y,0), //横移動なしなので縦だけ調整
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//画面パネル
		if(null != uiPartSelectObj) {
			iTween.ScaleTo(uiPartSelectObj, iTween.Hash("islocal",true,
					"scale", new Vector3(0,0,0),
					"time", fadeTime,
					"easeType", "linear")); 
		}
		// This tween only waits out fadeTime before CloseHandler is invoked by name.
		iTween.MoveTo(gameObject, iTween.Hash(
				"time", fadeTime,
				"oncomplete", "CloseHandler",
		   		"easeType", "linear")); 
	}
		
	//完了後の処理
	protected virtual void CloseHandler() {
		// OnDestroy is called directly here as a cleanup step; Unity also calls it when this
		// object is destroyed.
		if(isCloseDestory) OnDestroy();
		
		if( endCallBack != null) {
			endCallBack.Invoke();
		}
	}
	
	protected void OnDestroy() {
		//ダイアログを消す
		if(null != uiPartSelectObj) {
			Destroy(uiPartSelectObj);
		}
		if(null != selectPart) {
			Destroy(selectPart);
		}
	}
	
	/// <summary>
	/// Does nothing here; it is the hook the back key reaches, for subclasses to override.
	/// </summary>
	public virtual void PushCloseButton() {

	}
	
	protected override void Update() {
		base.Update();

		// Escape is ignored while GUIManager reports a current dialog.
		if(Input.GetKeyDown(KeyCode.Escape) && (GUIManager.CurrentDialog == null)) {
			Debug.Log("UpdateBackKey");
			PushCloseButton();
		}
	}
}
