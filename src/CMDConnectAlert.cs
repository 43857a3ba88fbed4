/*
 * Drives a modal dialog for network errors. Callers store the title, message, error code, button
 * mode and sub-message mode in static fields through the static setters before Show runs. Show
 * then fills the labels and picks which buttons appear. It resizes the backdrop and shifts the
 * child objects by half the height change so the layout stays centred. It also raises every
 * renderer's sorting order. The two option flags are cleared after each Show, while the texts and
 * modes stay until the setters run again.
 */
using System;

using UnityEngine;

// 通信エラー用のモーダルダイアログ表示用のコントローラ
public class CMDConnectAlert : CommonDialog
{

	// テキストが何行だろうと、1行当たりの高さ
	private const int CHARACTER_HEIGHT = 28;
	// メッセージ枠を除くウィンドウの高さ
	private const int NON_MESSAGE_WINDOW_HEIGHT = 220;
	// メッセージ枠があるウィンドウの高さの最大値
	private const int MESSAGE_WINDOW_HEIGHT_MAX = 558;

	// 各SpriteFont
	[SerializeField]
	exSpriteFont exsfTitle;
	[SerializeField]
	exSpriteFont exsfMain;
	[SerializeField]
	private TextMesh exsfMain_Mesh;
	[SerializeField]
	GameStringsFont gsfSub;
	[SerializeField]
	exSpriteFont exsfErrorCode;
	[SerializeField]
	exSpriteFont exsfButtonFont;
	[SerializeField]
	exSpriteFont exsfRetryButtonFont;
	// ×ボタンObject
	[SerializeField]
	GameObject goClose;
	// 常時表示ボタンObject
	[SerializeField]
	GameObject goCommonBtn;
	// リトライボタンObject
	[SerializeField]
	GameObject goRetryBtn;
	// バックボタンで戻れないためにメインのウィンドウ自体を動かす
	[SerializeField]
	GameObject goMainWindow;
	// 注意点などを書くウィンドウ
	[SerializeField]
	GameObject goWaku;
	// 常時表示ボタンに表示するもの
	static BUTTON_TYPE buttonType;
	// 注意点のメッセージを表示するか
	static MESSAGE_SUB_TYPE messageSubType;
	// 常時表示ボタンのテキスト
	static string buttonText;

	/// <summary>
	/// These static values are shared by every instance and are read only in Show, so SetAlertText
	/// must run before the dialog is shown.
	/// </summary>
	static string				title;
	static string				main;
	static string				errorcode;
	/// <summary>
	/// Both flags are reset to false at the end of Show, so each one affects only the next Show.
	/// </summary>
	static bool					m_adjustHeight;
	static bool					m_useTextMesh;

	public enum BUTTON_TYPE{
		NONE,
		CLOSE,
		TEXT,
		SUPPORT,
		QUIT,
	}

	public enum MESSAGE_SUB_TYPE{
		NONE,
		NORMAL,
		QUIT,
	}

	/// <summary>
	/// Awake sets this to the newest dialog and OnDestroy clears it to null.
	/// </summary>
	public static CMDConnectAlert instance = null;

	protected override void Awake(){
		instance =  this;
		// 継承
		base.Awake();
	}

	// コンポーネント破棄のタイミング
	void OnDestroy()
	{
		// 継承
		base.OnDestroy();

		// 自身をnullに
		instance = null;
	}


	// ダイアログに表示するテキスト
	public static void SetAlertText( string t, string m,  string e, BUTTON_TYPE type, string button = "リトライする", MESSAGE_SUB_TYPE msType = MESSAGE_SUB_TYPE.NONE ){
		title		= t; 
		main		= m; 
		errorcode	= e;
		buttonText	= button;
		buttonType	= type;
		messageSubType = msType;
	}

	public static void SetAdjustHeight( bool _adjust ){
		m_adjustHeight = _adjust;
	}

	public static void SetUseTextMesh( bool _enable ){
		m_useTextMesh = _enable;
	}




