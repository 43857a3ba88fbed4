/*
 * Runs a pop-up choice dialog over a list. InListViewDialog shows a barrier, lifts a collider-free
 * copy of a piece to the list top, shifts its panel by the same offset and zooms in a loaded
 * dialog. A tween on this object then calls CompleteHandler, which passes the stored callback to
 * the dialog. CloseDialog tweens everything back, and CloseHandler destroys the copy and dialog,
 * hides the barrier and runs the close callback. ShowDialog and HideDialog scale and move this
 * whole object between TargetPosition and its local origin. The callbacks are static, so opening a
 * dialog replaces any callbacks stored by another instance.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Same dialog flow with its own fields and a barrier object placed behind the dialog. These
/// methods hide the base ones rather than override them, so they are used only when called through
/// this type.
/// </summary>
public class GUICommonMultiViewAppend : GUICommonMultiView {
	/// <summary>
	/// ShowDialog starts from this world position after replacing its z with this object's z, and
	/// HideDialog moves back to its x and y as local coordinates.
	/// </summary>
	public Vector3 TargetPosition = new Vector3(0,0,0);
	/// <summary>
	/// CloseView sends CloseSendMessage by name to this object, and sends nothing when the object
	/// is null.
	/// </summary>
	[HideInInspector]
	public GameObject CloseSendMessageObject; 
	[HideInInspector]
	public string CloseSendMessage;
	[SerializeField]
	protected GameObject BarrierObject;

	//ダイアログ系
	static private System.Action<int> callBack;
	static private System.Action endCallBack;
	private readonly static float fadeTime = 0.1f;
	/// <summary>
	/// The fields ending in 2 hold this class's own dialog state, apart from the private fields of
	/// the base class that serve the same purpose.
	/// </summary>
	private Vector3 usePartPosition2;
	private GameObject selectPart2;
	protected GameObject uiPartSelectObj2;
	private Vector3 topPartPosition2;
	private GUISelectPanelParts selectPanel2;
	
	
	// ダイアログ内容位置再調整--------------------------------------
	protected void ReSetTopPartPosition() {
		if(null != selectPanel2) {
			GUICollider col = selectPanel2.selectCollider;
			if(null != col) {
				// Example: with yMin 100, border 10, margin 5 and collider height 40, the target y
				// is -100 - 10 - 5 - 20 = -135.
				topPartPosition2 = new Vector3 (selectPanel2.transform.position.x + selectPart2.transform.position.x,
										 -listViewRect.yMin - selectPanel2.verticalBorder - selectPanel2.verticalMargin - col.height / 2, //ダイアログ位置設定
										 selectPanel2.transform.position.z);
				if(BarrierObject != null) {
					// Lifted piece goes one unit in front of the barrier so it stays visible above
					// it.
					topPartPosition2.z = BarrierObject.transform.position.z - 1;
				}
			}
		}
	}
	
	// ダイアログ作成--------------------------------------
	protected void InListViewDialog(System.Action<int> f, GameObject obj, string partName, 	GUISelectPanelParts panel, bool verticalspace=true) {
		// ReSetTopPartPosition reads selectPanel2 and selectPart2, so both must be set before it
		// is called below.
		selectPanel2=panel;
		
		// コールバック保存
		callBack = f;
		
		//ピースの位置情報保存
		usePartPosition2 = obj.transform.position;
		
		//ダイアログバリアーを出す
		if(BarrierObject != null) {
			// The barrier is shown before any piece moves, and OnDestroy hides it again.
			BarrierObject.SetActive(true);
		}
	
		//ピースを作る
		selectPart2 = (Instantiate(obj)) as GameObject;
		// Deactivating and reactivating the copy runs its OnDisable and OnEnable once.
		selectPart2.SetActive(false);
		selectPart2.SetActive(true);
		// Recursive helper: the root's own collider is left enabled, only children are disabled.
		DisableCollider(selectPart2.transform);
		
		// ダイアログ位置再調整
		ReSetTopPartPosition();
		
		//ピースの位置調整
		selectPart2.transform.position = new Vector3(usePartPosition2.x, usePartPosition2.y,usePartPosition2.z);
		
		if(BarrierObject != null) {
			// This replaces the z set just above, so the copy starts one unit in front of the
			// barrier, the same z the lift target gets.
			Util.SetZ(selectPart2.transform, BarrierObject.transform.position.z - 1);
		}
		
		//上に移動
		if(null != selectPart2) {
		  	iTween.MoveTo(selectPart2, iTween.Hash("islocal",true,
				"position", topPartPosition2,
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//使用場所のパネルも必要なだけ移動。
		if(null != selectPanel2) {
			// Example: a piece at y -300 lifted to -135 gives dif.y = 165, so the panel rises by
			// 165 and the original stays under the copy. Z is never changed, and CloseDialog
			// enables the panel again.
			Vector3 dif = topPartPosition2 - usePartPosition2;
			iTween.MoveTo(selectPanel2.gameObject, iTween.Hash("islocal",false,
				"position", selectPanel2.transform.position + new Vector3(dif.x, dif.y,0), //横移動なしなので縦だけ調整
		   		"time", fadeTime,
		   		"easeType", "linear")); 
			selectPanel2.enabled = false;

		}
		
		//選択ダイアログ
		uiPartSelectObj2 = GUIManager.LoadCommonGUI(partName, gameObject);
		
		if(BarrierObject != null) {
			// The dialog sits at the same z as the copy, in front of the barrier.
			Util.SetZ(uiPartSelectObj2.transform, BarrierObject.transform.position.z - 1);
		}

		//縦の空間を調整
		if(verticalspace) {
			Util.SetLocalY(uiPartSelectObj2.transform, uiPartSelectObj2.transform.localPosition.y +  GUIMain.VerticalSpaceSize);
		}
		
		if(null != uiPartSelectObj2) {
			iTween.ScaleTo(uiPartSelectObj2, iTween.Hash("islocal",true,
				"scale", uiPartSelectObj2.transform.localScale,
		   		"time", fadeTime,
		  		"easeType", "linear")); 
		 	uiPartSelectObj2.transform.localScale = new Vector3(0,0,0);
		}
		
		//完了するまで待つ
		iTween.MoveTo(gameObject, iTween.Hash("islocal",true,
				"time", fadeTime,
				"oncomplete", "CompleteHandler",
		   		"easeType", "linear")); 
	}
	
	/// <summary>
	/// iTween calls this by name when the timing tween on this object ends, after fadeTime.
	/// </summary>
	private void CompleteHandler() {
		if(null != uiPartSelectObj2) {
			GUICommonSelectPartsDialog gscpd = uiPartSelectObj2.GetComponent<GUICommonSelectPartsDialog>();
			if(null != gscpd) {
				gscpd.ShowGUI(callBack);
			}
		}
	}
	
	//ダイアログ片づけ
	protected void CloseDialog( System.Action closeEnd = null) {
		// The callback is stored here so that CloseHandler can run it after the closing tweens.
		endCallBack = closeEnd;
		//ダイアログを消す
		if(null != selectPart2) {
		  	iTween.MoveTo(selectPart2, iTween.Hash("islocal",true,
				"position", usePartPosition2,
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//使用場所のパネルも必要なだけ移動。
		if(null != selectPanel2) {
			// The panel is enabled before its return tween starts, so scrolling is active while it
			// moves back.
			selectPanel2.enabled = true;
			Vector3 dif = topPartPosition2 - usePartPosition2;
			iTween.MoveTo(selectPanel2.gameObject, iTween.Hash("islocal",false,
				"position", selectPanel2.transform.position + new Vector3(-dif.x, -dif.y,0), //横移動なしなので縦だけ調整
		   		"time", fadeTime,
		   		"easeType", "linear")); 
		}
		
		//画面パネル
		if(null != uiPartSelectObj2) {
			iTween.ScaleTo(uiPartSelectObj2, iTween.Hash("islocal",true,
					"scale", new Vector3(0,0,0),
					"time", fadeTime,
					"easeType", "linear")); 
		}
		// This tween has no position and only serves as a timer that calls CloseHandler after
		// fadeTime.
		iTween.MoveTo(gameObject, iTween.Hash(
				"time", fadeTime,
				"oncomplete", "CloseHandler",
		   		"easeType", "linear")); 
	}
		
	//完了後の処理
	protected virtual void CloseHandler() {
		// Always cleans up here and hides the barrier, unlike the base class flag.
		OnDestroy();
		if( endCallBack != null) {
			endCallBack.Invoke();
		}
	}
	
	/// <summary>
	/// Hides the barrier, then destroys the dialog and the copy, but not the panel.
	/// </summary>
	protected void OnDestroy() {
		if(BarrierObject != null) {
			BarrierObject.SetActive(false);
		}
		//ダイアログを消す
		if(null != uiPartSelectObj2) {
			Destroy(uiPartSelectObj2);
		}
		if(null != selectPart2) {
			Destroy(selectPart2);
		}
	}
	
	protected void CloseView() {
		if(CloseSendMessageObject != null) {
			CloseSendMessageObject.SendMessage(CloseSendMessage);
		}
	}
	
	// コライダー非表示
	protected void DisableCollider(Transform InTransform){
	    // Children are handled depth first, each subtree before its root's own components. For
	    // root→A→B, B is disabled before A, and both the Unity Collider and GUICollider are turned
	    // off.
	    foreach(Transform i in InTransform)
	    {
	        DisableCollider(i);
	        Collider c = i.gameObject.GetComponent<Collider>();        
	        if(c != null){
	            c.enabled = false;
	        }
	        GUICollider gc = i.GetComponent<GUICollider>();
	        if(gc != null) {
	        	gc.activeCollider=false;
	        }
	    }
	}
	
	// アニメキャンセル
	private void DeleteiTween(GameObject go){
		// 一つだけならキャンセルされないので
		// 削除→追加でキャンセル
		iTween cancelTargetTween = go.GetComponent<iTween>();
		// Only the first iTween component that GetComponent returns is destroyed.
		if(null != cancelTargetTween) {
			UnityEngine.Object.Destroy(cancelTargetTween);
		}
	}
	
	
	/// <summary>
	/// Starts at scale 0.01 at TargetPosition, then after a 0.2 s delay springs over 0.3 s to scale
	/// 1 and local position (0,0). FinishShow is called on this object when the scale tween ends.
	/// </summary>
	public void ShowDialog(){
		// アニメ作成用
		Hashtable hash = new Hashtable();
		
		// スケールアニメ削除
		DeleteiTween(gameObject);
		
		// オブジェクトを指定座標へ座標を変更
		gameObject.transform.localScale = new Vector3(0.01f,0.01f,1.0f);
		// Only x and y jump to the target, and the object keeps its depth.
		TargetPosition.z = gameObject.transform.position.z;
		gameObject.transform.position = TargetPosition;
		
		// スケールアニメ設定
		
		// アニメーション時間
		float animeTime = 0.3f;
		
		hash.Add("x",1);
		hash.Add("y",1);
		hash.Add("time",animeTime);
		hash.Add("delay",0.2f);
		hash.Add("easeType","spring");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "FinishShow");
		hash.Add("islocal",true);
		
		// アニメ開始
		iTween.ScaleTo(gameObject,hash);
		hash.Clear();

	// 座標位置アニメ
		hash.Add("x",0);
		hash.Add("y",0);
		hash.Add("time",animeTime);
		hash.Add("delay",0.2f);
		hash.Add("easeType", iTween.EaseType.spring);
		hash.Add("islocal",true);
		
		// アニメ開始
		iTween.MoveTo(gameObject,hash);
		
		
	}

	/// <summary>
	/// The delay is applied to both tweens. Scaling uses easeInSine while the move is linear, and
	/// FinishHide is called when the scale tween ends.
	/// </summary>
	public void HideDialog(float delay=0){
		// アニメ作成用
		Hashtable hash = new Hashtable();
		
		// スケールアニメ削除
		DeleteiTween(gameObject);
		
		// スケールアニメ設定
		
		// アニメーション時間
		float animeTime = 0.2f;
		
		// Mirrors ShowDialog: shrinks back to 0.01 and returns to TargetPosition.
		hash.Add("x",0.01f);
		hash.Add("y",0.01f);
		hash.Add("time",animeTime);
		hash.Add("delay",delay);
		hash.Add("easeType","easeInSine");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "FinishHide");
		hash.Add("islocal",true);
		
		// アニメ開始
		iTween.ScaleTo(gameObject,hash);
		hash.Clear();

	// 座標位置アニメ
		hash.Add("x",TargetPosition.x);
		hash.Add("y",TargetPosition.y);
		hash.Add("time",animeTime);
		hash.Add("delay",delay);
		hash.Add("easeType", iTween.EaseType.linear);
		hash.Add("islocal",true);
		
		// アニメ開始
		iTween.MoveTo(gameObject,hash);
		
	}
}
