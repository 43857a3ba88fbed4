/*
 * Keeps one WebSocket connection to the game server and carries requests and responses keyed by
 * activity id. Connect starts a coroutine that opens the socket, waits with a timeout and then
 * subscribes the receive handlers; Update then watches for a close from the peer and for an idle
 * timeout. Send builds an APISocketMessage, serializes it as JSON or MessagePack and stashes the
 * payload for retries. Incoming messages are first checked for errors, then parsed into a fresh
 * response object from APISocketOnline and passed to the callback registered with Entry for that
 * activity id. OnClosed and KickClose end by notifying close callbacks, while DisConnect only
 * closes the socket.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using HTTP;
using MsgPack;

/// <summary>
/// WebSocket API
///
/// Usage :
///		APISocket.Instance.Connect();	// delegate は必要であればメソッド固定であろうとチェーンをクリアしなければそのまま通知は届くはず
///     APISocket.Instance.Entry( API Id, callback_delegate, callback_close_delegate );
///     APISocketParameterBase p = new APISocketParameterBase();
///     APISocket.Instance.Send( id, p );
///     APISocket.Instance.DisConnect();
///     
/// </summary>
public class APISocket : MonoBehaviour
{
	[SerializeField]
	int tmpUserId = 304427;

	public enum MESSAGE_FORMAT
	{
		JSON,
		MSGPACK,
	};
	/// <summary>
	/// Chooses how Send and SendRetry serialize and which receive handlers get subscribed, and is
	/// passed as the second URL argument; it must not change while a socket is open, because
	/// RemoveMessageHandler unsubscribes using the same test.
	/// </summary>
	MESSAGE_FORMAT messageFormat;

	public enum CONNECTION_STATE
	{
		INIT, 					// おおもと
		CONNECTING,		// 接続中
		CONNECTED,		// 接続完了
		CLOSING,			// 切断している最中
		CLOSED,				// 切断された
		CONNECTING_TIMEOUT = 7,
		ERROR = 9
	};
	[SerializeField]
	CONNECTION_STATE connectionState;

	/// <summary>
	/// Seconds _Connect waits for the handshake, measured in real time; any value of 0 or less
	/// removes the limit, since the check is "&gt; 0".
	/// </summary>
	float connectingTimeout = 5.0f; // 0でなにもしない
	/// <summary>
	/// Seconds without any ping or message before Update calls KickClose; values of 0 or less
	/// disable the check.
	/// </summary>
	float idolingTimeout = 10.0f;		// 0でなにもしない
	/// <summary>
	/// Real-time stamp of the last ping, message or successful connect, compared against
	/// idolingTimeout in Update.
	/// </summary>
	float lastReceiptTime = 0;

	[SerializeField]
	bool isAccessLog;
	public bool IsConnected {
		get {
			if ( connectionState == CONNECTION_STATE.CONNECTED ) {
				return true;
			}
			return false;
		}
	}

	public float ConnectingTimeout {
		get { return connectingTimeout; }
		set { connectingTimeout = value; }
	}
	public float IdolingTimeout {
		get { return idolingTimeout; }
		set { idolingTimeout = value; }
	}
	public bool IsAccessLog {
		get { return false; }
	}

	[SerializeField]
	bool isDummyFatalError;

	[SerializeField]
	bool isDebugRequest;

	[SerializeField]
	bool isDebugWorldTop;

	[SerializeField]
	int forceActivityId;

	public int forceMeId = 0;

	public int syncId = 0;

	/// <summary>
	/// Incremented before each Send, so the first message carries sequenceId "1"; in C#'s default
	/// unchecked context it wraps to int.MinValue after int.MaxValue.
	/// </summary>
	int sequenceId;
	/// <summary>
	/// Receives every payload _Send sends, so SendRetry can send it again in the same format.
	/// </summary>
	APISocketSendStash m_stash;

	// リクエスト送信したらここに入れる。レスポンスが来たら消す
	Dictionary<int, string> m_store_send = new Dictionary<int, string>();

	/// <summary>
	/// Registers socketId so that later JSON Sends with that id record their payload; SetStoreSend
	/// ignores ids not registered here, and entries stay until ResetStoreSend removes them.
	/// </summary>
	public void InitStoreSend( int socketId ) {
		m_store_send[socketId] = string.Empty;
	}
	public void ResetStoreSend( int socketId ) {
		if ( m_store_send.ContainsKey(socketId) ) {
			m_store_send.Remove( socketId );
		}
	}
	void SetStoreSend( int socketId, string sendStr ) {
		if ( m_store_send.ContainsKey(socketId) ) {
			m_store_send[socketId] = sendStr;
		}
	}

	#region singleton
	static APISocket instance = null;
	/// <summary>
	/// Searches the loaded scenes on first access and caches the result; Unity's overloaded null
	/// check also makes a destroyed instance trigger a new search, and the result is null when no
	/// APISocket exists.
	/// </summary>
	public static APISocket Instance {
		get {
			if ( instance == null ) {
				instance = ( APISocket )UnityEngine.Object.FindObjectOfType( typeof( APISocket ) );
			}
			return instance;
		}
	}
	#endregion

	#region DEBUG
	public int GetTmpUserId() {
		return tmpUserId;
	}
	#endregion

	/// <summary>
	/// Creates dict_callback and the stash, so Entry, Exit, Send and NotifyClosed need this to have
	/// run first; CallbackLog is registered here so that error logs lead to DisConnect.
	/// </summary>
	void Awake() {
		dict_callback = new Dictionary<int, APISocketCallBack>();
		m_stash = new APISocketSendStash();
		RegisterCallbackController.Initialize();
		RegisterCallbackController.Add( CallbackLog );
	}

	public string wsRootUrl;			//! クエリがなしの素のwsUrl。$(me},$(transFormat) を置換する。
	public string wsOauthUrl;			//! おそらく oAuth認証用

	public delegate void APISocketCallbackClose();
	Dictionary<int, APISocketCallBack> dict_callback;

	HTTP.WebSocket m_ws = null;
	public APISocketCallbackClose m_close = null;

	///////////////////////////////////////////////////
	// 汎用接続機能
	///////////////////////////////////////////////////

	/// <summary>
	/// 汎用接続機能
	/// </summary>
	public Coroutine Connect( bool isNoOAuth = false ) {
		// String.Format fills argument 0 with the user id, or with forceMeId when it is nonzero,
		// and argument 1 with the format number: JSON is 0, MSGPACK is 1.
		string url = NpAddrController.GetWebSocketUrl( wsRootUrl );
		if ( forceMeId == 0 ) {
			url = String.Format( url, NpOAuthController.getUserId(), (int)messageFormat );
		} else {
			url = String.Format( url, forceMeId, (int)messageFormat );
		}
		if ( messageFormat == MESSAGE_FORMAT.MSGPACK ) {
			url += "&transmethod=msgpack";
		}
		// Stopping by name ends a connect attempt already started this way, so only one _Connect
		// runs; the returned Coroutine lets a caller yield until it finishes.
		StopCoroutine( "_Connect" );
		return StartCoroutine( "_Connect", url );
	}

	/// <summary>
	/// APIのIdを登録する。Readであろうとwriteであろうと、
	/// </summary>
	public delegate void APISocketCallbackComplete( object obj );
	public delegate void APISocketCallbackError( APISocketError err );
	/// <summary>
	/// Replaces any earlier registration for the same id; this overload pairs the completion
	/// delegate with a close delegate, and the next one pairs it with an error delegate.
	/// </summary>
	public bool Entry( int id, APISocketCallbackComplete callback_delegate,
		APISocketCallbackClose callback_close_delegate ) {
		APISocketCallBack param = new APISocketCallBack( callback_delegate, callback_close_delegate );
		dict_callback[id] = param;
		return true;
	}

	public bool Entry( int id, APISocketCallbackComplete callback_delegate,
		APISocketCallbackError callback_error_delegate ) {
		APISocketCallBack param = new APISocketCallBack( callback_delegate, callback_error_delegate );
		dict_callback[id] = param;
		return true;
	}

	/// <summary>
	/// When set, NotifyClosed calls only this delegate and leaves the per-id registrations in
	/// place.
	/// </summary>
	public void SetClose( APISocketCallbackClose callback_close ) {
		m_close = callback_close;
	}

	/// <summary>
	/// 基本的に Entryとセットで読んでほしい。
	/// </summary>
	public bool Exit( int id ) {
		return dict_callback.Remove( id );
	}

	/// <summary>
	/// パラメータを作りメッセージをSendする。
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="param">Parameter.</param>
	public bool Send( int id, APISocketParameterBase param, bool isRetry = false ) {
		APISocketMessage message = new APISocketMessage();
		if ( forceActivityId <= 0 ) {
			message.SetMessageId( APISocketId.GetActivityId( id ) );
		} else {
			message.SetMessageId( APISocketId.GetActivityId( forceActivityId ) );
		}
		if ( forceMeId != 0 ) {
			message.SetMe( forceMeId );
		}
		if ( isDummyFatalError ) {
			message.AddMessageParam( "isError", 1 );
		}

		if ( isRetry ) {
			message.AddMessageParam( "isRetry", 1 );
		}

		if ( param != null ) {
			param.SetRequest( message );
		}

		sequenceId++;
		message.AddPreset( "sequenceId", sequenceId.ToString() );
		if ( messageFormat == MESSAGE_FORMAT.JSON ) {
			string json_string = message.ToJsonString();

			if ( isDebugRequest ) {
				json_string = "{\"me\":\"304427\",\"activityId\":\"120201\",\"params\":{\"dungeonId\":1000,\"password\":9999,\"message\":\"test\"}}";
			}

			// Only the JSON path records into m_store_send, and only for ids prepared with
			// InitStoreSend; MessagePack sends rely on the stash alone.
			SetStoreSend( id, json_string );
			return _Send( json_string );
		} else if ( messageFormat == MESSAGE_FORMAT.MSGPACK ) {
			var msgpackByte = message.ToMsgpackByte();
			return _Send( msgpackByte );
		}
		return false;
	}

	/// <summary>
	/// Sends the stashed payload again in the current format; a null from the stash is logged and
	/// returns false without sending.
	/// </summary>
	public bool SendRetry() {
		if ( messageFormat == MESSAGE_FORMAT.JSON ) {
			var json_string = m_stash.Pop();
			if ( json_string == null ) {
				Debug.LogWarning( "no exist json stash" );
				return false;
			}
			return _Send( json_string );
		} else if ( messageFormat == MESSAGE_FORMAT.MSGPACK ) {
			var msgpackByte = m_stash.PopByte();
			if ( msgpackByte == null ) {
				Debug.LogWarning( "no exist msgpack byte" );
				return false;
			}
			return _Send( msgpackByte );
		}
		return false;
	}

	/// <summary>
	/// Sends the JSON text kept for socketId, which _Send also stashes again; an id that is missing
	/// is logged and returns false.
	/// </summary>
	public bool SendRetryStore( int socketId ) {
		if ( m_store_send.ContainsKey( socketId ) ) {
			return _Send( m_store_send[socketId] );
		} else {
			Debug.LogWarning( "no store : " + socketId );
		}
		return false;
	}

	/// <summary>
	/// Stashes before sending, so the payload is kept even when no socket exists; true here means
	/// stashed, not delivered.
	/// </summary>
	bool _Send(string json_string) {
		m_stash.Stash( json_string );
		if ( m_ws != null ) {
			m_ws.Send( json_string );
		} else {
			Debug.LogWarning( "m_ws no exist" );
		}
		return true;
	}
	bool _Send(byte[] msgpackByte) {
		m_stash.Stash(msgpackByte);
		if ( m_ws != null ) {
			m_ws.Send( msgpackByte );
		}
		return true;
	}

	IEnumerator _Connect( string url )
	{
		// A second call while connected leaves the existing socket untouched.
		if ( connectionState == CONNECTION_STATE.CONNECTED ) {
			Debug.Log( "APISocket._Connect() already connected" );
			yield break;
		}

		connectionState = CONNECTION_STATE.CONNECTING;

		m_ws = new HTTP.WebSocket();
		m_ws.Connect(url);
		
		// realtimeSinceStartup ignores Time.timeScale, so slowing or pausing game time does not
		// stretch the timeout.
		float connectingStartTime = Time.realtimeSinceStartup;
		while ( m_ws != null && m_ws.isDone == false ) {
			yield return null;

			//タイムアウト判定
			if ( connectingTimeout > 0 ) {
				// Example: with a timeout of 5 and a start at 12.0, the first frame after 17.0
				// closes the socket and ends in CONNECTING_TIMEOUT.
				if ( Time.realtimeSinceStartup - connectingStartTime > connectingTimeout ) {
					if ( APISocket.Instance.IsAccessLog ) {
						Debug.Log( "APISocket._Connect() timeout" );
					}
					connectionState = CONNECTION_STATE.CONNECTING_TIMEOUT;
					SendCloseMessage();
					m_ws = null;
					yield break;
				}
			}
		}

		// m_ws is null here when DisConnect ran during the wait; the coroutine then ends without
		// changing the state.
		if ( m_ws == null ) {
			yield break;
		}
		// Handlers are attached only after a successful handshake, and lastReceiptTime is reset so
		// the idle timer counts from the connect.
		if ( m_ws.connected ) {
			connectionState = CONNECTION_STATE.CONNECTED;
			lastReceiptTime = Time.realtimeSinceStartup;
			
			SetMessageHandler();
		} else {
			connectionState = CONNECTION_STATE.ERROR;
		}
	}

	void Update()
	{
		// m_ws is set whenever the state is CONNECTED, because each path that clears it afterwards
		// also moves the state away from CONNECTED.
		if ( connectionState != CONNECTION_STATE.CONNECTED ) {
			return;
		}

		// A nonzero close code other than Abnormal counts as a close from the peer; Abnormal, the
		// code SendCloseMessage uses, falls through to the idle check.
		if (m_ws.GetCloseEventCode() != 0 && m_ws.GetCloseEventCode() != WebSocket.CloseEventCode.Abnormal)
		{
			OnClosed();
			return;
		}

		if ( idolingTimeout > 0 ) {
			// Example: with idolingTimeout 10 and the last receipt at 100.0, at 110.2 the gap is
			// 10.2, so the connection is kicked.
			if ( Time.realtimeSinceStartup - lastReceiptTime > idolingTimeout ) {
				KickClose();
			}
		}
	}

	/// <summary>
	/// MessagePack mode subscribes text frames too, so text messages still reach OnReceived;
	/// RemoveMessageHandler must mirror these subscriptions exactly.
	/// </summary>
	void SetMessageHandler()
	{
		m_ws.OnPingRecv += OnPing;

		if (messageFormat == MESSAGE_FORMAT.JSON)
		{
			m_ws.OnTextMessageRecv += OnReceived;
		}
		else
		{
			m_ws.OnTextMessageRecv += OnReceived;
			m_ws.OnBinaryMessageRecv += OnReceivedByte;
		}
	}
	void RemoveMessageHandler()
	{
		m_ws.OnPingRecv -= OnPing;

		if (messageFormat == MESSAGE_FORMAT.JSON)
		{
			m_ws.OnTextMessageRecv -= OnReceived;
		}
		else
		{
			m_ws.OnTextMessageRecv -= OnReceived;
			m_ws.OnBinaryMessageRecv -= OnReceivedByte;
		}
	}

	/// <summary>
	/// Closes without calling NotifyClosed, so no close delegate runs; CONNECTED becomes CLOSING,
	/// which makes IsConnected false and stops Update's checks.
	/// </summary>
	public void DisConnect() {
		if ( m_ws != null ) {
			RemoveMessageHandler();
			SendCloseMessage();
			m_ws = null;
		}
		if ( connectionState == CONNECTION_STATE.CONNECTED ) {
			connectionState = CONNECTION_STATE.CLOSING;
		}
	}

	/// <summary>
	/// 相手からCloseが来た時に動く
	/// </summary>
	void OnClosed()
	{
		// No close frame is sent because the peer already closed; unlike DisConnect, the close
		// callbacks are notified.
		if (m_ws != null) {
			RemoveMessageHandler();
			m_ws = null;
		}
		connectionState = CONNECTION_STATE.CLOSED;
		NotifyClosed();
	}

	/// <summary>
	/// Used for the idle timeout and for app pause; it runs whatever the state is, so close
	/// callbacks fire even when no connection was open.
	/// </summary>
	void KickClose()
	{
		if ( m_ws != null ) {
			RemoveMessageHandler();
			SendCloseMessage();
		}

		m_ws = null;
		connectionState = CONNECTION_STATE.CLOSED;
		NotifyClosed();
	}

	void SendCloseMessage()
	{
		if (m_ws != null)
		{
			try
			{
				// An exception from closing is logged rather than passed on, so callers still go
				// on to clear m_ws.
				m_ws.Close( HTTP.WebSocket.CloseEventCode.Abnormal, "Quit" );
			}
			catch (Exception e)
			{
				Debug.LogError( e );
			}
		}
	}

	/// <summary>
	/// Callers set CLOSED before this runs, so callbacks see IsConnected false. Per-id close
	/// callbacks run only when m_close is unset, and the registrations are then dropped, so Entry
	/// is needed again after reconnecting.
	/// </summary>
	void NotifyClosed()
	{
		m_ws = null;

		if ( m_close != null ) {
			m_close();
		}
		else {
			foreach ( int key in dict_callback.Keys ) {
				dict_callback[ key ].CallBackClose();
			}

			dict_callback = new Dictionary<int, APISocketCallBack>();
		}
	}

	void OnPing()
	{
		lastReceiptTime = Time.realtimeSinceStartup;
	}

	void OnReceived( string msg ) {
		lastReceiptTime = Time.realtimeSinceStartup;
		JSONObject json = new JSONObject( msg );
		// A message with a type field is a server error notice; it is logged and never dispatched.
		if ( json.HasField( "type" ) ) {
			JSONObject content_json = json.GetJSONObject( "content" );
			Debug.LogWarning ( "error notice by websocket server\n" + content_json.ToString() );
			// コールバックの記憶はしない
			return;
		}
		int activity_id = json.GetInt( "activityId" );
		// A missing or zero activityId is only logged; the table has no entry for 0, so unless
		// error handling takes it, GetBase returns null and the message ends there.
		if ( activity_id == 0 ) {
			Debug.LogWarning ( "no activity_id : " + msg );
		}

		int status = json.GetInt( "status" );

		// エラーを含んでいるかどうか。OnReceived_IsErrorでディスパッチしていなければそのままコールバックしていく
		if ( OnReceived_IsError( msg, json, activity_id, status ) ) {
			return;
		}

		// A new response object is made for each message; unknown ids get null and are dropped,
		// and a known id with no registered callback is parsed and then discarded.
		APISocketCallbackBase cb_base = APISocketOnline.GetBase( activity_id );
		if ( cb_base == null ) {
			return;
		}
		// notice is reset every time, so an absent field leaves it empty instead of holding a
		// stale value.
		cb_base.notice = string.Empty;
		if ( json.HasField( "notice" ) ) {
			cb_base.notice = Misc.AdjustReturnKeyWord( json.GetString( "notice" ) );
		}
		cb_base.id = activity_id;
		// GetResponse receives the whole message, so subclasses read their fields from its top
		// level.
		cb_base.GetResponse( json );
		if ( dict_callback.ContainsKey( activity_id ) ) {
			dict_callback[ activity_id ].CallBack( cb_base );
		}
	}

	// 返り値　受付不可の場合はtrueが返ってくる
	bool OnReceived_IsError( string msg, JSONObject json, int id, int status ) {

		// Checks run in this order and the first match wins: the close-user bypass, the debug
		// world-top case, a status other than 1, a maintenance node, then isClose. Example: status
		// 0 with a maintenance node is reported as a socket error, not maintenance. A true result
		// means an error was found, even with no callback registered, and OnReceived then drops
		// the message.
		if ( id == APISocketId.SYSTEM_CLOSE_USER ) {
			return false;
		}

		// エラー情報を用意
		APISocketError err = new APISocketError();

		// 不明なエラーを発見。エラーダイアログで回復を試みて、ダメだったらタイトルに返す
		APISocketCallBack callback = dict_callback.ContainsKey( id ) ? dict_callback[ id ] : null;
		// With isDebugWorldTop set, the error callback runs from the dialog's close handler, not
		// at once.
		if ( isDebugWorldTop && id == APISocketId.MATHING_START_MULTI ) {
			err.isWorldTop = true;
			CMDConnectAlert.SetAlertText ( "エラー", "追い出し", "E-334", CMDConnectAlert.BUTTON_TYPE.CLOSE
				, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE );
			GUIMain.ShowCommonDialog(
				( int i ) => {
				if ( callback != null ) {
					callback.CallBackError( err );
				}
			}, "CMDConnectAlert", true );
			return true;
		} else if ( status != 1 ) {
			Debug.LogWarning( "response error : " + msg + ", callback=" + callback );

			///////////////////
			///// セッション切れの拡張
			///////////////////
			int linkType = json.GetInt( "linkType" );
			// linkType 1 sets isWorldTop in addition to isSocketErr.
			if ( linkType == 1 ) { // top以外にリンク
				err.isWorldTop = true;
			}
			///////////////////
			///// セッション切れの拡張 ここまで
			///////////////////

			err.isSocketErr = true;
			err.errorCode = json.GetString( "errorCode" );
			err.errorMessage = Misc.AdjustReturnKeyWord( json.GetString( "errorMessage" ) );

			if ( callback != null ) {
				callback.CallBackError( err );
			}

			return true;
		}
		///////////////////
		///// メンテナンスの拡張
		///////////////////
		JSONObject mtNode = json.GetJSONObject( "maintenance" );
		if ( mtNode != null ) {
			err.isMaintenance = true;

			err.maintenanceType = mtNode.GetInt( "type" );
			string detailUrl = mtNode.GetString( "detailUrl" );
			err.maintenanceUrl = APIAgent.Instance.FixPath( detailUrl ); // wwwrootが抜かれるので再構成する
			err.errorMessage = Misc.AdjustReturnKeyWord( json.GetString( "errorMessage" ) );

			if ( callback != null ) {
				callback.CallBackError( err );
			}
			return true;
		}
		///////////////////
		///// メンテナンスの拡張 ここまで
		///////////////////
		///// セッション切れの拡張
		///////////////////
		int isClose = json.GetInt( "isClose" );
		// Any positive isClose, not only 1, reports a closed session.
		if ( isClose > 0 ) {
			err.isClose = true;

			err.errorMessage = Misc.AdjustReturnKeyWord( json.GetString( "errorMessage" ) );
			if ( callback != null ) {
				callback.CallBackError( err );
			}
			return true;
		}
		///////////////////
		///// セッション切れの拡張 ここまで
		///////////////////
		return false;
	}

	void OnReceivedByte(byte[] msg)
	{
		lastReceiptTime = Time.realtimeSinceStartup;

		BoxingPacker packer = new BoxingPacker();
		// The cast assumes the top level unpacks to a string-keyed map; anything else throws
		// InvalidCastException.
		Dictionary<string, object> decoded = ( Dictionary<string, object> )packer.Unpack(msg);

		int activity_id = 0;
		object o;
		if ( decoded.TryGetValue( "activityId", out o ) ) {
			activity_id = Convert.ToInt32( o );
		}
		if ( activity_id == 0 ) {
			Debug.LogWarning ( "no activity_id : " + msg );
		}

		// status defaults to 0 when absent, so such a message takes the error path, where the
		// error delegate receives null instead of an APISocketError.
		int status = 0;
		if ( decoded.TryGetValue( "status", out o ) ) {
			status = Convert.ToInt32( o );
		}
		if ( status != 1 ) {
			if ( dict_callback.ContainsKey( activity_id ) ) {
				dict_callback[ activity_id ].CallBackError( null );
			}
			Debug.LogWarning ( "response error : " + msg );
			return;
		}

		// Only id is set on the response object; GetResponse takes a JSONObject and is not called
		// here, and notice keeps the value it was constructed with.
		APISocketCallbackBase cb_base = APISocketOnline.GetBase( activity_id );
		if ( cb_base == null ) {
			return;
		}
		cb_base.id = activity_id;
		if ( dict_callback.ContainsKey( activity_id ) ) {
			dict_callback[ activity_id ].CallBack( cb_base );
		}
	}

	/// <summary>
	/// Going to the background kicks the connection and notifies close; resuming does nothing here.
	/// </summary>
	void OnApplicationPause( bool pause ) {
		if ( pause ) {
			KickClose();
		}
	}

	// Log読み込みで落ちるのでlogDispatcherはGameObject単位でないと無理でした。
	void CallbackLog( string log, string stack, LogType type ) {
		// ログをフーンして通信を切るｗ
		if ( type == LogType.Error || type == LogType.Exception ) {
			// coroutineが呼ばれなくなるので普通に切って終わらせます
			DisConnect();
		}
	}
}