	/* ------------------------------------------------------------------------------------
	 * オーバーライド
	 * ------------------------------------------------------------------------------------ */

	protected override void InitChild(Transform tran)
	{
		// 継承
		base.InitChild(tran);
	}


	// 表示するPanelを決める
	public override void Show( Action<int> f, float sizeX, float sizeY, float aT )
	{
		// 継承
		base.Show(f, sizeX, sizeY, aT);

		// ロード画面が出ていたら表示が見にくくなるので消す
		NpIndicatorViewController.RemoveIndicator();

		exsfButtonFont.text = buttonText;
		exsfTitle.text		= title;
		exsfMain.text		= main;
		exsfMain_Mesh.text	= main;

		// The retry button starts hidden on every Show, and only the QUIT case turns it back on.
		goRetryBtn.SetActive( false );

		switch( buttonType ) {
			case BUTTON_TYPE.NONE:
				goClose.SetActive( false );			// ×をFalse
				goCommonBtn.SetActive( false );		// ボタン無し
				break;
			case BUTTON_TYPE.CLOSE:
				goClose.SetActive( true );			// ×をTrue
				goCommonBtn.SetActive( false );		// ボタン無し
				break;
			case BUTTON_TYPE.TEXT:
				goClose.SetActive( false );			// ×をFalse
				goCommonBtn.SetActive( true );		// ボタンあり
				break;
			case BUTTON_TYPE.SUPPORT:
				goClose.SetActive( true );			// ×をTrue
				goCommonBtn.SetActive( true );		// ボタンあり
				// When two buttons show at once they are placed side by side at x = +120 and -120.
				// The other cases leave x positions as they are.
				Util.SetLocalX( goClose.transform, 120 );
				Util.SetLocalX( goCommonBtn.transform, -120 );
				break;
			case BUTTON_TYPE.QUIT:
				goClose.SetActive( false );
				goRetryBtn.SetActive( true );
				exsfRetryButtonFont.text	= "リトライ";
				goCommonBtn.SetActive( true );
				Util.SetLocalX( goRetryBtn.transform, 120 );
				Util.SetLocalX( goCommonBtn.transform, -120 );
				break;
		}

		// Exactly one of the two main-text renderers is active, picked by the flag from
		// SetUseTextMesh.
		exsfMain.gameObject.SetActive(		!m_useTextMesh );
		exsfMain_Mesh.gameObject.SetActive(	 m_useTextMesh );
        
		// エラーコードが無ければ空白に
		if(errorcode == null || errorcode.Length == 0) {
			exsfErrorCode.text = string.Empty;

			//大きさ調整
			const float defaultHeight = 295.0f;
			// Without height adjustment the backdrop is still set to this fixed height.
			float window_height = defaultHeight;

			if( m_adjustHeight )
			{
				// 指定した文字数で改行する
				main = Misc.AdjustReturnLineFeed( main, 20 , -1 );
				// 現在の改行区切りの文字数を取得する
				int textHeight = System.Array.FindAll( main.ToCharArray(), x => x=='\n' ).Length + 1;
				// バックグランドのサイズを計算して元の位置に戻して移動させて上下左右が中央になるようにする
				window_height = Mathf.Min( CHARACTER_HEIGHT*textHeight+NON_MESSAGE_WINDOW_HEIGHT, MESSAGE_WINDOW_HEIGHT_MAX );

				exsfMain.text		= main;
				exsfMain_Mesh.text	= main;
			}

			// バックグラウンドのサイズを変えて
			GameObject go = this.gameObject;
			exSpriteBorder esb = go.GetComponent<exSpriteBorder>();
			// Shift is half the change from the current height. For example, going from 400 to 304
			// gives 48, which moves the buttons up 48 and the main window down 48.
			float shift = (esb.height-window_height)/2;

			esb.height	= window_height;
			// その上下のオブジェクトを移動させることでバックドロップの上下左右を中心にする
			Util.SetLocalY( goClose.transform, goClose.transform.localPosition.y + shift );
			Util.SetLocalY( goCommonBtn.transform, goCommonBtn.transform.localPosition.y + shift );
			Util.SetLocalY( goMainWindow.transform, goMainWindow.transform.localPosition.y - shift );
		}
		else
		{
			// When an error code is present, the backdrop keeps its current size and nothing is
			// moved.
			exsfErrorCode.text = "エラー:" + errorcode;
		}

		if( messageSubType == MESSAGE_SUB_TYPE.NONE ){
			goWaku.SetActive(false);
			gsfSub.text				= string.Empty;
		}
		else{
			// Any sub-message mode hides the error code and replaces the main text with a fixed
			// message.
			exsfErrorCode.text = string.Empty;
			// 決められた文章を表示
			exsfMain.text = Misc.AdjustReturnKeyWord("通信エラーが発生しました｜通信環境の良いところで｜再度アクセスしてください");
			gsfSub.text = Misc.AdjustReturnKeyWord("※Wi-Fi環境で繋がりにくい場合は通信設定を｜接続し直すかLTEか3Gで接続してください");
			goWaku.SetActive(true);
			// 終了 エラー ダイアログのサイズ変更
			if( messageSubType == MESSAGE_SUB_TYPE.QUIT ){
				gsfSub.text = Misc.AdjustReturnKeyWord("　　<color=#FF0000>以下の「解決方法」もお試しください</color>｜｜①一度アプリを落としていただいてから｜通信環境の良い所でアプリを再起動してください｜｜②①で解消しない場合は端末を再起動してから｜通信環境の良い所でアプリを再起動してください");
				// ウィンドウサイズを中央に置く
				exSpriteBorder esb = goWaku.GetComponent<exSpriteBorder>();
				esb.height = 280.0f;

				const float defaultHeight = 558.0f;
				float window_height = defaultHeight;

				esb = gameObject.GetComponent<exSpriteBorder>();
				// The sign here is reversed from the earlier block because the window grows to
				// 558, so the buttons and error code move down and the main window moves up. The
				// retry button's Y comes from the close button's position.
				float shift = ( window_height - esb.height )/2;
				esb.height = window_height;
				Util.SetLocalY( goRetryBtn.transform, goClose.transform.localPosition.y - shift );
				Util.SetLocalY( goCommonBtn.transform, goCommonBtn.transform.localPosition.y - shift );
				Util.SetLocalY( exsfErrorCode.gameObject.transform, exsfErrorCode.gameObject.transform.localPosition.y - shift );
				Util.SetLocalY( goMainWindow.transform, goMainWindow.transform.localPosition.y + shift );
			}
		}

		m_adjustHeight = false;
		m_useTextMesh = false;

		//ダイアログのランク調整
		if( gameObject.renderer != null ){
			// Sorting order 2000 is applied to this object and, with the true argument, to every
			// child MeshRenderer, including inactive ones.
			gameObject.renderer.sortingOrder = 2000;
		}

		MeshRenderer[] mrs = this.transform.GetComponentsInChildren< MeshRenderer >( true );
		foreach( MeshRenderer mr in mrs ){
			mr.sortingOrder = 2000;
		}
	}


	private void RetryBtnCallBack(){
		ClosePanel(true);
	}

	/// <summary>
	/// SUPPORT opens the support URL and QUIT exits the app, and neither closes the dialog. The
	/// NONE, CLOSE and TEXT modes close the dialog.
	/// </summary>
	private void CommonBtnCallBack(){
		if( buttonType == BUTTON_TYPE.SUPPORT ){
			NpURLController.OpenUrl(masterDataManager.Instance.userTemporary.m_oStrCompassSupoortUrl);
		}else if( buttonType == BUTTON_TYPE.QUIT ){
			NpDeviceInfoController.DeviceExit();
		}else{
			ClosePanel(true);
		}
	}

	protected override void Update(){
		// 継承
		base.Update();
	}
}
