/*
 * Shows a GPS error dialog whose close button hides it and opens friend search.
 */
using UnityEngine;

//GPSエラー表示ビュー
public class GUIViewFShakeGPSError: GUICommonMultiViewAppend
{	
	public static GUIViewFShakeGPSError instance;

	// Use this for initialization
	void Awake () {
		instance = this;
		base.Awake ();
		// Zero scale keeps the view hidden until ShowDialog runs.
		this.transform.localScale = new Vector3 (0, 0, 0);
	}
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		//表示
		ShowDialog ();
	}
	
	public void PushCloseButton(){
		//閉じて友達検索画面に戻る
		HideDialog(0.0f);
		GUIMain.ReqScreen ("UIFriendSearch", true);
	}

	public void FinishHide ()
	{
		CloseView ();
	}

	void OnDestroy()
	{
		base.OnDestroy ();
		instance = null;
	}
}
