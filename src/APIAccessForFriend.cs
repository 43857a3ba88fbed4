/*
 * Static handlers for the friend API accesses, in four stages for each access. precheck_ methods
 * validate the parameter before sending and return null when there is no error. setRequestOnline_
 * methods add parameters and request ids to one APIRequest. updateOnline_ methods read each
 * activity response from the APIRequestResult into masterDataManager's userFriend, and
 * updateOffline_ methods build the same state from LocalFriendMgr without a server. userTemporary
 * carries values from request building to result handling, such as the shake target id and the
 * response type, and userEtcData's cost max is backed up before a friend may be added and fixed
 * afterwards.
 */
using System.Collections.Generic ;
using JsonFx.Json ;
using UnityEngine;

//======================================================================================================
//
// 【フレンド】 Friend
//
//======================================================================================================
public class APIAccessForFriend {

    //=====================================================================================
    private static void UpdateFriendBadge()
    {
        // Copies the count of incoming friend requests from friendStatus into the my-page status.
        // Because it reads friendStatus, both callers assign a fresh friendStatus before calling
        // it.
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend;
        MyPageStatus mpStatus = masterDataManager.Instance.userEtcData.myPageStatus;
        mpStatus.NumFriendApplication = userFriend.friendStatus.FriendRequestedCount;
    }
    
    //=====================================================================================
    // チェック処理
    //=====================================================================================
    //List
    //[API]COMMON_FRIEND_GET_STATUS
    //[API]COMMON_FRIEND_GET_LIST
    //[API]COMMON_FRIEND_GET_LIST_REQUEST
    //[API]COMMON_FRIEND_GET_LIST_REQUESTED
    //[API]COMMON_GET_USER_INFO
    public static CheckDataErrorItem precheck_GET_LIST( APIRequest request, APIAccessParameter param )
    {
        // A null param is reported as INVALID_PARAM with 0 as the second argument. Returning null
        // means the access may proceed, and nothing else is checked here.
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        return null ;
    }

    //申請（通常）
    public static CheckDataErrorItem precheck_REQUEST( APIRequest request, APIAccessParameter param )
    {
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        return null ;
    }

    //返事
    public static CheckDataErrorItem precheck_RESPONSE( APIRequest request, APIAccessParameter param )
    {
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        CheckDataErrorItem errItem = null ;
        // The free-slot check runs only for ACCEPT, asking CheckFriendLimitFree for room for one
        // more friend. Any other response type passes without a limit check.
        if( param.m_nFriendResponseType == PlayerFriendData.RESPONSE_TYPE.ACCEPT )
        {
            errItem = CheckData.CheckFriendLimitFree( 1 ) ;
            if( errItem != null ) { return errItem ; }
        }
        
        return null ;
    }

    //申請取消
    public static CheckDataErrorItem precheck_CANCEL_REQUEST( APIRequest request, APIAccessParameter param )
    {
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        return null ;
    }

    //削除
    public static CheckDataErrorItem precheck_REMOVE( APIRequest request, APIAccessParameter param )
    {
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        CheckDataErrorItem errItem = null ;
        
        // The target user id goes to CheckData.CheckValidFriend, and any error item it returns
        // stops the removal before a request is built.
        errItem = CheckData.CheckValidFriend( param.m_nFriendTargetUserId ) ;
        if( errItem != null ) { return errItem ; }
        
        return null ;
    }

