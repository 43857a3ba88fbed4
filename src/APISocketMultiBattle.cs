/*
 * Supervises the shared APISocket connection for a multi-battle session and resends messages that
 * get no reply. Nothing runs while the state is NONE. Once ConnectionState sets any other state,
 * Update compares APISocket.Instance.IsConnected with m_ConnectionState on every frame. When a
 * live connection drops, it reconnects at once, then retries every CONNECT_RETRY_TIMER seconds up
 * to CONNECT_RETRY_COUNT times before it reports TIMEOUT. While connected, a message sent with
 * retry enabled is resent every SYNC_RETRY_TIMER seconds until it is cleared or its resends run
 * out. While a reconnect is in progress, one message is held back, and ReconnectOk sends it.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class APISocketMultiBattle : MonoBehaviour
{
	
	/// <summary>
	/// Cached scene instance. The Instance getter searches the scene only while this is null, so it
	/// keeps returning null until such a component exists.
	/// </summary>
	private static APISocketMultiBattle instance = null;

	// Instanceを返す.
	public static APISocketMultiBattle Instance {
		get {
			if (instance == null) {
				instance = (APISocketMultiBattle)FindObjectOfType (typeof(APISocketMultiBattle));
			}
			return instance;
		}
	}
	
    // 接続の再試行回数
    const int CONNECT_RETRY_COUNT = 3;


    // 送受信の再試行回数
    const int SYNC_RETRY_COUNT = 5;

    // 1回の接続再試行の時間(秒)
    const float CONNECT_RETRY_TIMER = 5.0f;
    // 1回の送受信再試行の時間(秒)
    const float SYNC_RETRY_TIMER = 3.0f;
	
    /// <summary>
    /// Update drives these states. CONNECT is set on the first frame the socket reports connected,
    /// DISCONNECT after a live connection drops, and TIMEOUT once reconnecting gives up. TIMEOUT
    /// stays until the socket reconnects or ConnectionState / ClearConnectionState changes it.
    /// </summary>
    public enum CONNECTION
    {
        NONE,           // 未初期化
        CONNECT,        // 接続中
        DISCONNECT,     // 切断して一定時間経過してるタイミング

        TIMEOUT,        // DISCONNECTから数回再接続したがダメだった（タイムアウト）
    }
	// コールバック.
	public System.Collections.Generic.Dictionary<int, object> m_SuccessCallbackDelegate;
	/// <summary>
	/// Only one close delegate and one error delegate are kept. Every Entry or SetClose call
	/// overwrites them, so the last registration serves all ids.
	/// </summary>
	public APISocket.APISocketCallbackClose m_CloseCallbackDelegate;
	public APISocket.APISocketCallbackError m_ErrorCallbackDelegate;

    // 送信タイムアウトコールバック
    public delegate void SendTimeOutCB();
    /// <summary>
    /// Invoked once when a message has used all SYNC_RETRY_COUNT resends. ClearConnectionState sets
    /// it back to null.
    /// </summary>
    protected SendTimeOutCB m_SendTimeOutCB;

    // 再送信時に使用する
    private int  m_RetryCount;
    /// <summary>
    /// One counter and one timer serve both reconnect retries and send retries. ClearRetryCount
    /// resets them whenever the connection state changes, so each phase starts counting from zero.
    /// </summary>
    private float m_RetryTimer;
    
    /// <summary>
    /// True from a retry-enabled SendSimple until ClearSendParamter runs, the resends run out, or a
    /// drop moves the message into the reconnect slot.
    /// </summary>
    private bool m_SendMessageFlag; // リトライ条件

    /// <summary>
    /// The last retry-enabled message. Retry always resends exactly this id and param.
    /// </summary>
    private int m_RetryId;
    private APISocketParameterBase m_RetryParam;


    [SerializeField]
    private CONNECTION m_ConnectionState;
    /// <summary>
    /// When false, a disconnect goes straight to TIMEOUT without any reconnect attempt.
    /// ClearConnectionState sets it to true.
    /// </summary>
    private bool m_ConnectionRetry;

    // 再接続タイムアウトコールバック
    public delegate void ConnectTimeOutCB(APISocketError err);
    protected ConnectTimeOutCB m_ConnectTimeOutCB;

    // 再接続成功コールバック
    public delegate void ReconnectSuccessCB();
    protected ReconnectSuccessCB m_ReconnectSuccessCB;
    

    #region 再接続の特性上の再送信メッセージを行う機構
    /// <summary>
    /// Set by Reconnect and cleared only by ReconnectOk. While it is set, Send holds messages
    /// instead of sending them.
    /// </summary>
    private bool m_ReconnectFlag;
    /// <summary>
    /// Zero means no message is held, so a message with id 0 can never be held and replayed.
    /// </summary>
    private int m_ReconnectRetryId;
    private APISocketParameterBase m_ReconnectRetryParam;
    #endregion
    




    /// <summary>
    /// Starts in NONE with empty callbacks, so Update does nothing until ConnectionState is called.
    /// </summary>
    void Awake()
    {
        ClearConnectionState();
    }

    void Update()
    {
        // NONE switches off all supervision. Disconnect relies on this so that its own close is
        // not treated as a drop.
        if( m_ConnectionState != CONNECTION.NONE )
        {
            #region 未接続の作業
            if( APISocket.Instance.IsConnected == false )
            {
                // タイムアウトの場合は何もしない
                if( m_ConnectionState == CONNECTION.TIMEOUT )
                {
                    // After a timeout, nothing more happens while disconnected. If the socket
                    // reconnects later, the connected branch below still moves the state back to
                    // CONNECT.
                    return ;
                }


                // 再試行しない場合はタイムアウトにする
                if( m_ConnectionRetry==false )
                {
                    Debug.Log( "APISocketWrapper // Reconnect TimeOut" );
                    
                    // The connect-timeout callback always receives a null error from this class.
                    if( m_ConnectTimeOutCB != null )
                        m_ConnectTimeOutCB( null );
                    
                    m_ConnectionState = CONNECTION.TIMEOUT;
                    return ;
                }

                // 接続中にFlagを落とされたパターン
                if( m_ConnectionState == CONNECTION.CONNECT )
                {
                    #region
                    // Order matters. The pending message is moved to the reconnect slot before the
                    // state changes, so ReconnectOk can replay it. The counter is then reset, so
                    // the timed retries below start from zero after this immediate attempt.
                    CheckSendMessagemReconnectRetry();
                    m_ConnectionState = CONNECTION.DISCONNECT;
                    ClearRetryCount( );
                    #endregion
                    Debug.Log( "APISocketWrapper // Reconnect" );
                    Reconnect();
                    return ;
                }

                // 切断パターン
                if( m_ConnectionState == CONNECTION.DISCONNECT )
                {
                    // Example with the constants above: reconnect at once on the drop, then
                    // retries at about 5, 10 and 15 s (count 1, 2, 3). At about 20 s the count is
                    // 3, which is not below 3, so the state becomes TIMEOUT.
                    m_RetryTimer += Time.deltaTime;
                    // 一定間隔で再接続を行う
                    if( m_RetryTimer >= CONNECT_RETRY_TIMER )
                    {
                        // リトライ回数以内
                        if( m_RetryCount < CONNECT_RETRY_COUNT )
                        {
                            Debug.Log( "APISocketWrapper // Reconnect Retry" );
                            Reconnect();

                            m_RetryTimer = 0.0f;
                            m_RetryCount ++;
                        }
                        else        // リトライ全滅したので、残念
                        {
                            Debug.Log( "APISocketWrapper // Reconnect TimeOut" );
                            
                            if( m_ConnectTimeOutCB != null )
                                m_ConnectTimeOutCB( null );
                            
                            m_ConnectionState = CONNECTION.TIMEOUT;
                        }
                    }
                }
            }
            #endregion
            #region 接続中の作業
            else
            {
                // Runs on the first connected frame after any other state, including DISCONNECT or
                // TIMEOUT. The success callback fires only if a Reconnect set m_ReconnectFlag.
                if( m_ConnectionState != CONNECTION.CONNECT )
                {
                    m_ConnectionState = CONNECTION.CONNECT;
                    ClearRetryCount();

                    ReconnectSuccessCallback();
                }
                
                // メッセージ送信中
                if( m_SendMessageFlag == true )
                {
                    // Retry goes through SendSimple, which sets the timer back to 0. With 3 s and
                    // 5 resends, the resends happen at about 3, 6, 9, 12 and 15 s, and the timeout
                    // callback fires at about 18 s.
                    m_RetryTimer += Time.deltaTime;
                    // 一定間隔で再送信を行う
                    if( m_RetryTimer >= SYNC_RETRY_TIMER )
                    {
                        // リトライ回数以内
                        if( m_RetryCount < SYNC_RETRY_COUNT)
                        {
                            Retry();
                        }
                        else        // リトライ全滅したので、残念
                        {
                            if( m_SendTimeOutCB != null )
                                m_SendTimeOutCB();
                            
                            // Stops further resends. m_RetryId and m_RetryParam are left in place,
                            // so Retry can still resend the message by hand.
                            m_SendMessageFlag = false;
                        }
                    }
                }
            }
            #endregion
        }

    }
    
    // 送信失敗
    public void SetTimeOutCallback( SendTimeOutCB TimeOutCB )
    {
        m_SendTimeOutCB = TimeOutCB;
    }


    /// <summary>
    ///  APIリトライタイムアウトコールバック設定
    /// </summary>
    public void SetConnectTimeOutCallback( ConnectTimeOutCB TimeOutCB )
    {
        m_ConnectTimeOutCB = TimeOutCB;
    }

    /// <summary>
    /// Routes a packet to the handler registered under its id. The stored object is cast back to
    /// APISocketCallbackComplete and receives the original packet object.
    /// </summary>
    private void SuccessCallback(object obj){
        APISocketCallbackBase API_base = ( obj as APISocketCallbackBase);
        // コールバック.
        APISocket.APISocketCallbackComplete complete = m_SuccessCallbackDelegate[API_base.id] as APISocket.APISocketCallbackComplete;
        complete (obj);
    }

    /// <summary>
    /// Forwards a close only if a delegate is set. The error router below follows the same rule.
    /// </summary>
    private void CloseCallback(){
        if( m_CloseCallbackDelegate != null ) {
            m_CloseCallbackDelegate ();
        }
    }

    private void ErrorCallback( APISocketError err ){
        if( m_ErrorCallbackDelegate != null ) {
            m_ErrorCallbackDelegate ( err );
        }
    }

    /// <summary>
    /// Stops the resend loop and resets the counter and timer. The stored retry id and param are
    /// kept.
    /// </summary>
    public void ClearSendParamter()
    {
        m_SendMessageFlag       = false;

        ClearRetryCount();
    }

    //　リトライ回数のみクリア
    public void ClearRetryCount()
    {
        m_RetryCount            = 0;
        m_RetryTimer            = 0.0f;
    }

    /// <summary>
    /// APIパケット登録.
    /// </summary>
    /// <param name='id'>
    /// 通信ID.
    /// </param>
    /// <param name='callback'>
    /// 成功時コールバック.
    /// </param>
    public bool Entry( int id, APISocket.APISocketCallbackComplete callback_delegate, APISocket.APISocketCallbackClose callback_close_delegate ) {
        // Registers the handler here, then registers this wrapper's routers with APISocket under
        // the same id. A duplicate id returns false without reaching APISocket. Ids are removed
        // only when ClearConnectionState drops the whole dictionary.
        if (m_SuccessCallbackDelegate == null) {
            m_SuccessCallbackDelegate = new Dictionary<int, object> ();
        }
		if( m_SuccessCallbackDelegate.ContainsKey( id ) ) {
			return false;
		}
        m_SuccessCallbackDelegate.Add( id, callback_delegate );
        m_CloseCallbackDelegate = callback_close_delegate;

        return APISocket.Instance.Entry ( id, SuccessCallback, CloseCallback );
    }

    /// <summary>
    /// Same as the first overload, but it registers the error router instead of the close router.
    /// Both overloads share one dictionary, so an id taken by either one blocks the other.
    /// </summary>
    public bool Entry( int id, APISocket.APISocketCallbackComplete callback_delegate, APISocket.APISocketCallbackError callback_error_delegate ) {
        if (m_SuccessCallbackDelegate == null) {
            m_SuccessCallbackDelegate = new Dictionary<int, object> ();
        }
		if( m_SuccessCallbackDelegate.ContainsKey( id ) ) {
			return false;
		}
        m_SuccessCallbackDelegate.Add( id, callback_delegate);
        m_ErrorCallbackDelegate = callback_error_delegate;
        
        return APISocket.Instance.Entry ( id, SuccessCallback, ErrorCallback );
    }

    /// <summary>
    /// Replaces the close delegate and points APISocket's close notification at this wrapper's
    /// router.
    /// </summary>
    public void SetClose( APISocket.APISocketCallbackClose callback_close ) {
        m_CloseCallbackDelegate = callback_close;
        APISocket.Instance.SetClose ( CloseCallback );
    }

    /// <summary>
    /// During a reconnect, only one message can be held: a later call overwrites the earlier one,
    /// and false is returned. The isRetry and isEnableRetry arguments are not stored with the held
    /// message.
    /// </summary>
    public bool Send(int id, APISocketParameterBase param, bool isRetry = false, bool isEnableRetry = true )
    {
        bool retFlag = false;
        #region 接続中ならばSendを行う
        //　接続中の場合はReconnect状態なので、メッセージは退避しておく
        if( m_ReconnectFlag == true )
        {
            Debug.Log( "APISocketWrapper // id : " + id + " / Sendが呼ばれましたが、Reconnect中なので退避しました" );
            m_ReconnectRetryId = id;
            m_ReconnectRetryParam = param;
        }
        else
        {   // それ以外の場合はSend(受け取ったメッセージはリトライ状態にしてからSendを使用する)
            retFlag = SendSimple( id, param, isRetry, isEnableRetry );
        }
        #endregion
        return retFlag;
    }
    /// <summary>
    /// With isEnableRetry set, the message becomes the retry target and the resend timer is armed
    /// even when not connected. When the connection returns, Update resends it after
    /// SYNC_RETRY_TIMER.
    /// </summary>
    public bool SendSimple(int id, APISocketParameterBase param, bool isRetry = false, bool isEnableRetry = true )
    {
        bool retFlag = false;
        #region エラー対象API
        if( isEnableRetry == true )
        {
            m_SendMessageFlag = true;
            m_RetryTimer      = 0.0f;
            
            m_RetryId       = id;
            m_RetryParam    = param;
        }
        #endregion
    
        #region 接続中ならばSendを行う
        // Checks the wrapper's state, not the socket's, so sends return false until Update has
        // seen the connection or ConnectionState has set CONNECT.
        if( m_ConnectionState == CONNECTION.CONNECT )
        {
            retFlag = APISocket.Instance.Send( id, param, isRetry );
        }
        #endregion
        return retFlag;
    }

    /// <summary>
    /// Reset=true sets the count to 0, which restores the full SYNC_RETRY_COUNT budget. Otherwise
    /// the count goes up by one. The resend is flagged as a retry and re-arms the timer.
    /// </summary>
    public bool Retry( bool Reset=false )
    {
        Debug.Log( "APISocketWrapper // Retry : CountReset = " + Reset );
        if( Reset == true )
            m_RetryCount = 0;
        else
            m_RetryCount ++;
            
        return SendSimple( m_RetryId, m_RetryParam, true, true );
    }

    public void SetConnectionRetry( bool Retry )
    {
        m_ConnectionRetry = Retry;
    }
    
    /// <summary>
    /// Any value other than NONE starts supervision. Setting CONNECT while the socket is down
    /// starts a reconnect on the next frame.
    /// </summary>
    public void ConnectionState( CONNECTION State )
    {
        m_ConnectionState = State;
    }

    /// <summary>
    /// Puts the state back to NONE and drops all registrations and pending flags.
    /// m_ReconnectSuccessCB, m_RetryId and m_RetryParam are left untouched.
    /// </summary>
    public void ClearConnectionState()
    {
        m_SendTimeOutCB     = null;

        m_SendMessageFlag   = false;
        m_RetryCount        = 0;
        m_RetryTimer        = 0.0f;

        m_ConnectionRetry   = true;
        m_ConnectionState   = CONNECTION.NONE;

        m_ConnectTimeOutCB  = null;

        m_SuccessCallbackDelegate   = null;
        m_CloseCallbackDelegate     = null;
        m_ErrorCallbackDelegate     = null;

        m_ReconnectFlag     = false;
        m_ReconnectRetryId    = 0;
        m_ReconnectRetryParam = null;
    }

    /// <summary>
    /// Clears the state after closing the socket, which leaves it in NONE. Update therefore ignores
    /// the closed socket and does not reconnect.
    /// </summary>
    public void Disconnect()
    {
        Debug.Log( "APISocketWrapper // Disconnect" );
        APISocket.Instance.DisConnect();

        ClearConnectionState();
    }

    /// <summary>
    /// The flag makes Send hold messages from now on, until ReconnectOk is called.
    /// </summary>
    private void Reconnect()
    {
        APISocket.Instance.Connect( false );
        m_ReconnectFlag = true;
    }
    
    #region Reconnectの成功コールバック
    public void SetReconnectSuccessCallback( ReconnectSuccessCB Callback )
    {
        m_ReconnectSuccessCB = Callback;
    }

    private void ReconnectSuccessCallback()
    {
        if( m_ReconnectFlag  == true )
        {   
            if( m_ReconnectSuccessCB != null )
                m_ReconnectSuccessCB();
        }
    }
    /// <summary>
    /// Clears the flag first, so the replay below goes through SendSimple instead of being held
    /// again. The held message is resent with the default retry settings.
    /// </summary>
    public void ReconnectOk()
    {
        m_ReconnectFlag = false;
        
        if( m_ReconnectRetryId != 0 )
        {
            Debug.Log( "APISocketWrapper // id : " + m_ReconnectRetryId + " / 退避したSendを再送信" );
            Send( m_ReconnectRetryId, m_ReconnectRetryParam );
            m_ReconnectRetryId = 0;
            m_ReconnectRetryParam = null;
        }
    }
    /// <summary>
    /// Moves a message that is still waiting for a reply into the reconnect slot and stops its
    /// resend loop. ReconnectOk then sends it once more.
    /// </summary>
    private void CheckSendMessagemReconnectRetry()
    {
        if( m_SendMessageFlag == true )
        {
            Debug.Log( "APISocketWrapper // id : " + m_RetryId + " / Reconnectを行いますが、既にSendが発行されているのでRetryパラメータから退避しました" );
            m_ReconnectRetryId = m_RetryId;
            m_ReconnectRetryParam = m_RetryParam;
            m_SendMessageFlag = false;
        }
    }
    #endregion
}
