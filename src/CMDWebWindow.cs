/*
 * Shows a dialog that hosts a native web view placed over the window sprite's inner area and loads
 * the static url with an OAuth GET header. WindowOpened and InitWeb turn the window's bounding
 * rect into screen-pixel coordinates for the view. OpenWeb rebuilds the view and loads a new
 * address, and closing the window destroys the view. Pages report back through WebEventCallback,
 * either as the string "success" or as a JSON object whose Tag picks an action. A flag and a
 * timestamp drop events while an error alert is up or for a few seconds after a jump. Static
 * setters hold the button labels, offsets and shown objects for the next dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

//=================================================================
//
// WebViewのDialog
//
//=================================================================
public class CMDWebWindow : CommonDialog
{
	

	#region メンバー変数
	/// <summary>
	/// Optional title object; Awake reads its GameStringsFont into dialogText, which Show fills
	/// with the static title.
	/// </summary>
	[SerializeField]
	private GameObject dialogTitle = null;
	private GameStringsFont dialogText = null;
	
	public const string isName = "CMDWebWindow";
	/// <summary>
	/// Static, so it can be set before the dialog exists; WindowOpened loads it, and OpenWeb
	/// overwrites it only when given a non-empty address.
	/// </summary>
	static public string url = "https://www.google.co.jp/";
	static public string title = "ガチャ履歴";
	/// <summary>
	/// Address last loaded into the view; Link events replace it and WebRetry reloads whatever it
	/// holds.
	/// </summary>
	static public string GachaUrl = string.Empty;
	
	/// <summary>
	/// True while the ErrorDialog alert is shown; every non-empty event is dropped until the
	/// alert's callback clears it.
	/// </summary>
	private bool BlockEventCallback = false;
	/// <summary>
	/// Time.time before which events are ignored; e.g. a WebBrowser event at Time.time 10 with no
	/// Time key sets 13.
	/// </summary>
	private float blockTime = 0;
	private bool m_IsOpenedWeb = false;

	/// <summary>
	/// Static, so the value chosen before opening reaches Awake, which passes it to ChangeButton.
	/// </summary>
	private static bool useCloseButton_ = true;
	/// <summary>
	/// One-shot: ChangeButton resets it to false after applying it, so each opening that wants it
	/// must set it again.
	/// </summary>
	private static bool useOKButton_ = false;

	static public bool UseCloseButton
	{
		get
		{
			return useCloseButton_;
		}
		set
		{
			useCloseButton_ = value;
		}
	}

	static public bool UseOKButton
	{
		get
		{
			return useOKButton_;
		}
		set
		{
			useOKButton_ = value;
		}
	}

	/// <summary>
	/// When set, it is passed to the next OpenWebView instead of WebEventCallback and cleared right
	/// after; WindowClosed also clears it.
	/// </summary>
	protected NpWebViewController.WebViewDelegate ActWebEventCallback = null;

	public bool bIsSpecialGacha	= false;

	// Use this for initialization
	protected override void WindowOpened()
	{
		// Creates the native view, sizes it over the window and loads url; the 20,70,280,340 rect
		// applies when no window sprite exists.
		Debug.Log("WindowOpened");
		base.WindowOpened();
		
		NpWebViewController.WebViewInit();
		
		float x = 20;
		float y = 70;
		float w = 280;
		float h = 340;
		
		if (null != exsbWindow)
		{
			Rect rect = exsbWindow.boundingRect;
			// The screen size is cast to float so the ratio of the two int sizes keeps its
			// fractions; on a full-screen camera it is 1.
			float yRtio = (float)Screen.height / GUIManager.Instance.camera.pixelHeight;
			float xRatio = (float)Screen.width / GUIManager.Instance.camera.pixelWidth;
			
			Vector3 pos = exsbWindow.transform.position;
			
			// The object's own sprite is trimmed by fixed margins (20 off each x side, 98 off
			// yMin, 146 off yMax) before its corners go through the GUI camera.
			if(!m_IsUseCustomExsb)
			{
				rect.xMin += 20;
				rect.xMax -= 20;
				rect.yMin += 98;
				rect.yMax -= 146;

				Vector3 posMin = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMin,rect.yMin,0));
				Vector3 posMax = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMax,rect.yMax,0));

				// Camera pixels are scaled to screen pixels; e.g. a camera 640 pixels high on a
				// 1280-pixel screen doubles y and h.
				x = posMin.x * xRatio;
				y = posMin.y * yRtio;
				w = (posMax.x - posMin.x) * xRatio;
				h = (posMax.y - posMin.y) * yRtio;
			}
			else
			{
				// A serialized sprite is not trimmed; its rect is shifted by minus its local y
				// position instead.
				rect.y -= exsbWindow.transform.localPosition.y;
				Vector3 posMin = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMin,rect.yMin,0));
				Vector3 posMax = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMax,rect.yMax,0));
				x = posMin.x * xRatio;
				y = posMin.y * yRtio;
				w = (posMax.x - posMin.x) * xRatio;
				h = (posMax.y - posMin.y) * yRtio;
				
				Debug.Log("WebViewRectSize_custom("+x+","+y+","+w+","+h+")");
				Debug.Log("WebViewRectSize_custom("+rect+")");
			}
		}

		// Special gacha moves the view up the y axis by 9% of its height and keeps 91% of it; e.g.
		// h 340 gives y + 30.6 and height 309.4.
		if(!bIsSpecialGacha)
		{
			NpWebViewController.WebViewRectSize(x,y,w,h);
		}
		else
		{
			// ガチャだけボタン分小さく見えるように補正
			NpWebViewController.WebViewRectSize(x,y+(h * 0.09f),w,(h * 0.91f));
		}
		
		// The header is signed for the same url that is loaded, so both must change together.
		string header = NpOAuthController.genereateOAuthRequestHeaderString("GET", url );
		GachaUrl = url;

		// A callback supplied by a subclass is used once and cleared, so later loads fall back to
		// WebEventCallback unless it is set again.
		if(ActWebEventCallback != null)
		{
			NpWebViewController.OpenWebView(GachaUrl,header, null, ActWebEventCallback);
			ActWebEventCallback = null;
		}
		else
		{
			NpWebViewController.OpenWebView(GachaUrl,header, null, WebEventCallback);
		}
		// This first load passes false to IsBoundWebView, where OpenWeb passes true.
		NpWebViewController.IsBoundWebView(false);
		NpWebViewController.IsScrollWebView(true);
	}
	
	private void onResume()
	{
		Debug.Log("onResume");
		// Reloads only while the view is initialized, so a resume after CloseWeb does nothing.
		if(NpWebViewController.IsInitialized() == true)
		{
			NpWebViewController.ReLoadWebView();
		}
	}

	//WebViewClose
	public void CloseWeb()
	{
		// Clears the cache, then closes and destroys the view, in that order, and marks it not
		// opened; InitWeb and Btn_Next rely on this teardown before a new view is created.
		NpWebViewController.RemoveAllChache();						//JSキャッシュ削除
		NpWebViewController.CloseWebView();
		NpWebViewController.WebViewDestory();
		m_IsOpenedWeb = false;
	}
	
	//WebView初期化
	public void InitWeb()
	{
		// Tears down the previous native view, while one is initialized, before a fresh init.
		if(NpWebViewController.IsInitialized())
			CloseWeb();

		// Repeats WindowOpened's sizing but loads nothing; OpenWeb loads the page afterwards.
		NpWebViewController.WebViewInit();
		
		float x = 20;
		float y = 70;
		float w = 280;
		float h = 340;
		
		if (null != exsbWindow)
		{
			Rect rect = exsbWindow.boundingRect;
			float yRtio = (float)Screen.height / GUIManager.Instance.camera.pixelHeight;
			float xRatio = (float)Screen.width / GUIManager.Instance.camera.pixelWidth;
			
			Vector3 pos = exsbWindow.transform.position;
			
			// Same margins and conversion as WindowOpened; a change to one has to be made in the
			// other to keep both views in the same place.
			if(!m_IsUseCustomExsb)
			{
				rect.xMin += 20;
				rect.xMax -= 20;
				rect.yMin += 98;
				rect.yMax -= 146;
				
				Vector3 posMin = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMin,rect.yMin,0));
				Vector3 posMax = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMax,rect.yMax,0));
				
				x = posMin.x * xRatio;
				y = posMin.y * yRtio;
				w = (posMax.x - posMin.x) * xRatio;
				h = (posMax.y - posMin.y) * yRtio;
			}
			else
			{
				rect.y -= exsbWindow.transform.localPosition.y;
				Vector3 posMin = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMin,rect.yMin,0));
				Vector3 posMax = GUIManager.Instance.camera.WorldToScreenPoint(new Vector3(rect.xMax,rect.yMax,0));
				x = posMin.x * xRatio;
				y = posMin.y * yRtio;
				w = (posMax.x - posMin.x) * xRatio;
				h = (posMax.y - posMin.y) * yRtio;
				
				Debug.Log("WebViewRectSize_custom("+x+","+y+","+w+","+h+")");
				Debug.Log("WebViewRectSize_custom("+rect+")");
			}
		}

		if(!bIsSpecialGacha)
		{
			NpWebViewController.WebViewRectSize(x,y,w,h);
		}
		else
		{
			// ガチャだけボタン分小さく見えるように補正
			NpWebViewController.WebViewRectSize(x,y+(h * 0.09f),w,(h * 0.91f));
		}
	}

	//WebViewOpen
	public void OpenWeb(string newURL = "")
	{
		// Rebuilds the view through InitWeb before loading; an empty newURL keeps the previous
		// static url.
		Debug.Log("OpenWeb");
		InitWeb();
		if(0 < newURL.Length)
			url = newURL;

		string header = NpOAuthController.genereateOAuthRequestHeaderString("GET", url);
		GachaUrl = url;

		if(ActWebEventCallback != null)
		{
			NpWebViewController.OpenWebView(GachaUrl,header, null, ActWebEventCallback);
			ActWebEventCallback = null;
		}
		else
		{
			NpWebViewController.OpenWebView(GachaUrl,header, null, WebEventCallback);
		}
		NpWebViewController.IsBoundWebView(true);
		NpWebViewController.IsScrollWebView(true);
		// Set only here and cleared only by CloseWeb.
		m_IsOpenedWeb = true;
	}

	public void WebEventCallback(string webEvent)
	{
		// Empty input and blocked periods are dropped, "success" stops the retry loop, and any
		// other text is parsed as a flat string-to-string JSON object whose Tag selects the
		// action.
		Debug.Log("WebEvent:" + webEvent);
		if( (webEvent == null) || (0 >= webEvent.Length))
		{
			Debug.Log("WebView Low String:" + webEvent);
			return;
		}
		
		//遅延ブロック
		if(BlockEventCallback == true)
		{
			Debug.Log("WebView Blocked");
			return;
		}
		
		//遅延ブロック
		if(blockTime > Time.time)
		{
			Debug.Log("WebView BlockTime:" + blockTime + "/" + Time.time);
			return;
		}

		// 共通イベント
		switch(webEvent)
		{
		// Setting webRetry false ends a running WebRetry loop after its current 5-second wait.
		case "success":
			Debug.Log("WebView Success");
			webRetry = false;
			return;
		}
		
		// JSON
		Dictionary<string,string> json = JsonReader.Deserialize<Dictionary<string,string>>(webEvent);
		
		//遅延タイマー
		float blockTimer = 0;
		
		//遅延ブロック
		if(json == null)
		{
			// Text that JsonReader turns into null is logged and ignored.
			Debug.Log("WebView JsonData Error");
			return;
		}

		//SE
		if(json.ContainsKey("Se"))
		{
			// Se is an integer sound id cast to the enum and played before Tag is checked, so it
			// sounds even when Tag is missing or unknown.
			GameSoundManager.Instance.playSE((GameSoundManager._SOUND_SE)(int.Parse(json["Se"])));
		}
		
		if(!json.ContainsKey("Tag"))
		{
			Debug.Log("WebView Not Tag");
			return;
		}

		// Tags not listed here fall through with no action.
		switch(json["Tag"])
		{
		//失敗Web
		case "Error":
		{ 
			if (!json.ContainsKey("Code"))
			{
				Debug.Log("Error Param None");
				break;
			}
			string _code = json["Code"];
			Debug.Log("Code:" + _code);
			// A second Error while the loop runs starts a coroutine that exits at once, because
			// retrying is already set.
			StartCoroutine("WebRetry");
			break;
		}
		//エラー表示
		case "ErrorDialog":
			if(!json.ContainsKey("Msg"))
			{
				Debug.Log("Error Param None");
				break;
			}
			// The view is hidden and events are blocked until the alert's close callback restores
			// both.
			BlockEventCallback = true;
			NpWebViewController.IsHiddenWebView(true);
			CMDConnectAlert.SetAlertText(string.Empty, json["Msg"], string.Empty, CMDConnectAlert.BUTTON_TYPE.CLOSE, "リトライする");
			GUIMain.ShowCommonDialog((int x) => { 
				BlockEventCallback = false;
				NpWebViewController.IsHiddenWebView(false);
			}, "CMDConnectAlert", true);
			break;
		//Webへ移動
		case "WebBrowser":
			Debug.Log("WebBrowser");
			if (!json.ContainsKey("Url"))
			{
				Debug.Log("Error Param None");
				break;
			}
			
			//ブロック時間
			blockTimer = 3;
			// Time overrides the 3-second default; e.g. "1.5" blocks events until Time.time + 1.5.
			if(json.ContainsKey("Time"))
			{
				blockTimer = float.Parse(json["Time"]);
			}
			blockTime = Time.time + blockTimer;

			// Opens the address through NpURLController rather than inside the view.
			NpURLController.OpenUrl(json["Url"]);
			break;
		//メール起動
		case "Mail":
			Debug.Log("Mail");
			
			//ブロック時間
			blockTimer = 3;
			if(json.ContainsKey("Time"))
			{
				blockTimer = float.Parse(json["Time"]);
			}
			blockTime = Time.time + blockTimer;
			
			// Each mail field stays empty when its key (To, Title, MainText) is absent.
			string address = string.Empty;
			string mailTitle = string.Empty;
			string mainText = string.Empty;
			
			if (json.ContainsKey("To"))
			{
				address = json["To"];
			}
			
			if (json.ContainsKey("Title"))
			{
				mailTitle = json["Title"];
			}
			
			if (json.ContainsKey("MainText"))
			{
				mainText = json["MainText"];
			}

			NpSendMailController.OpenMailForm(address, mailTitle, mainText, null);
			break;
		//リンク先に指定されたWebViewを表示
		case "Link":
			if (!json.ContainsKey("Url"))
			{
				Debug.Log("Error Param None");
				break;
			}
			
			// Re-arms retrying, so an Error after this link reloads the new page until it reports
			// success.
			webRetry = true;
			Debug.Log("Link");
			
			//ブロック時間
			blockTimer = 3;
			if(json.ContainsKey("Time"))
			{
				blockTimer = float.Parse(json["Time"]);
			}
			blockTime = Time.time + blockTimer;
			
			// Url is taken as relative and gets the API base path in front; this load passes null
			// as the callback.
			GachaUrl = APIAgent.Instance.GetUrlBasePath() + json["Url"];
			
			string header = NpOAuthController.genereateOAuthRequestHeaderString("GET", GachaUrl );
			NpWebViewController.OpenWebView(GachaUrl,header, null, null);
			break;
		}
	}
	
	/// <summary>
	/// Guards WebRetry so that only one reload loop runs at a time.
	/// </summary>
	private bool retrying = false;
	/// <summary>
	/// Cleared by a "success" event and set again by a Link event.
	/// </summary>
	private bool webRetry = true; //エラー時W-Web再取得
	
	/// <summary>
	/// Reloads GachaUrl with a fresh OAuth header every 5 seconds while webRetry stays true.
	/// </summary>
	IEnumerator WebRetry()
	{
		if (retrying)
			yield break;
		
		Debug.Log("WebRetry()");
		
		retrying = true;
		
		// If webRetry is already false, the body never runs and the coroutine ends at once.
		while (webRetry)
		{
			yield return new WaitForSeconds(5);
			
			Debug.Log("WebRetry_ReLoad!()");
			
			string header = NpOAuthController.genereateOAuthRequestHeaderString("GET", GachaUrl );
			NpWebViewController.OpenWebView(GachaUrl,header, null, null);
		}
		
		retrying = false;
	}
	
	protected override void WindowCloseStart()
	{
		base.WindowCloseStart();
		
		// The view is torn down when closing starts, not when the close finishes.
		NpWebViewController.CloseWebView();
		NpWebViewController.WebViewDestory();
	}
	
	protected override void WindowClosed()
	{
		base.WindowClosed();
		// Prevents a subclass callback from carrying over to a later opening.
		ActWebEventCallback = null;
		Debug.Log("WindowClosed");
	}
	
	void OnDestroy()
	{
		// Clears the static list so a later dialog does not pick up these objects.
		base.OnDestroy();

		//ShowObjectsのクリア
		_showObjects = null;
	}
	#endregion



	#region WindowCommon
	static private float _alertTextOfsX = 0;
	static private float _alertTextOfsY = 0;

	static private float _additionHeight = 0;

	static private string _buttonStr_0;
	static private string _buttonStr_1;
	static private string _buttonStr_2;
	static private string _buttonStr_3;
	
	static private List<CMDShowObject> _showObjects = null;

	static private string _alertString = string.Empty;
	public static void SetAlertText(string s)
	{
		// Resets every other static layout setting to its default, so it must be called before
		// SetButtonFonts, SetTextOffset and the other setters or it undoes them.
		_alertString = s;
		
		//高さの初期化
		_additionHeight = 0;
		
		//文字列の初期化
		_buttonStr_0 = "YES";
		_buttonStr_1 = "NO";
		_buttonStr_2 = "CANCEL";
		_buttonStr_3 = string.Empty;
		
		_alertTextOfsX = 0;
		_alertTextOfsY = 0;

		//ShowObjectsのクリア
		_showObjects = null;
	}

	/// <summary>
	/// 追加高さを設定する
	/// </summary>
	public static void SetAddHeight(float add)
	{
		_additionHeight = add;
	}
	
	/// <summary>
	/// 座標マイナスオフセットを設定する
	/// </summary>
	public static void SetTextOffset( float ofsX, float ofsY )
	{
		_alertTextOfsX = ofsX;
		_alertTextOfsY = ofsY;
	}
	
	/// <summary>
	/// ボタンのフォントを設定する
	/// </summary>
	public static void SetButtonFonts(string buttonStr_0 = "YES", string buttonStr_1 = "NO", string buttonStr_2 = "CANCEL", string buttonStr_3 = "")
	{
		_buttonStr_0 = buttonStr_0;
		_buttonStr_1 = buttonStr_1;
		_buttonStr_2 = buttonStr_2;
		_buttonStr_3 = buttonStr_3;
	}
	
	/// <summary>
	/// 表示オブジェクトの登録
	/// </summary>
	public static void SetShowObjects(List<CMDShowObject> obj)
	{
		// Keeps the caller's list itself; it is cleared again by SetAlertText and OnDestroy.
		_showObjects = obj;
	}

	private exSpriteFont AlertText = null;
	private Transform tmAlertText = null;
	private Vector3 posAlertText;
	
	private exSpriteBorder btnIDX0 = null;
	private Transform tmBtnIDX0 = null;
	private Vector3 posBtnIDX0;
	
	private exSpriteBorder btnIDX1 = null;
	private Transform tmBtnIDX1 = null;
	private Vector3 posBtnIDX1;
	
	private exSpriteBorder btnIDX2 = null;
	private Transform tmBtnIDX2 = null;
	private Vector3 posBtnIDX2;

	private exSpriteBorder btnIDX3 = null;
	private Transform tmBtnIDX3 = null;
	private Vector3 posBtnIDX3;

	[SerializeField]
	private exSpriteFont btnIDX0_Text;

	private exSpriteFont btnIDX1_Text;

	private exSpriteFont btnIDX2_Text;
	
	private exSpriteFont btnIDX3_Text;
	
	private List<GameObject> showObjs;
	/// <summary>
	/// While true, Update activates showObjs once neither the show nor the hide animation is
	/// running.
	/// </summary>
	bool needShow = false;

	//静的にしておく
	static private int pushedBtnIdx;
	
	public static int GetBtnIDX()
	{
		return pushedBtnIdx;
	}
	
	#endregion

	Vector2 showOfs = new Vector2(0,0);    // 表示座標
	Vector2 hideOfs = new Vector2(4000,0); // 退避座標
	
	Vector3 v3Tmp = new Vector3(0,0,0);

	[SerializeField]
	protected exSpriteBorder exsbWindow = null;
	bool m_IsUseCustomExsb = false;

	[SerializeField]
	private bool useDefaultButton = false;

	protected override void Awake()
	{
		// exsbWindow is chosen before base.Awake, and the button style is applied after it.
		if(null != dialogTitle)
		{
			dialogText = dialogTitle.GetComponent<GameStringsFont>();
		}
		
		if (null == exsbWindow)
		{
			exsbWindow = gameObject.GetComponent<exSpriteBorder>();
			m_IsUseCustomExsb = false;
		}
		else
		{
			m_IsUseCustomExsb = true;
		}
		
		base.Awake();
		
		ChangeButton(UseCloseButton);
	}

	protected void ChangeButton(bool _useCloseButton){
		
		// Stores the choice statically; unless useDefaultButton is set, it restyles BTN_IDX0 as
		// close or next, hides BTN_IDX1 and BTN_TEXT, and, when UseOKButton is set, shows those
		// two instead of BTN_IDX0 and resets the flag.
		UseCloseButton =_useCloseButton;

		if (useDefaultButton)
			return;

		GameObject okButton = null;
		GameObject closeButton = null;
		exSpriteFont buttonText = null;

		foreach (Transform child in transform) {
			if (child.name == "BTN_IDX0")
			{
				okButton = child.gameObject;
				exSprite okButtonSprite = child.gameObject.GetComponent<exSprite>();
				if (okButtonSprite != null) {

					string spriteName; 
					if (UseCloseButton) {
						spriteName = "CommonUI01_btn_close_l";
					}else{
						spriteName = "CommonUI01_btn_next";
					}

					Ex2DUtil.ChangeSpriteExSprite(okButtonSprite, spriteName);
				}
			}
			else if (child.name == "BTN_IDX1")
			{
				closeButton = child.gameObject;
				closeButton.SetActive(false);
			}
			else if (child.name == "BTN_TEXT")
			{
				buttonText = child.gameObject.GetComponent<exSpriteFont>();
				buttonText.gameObject.SetActive(false);
			}
		}

		if (UseOKButton) {
			okButton.SetActive(false);
			closeButton.SetActive(true);
			buttonText.gameObject.SetActive(true);
			UseOKButton = false;
		}
	}

	/// <summary>
	/// ボタンのコールバックを作成する前に呼ばれる初期化
	/// </summary>
	protected override void InitChild(Transform tm)
	{
		base.InitChild(tm);
	}

	public override void Show(Action<int> f, float sizeX = 0, float sizeY = 0, float aT = 0.3f)
	{
		// The static title is written before base.Show and the first button label after it.
		if(null != dialogText)
		{
			dialogText.text = title;
		}

		//親処理
		base.Show(f, sizeX, sizeY, aT);

		if(null != btnIDX0_Text)
		{
			btnIDX0_Text.text = _buttonStr_0;
		}
	}

	protected override void Update()
	{
		base.Update();
		// Polls the native view every frame.
		NpWebViewController.UpdateCheck();

		if(startShow == false && endShow == false && needShow == true)
		{
			for(int i=0; i<showObjs.Count; i++){
				showObjs[i].SetActiveRecursively(true);
			}
			needShow = false;
	
		}
	}
	
	public override void ClosePanel(bool animation = true)
	{
		// Destroys every object in showObjs after the base close starts and drops the list.
		base.ClosePanel(animation);
		
		if(showObjs != null)
		{
			for(int i=0; i<showObjs.Count; i++)
			{
				Destroy(showObjs[i]);
			}
		}
		showObjs = null;
		
	}
}