    //検索（ID)
    public static CheckDataErrorItem precheck_SEARCH_BY_ID( APIRequest request, APIAccessParameter param )
    {
        // The friend code string must be non-null because setRequestOnline_SEARCH_BY_ID converts
        // it to a number. Its content is not checked here.
        if( param == null || param.m_oStrFriendCodeForSearch == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        return null ;
    }
    
    //検索（SHAKE)
    public static CheckDataErrorItem precheck_SEARCH_BY_SHAKE( APIRequest request, APIAccessParameter param )
    {
        // No check is done because setRequestOnline_SEARCH_BY_SHAKE reads its location from
        // systemData, not from param.
        return null ;
    }

    //DL
    //[API]COMMON_FRIEND_GET_STATUS
    //[API]COMMON_FRIEND_GET_LIST
    //[API]COMMON_FRIEND_GET_LIST_REQUEST
    //[API]COMMON_FRIEND_GET_LIST_REQUESTED
    //[API]COMMON_GET_USER_INFO
    public static CheckDataErrorItem precheck_GET_LIST_ALL( APIRequest request, APIAccessParameter param )
    {
        // Passes unconditionally because setRequestOnline_GET_LIST_ALL reads nothing from param.
        return null ;
    }

    //検索（＆申請）
    public static CheckDataErrorItem precheck_SEARCH_BY_AUTO( APIRequest request, APIAccessParameter param )
    {
        // Passes unconditionally because setRequestOnline_SEARCH_BY_AUTO reads nothing from param.
        return null ;
    }

    //まとめ申請
    public static CheckDataErrorItem precheck_REQUEST_AT_ONCE( APIRequest request, APIAccessParameter param )
    {
        // The id array must exist, but an empty array passes this check unchanged.
        if( param == null || param.m_naFriendTargetUserIds == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        return null ;
    }

    //FRIEND_GET_STATUS
    public static CheckDataErrorItem precheck_GET_STATUS( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }

    //[API]FRIEND_SHAKE_SELECT_USER
    public static CheckDataErrorItem precheck_SHAKE_SELECT_USER( APIRequest request, APIAccessParameter param ) 
    {
        // param is required because setRequestOnline_SHAKE_SELECT_USER reads m_nFriendTargetUserId
        // from it.
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }
        
        return null ;
    }

    //[API]FRIEND_SHAKE_WAIT_RESULT
    public static CheckDataErrorItem precheck_SHAKE_WAIT_RESULT( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }

    //[API]FRIEND_SHAKE_CANCEL
    public static CheckDataErrorItem precheck_SHAKE_CANCEL( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }

    //[API]FRIEND_SHAKE_ADJUST_AFTER_SHAKE
    public static CheckDataErrorItem precheck_SHAKE_ADJUST_AFTER_SHAKE( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }

    //=====================================================================================
    // 仮処理
    //=====================================================================================
    public static void updateOffline_GET_STATUS( APIRequestResult result, APIAccessParameter param ) 
    {
        // Offline, the status and invitation flag are rebuilt from the local friend manager before
        // UpdateFriendBadge runs. The order matters because the badge reads the new friendStatus.
        LocalFriendMgr lmgr = APIAgent.Instance.GetLocalFriendMgr() ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.friendStatus = lmgr.CreatePlayerFriendStatus() ;
        userFriend.IsInvitationFlag = lmgr.CreatePlayerFriendInvitationFlag() ;
        
        UpdateFriendBadge();
    }

    //FRIEND_SHAKE_SELECT_USER
    public static void updateOffline_SHAKE_SELECT_USER( APIRequestResult result, APIAccessParameter param )
    {
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // Marks the shake as waiting and stores the target in userTemporary.
        // updateOffline_SHAKE_WAIT_RESULT later reads that id back.
        userFriend.ShakeFriendStatus = PlayerFriendData.SHAKE_FRIEND_STATUS.WAIT ;
        
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        userTemp.m_nFriendShakeId = param.m_nFriendTargetUserId ;
    }

    //FRIEND_SHAKE_WAIT_RESULT
    public static void updateOffline_SHAKE_WAIT_RESULT( APIRequestResult result, APIAccessParameter param )
    {
        LocalFriendMgr lmgr = APIAgent.Instance.GetLocalFriendMgr() ;
        
        UserEtcData userEtc = masterDataManager.Instance.userEtcData ;
        // The cost max is backed up before the local accept, so FixCostMaxAfterFriendAdd at the
        // end can compare against it. The order is backup, accept, recompute party cost max, then
        // fix.
        userEtc.BackUpCostMax() ;
        
        int nFriendShakeId = masterDataManager.Instance.userTemporary.m_nFriendShakeId ;
        // Accepts the shake target stored by updateOffline_SHAKE_SELECT_USER; param is not used
        // here.
        lmgr.AcceptFriendRequested( nFriendShakeId ) ;
        
        LocalPlayerMgr playerLmgr = APIAgent.Instance.GetLocalPlayerMgr() ;
        playerLmgr.UpdatePartyCostMaxForUserMaster() ;
        
        userEtc.FixCostMaxAfterFriendAdd() ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.ShakeFriendStatus = PlayerFriendData.SHAKE_FRIEND_STATUS.SUCCESS ;
        // Status, friend list and invitation flag are rebuilt only after the accept, so they
        // include the new friend.
        userFriend.friendStatus = lmgr.CreatePlayerFriendStatus() ;
        userFriend.friendList = lmgr.createUserFriendDataList() ;
        userFriend.IsInvitationFlag = lmgr.CreatePlayerFriendInvitationFlag() ;

        // Persists all local data once the shake result has been applied.
        SaveDataMgr.SaveAll() ;
    }

    //FRIEND_SHAKE_CANCEL
    public static void updateOffline_SHAKE_CANCEL( APIRequestResult result, APIAccessParameter param )
    {
    }

    //FRIEND_SHAKE_ADJUST_AFTER_SHAKE
    public static void updateOffline_SHAKE_ADJUST_AFTER_SHAKE( APIRequestResult result, APIAccessParameter param )
    {
    }
    
    //=====================================================================================
    // リクエスト処理
    //=====================================================================================

    //List
    //[API]COMMON_FRIEND_GET_STATUS
    //[API]COMMON_FRIEND_GET_LIST
    //[API]COMMON_FRIEND_GET_LIST_REQUEST
    //[API]COMMON_FRIEND_GET_LIST_REQUESTED
    //[API]COMMON_GET_USER_INFO
    public static void setRequestOnline_GET_LIST( APIRequest request, APIAccessParameter param )
    {
        // Each SetRequestId call adds one more activity to the same request, and the result
        // handlers fetch each one by id. The friend status activity is always included, and the
        // user info activity always comes last.
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;

        // The list type chooses at most one list activity. For example, REQUESTED yields STATUS,
        // LIST_REQUESTED and USER_INFO, while an unlisted type yields only STATUS and USER_INFO.
        switch( param.m_nFriendListType )
        {
        case PlayerFriendData.LIST_TYPE.FRIEND     : request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST) ; break ;
        case PlayerFriendData.LIST_TYPE.REQUEST    : request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST) ; break ;
        case PlayerFriendData.LIST_TYPE.REQUESTED  : request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUESTED) ; break ;
        default : break ;
        }
        
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO) ;
    }

    //申請（通常）
    public static void setRequestOnline_REQUEST( APIRequest request, APIAccessParameter param )
    {
        // The single id is wrapped in a one-element array so "targetUserId" has the same array
        // shape that setRequestOnline_REQUEST_AT_ONCE sends.
        int[] targetUserIds = { param.m_nFriendTargetUserId } ;
        request.AddRequestParam("targetUserId", targetUserIds ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_REQUEST ) ;
        // Status and the outgoing-request list are fetched in the same request.
        // updateOnline_COMMON_FRIEND_GET_STATUS and updateOnline_COMMON_FRIEND_GET_LIST_REQUEST
        // then refresh them.
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST) ;
    }

    //返事
    public static void setRequestOnline_RESPONSE( APIRequest request, APIAccessParameter param )
    {
        request.AddRequestParam("targetUserId", param.m_nFriendTargetUserId) ;
        // The enum response type is sent as its int value under "decide".
        request.AddRequestParam("decide",       (int)param.m_nFriendResponseType ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_RESPONSE ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        // The friend list is fetched only when accepting, while the requested list is refreshed
        // for every response type.
        if( param.m_nFriendResponseType == PlayerFriendData.RESPONSE_TYPE.ACCEPT )
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST) ;
        }
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUESTED) ;
        if( param.m_nFriendResponseType == PlayerFriendData.RESPONSE_TYPE.ACCEPT )
        {
            request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO) ;
            
            UserEtcData userEtc = masterDataManager.Instance.userEtcData ;
            // For an accept, the cost max is backed up before the server adds the friend.
            // updateOnline_RESPONSE fixes it once the result arrives.
            userEtc.BackUpCostMax() ;
        }
        
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        // The response type is stored as an int because it does not travel in the result.
        // updateOnline_RESPONSE compares the stored value with 1 to decide whether to fix cost
        // max.
        userTemp.m_nFriendResponseType = (int)param.m_nFriendResponseType ;
    }

    //申請取消
    public static void setRequestOnline_CANCEL_REQUEST( APIRequest request, APIAccessParameter param )
    {
        // Cancelling sends the target id, then refreshes status and the outgoing-request list in
        // the same request.
        request.AddRequestParam("targetUserId", param.m_nFriendTargetUserId) ;
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_CANCEL_REQUEST ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST) ;
    }

    //削除
    public static void setRequestOnline_REMOVE( APIRequest request, APIAccessParameter param )
    {
        request.AddRequestParam("targetUserId", param.m_nFriendTargetUserId ) ;
        // Removal refreshes status and the friend list in the same request.
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_REMOVE ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST) ;
    }

    //検索（ID)
    public static void setRequestOnline_SEARCH_BY_ID( APIRequest request, APIAccessParameter param )
    {
        // The friend code string is converted to a long by CalcUser and then sent as its decimal
        // string under "userCode".
        long userCode = CalcUser.ConvUserCodeStringToLong( param.m_oStrFriendCodeForSearch ) ;
        request.AddRequestParam("userCode", userCode.ToString() ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_ID ) ;
    }
    
    //検索（SHAKE)
    public static void setRequestOnline_SEARCH_BY_SHAKE( APIRequest request, APIAccessParameter param )
    {
        SystemData sysData = masterDataManager.Instance.systemData ;
        // Latitude and longitude come from systemData, each passed with 18 as the third argument.
        // The GPS update activity is placed before the search, and updateOnline_SEARCH_BY_SHAKE
        // reads both responses.
        request.AddRequestParam("latitude", sysData.Latitude, 18) ;
        request.AddRequestParam("longitude", sysData.Longitude, 18) ;
        request.SetRequestId(APIRequest.REQUEST_ID.SHAKE_MONSTER_UPDATE_GPS ) ;

        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_SHAKE ) ;
    }

    //DL
    //[API]COMMON_FRIEND_GET_STATUS
    //[API]COMMON_FRIEND_GET_LIST
    //[API]COMMON_FRIEND_GET_LIST_REQUEST
    //[API]COMMON_FRIEND_GET_LIST_REQUESTED
    //[API]COMMON_GET_USER_INFO
    public static void setRequestOnline_GET_LIST_ALL( APIRequest request, APIAccessParameter param )
    {
        // Fetches status, all three lists and user info together, and updateOnline_GET_LIST_ALL
        // itself stores nothing. Each COMMON handler fills its own part of userFriend.
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUESTED) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO) ;
    }

    //検索（＆申請）
    public static void setRequestOnline_SEARCH_BY_AUTO( APIRequest request, APIAccessParameter param )
    {
        // Sends no parameters; updateOnline_SEARCH_BY_AUTO stores the returned candidates in
        // searchResultList.
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_AUTO) ;
    }

    //まとめ申請
    public static void setRequestOnline_REQUEST_AT_ONCE( APIRequest request, APIAccessParameter param )
    {
        // The whole id array goes under the same "targetUserId" key and FRIEND_REQUEST id that the
        // single request uses.
        request.AddRequestParam("targetUserId", param.m_naFriendTargetUserIds ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.FRIEND_REQUEST ) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST) ;
    }

    //FRIEND_GET_STATUS
    public static void setRequestOnline_GET_STATUS( APIRequest request, APIAccessParameter param )
    {
        // Only the status activity is added; updateOnline_COMMON_FRIEND_GET_STATUS applies it and
        // refreshes the badge.
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
    }
    
    //[API]FRIEND_SHAKE_SELECT_USER
    public static void setRequestOnline_SHAKE_SELECT_USER( APIRequest request, APIAccessParameter param ) 
    {
        // The target id is sent now and also stored in userTemporary.
        // setRequestOnline_SHAKE_WAIT_RESULT and setRequestOnline_SHAKE_CANCEL then send it
        // without needing param.
        request.AddRequestParam( "targetUserId", param.m_nFriendTargetUserId ) ;
        request.SetRequestId( APIRequest.REQUEST_ID.FRIEND_SHAKE_SELECT_USER ) ;
        
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        userTemp.m_nFriendShakeId = param.m_nFriendTargetUserId ;
    }

    //[API]FRIEND_SHAKE_WAIT_RESULT
    public static void setRequestOnline_SHAKE_WAIT_RESULT( APIRequest request, APIAccessParameter param )
    {
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        // Uses the id stored at select time, so param is ignored and SHAKE_SELECT_USER must have
        // run first.
        request.AddRequestParam( "targetUserId", userTemp.m_nFriendShakeId ) ;
        request.SetRequestId( APIRequest.REQUEST_ID.FRIEND_SHAKE_WAIT_RESULT ) ;
    }

    //[API]FRIEND_SHAKE_CANCEL
    public static void setRequestOnline_SHAKE_CANCEL( APIRequest request, APIAccessParameter param )
    {
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        request.AddRequestParam( "targetUserId", userTemp.m_nFriendShakeId ) ;
        request.SetRequestId( APIRequest.REQUEST_ID.FRIEND_SHAKE_CANCEL ) ;
    
        // Cancelling also appends the adjust activities and backs up cost max.
        // updateOnline_SHAKE_CANCEL correspondingly runs the adjust handler.
        setRequestOnline_SHAKE_ADJUST_AFTER_SHAKE( request, param ) ;
    }

    //[API]FRIEND_SHAKE_ADJUST_AFTER_SHAKE
    public static void setRequestOnline_SHAKE_ADJUST_AFTER_SHAKE( APIRequest request, APIAccessParameter param )
    {
        UserEtcData userEtc = masterDataManager.Instance.userEtcData ;
        // The backup is taken before the refreshed friend status arrives, so
        // updateOnline_SHAKE_ADJUST_AFTER_SHAKE can fix cost max against it.
        userEtc.BackUpCostMax() ;

        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO) ;
    }
    
    //=====================================================================================
    // リザルト受信後処理
    //=====================================================================================

    //List
    public static void updateOnline_GET_LIST( APIRequestResult result )
    {
    }

    //申請（通常）
    public static void updateOnline_REQUEST( APIRequestResult result )
    {
        // Parses the friend-request response; the refreshed status and request list are stored by
        // the COMMON handlers, not here.
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_REQUEST ) ;
        response_FRIEND_REQUEST resp = new response_FRIEND_REQUEST(responseObj) ;
    }
    

    //返事
    public static void updateOnline_RESPONSE( APIRequestResult result )
    {
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_RESPONSE ) ;
        // Parses the response activity; the refreshed lists and status are stored by the COMMON
        // handlers.
        response_FRIEND_RESPONSE resp = new response_FRIEND_RESPONSE(responseObj) ;
        
        UserTemporary userTemp = masterDataManager.Instance.userTemporary ;
        // Compares the int stored by setRequestOnline_RESPONSE with 1, and only then fixes cost
        // max against the backup taken there.
        if( userTemp.m_nFriendResponseType == 1 ) {
            UserEtcData userEtc = masterDataManager.Instance.userEtcData ;
            userEtc.FixCostMaxAfterFriendAdd() ;
        }
    }

    //申請取消
    public static void updateOnline_CANCEL_REQUEST( APIRequestResult result )
    {
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_CANCEL_REQUEST ) ;
        // Parses the cancel response; the refreshed status and request list come through the
        // COMMON handlers.
        response_FRIEND_CANCEL_REQUEST resp = new response_FRIEND_CANCEL_REQUEST(responseObj) ;
    }

    //削除
    public static void updateOnline_REMOVE( APIRequestResult result ) 
    {
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_REMOVE ) ;
        // Parses the removal response; the refreshed friend list comes through
        // updateOnline_COMMON_FRIEND_GET_LIST.
        response_FRIEND_REMOVE resp = new response_FRIEND_REMOVE(responseObj) ;
    }

    //検索（ID)
    public static void updateOnline_SEARCH_BY_ID( APIRequestResult result )
    {
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_ID ) ;
        response_FRIEND_SEARCH_RESULT resp = new response_FRIEND_SEARCH_RESULT(responseObj) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // Replaces searchResultList wholesale with the users the ID search returned.
        userFriend.searchResultList = resp.CreateUserFriendDataList() ;
    }
    
    //検索（SHAKE)
    public static void updateOnline_SEARCH_BY_SHAKE( APIRequestResult result )
    {
        // Both the GPS update and the search response are parsed in request order. Only the search
        // result is stored, replacing searchResultList.
        JSONObject responseObj0 = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_UPDATE_GPS ) ;
        response_SHAKE_MONSTER_UPDATE_GPS resp0 = new response_SHAKE_MONSTER_UPDATE_GPS(responseObj0) ;

        JSONObject responseObj1 = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_SHAKE ) ;
        response_FRIEND_SEARCH_RESULT resp1 = new response_FRIEND_SEARCH_RESULT(responseObj1) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.searchResultList = resp1.CreateUserFriendDataList() ;
    }

    //DL
    public static void updateOnline_GET_LIST_ALL( APIRequestResult result )
    {
    }

    //検索（＆申請）
    public static void updateOnline_SEARCH_BY_AUTO( APIRequestResult result )
    {
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SEARCH_BY_AUTO ) ;
        response_FRIEND_SEARCH_RESULT resp = new response_FRIEND_SEARCH_RESULT(responseObj) ;

        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // Replaces searchResultList with the automatic search result, the same field the ID and
        // shake searches use.
        userFriend.searchResultList = resp.CreateUserFriendDataList() ;
    }
    
    //まとめ申請
    public static void updateOnline_REQUEST_AT_ONCE( APIRequestResult result )
    {
        // Reads the FRIEND_REQUEST id because setRequestOnline_REQUEST_AT_ONCE sends the batch
        // under that same id.
        JSONObject responseObj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_REQUEST ) ;
        response_FRIEND_REQUEST resp = new response_FRIEND_REQUEST(responseObj) ;
    }

    //FRIEND_GET_STATUS
    public static void updateOnline_GET_STATUS( APIRequestResult result )
    {
    }
    
    //[API]FRIEND_SHAKE_SELECT_USER
    public static void updateOnline_SHAKE_SELECT_USER( APIRequestResult result ) 
    {
        // apiResult/resultCode
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SHAKE_SELECT_USER ) ;
        // Parses the select response, then sets the shake status to waiting for the other user.
        response_FRIEND_SHAKE_SELECT_USER resp = new response_FRIEND_SHAKE_SELECT_USER(obj) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.ShakeFriendStatus = PlayerFriendData.SHAKE_FRIEND_STATUS.WAIT ;
    }

    //[API]FRIEND_SHAKE_WAIT_RESULT
    public static void updateOnline_SHAKE_WAIT_RESULT( APIRequestResult result )
    {
        // apiResult/resultCode
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SHAKE_WAIT_RESULT ) ;
        response_FRIEND_SHAKE_WAIT_RESULT resp = new response_FRIEND_SHAKE_WAIT_RESULT(obj) ;

        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // A valid result sets SUCCESS and queues FRIEND_SHAKE_ADJUST_AFTER_SHAKE with a null param
        // to refresh friend data. Otherwise the status is set back to WAIT.
        if( resp.IsValid() ) {
            userFriend.ShakeFriendStatus = PlayerFriendData.SHAKE_FRIEND_STATUS.SUCCESS ;
            result.SetAdditionalAccess( APIAccessId.FRIEND_SHAKE_ADJUST_AFTER_SHAKE, null ) ;
        } else {
            userFriend.ShakeFriendStatus = PlayerFriendData.SHAKE_FRIEND_STATUS.WAIT ;
        }
    }

    //[API]FRIEND_SHAKE_CANCEL
    public static void updateOnline_SHAKE_CANCEL( APIRequestResult result ) 
    {
        // apiResult/resultCode
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.FRIEND_SHAKE_CANCEL ) ;
        response_FRIEND_SHAKE_CANCEL resp = new response_FRIEND_SHAKE_CANCEL(obj) ;
        
        // Reuses the adjust handler to fix cost max against the backup taken in
        // setRequestOnline_SHAKE_CANCEL.
        updateOnline_SHAKE_ADJUST_AFTER_SHAKE( result ) ;
    }

    //[API]FRIEND_SHAKE_ADJUST_AFTER_SHAKE
    public static void updateOnline_SHAKE_ADJUST_AFTER_SHAKE( APIRequestResult result )
    {
        UserEtcData userEtc = masterDataManager.Instance.userEtcData ;
        // Fixes cost max against the value saved by BackUpCostMax when the request was built.
        userEtc.FixCostMaxAfterFriendAdd() ;
    }
    
    //[API]COMMON_FRIEND_GET_LIST
    public static void updateOnline_COMMON_FRIEND_GET_LIST( APIRequestResult result ) 
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST ) ;
        // A null response returns early and leaves the stored list unchanged. The list activities
        // are included only in some requests, as setRequestOnline_GET_LIST shows.
        if( obj == null ) { return ; }

        response_FRIEND_GET_LIST resp = new response_FRIEND_GET_LIST(obj) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.friendList = resp.CreateUserFriendDataList() ;
    }

    //[API]COMMON_FRIEND_GET_LIST_REQUEST
    public static void updateOnline_COMMON_FRIEND_GET_LIST_REQUEST( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUEST ) ;
        if( obj == null ) { return ; }

        response_FRIEND_GET_LIST resp = new response_FRIEND_GET_LIST(obj) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // Stores the outgoing-request list; a null response above returns and keeps the previous
        // list.
        userFriend.friendRequestList = resp.CreateUserFriendDataList() ;
    }

    //[API]COMMON_FRIEND_GET_LIST_REQUESTED
    public static void updateOnline_COMMON_FRIEND_GET_LIST_REQUESTED( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.COMMON_FRIEND_GET_LIST_REQUESTED ) ;
        if( obj == null ) { return ; }

        response_FRIEND_GET_LIST resp = new response_FRIEND_GET_LIST(obj) ;
        
        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        // Stores the incoming-request list; a null response above returns and keeps the previous
        // list.
        userFriend.friendRequestedList = resp.CreateUserFriendDataList() ;
    }

    //[API]COMMON_FRIEND_GET_STATUS
    public static void updateOnline_COMMON_FRIEND_GET_STATUS( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.COMMON_FRIEND_GET_STATUS ) ;
        if( obj == null ) { return ; }

        response_FRIEND_GET_STATUS resp = new response_FRIEND_GET_STATUS(obj) ;

        PlayerFriendData userFriend = masterDataManager.Instance.userFriend ;
        userFriend.friendStatus = resp.CreatePlayerFriendStatus() ;
        // Any invitation flag value above 0 counts as true.
        userFriend.IsInvitationFlag = resp.isFriendInviteFlg > 0 ? true : false ;
        
        // The badge is refreshed after friendStatus is replaced, because it reads the
        // incoming-request count from it.
        UpdateFriendBadge();

        // Applies the friend-based deck cost bonus from the new status through CalcUser.
        CalcUser.SetCostMaxBonus( userFriend.friendStatus.AddFriendDeckCost ) ;
    }
}
