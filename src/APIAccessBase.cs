/*
 * Holds the state of one API access: a target Component and the names of its success and error
 * callback methods. SetAccess stores them and points the end callback at the error name.
 * SetCallbackForSuccess can switch it to the success name and clear the retry count.
 * CallbackForClient then invokes whichever name is current on the client through SendMessage.
 * SetDialog builds the connection-error alert, choosing its buttons from the error code (via
 * APIAccessCheckError) and a retry counter. Reset drops the client and names.
 */
using UnityEngine;
using System.Collections;
public class APIAccessBase
{
	//////////////////////////////////////////////////////
	protected Component m_oClient = null;
	/// <summary>
	/// These are method names, not delegates: CallbackForClient invokes them by name on m_oClient's
	/// GameObject through SendMessage.
	/// </summary>
	protected string m_strCallbackForSuccess = null;
	protected string m_strCallbackForError = null;
	/// <summary>
	/// The name CallbackForClient actually sends; SetCallbackForError and SetCallbackForSuccess
	/// copy one of the two names above into it, and Reset sets it to null.
	/// </summary>
	protected string m_strCallbackForEnd = null;
	//////////////////////////////////////////////////////

	//リトライ回数制限
	public static readonly int	RETRY_LIMIT = 3;
	
	//アプリを終了ボタンテキスト
	public static readonly string QUIT_BUTON_STR = "アプリを終了";

	/// <summary>
	/// Counts SetDialog calls since the last SetCallbackForSuccess; compared with RETRY_LIMIT to
	/// replace the retry button with a quit button.
	/// </summary>
	private int		m_iRetryCnt = 0;
	private	bool	m_adjustHeight = false;
	
	public bool		isSuccessCallBack;

	public APIAccessBase()
	{
	}

	//ワンタイムパスルを無視した時の
	//再セットのためにメソッドを準備するが
	//サブクラスで override
	//---------------------
	//@Override
	public virtual void Reset()
	{
		//GC
		bool isClient = ( m_oClient != null );
		// isClient is captured before the fields are cleared, so the collection below runs only
		// when this object held a client; it is also skipped when APIAgent's IsJsonGcOff flag is
		// set.
		m_oClient = null;
		m_strCallbackForSuccess = null;
		m_strCallbackForError   = null;
		m_strCallbackForEnd     = null;
		if( isClient && !APIAgent.Instance.IsJsonGcOff ) {
			System.GC.Collect();
		}
	}
	//---------------------
	public virtual void SetAccess( Component client, string strSuccessCB, string strErrorCB )
	{
		// SetCallbackForError runs right after storing, so an access that finishes without
		// SetCallbackForSuccess reports through the error callback.
		m_oClient = client;
		m_strCallbackForSuccess = strSuccessCB;
		m_strCallbackForError   = strErrorCB;
		
		//エラーコールバックに設定
		//API呼び出し直後はエラーコールバックに設定
		SetCallbackForError();
	}
	//---------------------
	//成功したのでGET_INFOコールバックに設定
	protected void SetCallbackForSuccess()
	{
		//成功したのでエラーリトライカウントは０に戻す
		m_iRetryCnt = 0;
		//成功コールバックに設定
		m_strCallbackForEnd = m_strCallbackForSuccess;
		
		// Mirrors which callback is current; IsSuccessCallBack returns it.
		isSuccessCallBack = true;
	}
	//---------------------
	//エラーコールバックに設定
	protected void SetCallbackForError()
	{
		//エラーコールバックに設定
		m_strCallbackForEnd = m_strCallbackForError;
		
		isSuccessCallBack = false;
	}
	
	public bool IsSuccessCallBack()
	{
		return isSuccessCallBack;
	}
	//---------------------
	//@Override
	public virtual bool IsValid()
	{
		//Success時コールバック受け取りフラグ
		return false;
	}
	//---------------------
	//@Override
	public virtual bool IsBlockUI()
	{
		//blockUI：true なら操作禁止
		return false;
	}
	//---------------------
	//@Override
	public virtual IEnumerator Update()
	{
		//Update(): NextAPIを設定してくれるコルーチン
		return null;
	}



