/*
 * A dialog that shows a web page under a title label. The page opens once the dialog has been
 * shown, is hidden while the dialog loses focus, and closes when the dialog is hidden.
 */
using UnityEngine;

/// <summary>
/// UIDialog_WebView
/// UIDialogをWebViewを利用して使用するダイアログ
/// </summary>
public class UIDialogWebView : UIDialog {

	[SerializeField]
	private UIWebView webView;

	[SerializeField]
	private UILabel labelTitle;
	public string url;

	public string title { set{ labelTitle.text = value; } }

	public static UIDialogWebView ShowDialog( string _title, string _url, System.Action<int> _act ){
		var dialog = RsGUIManager.ReqDialog<UIDialogWebView>("UIDialogWebView", false, _act);
		// A failed request returns null without setting the title or url.
		if (dialog) {
			dialog.labelTitle.text = _title;	// you can set Title.
			dialog.url = _url;
		}
		return dialog;
	}

	#region LifeCycle
	protected override void OnShown(){
		base.OnShown ();

		// Open WebView
		if (0 < url.Length) {
			webView.Open(url);
			webView.SetHidden(false);
		}
	}
	protected override void OnHidden(){
		base.OnHidden ();

		// Close WebView
		webView.Close ();

	}
	#endregion
	#region API
	#region Forcus
	public override bool OnForcus(bool _isFocusIn){
		// The base returns true only when focus actually changes, so repeated calls with the same
		// value do nothing.
		if (base.OnForcus (_isFocusIn)) {
			// Focus In
			if (_isFocusIn) {
				// Reopening is skipped until the web view reports that it is initialized.
				if( webView.isInitialized ){
					webView.Open(url);
					webView.SetHidden(false);
				}
			} 
			// Focus Out
			else {
				// Close WebView
				webView.SetHidden(true);
			}
			return true; // called onForcus already.
		}
		return false;
	}
	#endregion
	#region Buttons
	public override void OnClick_BackButton(){
		base.OnClick_BackButton ();
	}
	#endregion
	#endregion

}
