/*
 * Runs one API access at a time and decides how its outcome reaches the caller. SetAccess or
 * AccessImmediately resets the object, derives the option bits from the API id with SetOption, and
 * fills the request for online or offline use. The Update coroutine then runs once per SetAccess:
 * it sends the request, applies any debug failure switches from APIAgent, stores the result, and
 * picks a dialog or ActionForEnd. ActionForEnd can start a follow-up or retry access on this same
 * object by calling SetAccess again. It otherwise notifies the client through SendMessage and
 * resets the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// API通信クラス.
/// </summary>
public class APIAccess : APIAccessBase
{
//////////////////////////////////////////////////////////////////
// 定数定義.
//////////////////////////////////////////////////////////////////
	// 処理制限時間.
	public const float TIMEOUT_SEC = 30.0f;

	// オプションフラグ.
	public const int OPT_FLAG_FORCE_LOCAL = ( 1 << 0 );				// ローカルで必ず実行する.
	/// <summary>
	/// Each option is a distinct bit, so several can be OR-ed into m_nOption by SetOption and
	/// tested independently with CheckOption.
	/// </summary>
	public const int OPT_FLAG_UI_BLOCK = ( 1 << 1 );				// UI操作を禁止に設定する.
	public const int OPT_FLAG_CONNECT_DIALOG = ( 1 << 2 );			// 通信中UIを表示しない.
	public const int OPT_FLAG_REPORT_ERROR = ( 1 << 3 );			// 通信失敗時のUI設定.
	public const int OPT_FLAG_NO_VERSION_CHECK = ( 1 << 4 );		// バージョンアップチェックを行わない.
	public const int OPT_FLAG_CACHE_HIT = ( 1 << 5 );				// キャッシュデータあり（通信行わない）.
	public const int OPT_FLAG_SKIP = ( 1 << 6 );					// スキップ可能な通信.
	public const int OPT_FLAG_REQUEST_PRODUCTS = ( 1 << 7 );		// 商品情報を通信リクエストする.
	public const int OPT_FLAG_IGNORE_WARNING = ( 1 << 8 );			// ワーニングを無視する.
	public const int OPT_FLAG_09 = ( 1 << 9 );
	public const int OPT_FLAG_10 = ( 1 << 10 );
	public const int OPT_FLAG_11 = ( 1 << 11 );
	public const int OPT_FLAG_12 = ( 1 << 12 );
	public const int OPT_FLAG_13 = ( 1 << 13 );
	public const int OPT_FLAG_14 = ( 1 << 14 );
	public const int OPT_FLAG_15 = ( 1 << 15 );

//////////////////////////////////////////////////////////////////
// メンバ変数.
//////////////////////////////////////////////////////////////////
	// リクエスト.
	private APIRequest m_oRequest = null;

	// 実行結果.
	private APIRequestResult m_oResult = null;

	// パケットの退避データ.
	private APIAccessStash m_oStash = null;

	// API識別ID.
	private int m_nId = 0;
	
	// オプション.
	private int m_nOption = 0;

	// ネットワークによる接続フラグ.
	private bool m_bIsOnline = false;

	// 開始フラグ.
	private bool m_bIsReady = false;

	// 商品情報の取得リクエスト中 ( true / false ).
	private bool m_bIsRequestProducts = false;

	// サーバエラー時のリトライフラグ.
	private bool m_bIsRetryForError = false;

	// 送信パラメータ( 保持用 ).
	private APIAccessParameter m_oParam = null;

	// 送信パラメータ事前チェックエラー情報.
	private CheckDataErrorItem m_oPrecheckError = null;

	// 通信の処理時間.
	private float m_fTakeTimeForAccess = 0.0f;

//////////////////////////////////////////////////////////////////
// コンストラクタ.
//////////////////////////////////////////////////////////////////
	public APIAccess()
	{
		// These three objects are created once and kept; Reset only clears their contents, so
		// every later access reuses the same instances.
		m_oRequest = new APIRequest();
		m_oResult = new APIRequestResult();
		m_oStash = new APIAccessStash();

		// Puts every field into its idle state, so a new instance behaves like one that has just
		// finished an access.
		Reset();
	}

//////////////////////////////////////////////////////////////////
// メソッド
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// リセット処理.
	/// </summary>
	public override void Reset()
	{
		// The base state is cleared first, including the client and callback names that
		// base.SetAccess fills.
		base.Reset();

		m_oRequest.Reset();
		m_oResult.Reset();
		m_nId = 0;
		m_nOption = 0;
		m_bIsOnline = false;
		m_bIsReady = false;
		m_bIsRequestProducts = false;
		m_bIsRetryForError = false;
		m_oParam = null;
		m_oPrecheckError = null;
		m_fTakeTimeForAccess = 0.0f;
	}

	/// <summary>
	/// 有効チェック.
	/// </summary>
	public override bool IsValid()
	{
		// The object counts as busy while either the request or the result still holds data, not
		// only while a transfer is running.
		return ( m_oRequest.IsValid() || m_oResult.IsValid() );
	}

	/// <summary>
	/// 通信中のUI描画ブロックするかどうか.
	/// </summary>
	public override bool IsBlockUI()
	{
		// UI is blocked only while a request is actually held; the option bit alone is not enough.
		if( m_oRequest.IsValid() && CheckOption( OPT_FLAG_UI_BLOCK ) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// API通信設定処理.
	/// </summary>
	public void SetAccess( int id, Component client, string strSuccessCB, string strErrorCB, APIAccessParameter param, bool isRetry = false, int apiSequenceId = 0, int startId = 0 )
	{
		// Everything from any previous access is discarded first, which lets ActionForEnd chain a
		// follow-up or retry access on this same object.
		Reset();

		base.SetAccess( client, strSuccessCB, strErrorCB );

		m_nId = id;

		m_oParam = param;

		// The options must be derived before the CheckOption calls below, since they all read
		// m_nOption.
		SetOption( m_nId );

		// Even when APIAgent reports online, FORCE_LOCAL sends this access down the offline path.
		m_bIsOnline = ( APIAgent.Instance.IsOnline && !CheckOption( OPT_FLAG_FORCE_LOCAL ) );

		if( APIAgent.Instance.IsAccessPrecheckOff == false )
		{
			// When the agent turns prechecking off, m_oPrecheckError stays null, so the access
			// always proceeds as if the parameters were valid.
			m_oPrecheckError = APIAccessPrecheck.Precheck( m_oRequest, m_nId, m_oParam );
		}

		if( m_oPrecheckError == null )
		{
			// A cache hit or a skippable access builds no request at all; Update later completes
			// it locally without a transfer.
			if( !CheckOption( OPT_FLAG_CACHE_HIT ) && !CheckOption( OPT_FLAG_SKIP ) )
			{
				if( m_bIsOnline )
				{
					// リクエスト送信の追い越しをしないように予約キューにあるリクエストを送信用リクエストにセット.
					APIAccessReserve accessReserve = null;
					// Reserved accesses are drained into the same request first, so they go out
					// ahead of this access and keep their order.
					while( ( accessReserve = APIAgent.Instance.PopAccessReserve() ) != null )
					{
						APIAccessOnline.SetAccessRequest( m_oRequest, accessReserve.AccessId, accessReserve.AccessParam, 0, 0 );
					}
				}

				// 送信リクエストをセットする.
				if( m_bIsOnline )
				{
					// The sequence and start ids are passed only for this access; reserved entries
					// above get zero for both.
					APIAccessOnline.SetAccessRequest( m_oRequest, m_nId, m_oParam, apiSequenceId, startId );
				}
				else
				{
					APIAccessOffline.SetAccessRequest( m_oRequest, m_nId, m_oParam );
				}
			}
			else
			{
				// ローカル返却すべきキャッシュがあるので通信せずに成功扱い.
				m_oRequest.SetSuccessForLocal();
			}
		}
		else
		{
			// A precheck failure marks the request only; Update reports it through m_oResult and
			// the dialog or end handling.
			m_oRequest.SetErrorForPrecheck();
		}

		// The retry flag is set after the request is built and read by ActionForEnd when the
		// result carries an error.
		m_bIsRetryForError = isRetry;

		// Update does nothing until this flag is set, so SetAccess must be called before the
		// coroutine can start any work.
		m_bIsReady = true;
	}

	/// <summary>
	/// API通信即時設定実行.
	/// </summary>
	public bool AccessImmediately( int id, APIAccessParameter param )
	{
		// Runs the access synchronously, with no coroutine, no dialogs and no client callbacks,
		// and it leaves m_bIsReady false so Update ignores it.
		Reset();

		m_nId = id;

		m_oParam = param;

		SetOption( m_nId );

		m_bIsOnline = ( APIAgent.Instance.IsOnline && !CheckOption( OPT_FLAG_FORCE_LOCAL ) );

		if( APIAgent.Instance.IsAccessPrecheckOff == false )
		{
			m_oPrecheckError = APIAccessPrecheck.Precheck( m_oRequest, m_nId, param );
		}
		// On a precheck error the method returns false before any request is built, and m_oResult
		// is left in its reset state.
		if( m_oPrecheckError != null )
		{
			// エラー.
			return false;
		}

		// リクエストの内容をセットして解析して結果をセットして返す.
		if( m_bIsOnline )
		{
			APIAccessOnline.SetAccessRequest( m_oRequest, m_nId, param, 0, 0 );
			// On the online path the result is updated right after the request is set, with no WWW
			// transfer made in this method.
			APIAccessOnline.UpdateResult( m_nId, m_oResult );
		}
		else
		{
			APIAccessOffline.SetAccessRequest( m_oRequest, m_nId, param );
			APIAccessOffline.UpdateResult( m_nId, m_oResult, m_oParam );
		}

		return true;
	}

	/// <summary>
	/// 毎フレーム更新処理.
	/// </summary>
	public override IEnumerator Update()
	{
		// Each SetAccess arms this coroutine for exactly one run; the flag is cleared at once so
		// later frames fall through.
		if( m_bIsReady == true )
		{
			m_bIsReady = false;

			// スクリーンクラスが表示されるまで待機.
			while( m_oClient != null )
			{
				// Only a GUIScreen client is waited for; any other component, or a null client,
				// continues immediately.
				GUIScreen screen = m_oClient as GUIScreen;
				if( screen == null )
				{
					break;
				}
				if( screen.showFlag == true )
				{
					break;
				}
				yield return null;
			}

			// Prechecked errors never reach the network; with REPORT_ERROR the dialog ends the
			// access through ActionForEnd when it is closed.
			if( m_oPrecheckError != null )
			{
				// 送信パラメータエラー発生.
				m_oResult.SetErrorForPrecheck();
				// エラーの情報からダイアログを表示.
				if( CheckOption( OPT_FLAG_REPORT_ERROR ) == true )
				{
					// エラー内容の表示.
					ShowErrorDialog( m_oPrecheckError.GetErrorTitle(), m_oPrecheckError.GetErrorMessage(), m_oPrecheckError.GetErrorCode() );
				}
				else
				{
					ActionForEnd( 0 );
				}
			}
			else if( CheckOption( OPT_FLAG_CACHE_HIT ) || CheckOption( OPT_FLAG_SKIP ) )
			{
				// キャッシュにヒットしたので通信せずに通信を終了する.
				m_oResult.SetSuccessForLocal();
				// Cached or skipped accesses still fire the success callback, then end normally.
				SetCallbackForSuccess();
				ActionForEnd( 0 );
			}
			else
			{
				// 通信前提となるようなデータは正常なので事前にセット.
				m_oResult.SetSuccessForLocal();

				// なんらかのエラーを強制発生させる.
				if( APIAgent.Instance.IsDummyApplicationError )
				{
					// Only the first debug switch that is set applies, in this order: application
					// error, blocked user, maintenance, access error, then the version updates.
					m_oResult.SetStatus( APIRequestResult.STATUS.APPLICATION_ERROR );
				}
				else if( APIAgent.Instance.IsDummyBlockedUser )
				{
					m_oResult.SetStatus( APIRequestResult.STATUS.BLOCKED_USER );
				}
				else if( APIAgent.Instance.IsDummyMaintenance )
				{
					m_oResult.SetDummyMaintenance();
				}
				else if( APIAgent.Instance.IsDummyAccessError )
				{
					m_oResult.SetDummyError();
				}
				else if( !CheckOption( OPT_FLAG_NO_VERSION_CHECK ) )
				{
					// 非通知エラー発生を強制発生させる.
					if( APIAgent.Instance.IsDummyApplicationUpdate )
					{
						// Each version update switch fires once and is cleared, so only the next
						// access that allows version checks sees it.
						m_oResult.SetDummyVersionUpdateForApplication( 1 );
						APIAgent.Instance.IsDummyApplicationUpdate = false;
					}
					if( APIAgent.Instance.IsDummyMasterDataUpdate )
					{
						m_oResult.SetDummyVersionUpdateForMasterData( 1 );
						APIAgent.Instance.IsDummyMasterDataUpdate = false;
					}
					if( APIAgent.Instance.IsDummyAssetBundleUpdate )
					{
						m_oResult.SetDummyVersionUpdateForAssetBundle( 1 );
						APIAgent.Instance.IsDummyAssetBundleUpdate = false;
					}
				}

				// A result already failed by a debug switch skips the transfer, and m_oRequest is
				// then marked as a local success.
				if( m_bIsOnline == true && m_oResult.IsAnyError() == false )
				{
					//すでに通信エラーになってたら実行しない.
					m_fTakeTimeForAccess = Time.time;

					// 通信開始.
					WWW www = m_oRequest.CheckThenStartRequest( CheckOption( OPT_FLAG_NO_VERSION_CHECK ) );

					// 通信完了チェック.
					float progress = 0;
					// The timeout measures stalls, not total time: if progress rises to 0.3 when
					// Time.time is 10, the limit moves to 40 seconds.
					float limitTime = Time.time + TIMEOUT_SEC;
					// The loop leaves on completion, on a WWW error or on a timeout, and the
					// request reports which of these happened.
					while( !www.isDone )
					{
						// エラー発生していたら抜ける.
						if( www.error != null )
						{
							break;
						}

						// プログレスが進行しているかのチェック.
						if( www.progress > progress )
						{
							// プログレスが進めば制限時間をリセットする.
							limitTime = Time.time + TIMEOUT_SEC;
							// 現在のプログレスを更新.
							progress = www.progress;
						}

						// While the limit has not passed the coroutine waits one frame; otherwise
						// the request is marked timed out and the loop ends.
						if( limitTime > Time.time )
						{
							// 次のフレームまで待つ.
							yield return null;
						}
						else
						{
							// タイムアウト発生.
							m_oRequest.SetTimeOut();
							break;
						}
					}

					// The start time stored before the transfer becomes the elapsed duration here.
					m_fTakeTimeForAccess = Time.time - m_fTakeTimeForAccess;

					// リクエスト終了前処理呼び出し.
					m_oRequest.FinishRequest();

					// 通信が成功したかのチェック.
					if( m_oRequest.IsSuccess() )
					{
						// データ解析.
						m_oResult.SetData( m_oRequest.GetResponseText() );
					}
					else
					{
						// レスポンスエラー.
						m_oResult.SetForUndef();
					}
				}
				else
				{
					// The offline or pre-failed path can wait a debug delay from APIAgent to mimic
					// network latency before it reports success.
					if( APIAgent.Instance.AccessDummyDelay > 0.0f )
					{
						yield return new WaitForSeconds( APIAgent.Instance.AccessDummyDelay );
					}
					m_oRequest.SetSuccessForLocal();
				}

				// A request failure means a transport problem; everything inside this branch deals
				// with what the server's response says.
				if( m_oRequest.IsSuccess() == true )
				{
					// Results are stored only for successful responses; a debug warning is added
					// only if the response does not already carry one.
					if( m_oResult.IsSuccess() && APIAgent.Instance.IsDummyAccessErrorForResponse == false )
					{
						if( APIAgent.Instance.IsDummyAccessWarning && m_oResult.IsWarning() == false)
						{
							m_oResult.SetDummyWarning();
						}

						// レスポンスの中身が正常なので通信結果を保管.
						if( m_bIsOnline )
						{
							APIAccessOnline.UpdateResult( m_nId, m_oResult );
						}
						else
						{
							APIAccessOffline.UpdateResult( m_nId, m_oResult, m_oParam );
						}

						// For the shop access this waits, one frame at a time, until a store
						// callback clears m_bIsRequestProducts.
						if( CheckThenRequestProducts() )
						{
							while( m_bIsRequestProducts )
							{
								yield return null;
							}
						}
					}

					// This is checked again because the product request failure callback can turn
					// the result into an error.
					if( m_oResult.IsSuccess() == true && APIAgent.Instance.IsDummyAccessErrorForResponse == false )
					{
						SetCallbackForSuccess();

						// A successful status can still carry error details, which are handled
						// before warnings; warnings can be ignored with IGNORE_WARNING.
						if( m_oResult.IsAnyError() == true )
						{
							// レスポンスでエラー情報が返却してきた.
							if( CheckOption( OPT_FLAG_REPORT_ERROR ) )
							{
								ShowErrorDialog( m_oResult.GetErrorTitle(), m_oResult.GetErrorMessage(), m_oResult.GetErrorCode() );
							}
							else
							{
								ActionForEnd( 0 );
							}
						}
						else if( ( m_oResult.IsWarning() == true ) && ( CheckOption( OPT_FLAG_IGNORE_WARNING ) == false ) )
						{
							// 警告状態.
							ShowWarningDialog( m_oResult.GetWarningTitle(), m_oResult.GetWarningMessage(), m_oResult.GetWarningCode() );
						}
						else
						{
							// レスポンスは成功だった.
							ActionForEnd( 0 );
						}
					}
					else if( APIAgent.Instance.IsDummyAccessErrorForResponse == true )
					{
						// ダミーエラーレスポンス.
						ShowErrorDialogForApplicationError();
					}
					else if( m_oResult.IsApplicationError() )
					{
						// レスポンスのエラーステータスが想定外のエラー.
						ShowErrorDialogForApplicationError();
					}
					else if( m_oResult.IsBlockedUser() )
					{
						// レスポンスのエラーステータスがユーザがブロックされている.
						ShowErrorDialogForBlockedUser();
					}
					else if( m_oResult.IsMaintenance() )
					{
						// レスポンスのエラーステータスがメインテナンス中である.
						ShowErrorDialogForMaintenance();
					}
					else if( m_oResult.IsApplicationVersionUpdated() )
					{
						// アプリバージョンの更新が発生した.
						ShowErrorDialogForApplicationUpdated();
					}
					else if( m_oResult.IsAssetBundleVersionUpdated() )
					{
						// アセットバンドルバージョンの更新が発生した.
						if( m_nId == 526 )
						{
							// 初心者用シリコ発行通信はそのまま進める.
							ActionForEnd( 0 );
						}
						else
						{
							// The asset bundle dialog appears only when APIAgent reports a version
							// error; otherwise the bundle check starts and this access ends
							// without a client callback.
							bool isError = ShowErrorDialogForAssetBundleUpdated();
							if( isError == false )
							{
								// マスターデータに更新がないのでアセットバンドルの確認を行う.
								APIAgent.Instance.AccessForAssetBundle();
								// This reset discards the result without notifying the client.
								Reset();
							}
						}
					}
					else if( m_oResult.IsMasterDataVersionUpdated() )
					{
						// マスターデータバージョンの更新が発生した.
						if( m_nId == 526 )
						{
							// 初心者用シリコ発行通信はそのまま進める.
							ActionForEnd( 0 );
						}
						else
						{
							// This dialog method always returns true, so the dialog is shown and
							// the access continues in ActionForEnd after the user closes it.
							bool isError = ShowErrorDialogForMasterDataUpdated();
							if( isError == false )
							{
								Reset();
							}
						}
					}
					else if( CheckOption( OPT_FLAG_REPORT_ERROR ) )
					{
						string errorCode = m_oResult.GetErrorCode();
						// These two error codes end the access quietly even though REPORT_ERROR is
						// set.
						if( errorCode == "E-WD50" || errorCode == "E-WD10" )
						{
							// プレイヤーレベルアップ報酬の解放通信エラーは何もしない.
							ActionForEnd( 0 );
						}
						else
						{
							// レスポンスで失敗が返却してきたので止まって通信終了処理.
							ShowErrorDialog( m_oResult.GetErrorTitle(), m_oResult.GetErrorMessage(), m_oResult.GetErrorCode() );
						}
					}
					else
					{
						// レスポンスで失敗が返却してきたので通信終了処理.
						ActionForEnd( 0 );
					}
				}
				else
				{
					// 通信失敗したので止まって通信終了処理
					if( CheckOption( OPT_FLAG_REPORT_ERROR ) )
					{
						// The timeout flag set during the transfer selects between the timeout
						// message and the general network error message.
						ShowErrorDialogForNetworkError( m_oRequest.IsTimeOut() );
					}
					else
					{
						ActionForEnd( 0 );
					}
				}
			}

			// If ActionForEnd started a retry or follow-up access, m_bIsReady is true again and
			// the freshly built request must survive; otherwise the request is cleared.
			if( m_bIsReady == false )
			{
				m_oRequest.Reset();
			}
		}
	}

//////////////////////////////////////////////////////////////////
// UI制御メソッド
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// 通信エラーダイアログ表示.
	/// </summary>
	private void ShowErrorDialog( string strTitle, string strMess, string errorCode )
	{
		// サーバがエラーステータスを返却してきたことを報告.
		SetDialog( strTitle, strMess, errorCode, ActionForEnd, true, m_bIsRetryForError );
	}
	/// <summary>
	/// Each helper below supplies a fixed title, message and client error code to ShowErrorDialog.
	/// </summary>
	private void ShowErrorDialogForApplicationError()
	{
		ShowErrorDialog( "エラー", "予期せぬエラーが発生しました｜アプリを再起動しても解決しない場合は｜エラーコードを記載の上お問い合わせ下さい", "E-CL100" );
	}
	private void ShowErrorDialogForBlockedUser()
	{
		ShowErrorDialog( "エラー", "お客様はこのアプリを遊ぶことができません", "E-CL101" );
	}
	/// <summary>
	/// Version update dialogs turn retrying off before they are shown, so closing them never
	/// resends the same access.
	/// </summary>
	private bool ShowErrorDialogForMasterDataUpdated()
	{
		m_bIsRetryForError = false;
		ShowErrorDialog( "データ更新", "新しいデータがあります。｜ダウンロード画面へ移動します。", "E-CL104" );
		return true;
	}
	private bool ShowErrorDialogForAssetBundleUpdated()
	{
		m_bIsRetryForError = false;
		// No dialog is shown, and false is returned, when APIAgent finds no asset bundle version
		// error.
		bool isError = APIAgent.Instance.IsAssetBundleVersionError();
		if( isError == true )
		{
			ShowErrorDialog( "データ更新", "新しいデータがあります。｜ダウンロード画面へ移動します。", "E-CL105" );
			return true;
		}
		return false;
	}
	private void ShowErrorDialogForNetworkError( bool isTimeOut )
	{
		if( isTimeOut )
		{
			ShowErrorDialog( "通信タイムアウト", "通信がタイムアウトしました。｜通信環境の良いところで｜再度アクセスしなおしてください。", "E-CL198" );
		}
		else
		{
			ShowErrorDialog( "通信エラー", "通信エラーが発生しました。｜通信環境の良いところで｜再度アクセスしなおしてください。｜※Wi-Fi環境で繋がりにくい場合は通信設定を｜接続し直すかLTEか3Gで接続してください。", "E-CL199" );
		}
	}

	/// <summary>
	/// ライトエラーダイアログを表示.
	/// </summary>
	private void ShowWarningDialog( string strTitle, string strMess, string warningCode )
	{
		// サーバがワーニングステータスを返却してきたことを報告.
		SetDialog( strTitle, strMess, warningCode, ActionForEnd, true, false );
	}

	/// <summary>
	/// ローカル警告チェック.
	/// </summary>
	private bool CheckLocalWarning()
	{
		// プレイヤー初期化通信が成功した時.
		if( m_nId == 500 )
		{
			// キャラクターを所持していないチェック.
			string str = CheckData.CheckInvalidMonsterInUserData();
			// A null or empty string means the check passed; any text becomes a local warning on
			// the result.
			if( str != null && str.Length > 0 )
			{
				// 初期化時にキャラゼロにしない為のチェック.
				m_oResult.SetDummyWarning( "DATA WARNING", str );
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// メンテナンス情報表示.
	/// </summary>
	private void ShowErrorDialogForMaintenance()
	{
		// The result's maintenance kind selects one of two maintenance dialogs; both get the URL
		// and the message before being shown.
		if( m_oResult.IsMaintenanceNormal() )
		{
			CMDMaintenance1.MaintenanceClose = false;
			CMDMaintenance1.MaintenanceUrl = m_oResult.GetMaintenanceUrl();
			CMDMaintenance1.MaintenanceWord = Misc.AdjustReturnKeyWord( m_oResult.GetErrorMessage() );
			GUIMain.ShowCommonDialog( ActionForEnd, "CMDMaintenance1", true );
		}
		else
		{
			CMDMaintenance2.MaintenanceClose = false;
			CMDMaintenance2.MaintenanceUrl = m_oResult.GetMaintenanceUrl();
			CMDMaintenance2.MaintenanceWord = Misc.AdjustReturnKeyWord( m_oResult.GetErrorMessage() );
			GUIMain.ShowCommonDialog( ActionForEnd, "CMDMaintenance2", true );
		}
	}

	/// <summary>
	/// エラーダイアログ表示.
	/// </summary>
	private void ShowErrorDialogForApplicationUpdated()
	{
		m_bIsRetryForError = false;
		// Closing this dialog calls ActionForAppliUpdate instead of ActionForEnd, so the client
		// callback is not sent.
		SetDialog( "アプリケーション更新", "新しいバージョンがあります|ストアからアップデートを|行ってください", "E-CL103", ActionForAppliUpdate, true, false );
	}

//////////////////////////////////////////////////////////////////
// リザルトメソッド
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// 通信成功時の追加通信チェック.
	/// </summary>
	private bool CheckThenRequestAdditionalAccess()
	{
		// A successful result may name a follow-up access; it reuses the current client and
		// callback names but carries no retry flag.
		if( m_oResult.IsSuccess() )
		{
			if( m_oResult.IsAdditionalAccessValid() )
			{
				int id = m_oResult.GetAdditionalAccessId();
				Component client = m_oClient;
				string successCB = m_strCallbackForSuccess;
				string errorCB = m_strCallbackForError;
				APIAccessParameter param = m_oResult.GetAdditionalAccessParam();
				// SetAccess resets this object first, so the current result is dropped before the
				// client is notified.
				SetAccess( id, client, successCB, errorCB, param );
				return true;
			}
		}
		return false;
	}
	private bool CheckThenRequestFriendListForRequested()
	{
		if( m_oResult.IsError() )
		{
			if( m_oResult.GetErrorCode() == "E-FR03" )
			{
				// The friend list access with the requested type is sent with the error callback
				// name for both success and error.
				int id = 1600;
				Component client = m_oClient;
				string successCB = m_strCallbackForError;
				string errorCB = m_strCallbackForError;
				APIAccessParameter param = new APIAccessParameter();
				param.m_nFriendListType = PlayerFriendData.LIST_TYPE.REQUESTED;
				SetAccess( id, client, successCB, errorCB, param );
				return true;
			}
		}
		return false;
	}
	private bool CheckEventExpiredThenGotoWorldTop()
	{
		if( m_oResult.IsError() )
		{
			// Any of these three codes sends the app to the event-expired screen and resets the
			// object without calling the client.
			if( m_oResult.GetErrorCode() == "E-GA08" || m_oResult.GetErrorCode() == "E-SH01" || m_oResult.GetErrorCode() == "E-WD11" )
			{
				// Wドロップイベントまたはハート+3イベント終了.
				// または、ダブルレベルアップ報酬イベントが終了しているので、ワールドトップ画面に戻る.
				APIAgent.Instance.CallScreenForEventExpired();
				Reset();
				return true;
			}
		}
		return false;
	}

//////////////////////////////////////////////////////////////////
// コールバックメソッド
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// アプリ更新エラーダイアログ選択コールバック.
	/// </summary>
	private void ActionForAppliUpdate( int select )
	{
		// Whatever the user selects, the store page is opened and the access ends without a client
		// callback.
		APIAgent.Instance.OpenAppStore();
		Reset();
	}

//////////////////////////////////////////////////////////////////
// 通信終了処理メソッド
//////////////////////////////////////////////////////////////////
	private void ActionForEnd( int select )
	{
		// Follow-up access, friend list recovery and event expiry are checked in this order; the
		// first one that applies ends this call.
		if( CheckThenRequestAdditionalAccess() )
		{
			// 追加通信が定義されていたので通信を継続する.
			return;
		}

		// 通信結果が通信エラーなので通信を失敗扱いで終了する.
		if( CheckThenRequestFriendListForRequested() )
		{
			// リクエスト中の時発生するエラー.
			// 未登録フレンドリストを取得して再度リクエスト中を表示してもらう通信を行う.
			return;
		}

		if( CheckEventExpiredThenGotoWorldTop() )
		{
			// 終了したイベント情報を返却してきた.
			// 終了したイベントをトップ画面のために通信してイベントを終了する.
			return;
		}

		// アプリケーション通知のエラーで終了するかのフラグ.
		bool isNotifyError = false;

		// アプリケーション通知のエラーで終了するかのチェック.
		if( m_oResult.IsError() )
		{
			// アプリケーション通知のエラーで終了する.
			if( APIAccessCheckError.IsPlayerDataBroken( m_oResult.GetErrorCode() ) )
			{
				// Broken player data and a transferred player both turn retrying off and change
				// screens instead of notifying the client.
				m_bIsRetryForError = false;
				APIAgent.Instance.CallScreenForLogin();
				isNotifyError = true;
			}
			else if( APIAccessCheckError.IsPlayerAlreadyTransfered( m_oResult.GetErrorCode() ) )
			{
				m_bIsRetryForError = false;
				APIAgent.Instance.CallScreenForPlayerChange();
				isNotifyError = true;
			}
			else
			{
				// バージョン更新チェック.
				UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
				// Version errors are cleared first, so only the versions reported by this result
				// decide whether the update screen opens.
				userTemporary.ClearVersionError();
				if( m_oResult.IsMasterDataVersionUpdated() )
				{
					userTemporary.SetMasterDataVersionError( m_oResult.GetMasterDataVersion() );
				}
				if( m_oResult.IsAssetBundleVersionUpdated() )
				{
					userTemporary.SetAssetBundleVersionError( m_oResult.GetAssetBundleVersion() );
				}

				// When the temporary user data asks for the update screen, the screen changes and
				// the client callback is skipped.
				if( userTemporary.CheckErrorForUpdateScene() )
				{
					APIAgent.Instance.CallScreenForDataUpdate();
					isNotifyError = true;
				}
			}
		}

		// The client callback is skipped only when a screen change above has already handled the
		// error.
		if( isNotifyError == false )
		{
			// 呼び出し元コンポーネントにエラー情報を通知してからAPIAgentをリセット.
			CallbackForClient();
		}

		// A result with any error and the retry flag still set runs the same access again with the
		// same parameters and keeps retrying.
		if( m_oResult.IsAnyError() == true && m_bIsRetryForError == true )
		{
			// 再度同じ通信を行う.
			SetAccess( m_nId, m_oClient, m_strCallbackForSuccess, m_strCallbackForError, m_oParam, m_bIsRetryForError );
			// The connecting indicator is shown here because the retry was started from a dialog
			// or end step, not from a new caller.
			APIAgent.Instance.ShowConnectingIndicator();
		}
		else
		{
			// 成功した時はリセット.
			Reset();
		}
	}

//////////////////////////////////////////////////////////////////
// 以下個別実装部
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// コールバック通知前処理.
	/// </summary>
	protected override void CallbackForClient()
	{
		// Nothing is sent, and the request's success flag is not set, when there is no client or
		// no end callback name.
		if( m_oClient != null && m_strCallbackForEnd != null )
		{
			APIAccessCallbackArgument arg = new APIAccessCallbackArgument( m_nId, m_oResult );
			m_oClient.SendMessage( m_strCallbackForEnd, arg );

			// 通信履歴の残留判定のためコールバック直前に成功フラグをセットする.
			m_oRequest.SetIsSuccess( IsSuccessCallBack() );
		}
	}

//////////////////////////////////////////////////////////////////
// オプション設定
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// オプションをチェックする.
	/// </summary>
	public bool CheckOption( int checkFlag )
	{
		// With the default options 2|4|8 = 14, CheckOption(OPT_FLAG_SKIP) tests 14 & 64, which is
		// 0, so it returns false.
		return ( ( m_nOption & checkFlag ) != 0 );
	}

	/// <summary>
	/// オプション設定.
	/// </summary>
	private void SetOption( int id )
	{
		// デフォルトオプションを設定.
		m_nOption = OPT_FLAG_UI_BLOCK | OPT_FLAG_CONNECT_DIALOG | OPT_FLAG_REPORT_ERROR;

		// Accesses accepted by CheckMasterAccess keep the defaults plus NO_VERSION_CHECK and skip
		// the switch below.
		if( APIAccessId.CheckMasterAccess( id ) )
		{
			m_nOption |= OPT_FLAG_NO_VERSION_CHECK;
			return;
		}

		// Some cases add bits to the defaults with |=, while others replace the whole option set
		// with =, which also removes REPORT_ERROR and any dialog bits.
		switch( id )
		{
			// APIチェックを行わない.
			case 506:	// AppUp処理.
			case 514:	// MS応答.
			case 515:	// AB応答.
			case 516:	// AB応答v2.
			case 1411:	// 図鑑取得.
			case 1414:	// 図鑑細分取得.
			case 1424:	// 図鑑取得v2.
			case 1425:	// 図鑑細分取得v2.
			case 500:	// プレイヤー初期化通信.
			case 525:
			case 1401:
			case 1407:
				{
					m_nOption |= OPT_FLAG_NO_VERSION_CHECK;
				}
				break;

			case 507:	// ツールチェック通信.
				// Id 507 is skipped during the tutorial, while ids 1900 and 1901 are skipped
				// outside it.
				if( masterDataManager.Instance.tutorialData.IsTutorial )
				{
					m_nOption = OPT_FLAG_SKIP | OPT_FLAG_UI_BLOCK;
				}
				break;

			case 1900:	// スターピース取得
			case 1901:	// スターピースに交換消費
				if( !masterDataManager.Instance.tutorialData.IsTutorial )
				{
					m_nOption = OPT_FLAG_SKIP | OPT_FLAG_UI_BLOCK;
				}
				break;

////////////////////////////////////////////////////////////////
// 以下、キャッシュ制御通信.
////////////////////////////////////////////////////////////////
			//================== データロック型 ==================
			case 1005:	// ゲームデータを同期する
				// テンポラリからセーブして同期通信が成功したらユーザデータを強制リフレッシュ.
				m_nOption = OPT_FLAG_UI_BLOCK;
				break;

			//================== スキップ型 ==================
			// ゲームスタート時の通信を排したとしても、「通信タイムアウト」が発生した場合、
			// ゲームが起動できない事態に陥ることを防ぐため、スキップ型にする。
			case 1302:	// ゲームスタート
			case 1612:	// ゲームスタート報酬受取
				// Only REPORT_ERROR is kept here, so these accesses do not block the UI.
				m_nOption = OPT_FLAG_REPORT_ERROR;
				break;

			//================== 読み込み型 ==================
			case 509:	// お知らせ確認
				// When the cache check passes, the access is answered locally and sends nothing;
				// otherwise the default options remain.
				if( APIAccessCheckCache.CheckForSYSTEM_GET_INFORMATION_LIST() )
				{
					m_nOption = OPT_FLAG_CACHE_HIT | OPT_FLAG_UI_BLOCK;
				}
				break;

			case 512:	// 未配布プレゼント取得
				if( APIAccessCheckCache.CheckForSYSTEM_GET_ALBUM_PRESENT_LIST() )
				{
					m_nOption = OPT_FLAG_CACHE_HIT | OPT_FLAG_UI_BLOCK;
				}
				break;

			case 1808:	// プレイヤーデータ取得
				if( APIAccessCheckCache.CheckForPROFILE_GET_PLAY_DATA() )
				{
					m_nOption = OPT_FLAG_CACHE_HIT | OPT_FLAG_UI_BLOCK;
				}
				break;

			//================== SHOP読み込み型 ==================
			case 1700:	// ショップ取得
				if( APIAccessCheckCache.CheckForSHOP_GET_LIST() )
				{
					m_nOption = OPT_FLAG_CACHE_HIT | OPT_FLAG_UI_BLOCK;
				}
				else
				{
					// Without a cached shop list, the store product request runs after a
					// successful response.
					m_nOption |= OPT_FLAG_REQUEST_PRODUCTS;
				}
				break;
		}
	}

//////////////////////////////////////////////////////////////////
// 以下共通モジュール
//////////////////////////////////////////////////////////////////
	/// <summary>
	/// 商品情報リクエスト.
	/// </summary>
	private bool CheckThenRequestProducts()
	{
		// The flag is cleared when no product request is needed, so the wait loop in Update ends
		// at once.
		if( CheckOption( OPT_FLAG_REQUEST_PRODUCTS ) == false )
		{
			m_bIsRequestProducts = false;
			return false;
		}

		// Set before any store call, because the offline branch below calls the success callback
		// synchronously and clears it again.
		m_bIsRequestProducts = true;

		// プロダクトIDセット.
		ShopData shopData = masterDataManager.Instance.shopData;
		ShopStarPieceUserData shopStarPieceUserDataForFirst = shopData.shopStarPieceUserDataForFirst;
		ShopStarPieceUserData[] shopStarPieceUserDataArray = shopData.shopStarPieceUserDataArray;

		// With the store in use, the first sale item is requested only when it is valid, then
		// every item in the array, in one RequestProducts call.
		if( APIAgent.Instance.IsUseStorePurchase )
		{
			if( shopData.IsFirstSaleValid )
			{
				NpPurchaseController.SetRequestProduct( shopStarPieceUserDataForFirst.ProductId );
			}
			for( int i = 0; i < shopStarPieceUserDataArray.Length; i ++ )
			{
				NpPurchaseController.SetRequestProduct( shopStarPieceUserDataArray[ i ].ProductId );
			}

			// ストアに商品情報を問い合わせる.
			NpPurchaseController.RequestProducts( cbSuccessForRequestProducts, cbErrorForRequestProducts );
		}
		else
		{
			// ストアを使わない場合はダミーデータ.
			string response = string.Empty;
			if( shopData.IsFirstSaleValid )
			{
				int num = shopStarPieceUserDataForFirst.StarPieceNum;
				int price = 100;
				string productId = shopStarPieceUserDataForFirst.ProductId;
				response += "{\"description\":\"" + productId + "\",\"currencyCode\":\"JPY\",\"priceNumber\":\"" + price + "\",\"price\":\"￥" + price + "\",\"sku\":\"" + productId + "\",\"title\":\"" + productId + " (sampleneptune)\",\"type\":\"inapp\"}";
			}
			for( int i = 0; i < shopStarPieceUserDataArray.Length; i ++ )
			{
				int num = shopStarPieceUserDataArray[ i ].StarPieceNum;
				// Dummy prices default to 100 per piece and are overridden for listed counts: 6
				// pieces give 500, while 10 pieces give 100 * 10 = 1000.
				int price = 100 * num;
				string productId = shopStarPieceUserDataArray[ i ].ProductId;
				switch( num )
				{
				case 6: price = 500; break;
				case 12: price = 900; break;
				case 30: price = 2000; break;
				case 60: price = 3800; break;
				case 85: price = 5000; break;
				}

				shopStarPieceUserDataArray[ i ].Price = "￥" + price;

				// Objects are joined with commas and wrapped in brackets below, which builds a
				// JSON array in the same shape the success callback parses.
				if( response.Length > 0 )
				{
					response += ",";
				}
				response += "{\"description\":\"" + productId + "\",\"currencyCode\":\"JPY\",\"priceNumber\":\"" + price + "\",\"price\":\"￥" + price + "\",\"sku\":\"" + productId + "\",\"title\":\"" + productId + " (sampleneptune)\",\"type\":\"inapp\"}";
			}
			response = "[" + response + "]";
			// The dummy data is passed straight to the success callback, so products are cached
			// before this method returns.
			cbSuccessForRequestProducts( response );
		}
		return true;
	}

	/// <summary>
	/// 商品情報取得成功.
	/// </summary>
	private void cbSuccessForRequestProducts( string response )
	{
		ShopData shopData = masterDataManager.Instance.shopData;
		ShopStarPieceUserData shopStarPieceUserDataForFirst = shopData.shopStarPieceUserDataForFirst;
		ShopStarPieceUserData[] shopStarPieceUserDataArray = shopData.shopStarPieceUserDataArray;

		JSONObject json = new JSONObject( response );
		// When the response is not an array whose entries have a sku, no prices are updated, but
		// the wait flag is still cleared.
		if( json.IsProperArray( "sku" ) == true )
		{
			for( int i = 0; i < json.Count; i ++ )
			{
				string productId = json[ i ].GetString( "sku" );
				string price = json[ i ].GetString( "price" );
				ShopStarPieceUserData target = null;
				// Each sku is matched first against the first sale item, then against the first
				// array entry with the same product id; unmatched skus are ignored.
				if( productId.Equals( shopStarPieceUserDataForFirst.ProductId ) )
				{
					target = shopStarPieceUserDataForFirst;
				}
				else
				{
					for( int k = 0; k < shopStarPieceUserDataArray.Length; k ++ )
					{
						if( productId.Equals( shopStarPieceUserDataArray[ k ].ProductId ) )
						{
							target = shopStarPieceUserDataArray[ k ];
							break;
						}
					}
				}
				if( target != null )
				{
					// The store price string replaces the item price, and the cached entry joins
					// the store fields with the in-game id, name and count.
					target.Price = price;

					CacheProductInfo cacheProduct = new CacheProductInfo();
					cacheProduct.ProductId = productId;
					cacheProduct.Title = json[ i ].GetString( "title" );
					cacheProduct.Description = json[ i ].GetString( "description" );
					cacheProduct.Price = price;
					cacheProduct.PriceNumber = json[ i ].GetString( "priceNumber" );
					cacheProduct.CurrencyCode = json[ i ].GetString( "currencyCode" );
					cacheProduct.Type = json[ i ].GetString( "type" );
					cacheProduct.ShopPurchaseIdInGame = target.ShopAssetId;
					cacheProduct.TitleInGame = target.ProductName;
					cacheProduct.NumInGame = target.StarPieceNum;
					CacheProductMgr.PushInfo( cacheProduct );
				}
			}
		}

		// Clearing this flag releases the wait loop in Update.
		m_bIsRequestProducts = false;
	}

	/// <summary>
	/// 商品情報取得失敗.
	/// </summary>
	private void cbErrorForRequestProducts( int state )
	{
		ShopData shopData = masterDataManager.Instance.shopData;
		// On failure the shop array is replaced by an empty one, so the shop lists no star piece
		// products.
		shopData.shopStarPieceUserDataArray = new ShopStarPieceUserData[ 0 ];

		// The error set here makes the second success check in Update fail, so the success
		// callback is not fired for this access.
		m_oResult.SetError( "アカウントエラー", "Playストアにログインして下さい。", "E-CL120" );

		m_bIsRequestProducts = false;
	}
}
