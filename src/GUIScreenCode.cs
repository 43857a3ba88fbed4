/*
 * Lets the player type a serial code on the on-screen keyboard and submit it to the server. Each
 * frame, Update polls the keyboard, caches its text and copies that text into the V_SERIAL label
 * on the frame the keyboard closes. A barrier object is shown while the keyboard is open. The send
 * button submits the cached text, and the result callbacks show a success or a failure dialog.
 */
using UnityEngine;

public class GUIScreenCode : GUIScreen
{
	public static GUIScreenCode instance;

	
	private	GameStringsFont				V_SERIAL;		///< キーボードの入力文字列

	private GameObject					goBarrier;		///< キーボードバリア.

	/// <summary>
	/// Keyboard state from the previous frame, used to detect the frame on which the keyboard
	/// closes.
	/// </summary>
	private bool						m_bKeyboardOpenPrev = false;
	private bool						m_bIsEmptyText      = false;
	/// <summary>
	/// Latest keyboard text, refreshed every frame and sent as it is by But_SendSerial.
	/// </summary>
	private string						m_pTextCache        = string.Empty;
	
	//------------------------------
	//		初期化処理（一度しか呼ばれない）
	//------------------------------
	protected override void Awake()
	{
		instance = this;

		base.Awake();
		
		foreach( Transform child in this.transform ) 
		{
			if( child.name == "_BARRIER" ) {
				goBarrier = child.gameObject;
			}

			if( child.name == "Footer" ) {
				V_SERIAL	= child.FindChild( "V_SERIAL" ).GetComponent<GameStringsFont>();
				if( V_SERIAL != null ) {
					V_SERIAL.text	= string.Empty;
				}
			}
		}

		// キーボードの初期化.
		InputAssist.InitKeyBoard( string.Empty );
	}

    //--------------------------------
    //		GUi画面が表示状態になった
    //--------------------------------
    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    //-------------------------------
    //	非表示時の処理
    //------------------------------- 
    public override void HideGUI()
    {
        base.HideGUI();
    }

    //------------------------------
    //		更新処理
    //------------------------------
	protected override void Update()
	{
		base.Update();
		// キーボードの処理
		this.ProcessKeyboard();
	}


	//------------------------------------
	//	キーボードの処理
	//------------------------------------
	private void ProcessKeyboard() {

		// キーボードを更新.
		InputAssist.UpdateKeyBoard();

		// 入力された文字列を取得.
		m_pTextCache = InputAssist.GetKeyBoardText();

		// 指定した文字列しか入ってない状態かを確認
		m_bIsEmptyText = false;
		// Text counts as empty when it contains only spaces. For example, "   " ends true, while "
		// A" turns false at the 'A'.
		m_bIsEmptyText = true;
		for( int ii=0; ii<m_pTextCache.Length; ii++ )
		{
			if(m_pTextCache[ii]!=' ')
			{
				m_bIsEmptyText = false;
				break;
			}
		}
		if( m_pTextCache == string.Empty ) {
			m_bIsEmptyText = true;
		}

		// キーボードを閉じた際にEdit Boxに入力された文字列をSerialに反映させる.
		if( !InputAssist.IsKeyBoardActive() && this.m_bKeyboardOpenPrev ) 
		{
			// Input made only of spaces clears the label instead of showing blanks.
			if( m_bIsEmptyText ) 
			{
				if( V_SERIAL != null ) {
					V_SERIAL.text	= string.Empty;
				}
			}
			else 
			{
				if( V_SERIAL != null ) {
					V_SERIAL.text	= m_pTextCache;
				}
			}
		}
		
		// Must run after the close check; otherwise the previous-frame value would already be
		// overwritten.
		if( InputAssist.IsKeyBoardActive() ) {
			this.m_bKeyboardOpenPrev = true;
		} else {
			this.m_bKeyboardOpenPrev = false;
		}
		// The barrier is active exactly while the keyboard is active.
		if( goBarrier != null ) 
		{
			if( InputAssist.IsKeyBoardActive() ) {
				goBarrier.SetActive( true );
			} else {
				goBarrier.SetActive( false );
			}
		}

	}

	
	//------------------------------
	//
	//		リスナー群
	//
	//------------------------------
	//------------------------------------
	//	キーボードオープンボタン
	//------------------------------------
	public	void	But_OpenKeyboard()
	{
		InputAssist.OpenKeyBoard( false, string.Empty );
	}

	//------------------------------
	//	確定ボタン
	//------------------------------
	public void But_SendSerial(){

        APIAccessParameter apiAccessParameter = new APIAccessParameter();
        // Sends the cached keyboard text, not the V_SERIAL label text.
        apiAccessParameter.m_oStrPreRegisterCode = m_pTextCache;
        // The callback names must match the public methods below, because APIAgent looks them up
        // by these strings.
        APIAgent.Instance.Access(APIAccessId.SYSTEM_SEND_PRE_REGISTER_CODE, this, "serialOK", "serialFAIL",apiAccessParameter, false, false);
        
    }

	//------------------------------
	//	Serial成功時コールバック
	//------------------------------
	public	void	serialOK()
	{
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		GUIMain.ShowCommonDialog( null ,"CodeDialogOK", true);
	}

	//------------------------------
	//	Serial失敗時コールバック
	//------------------------------
	public	void	serialFAIL()
	{
		GUIMain.ShowCommonDialog(null ,"CodeDialogFAIL", true);
	}

}
