/*
 * Runs player matching over the shared APISocket, plus a room-list call sent through APIAgent.
 * Each request method replaces the single pending SendParam and starts _SendReady. _SendReady
 * shows the connecting indicator, refuses while another send is pending, connects if needed and
 * then runs _Send, which registers reply handlers, sends and waits ten seconds. Whichever of
 * OnReceiveSuccess and OnReceiveError runs first stops the waiting coroutines, unregisters the id
 * and resets the send state. SetInRoomCallback separately keeps long-lived handlers for pushed
 * room events until RemoveInRoomCallback, which Close also calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//対人マッチング機能のWebSocket通信クラス
public class APISocketMatching : MonoBehaviour
{

    /// <summary>
    /// Taken from APISocket.Instance in _Connect and null before that. Close checks it, but the
    /// send path and the in-room callback methods use it directly, so Connect must run first.
    /// </summary>
    private APISocket socket;

    //--APIConnectで行っていた通信用--
    private System.Action<APISocketCallbackMatchingGetRoomList> m_onSuccessGetRoomList;
    /// <summary>
    /// This pair holds the callbacks of the latest GetRoomList until APIAgent calls a handler; a
    /// second GetRoomList before then replaces both.
    /// </summary>
    private System.Action<APISocketError> m_onErrorGetRoomList;
    //--

    private enum CONNECT_STATUS
    {
        FIRST,
        SHOW,
        SHOW_WAIT,
        RETRY,
        TOP,
        WAIT,
    }
    private enum SEND_STATUS
    {
        OK,
        SENDING,
    }

    /// <summary>
    /// Cleared at the start of every _Connect and set only when the socket is still disconnected
    /// after connecting.
    /// </summary>
    private bool      connectingError = false;
    /// <summary>
    /// Set to SENDING once _SendReady accepts a request; OnReceiveSuccess or OnReceiveError sets it
    /// back to OK.
    /// </summary>
    private SEND_STATUS     m_sendStatus    = SEND_STATUS.OK;
    
    private bool sendInWaitingRes = true;   //レスポンス受け取れた後にSendを受け付けるかどうか

    /// <summary>
    /// Holds the running _Send enumerator so it can be stopped by reference; while it is non-null,
    /// CheckSendStatus refuses new sends.
    /// </summary>
    IEnumerator m_sendCoroutine;

    /// <summary>
    /// retryCount counts the timeouts of one request. It survives retries because the retry path
    /// reuses the same SendParam instance.
    /// </summary>
    private class SendParam
    {
        /// <summary>
        /// 通信のリクエストを整理して保持
        /// </summary>
        public int                      socketId;
        public APISocketParameterBase   param;
        public System.Action<object>    onSuccess;
        public System.Action<APISocketError>    onError;
        public int                      retryCount;

        public SendParam()
        {
            socketId     = 0;
            param        = null;
            onSuccess    = null;
            onError      = null;
            retryCount   = 0;
        }

        public SendParam(int _socketId, APISocketParameterBase _param, System.Action<object> _onSuccess, System.Action<APISocketError> _onError, int _retryCount)
        {

            socketId     = _socketId;
            param        = _param;
            onSuccess    = _onSuccess;
            onError      = _onError;
            retryCount   = _retryCount;
        }
    }
    /// <summary>
    /// The one pending request. Request methods overwrite it before _SendReady runs. It is cleared
    /// after a success and after the plain error path, but kept after timeout, socket, maintenance
    /// and close errors so their dialogs can still use it.
    /// </summary>
    SendParam m_sendParam;

    //切断された時の処理
    private System.Action disconnectCalback;

    //--以下UI表示管理用--
    private UIDialog connectingDialog;
    private UIDialog multiPlayConnectingDialog;
    //--


    //-- シングルトンパターン
    static APISocketMatching instance = null;
    /// <summary>
    /// Returns the instance that ran Awake last, or null before any has.
    /// </summary>
    public static APISocketMatching Instance
    {
        get { return instance; }
    }


    void Awake()
    {
        instance = this;
    }
    //--


    //-- APIConnectで行っていた通信 --
    //ルームリストの取得
    public void GetRoomList(int roomNumber, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy, MatchingDungeonLevelBit dungeonLevel, bool isShowCleardQuest, System.Action<APISocketCallbackMatchingGetRoomList> onSuccess, System.Action<APISocketError> onError)
    {
        // Unlike the other requests, this goes through APIAgent, not the socket, so m_sendParam
        // and m_sendStatus play no part.
        m_onSuccessGetRoomList = onSuccess;
        m_onErrorGetRoomList = onError;

        APIAccessParameter param = new APIAccessParameter();
        param.m_nMultiRoomNumber = roomNumber;
        param.m_nMultiRoomPolicy = (int)roomPolicy;
        param.m_nMultiRecruitmentPolicy = (int)recruitmentPolicy;
        param.m_nMultiDungeonLevel = (int)dungeonLevel;
        param.m_nMultiIsShowClearedQuest = (isShowCleardQuest ? 1 : 0);

        // Pairs with the two handlers below, which both close this indicator and call
        // SetIndicatorOff(false).
        ShowConnectingIndicator();
        APIAgent.Instance.SetIndicatorOff(true);

        // The handlers are named by string, so these strings must follow the private methods below
        // if either is renamed.
        APIAgent.Instance.Access(APIAccessId.MULTI_GET_ROOM_LIST, this
            , "OnSuccessGetRoomListCB", "OnErrorGetRoomListCB", param);
    }
    private void OnSuccessGetRoomListCB()
    {
        CloseConnectiongIndicator();
        APIAgent.Instance.SetIndicatorOff(false);
        // The list is read from masterDataManager's shared multiInfo, not from any argument, so it
        // reflects that store at the moment the handler runs.
        m_onSuccessGetRoomList(masterDataManager.Instance.worldQuestData.multiInfo.roomList);
    }
    private void OnErrorGetRoomListCB()
    {
        CloseConnectiongIndicator();
        APIAgent.Instance.SetIndicatorOff(false);
        // None of this error's fields are assigned here.
        APISocketError error = new APISocketError();
        m_onErrorGetRoomList(error);
    }
    //--------------------------------



    //接続
    public Coroutine Connect()
    {
        Debug.Log("MatchingWS.Connect");
        return StartCoroutine(_Connect());
    }
    private IEnumerator _Connect()
    {
        // Reset first so an earlier failure is not reported for this attempt.
        connectingError = false;

        // APISocketのインスタンスを取得して通信開始
        socket = APISocket.Instance;
        // An existing connection is reused as it is: the timeouts are not changed and
        // connectingError stays false.
        if (socket.IsConnected)
        {
            yield break;
        }

        Debug.Log("MatchingWS._Connect");
        // Both timeouts are set before Connect so they apply to this attempt; failure is detected
        // afterwards only through IsConnected.
        socket.ConnectingTimeout = 5f;  //接続のタイムアウト
        socket.IdolingTimeout = 10f;    //レスポンス受け取りのタイムアウト
        yield return socket.Connect(false);

        if (!socket.IsConnected)
        {
            connectingError = true;
        }
    }

    public bool ConnectingError()
    {
        if (connectingError)
        {
            return true;
        }
        return false;
    }

    public void Close()
    {
        // Does nothing when Connect never ran or the socket is already down.
        if ((socket == null) || !socket.IsConnected)
        {
            return;
        }

        Debug.Log("MatchingWS.Close");

        // Clearing the in-room handlers first also clears disconnectCalback, so a deliberate Close
        // does not reach the onDisconnect given to SetInRoomCallback.
        RemoveInRoomCallback();
        socket.DisConnect();
    }

    //対戦部屋にいた当人が切断された場合に呼ばれる //ルーム削除させる
    public void OnClosed()
    {
        // SetInRoomCallback registers this with the socket. After RemoveInRoomCallback the
        // callback is null and this does nothing.
        if (disconnectCalback != null)
        {
            disconnectCalback();
        }
    }

    /// <summary>
    /// A failed connection is turned into a timeout error, so it gets the same retry dialog as a
    /// send that got no reply.
    /// </summary>
    private IEnumerator ConnectWithTimeOut()
    {
        yield return StartCoroutine(_Connect());

        if (ConnectingError())
        {
            APISocketError error = new APISocketError();
            error.isTimeOut = true;
            OnReceiveError(error);
        }
    }

    /// <summary>
    /// Reaching the lines after the wait means no reply arrived in time, because a reply runs
    /// OnReceiveSuccess, which stops this coroutine by name first.
    /// </summary>
    private IEnumerator SendWithTimeOut(float time)
    {
        socket.Send(m_sendParam.socketId, m_sendParam.param);
        yield return new WaitForSeconds( time );
        //タイムアウトメッセージ表示

        APISocketError error = new APISocketError();
        error.isTimeOut = true;
        OnReceiveError(error);
    }

    /// <summary>
    /// Gatekeeper for every socket request. It checks that a request is pending and no other send
    /// is running, connects through the timeout wrapper, then either reports success at once or
    /// starts _Send.
    /// </summary>
    private IEnumerator _SendReady()
    {
        // A null m_sendParam goes to OnReceiveError(null), which only closes the indicator and
        // stops pending work.
        if (m_sendParam == null)
        {
            OnReceiveError(null);
            yield break;
        }

        Instance.ShowConnectingIndicator();
        // A refusal also goes through OnReceiveError(null). The caller has already replaced
        // m_sendParam, so that request's onError receives null, m_sendParam is cleared and any
        // running send coroutine is stopped.
        if (!CheckSendStatus())
        {
            OnReceiveError(null);
            yield break;
        }

        // Locks sending before the connect wait, so a second request during the connection is
        // refused.
        m_sendStatus = SEND_STATUS.SENDING;

        // Started by name so both result handlers can stop it with StopCoroutine by string.
        yield return StartCoroutine("ConnectWithTimeOut");

        // On failure ConnectWithTimeOut has already called OnReceiveError, so nothing more is done
        // here.
        if (!ConnectingError())
        {
            // socketId 0 is the connect-only request from ConnectSocket: success is reported with
            // null and nothing is sent.
            if (m_sendParam.socketId == 0)
            {
                OnReceiveSuccess(null);
            }
            else
            {
                m_sendCoroutine = _Send();
                StartCoroutine(m_sendCoroutine);
            }
        }
    }
    bool CheckSendStatus()
    {
        if (m_sendStatus != SEND_STATUS.OK)
        {
            return false;
        }
        if (m_sendCoroutine != null)
        {
            return false;
        }
        return true;
    }


    //送る
    private IEnumerator _Send()
    {
        if (m_sendParam == null)
        {
            yield break;
        }
        // The reply handlers are registered before the message goes out, so they are in place when
        // the reply arrives.
        socket.Entry(m_sendParam.socketId, this.OnReceiveSuccess, OnReceiveError);
        // Started by name with a ten-second wait so the handlers can stop it by string; a reply
        // ends the wait early.
        yield return StartCoroutine("SendWithTimeOut", 10.0f);
        socket.Exit(m_sendParam.socketId);
    }

    private void OnReceiveSuccess(object obj)
    {
        CloseConnectiongIndicator();
        // The cast yields null for non-callback objects and for the null passed by the
        // connect-only path and the respond-permit handler.
        APISocketCallbackBase callback = obj as APISocketCallbackBase;

        // Stops the waiting send and unregisters its reply id before anything is reported.
        if (m_sendCoroutine != null)
        {
            StopCoroutine(m_sendCoroutine);
            if (m_sendParam != null)
            {
                socket.Exit(m_sendParam.socketId);
            }
            m_sendCoroutine = null;
        }
        StopCoroutine("SendWithTimeOut");
        StopCoroutine("ConnectWithTimeOut");

        //エラーを返す
        if (callback != null
             && m_sendParam != null
             && m_sendParam.socketId != callback.id)
        {
            // A reply whose id differs from the pending socketId is reported to onError with a new
            // error instead of going to onSuccess. An example is an enter-room reply arriving
            // while a create-room request waits.
            APISocketError error = new APISocketError();
            m_sendParam.onError(error);
        }
        else
        {
            //呼び出し元に返す
            if (m_sendParam != null
                && m_sendParam.onSuccess != null)
            {
                // onSuccess can receive null here, for the connect-only request and when the
                // respond-permit room handler completes a send.
                m_sendParam.onSuccess(callback);
            }
        }

        // Unlocks sending and drops the request, so the next request method can start.
        m_sendStatus = SEND_STATUS.OK;
        m_sendParam = null;
    }

    /// <summary>
    /// Handles every failure. It stops the same coroutines as OnReceiveSuccess, then takes the
    /// first matching branch in this order: timeout, socket error, maintenance, close, and finally
    /// a plain report to the caller.
    /// </summary>
    private void OnReceiveError(APISocketError error)
    {
        CloseConnectiongIndicator();

        if (m_sendCoroutine != null)
        {
            StopCoroutine(m_sendCoroutine);
            if (m_sendParam != null)
            {
                socket.Exit(m_sendParam.socketId);
            }
            m_sendCoroutine = null;
        }
        StopCoroutine("SendWithTimeOut");
        StopCoroutine("ConnectWithTimeOut");
        // Reset before the branches so the retry path's _SendReady passes CheckSendStatus.
        m_sendStatus = SEND_STATUS.OK;

        if (error != null && error.isTimeOut)
        {
            //タイムアウトを３回行った後はロビーに戻る

            ++m_sendParam.retryCount;
            // Each timeout bumps retryCount before this dialog. The boolean argument is false
            // while the count is under 3 and true from the third timeout: counts 1 and 2 give
            // false, 3 gives true. NG drops all dialogs and opens the multiplayer top dialog; any
            // other code reruns _SendReady with the same request.
            WSErrorDialog.Show((code) =>
            {
                if (code == RsCommandValue.NG)
                {
                    RsGUIManager.RemoveDialogAll(true);
                    RsGUIManager.ReqDialog("UIMultiPlayTopDialog",false,null);
                }
                else
                {
                    StartCoroutine(_SendReady());
                    
                }
            }, "接続に失敗しました", m_sendParam != null && m_sendParam.retryCount < 3 ? false : true, "リトライ");
            return;
        }

        // A socket error shows an alert and calls the request's onError only after that dialog
        // closes, reading m_sendParam at that time.
        if (error != null && error.isSocketErr)
        {
            CMDConnectAlert.SetAlertText("エラー", error.errorMessage, error.errorCode, CMDConnectAlert.BUTTON_TYPE.CLOSE, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
            GUIMain.ShowCommonDialog((System.Action<int>)(x =>
            {
                if (m_sendParam != null
                    && m_sendParam.onError != null)
                {
                    m_sendParam.onError(error);
                }
            }), "CMDConnectAlert");
            return;
        }


        // Both maintenance dialogs end by clearing all dialogs and returning to the world-select
        // screen. Type 1 sets MaintenanceClose false; any other type uses the second dialog with
        // it set true.
        if (error != null && error.isMaintenance)
        {
            if (error.maintenanceType == 1)
            {
                //メンテナンス中は接続できません
                CMDMaintenance1.MaintenanceClose = false;
                CMDMaintenance1.MaintenanceUrl = error.maintenanceUrl;
                CMDMaintenance1.MaintenanceWord = error.errorMessage;
                //これで表示
                GUIMain.ShowCommonDialog((System.Action<int>)(x =>
                {
                    RsGUIManager.RemoveDialogAll(true);
                    RsGUIManager.ReqScreen("UIScreen", false, true, true);
                    GUIMain.ConnectReqScreenWorldSelect();
                }), "CMDMaintenance1");
            }
            else
            {
                //アプリのバージョンが異なります。アップデートを行って下さい。
                CMDMaintenance2.MaintenanceClose = true;
                CMDMaintenance2.MaintenanceUrl = error.maintenanceUrl;
                CMDMaintenance2.MaintenanceWord = error.errorMessage;
                //これで表示
                GUIMain.ShowCommonDialog((System.Action<int>)(x =>
                {
                    RsGUIManager.RemoveDialogAll(true);
                    RsGUIManager.ReqScreen("UIScreen", false, true, true);
                    GUIMain.ConnectReqScreenWorldSelect();
                }), "CMDMaintenance2");
            }

            return;
        }

        // A closed connection shows an OK alert and returns to world select; the caller's onError
        // is not called.
        if (error != null && error.isClose)
        {
            //サーバーへの接続に失敗しました　TOPへ戻す
            CMDConnectAlert.SetAlertText(string.Empty, error.errorMessage, string.Empty, CMDConnectAlert.BUTTON_TYPE.TEXT, "OK!", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
            GUIMain.ShowCommonDialog((System.Action<int>)(x =>
            {
                RsGUIManager.RemoveDialogAll(true);
                RsGUIManager.ReqScreen("UIScreen", false, true, true);
                GUIMain.ConnectReqScreenWorldSelect();
            }), "CMDConnectAlert");
            return;
        }

        //念の為呼び出し元にかえす
        if (m_sendParam != null
            && m_sendParam.onError != null)
        {
            // Reached for a null error and for errors with none of the four flags. This is the
            // only branch that reports to onError directly and clears m_sendParam.
            m_sendParam.onError(error);
        }
        m_sendParam = null;
    }


    //中断した場合にルームを削除するための通信　呼び出し元に帰ってくるのはOnReceiveSuccess
    //切断するだけ
    public void ConnectSocket(System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        // The destroy-room parameters go with socketId 0, so _SendReady only connects and reports
        // success with null; nothing is sent.
        APISocketParameterBase send = new APISocketParameterMatchingDestroyRoom();
        m_sendParam = new SendParam(0, send, onSuccess, onError, 0);
        StartCoroutine(_SendReady());
    }

    //ルーム作る
    public void CreateRoom(int dungeonId,int deckNumber, string roomMessage, MatchingRoomPolicyBit roomPolicy, MatchingRecruitmentPolicyBit recruitmentPolicy, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingCreateRoom send = new APISocketParameterMatchingCreateRoom();
        send.dungeonId = dungeonId;
        send.deckNumber = deckNumber;
        send.roomMessage = roomMessage;
        send.roomPolicy = roomPolicy;
        send.recruitmentPolicy = recruitmentPolicy;
        // Every request method below follows this shape: build the parameters, replace m_sendParam
        // with retryCount 0, and start _SendReady, which refuses the request while another send is
        // pending.
        m_sendParam = new SendParam(APISocketId.MATHING_CREATE_ROOM, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }


    //ルームを削除する
    public void DestroyRoom(int roomId, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingDestroyRoom send = new APISocketParameterMatchingDestroyRoom();
        send.roomId = roomId;
        m_sendParam = new SendParam(APISocketId.MATHING_DESTROY_ROOM, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }

    //ルームに入室する
    public void EnterRoom(int roomId, int deckNumber, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingEnterRoom send = new APISocketParameterMatchingEnterRoom();
        send.roomId = roomId;
        send.deckNumber = deckNumber;
        m_sendParam = new SendParam(APISocketId.MATHING_ENTER_ROOM, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }

    //ルームから退室する
    public void ExitRoom(int roomId, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingExitRoom send = new APISocketParameterMatchingExitRoom();
        send.roomId = roomId;
        m_sendParam = new SendParam(APISocketId.MATHING_EXIT_ROOM, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }

    //加入要請する
    public void RequestRecruitment(MatchingRequestType requestType, int roomId, int deckNumber, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingRequestPermit send = new APISocketParameterMatchingRequestPermit();
        send.requestType = requestType;
        send.deckNumber = deckNumber;
        send.roomId = roomId;
        m_sendParam = new SendParam(APISocketId.MATHING_REQUEST_PERMIT, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }

    //加入許可応答
    public void RespondRecruitment(int roomId, MatchingPermitStatus recruitmentStatus, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingRespondPermit send = new APISocketParameterMatchingRespondPermit();
        send.roomId = roomId;
        send.permitStatus = recruitmentStatus;
        m_sendParam = new SendParam(APISocketId.MATHING_RESPOND_PERMIT, send, onSuccess,onError, 0);

        StartCoroutine(_SendReady());
    }

    //マルチ開始
    public void StartMulti(int roomId, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingStartMulti send = new APISocketParameterMatchingStartMulti();
        send.roomId = roomId;
        m_sendParam = new SendParam(APISocketId.MATHING_START_MULTI, send, onSuccess, onError, 0);

        StartCoroutine(_SendReady());
    }

    //ルーム入室中のコールバック登録
    //接続が維持されている間はずっと登録しておく
    public void SetInRoomCallback(System.Action<APISocketCallbackMatchingEnterRoom> onReceiveEnter,
        System.Action<APISocketCallbackMatchingExitRoom> onReceiveExit,
        System.Action<APISocketCallbackMatchingDestroyRoom> onReceiveDestroy,
        System.Action<APISocketCallbackMatchingRequestPermit> onReceiveRequest,
        System.Action<APISocketCallbackMatchingRespondPermit> onReceiveRespond,
        System.Action<APISocketCallbackMatchingStartMulti> onReceiveStart,System.Action<APISocketError> onReceiveStartError,
        System.Action onDisconnect)
    {
        // Each wrapper casts the raw object to the expected callback type, so an object of another
        // type throws InvalidCastException.
        APISocket.APISocketCallbackComplete _onReceiveEnter = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveEnterCallback");
                // The enter, exit, destroy, request and respond handlers are called without a null
                // check, so those arguments must be non-null; only the two start handlers may be
                // null.
                onReceiveEnter((APISocketCallbackMatchingEnterRoom)obj);
            }
        );
        APISocket.APISocketCallbackComplete _onReceiveExit = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveExitCallback");
                onReceiveExit((APISocketCallbackMatchingExitRoom)obj);
            }
        );
        APISocket.APISocketCallbackComplete _onReceiveDestroy = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveDestroyCallback");
                onReceiveDestroy((APISocketCallbackMatchingDestroyRoom)obj);
            }
        );
        APISocket.APISocketCallbackComplete _onReceiveRequest = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveRequestCallback");
                onReceiveRequest((APISocketCallbackMatchingRequestPermit)obj);
            }
        );
        APISocket.APISocketCallbackComplete _onReceiveRespond = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveRespondCallback");
                // Completes the pending send first, so whichever request is waiting gets
                // onSuccess(null) and the indicator closes; then the parsed reply goes to the room
                // handler.
                OnReceiveSuccess(null);
                onReceiveRespond((APISocketCallbackMatchingRespondPermit)obj);
            }
        );
        APISocket.APISocketCallbackComplete _onReceiveStart = new APISocket.APISocketCallbackComplete(
            (obj) =>
            {
                Debug.Log("MatchingWS -> receiveStartCallback");
                if (onReceiveStart != null)
                {
                    onReceiveStart((APISocketCallbackMatchingStartMulti)obj);
                }
            }
        );
        APISocket.APISocketCallbackError _onReceiveStartError = new APISocket.APISocketCallbackError(
            (error) =>
            {
                Debug.Log("MatchingWS -> receiveStartErrorCallback");
                if (onReceiveStartError != null)
                {
                    onReceiveStartError(error);
                }
            }
        );
        //追加送信しているGetRoomDetailもエラーを拾ってくれるように修正
        socket.Entry(APISocketId.MATHING_ENTER_ROOM_INFO, _onReceiveEnter, () =>{});
        // Like the enter-room entry above, this and the next three use empty error handlers; only
        // MATHING_START_MULTI gets a real one.
        socket.Entry(APISocketId.MATHING_EXIT_ROOM_INFO, _onReceiveExit, () =>{});
        socket.Entry(APISocketId.MATHING_DESTROY_ROOM_INFO, _onReceiveDestroy, () =>{});
        socket.Entry(APISocketId.MATHING_REQUEST_PERMIT, _onReceiveRequest, () =>{});
        socket.Entry(APISocketId.MATHING_RESPOND_PERMIT, _onReceiveRespond, () =>{});
        socket.Entry(APISocketId.MATHING_START_MULTI, _onReceiveStart, _onReceiveStartError);
        // Ties the socket's close event to OnClosed and through it to onDisconnect.
        socket.SetClose(OnClosed);
        disconnectCalback = onDisconnect;
    }


    //ルーム入室中のコールバック削除
    //切断した時のみ呼ばれる
    public void RemoveInRoomCallback()
    {
        // Removes exactly the six ids SetInRoomCallback registers, then clears the close handler
        // and the disconnect callback.
        socket.Exit(APISocketId.MATHING_ENTER_ROOM_INFO);
        socket.Exit(APISocketId.MATHING_EXIT_ROOM_INFO);
        socket.Exit(APISocketId.MATHING_DESTROY_ROOM_INFO);
        socket.Exit(APISocketId.MATHING_REQUEST_PERMIT);
        socket.Exit(APISocketId.MATHING_RESPOND_PERMIT);
        socket.Exit(APISocketId.MATHING_START_MULTI);
        socket.SetClose(null);
        disconnectCalback = null;
    }

    public void ShowConnectingIndicator()
    {
        // The null check keeps one indicator at a time; repeated calls reuse it until it is
        // closed.
        if (connectingDialog == null)
        {
            connectingDialog = RsGUIManager.ReqDialog("UIConnectingDialog");
        }
    }
    public void CloseConnectiongIndicator()
    {
        if (connectingDialog != null)
        {
            RsGUIManager.RemoveDialog(connectingDialog, true);
            connectingDialog = null;
        }
    }

    //接続用のUI
    public void ShowConnectingDialog()
    {
        // This dialog is separate from the connecting indicator, and the send path never touches
        // it.
        if (multiPlayConnectingDialog == null)
        {
            multiPlayConnectingDialog = RsGUIManager.ReqDialog("UIMultiPlayConnectingDialog");
        }
    }
    public void CloseConnectiongDialog()
    {
        if (multiPlayConnectingDialog != null)
        {
            RsGUIManager.RemoveDialog(multiPlayConnectingDialog, true);
            multiPlayConnectingDialog = null;
        }
    }

    //------------------
    //マッチング
    public void GetRoomDetail(int roomId, int roomNumber, System.Action<object> onSuccess, System.Action<APISocketError> onError)
    {
        APISocketParameterMatchingGetRoomDetail send = new APISocketParameterMatchingGetRoomDetail();
        send.roomId = roomId;
        send.roomNumber = roomNumber;
        // Follows the same request shape as CreateRoom.
        m_sendParam = new SendParam(APISocketId.MATHING_GET_ROOM_DETAIL, send, onSuccess, onError, 0);
        StartCoroutine(_SendReady());
    }
}
