/*
 * General message dialog with body text and one of three button layouts. Initialize sets the text,
 * sizes the frames and the button row from the label height, labels the buttons for the chosen
 * type and stores two callbacks. ButtonSingle and ButtonDouble each request a close through
 * OnClick_BackButton and then run their own callback.
 */
using UnityEngine;
using System;

public class UIMessageDialog : UIDialog 
{
	public enum TYPE
	{
		SINGLE_OK,
		SINGLE_CLOSE,
		DOUBLE,
	}

	[SerializeField]
	private UISprite m_BG;

	[SerializeField]
	private UISprite m_BlackBg;

	[SerializeField]
	private UILabel m_BodyText;
	
	[SerializeField]
	private GameObject m_ButtonParent;

	[SerializeField]
	private GameObject m_SingleButtonOkObj;

	[SerializeField]
	private GameObject m_SingleButtonCloseObj;

	[SerializeField]
	private GameObject m_DoubleButtonOkObj;

	[SerializeField]
	private GameObject m_DoubleButtonCloseObj;

	private TYPE m_ButtonType;

	private System.Action m_SingleButtonCallback;
	private System.Action m_DoubleButtonCallback;

	private bool		   m_InputButtonOk;
	
	protected override void OnShown() {
		// ダイアログ表示後にやりたい処理の記載場所
		base.OnShown();
	}

	/// <summary>
	/// メッセージダイアログ（汎用）の設定処理
	/// </summary>
	/// <param name="Type">ボタン数(デフォルト『1ボタン(Ok)』)</param>
	/// <param name="BodyText">本文</param>
	/// <param name="SingleButtonText">1ボタン(Ok)時に表示するテキスト、省略時はDefault値が代入される</param>
	/// <param name="SingleButtonCallback">1ボタン(Ok)時に押下された時に実行するCallback処理</param>
	/// <param name="DoubleButtonText">Ok/Closeと別に表示するボタンのテキスト、省略時はDefault値が代入される</param>
	/// <param name="DoubleButtonCallback">Ok/Close以外のボタンを押下した時に実行するCallback処理</param>
	public void Initialize( TYPE Type, string BodyText, string SingleButtonText = null, Action SingleButtonCallback = null, string DoubleButtonText = null, Action DoubleButtonCallback = null )
	{
		// The sizing below reads the label height. A 100-unit body gives a 320 frame, a 180 black
		// panel and a button row at -45 - 50 = -95.
		m_BodyText.text = BodyText;

		// メッセージ枠とボタンの調整（上下が均等になるようにする）
		m_BG.height = m_BodyText.height + 220;
		m_BlackBg.height = m_BodyText.height + 80;
		int SetY = -45 - (m_BodyText.height / 2);		// ボタン種類ごとの差分吸収分のオフセット微調整
		Util.SetLocalY( m_ButtonParent.transform, SetY );

		string OkText = "OK!";
		string CloseText = "閉じる";
		// An explicit SingleButtonText always wins. Without one, SINGLE_CLOSE uses the close
		// wording and the other types keep "OK!". CloseText appears only in the DOUBLE layout.
		if( SingleButtonText != null ) {	// OKボタンテキスト指定有り -> 指定テキスト
			OkText = SingleButtonText;
		}
		else if( Type == TYPE.SINGLE_CLOSE ) {	// OKボタンテキスト指定無し＆CLOSEボタン表示のみ -> 「閉じる」
			OkText = "閉じる";
		}
		if( DoubleButtonText != null ) {
			CloseText = DoubleButtonText;
		}

		// ボタンタイプ別の設定
		m_ButtonType = Type;
		// Each case relabels its own buttons and hides the rest, but nothing here calls
		// SetActive(true). A button hidden by an earlier Initialize on this same dialog therefore
		// stays hidden.
		switch ( Type )
		{
			case TYPE.SINGLE_OK:
				m_SingleButtonOkObj.transform.FindChild("Text").gameObject.GetComponent<GameStringsFont>().text = OkText;
				m_SingleButtonCloseObj.SetActive( false );
				m_DoubleButtonOkObj.SetActive( false );
				m_DoubleButtonCloseObj.SetActive( false );
				break;
			case TYPE.SINGLE_CLOSE:
				m_SingleButtonCloseObj.transform.FindChild("Text").gameObject.GetComponent<GameStringsFont>().text = OkText;
				m_SingleButtonOkObj.SetActive( false );
				m_DoubleButtonOkObj.SetActive( false );
				m_DoubleButtonCloseObj.SetActive( false );
				break;
			case TYPE.DOUBLE:
				m_DoubleButtonOkObj.transform.FindChild("Text").gameObject.GetComponent<GameStringsFont>().text = OkText;
				m_DoubleButtonCloseObj.transform.FindChild("Text").gameObject.GetComponent<GameStringsFont>().text = CloseText;
				m_SingleButtonOkObj.SetActive( false );
				m_SingleButtonCloseObj.SetActive( false );
				break;
		}
		m_SingleButtonCallback = SingleButtonCallback;
		m_DoubleButtonCallback = DoubleButtonCallback;
	}
	
	/// <summary>
	/// 1ボタン時のボタン押下処理
	/// </summary>
	private void ButtonSingle()
	{
		// ダイアログを閉じる
		this.OnClick_BackButton();

		// 個別Callbackの実施
		if( m_SingleButtonCallback != null ) {
		    // This callback runs after the close request above, so anything it opens is requested
		    // after this dialog asked to close.
		    m_SingleButtonCallback();
		}
	}



	/// <summary>
	/// 2ボタン時のボタン押下処理（OK以外）
	/// </summary> 
	private void ButtonDouble()
	{
		// ダイアログを閉じる
		this.OnClick_BackButton();

		// 個別Callbackの実施
		if( m_DoubleButtonCallback != null ) {
		    m_DoubleButtonCallback();
		}
	}
}