	//---------------------
	protected virtual void SetDialog(
		string strTitle,
		string strMess,
		string errorCode,
		System.Action<int> act,
		bool isCloseBtnOn = true,
		bool isRetryBtn = false
	)
	{
		float	 height = -1f;//高さは自動で調整させる
		
		strMess = Misc.AdjustReturnKeyWord( strMess );
		
		// Incremented on every dialog. With RETRY_LIMIT 3, the first two calls leave the count at
		// 1 and 2 and show a retry button; the third makes it 3 and shows the quit button.
		m_iRetryCnt++;
		
		//サポートエラーの判定
		bool isSupportError = APIAccessCheckError.CheckErrorCodeForSupport( errorCode );
		if( isSupportError )
		{
			//ユーザ情報からサポートリクエストのURLが取れるか
			string URL = masterDataManager.Instance.userTemporary.m_oStrCompassSupoortUrl;
			// A null or empty support URL leads to the emergency-maintenance dialog, which
			// replaces the title, message and code with fixed values.
			if( URL != null &&
				URL.Length > 0 
			)
			{
				//取れたのでサポートはあり
				CMDConnectAlert.SetAlertText(
					strTitle,
					strMess,
					errorCode,
					CMDConnectAlert.BUTTON_TYPE.SUPPORT,
					"お問い合わせ",
					CMDConnectAlert.MESSAGE_SUB_TYPE.NONE
				);
				GUIMain.ShowCommonDialog( act, "CMDConnectAlert", true );//コルーチンコールバック
			}
			else
			{
				//取れなかったので「緊急メンテ」ダイアログ
				strTitle = "緊急メンテナンス";
				strMess  = Misc.AdjustReturnKeyWord(
								"ただいま緊急メンテナンス中です｜" +
								"大変申し訳ございませんが、｜" +
								"しばらくしてから再度アクセスしてください" 
							);
				//「アプリを終了」ボタンを押させるためにエラーは E-CL300
				if( m_iRetryCnt >= RETRY_LIMIT ) {
					CMDConnectAlert.SetAlertText(
						strTitle,
						strMess,
						"E-CL300",
						CMDConnectAlert.BUTTON_TYPE.QUIT,
						QUIT_BUTON_STR,
						CMDConnectAlert.MESSAGE_SUB_TYPE.QUIT
					);
				} else {
					CMDConnectAlert.SetAlertText(
						strTitle,
						strMess,
						"E-CL300",
						CMDConnectAlert.BUTTON_TYPE.TEXT,
						"リトライ",
						CMDConnectAlert.MESSAGE_SUB_TYPE.NORMAL
					);
				}
				GUIMain.ShowCommonDialog( act, "CMDConnectAlert", true );//コルーチンコールバック
			}
		}
		else
		{	
			//特別なエラーチェック
			string btnLbl = null;
			// The label is looked up only when no retry button was requested, so isRetryBtn
			// bypasses the custom-label branch. The lookup uses the code before it may be blanked
			// below.
			if( !isRetryBtn )
			{
				btnLbl = APIAccessCheckError.CheckErrorCodeForButtonLabel( errorCode );
			}
			//特殊なエラー
			if(errorCode == "E-US16"){
				CMDConnectAlert.SetUseTextMesh( true );
				Debug.Log( "---- errorCode is E-US16");
			}
			
			//ErrorCodeを必ず表示するのか
			if( !APIAccessCheckError.IsErrorCodeForDisp( errorCode ) )
			{
				//ユーザには見せないエラー
				errorCode = string.Empty;
			}
			//特別にアプリを終了ボタンのみの画面
			if( APIAccessCheckError.IsErrorCodeForQuit( errorCode ) )
			{
				// The quit check sees the possibly blanked code; an empty string does not parse,
				// so a hidden code never takes this branch.
				if( m_iRetryCnt >= RETRY_LIMIT ) {
					CMDConnectAlert.SetAlertText(
						strTitle,
						strMess,
						errorCode,
						CMDConnectAlert.BUTTON_TYPE.QUIT,
						QUIT_BUTON_STR,
						CMDConnectAlert.MESSAGE_SUB_TYPE.QUIT
					);
				} else {
					CMDConnectAlert.SetAlertText(
						strTitle,
						strMess,
						errorCode,
						CMDConnectAlert.BUTTON_TYPE.TEXT,
						"リトライ",
						CMDConnectAlert.MESSAGE_SUB_TYPE.NORMAL
					);
				}
			}
			else if( btnLbl != null && btnLbl.Length > 0 )
			{	//ボタンラベルが指定されたエラー
				CMDConnectAlert.SetAlertText(
					strTitle,
					strMess,
					errorCode,
					CMDConnectAlert.BUTTON_TYPE.TEXT,
					btnLbl,
					CMDConnectAlert.MESSAGE_SUB_TYPE.NONE
				);
			}
			else if( isRetryBtn )
			{
				// Checks run in this order: quit code, custom label, retry, close, none. This
				// branch is reached with isRetryBtn true, or when the label lookup returned empty.
				// CheckErrorCodeForButtonLabel returns "OK!" for unparsed codes and for codes no
				// branch matches.
				CMDConnectAlert.SetAlertText(
					strTitle,
					strMess,
					errorCode,
					CMDConnectAlert.BUTTON_TYPE.TEXT,
					"リトライする",
					CMDConnectAlert.MESSAGE_SUB_TYPE.NONE
				);
			}
			else if( isCloseBtnOn ) 
			{
				// Reached when the label lookup returned empty, for example for any E-WD code or
				// an E-CL code below 100.
				CMDConnectAlert.SetAlertText(
					strTitle,
					strMess,
					errorCode,
					CMDConnectAlert.BUTTON_TYPE.CLOSE,
					"リトライする",
					CMDConnectAlert.MESSAGE_SUB_TYPE.NONE
				);
			}
			else 
			{
				//Retry押下後のダイアログ
				CMDConnectAlert.SetAlertText(
					strTitle,
					strMess,
					errorCode,
					CMDConnectAlert.BUTTON_TYPE.NONE,
					"リトライする",
					CMDConnectAlert.MESSAGE_SUB_TYPE.NONE
				);
			}
			GUIMain.ShowCommonDialog( act, "CMDConnectAlert", true );//コルーチンコールバック
		}
		
	}



	//---------------------
	protected virtual void CallbackForClient()
	{
		// Nothing is sent after Reset or before SetAccess, because the client or the end name is
		// null then.
		if( m_oClient != null && m_strCallbackForEnd != null )
		{
			// The client always receives id 0 and a null result from this method.
			APIAccessCallbackArgument arg = new APIAccessCallbackArgument( 0, null );
			m_oClient.SendMessage( m_strCallbackForEnd, arg );
		}
	}



}
