/*
 * Static handlers for the gacha API accesses, following the same precheck, request, online-update
 * and offline-update stages. precheck_PLAY checks that the player holds enough of the chosen
 * currency. setRequestOnline_PLAY sends the gacha id and play count along with before and after
 * values for currency and unit count. The update handlers store lists, results and history in
 * masterDataManager's gachaData, and a tutorial gacha bypasses pricing and is marked ended once
 * its result arrives.
 */
using JsonFx.Json ;
using UnityEngine;

//======================================================================================================
//
// 【ガチャ】 Gacha
//
//======================================================================================================
public class APIAccessForGacha {

    //=====================================================================================
    // チェック処理
    //=====================================================================================

    //ガチャリストの取得
    public static CheckDataErrorItem precheck_GET_LIST( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }

    //ガチャを回す
    public static CheckDataErrorItem precheck_PLAY( APIRequest request, APIAccessParameter param ) 
    {
        // During the tutorial gacha every check is skipped, including the null-param check.
        TutorialData userTutorial = masterDataManager.Instance.tutorialData ;

        if( userTutorial.IsTutorialGacha ) { return null ; }
    
        if( param == null ) { return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0) ; }

        CheckDataErrorItem errItem = null ;
        
        // The required amount is play count times price. For example, 10 plays at a price of 5
        // must find 50 friend points or star pieces. Other price types pass unchecked.
        int nPlayNum = param.m_nGachaPlayNum ;
        
        switch( (GachaData.GACHA_PRICE)param.m_nGachaPriceType )
        {
        case GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND :
            errItem = CheckData.HasFriendPoint( nPlayNum * param.m_nGachaPrice ) ;
            break ;
            
        case GachaData.GACHA_PRICE.GACHA_PRICE_STAR :
            errItem = CheckData.HasStarPiece( nPlayNum * param.m_nGachaPrice ) ;
            break ;
            
        default : break ;
        }
        
        return errItem ;
    }
    
    //ガチャ結果履歴の取得
    public static CheckDataErrorItem precheck_GET_HISTORY_LIST( APIRequest request, APIAccessParameter param )
    {
        return null ;
    }
    
    //=====================================================================================
    // 仮処理
    //=====================================================================================
    public static void updateOffline_GET_HISTORY_LIST( APIRequestResult result, APIAccessParameter param )
    {
        // Offline, the rare and normal history lists are built from the local gacha manager, the
        // same fields the online handler fills.
        LocalGachaMgr mgr = APIAgent.Instance.GetLocalGachaMgr() ;
        
        GachaData gachaData = masterDataManager.Instance.gachaData ;
        gachaData.gachaHistoryListItemsForRare      = mgr.CreateGachaHistoryListItemForRare() ;
        gachaData.gachaHistoryListItemsForNormal    = mgr.CreateGachaHistoryListItemForNormal() ;
    }
    
    //=====================================================================================
    // リクエスト処理
    //=====================================================================================
    
    //ガチャリストの取得
    public static void setRequestOnline_GET_LIST( APIRequest request, APIAccessParameter param )
    {
        request.SetRequestId(APIRequest.REQUEST_ID.GACHA_GET_LIST) ;
    }

    //ガチャを回す
    public static void setRequestOnline_PLAY( APIRequest request, APIAccessParameter param )
    {
        // In the tutorial both spend values stay 0 and the gacha id is replaced by the tutorial
        // theme id, so the before and after values sent are equal.
        int usedFriendPoint = 0 ;
        int usedStarPiece   = 0 ;
        int nPlayNum        = param.m_nGachaPlayNum ;
        
        TutorialData userTutorial = masterDataManager.Instance.tutorialData ;
        if( userTutorial.IsTutorialGacha ) {
            
            param.m_nGachaId = userTutorial.GachaThemeId ;
        
        } else {
            
            switch( (GachaData.GACHA_PRICE)param.m_nGachaPriceType ) {
                
            case GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND : 
                
                usedFriendPoint = nPlayNum * param.m_nGachaPrice ;
                break ;
                
            case GachaData.GACHA_PRICE.GACHA_PRICE_STAR :
                
                usedStarPiece   = nPlayNum * param.m_nGachaPrice ;
                break ;
                
            default : break ;
            }
        }
        
        //ログ用
        userData udata          = masterDataManager.Instance.userDataInfo ;
        // After values are computed here, not by the server. For example, 1000 friend points with
        // 10 plays at 20 gives 200 used and 800 after.
        int afterFriendPoint    = udata.FriendPoint - usedFriendPoint ;
        int afterStarPiece      = udata.StarPiece - usedStarPiece ;
        
        int monsterCountBefore  = masterDataManager.Instance.userMonster.getMonsterDataNum() ;
        // The unit count after counts one monster per play.
        int monsterCountAfter   = monsterCountBefore + nPlayNum ;
        
        //リクエスト
        request.AddRequestParam("gachaThemeId",     param.m_nGachaId) ;
        request.AddRequestParam("playCount",        param.m_nGachaPlayNum) ;
        
        request.AddRequestParam("friendPointBefore",udata.FriendPoint) ;
        request.AddRequestParam("friendPointAfter", afterFriendPoint) ;
        request.AddRequestParam("starPieceBefore",  udata.StarPiece) ;
        request.AddRequestParam("starPieceAfter",   afterStarPiece) ; 

        request.AddRequestParam("unitCntBefore",    monsterCountBefore ) ;
        request.AddRequestParam("unitCntAfter",     monsterCountAfter ) ;

        request.SetRequestId(APIRequest.REQUEST_ID.GACHA_PLAY) ;
        // User info and monsters are fetched in the same request as the play, so the spent
        // currency and new units can be read from its result.
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO) ;
        request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER) ;
    }
    
    //ガチャ結果履歴の取得
    public static void setRequestOnline_GET_HISTORY_LIST( APIRequest request, APIAccessParameter param )
    {
        request.SetRequestId(APIRequest.REQUEST_ID.GACHA_GET_HISTORY_LIST) ;
    }
    
    //=====================================================================================
    // レスポンス処理
    //=====================================================================================

    //ガチャリストの取得
    public static void updateOnline_GET_LIST( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.GACHA_GET_LIST ) ;
        response_GACHA_GET_LIST resp = new response_GACHA_GET_LIST(obj) ;
        
        GachaData gachaData     = masterDataManager.Instance.gachaData ;
        // Replaces the gacha list and stores the view type from the same response.
        gachaData.gachaLists    = resp.CreateGachaLists() ;
        gachaData.gachaViewType = resp.gachaViewType ;
    }

    //ガチャを回す
    public static void updateOnline_PLAY( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.GACHA_PLAY ) ;
        response_GACHA_PLAY resp = new response_GACHA_PLAY(obj) ;
        
        GachaData gachaData         = masterDataManager.Instance.gachaData ;
        gachaData.gachaResults      = resp.CreateGachaResultData() ;
        gachaData.gachaPlayId       = resp.gachaPlayId ;

        TutorialData userTutorial = masterDataManager.Instance.tutorialData ;
        // The tutorial gacha is marked ended only after its result has been stored.
        if( userTutorial.IsTutorialGacha ) {
            userTutorial.SetTutorialGachaEnd();
        }
    }
    
    //ガチャ結果履歴の取得
    public static void updateOnline_GET_HISTORY_LIST( APIRequestResult result )
    {
        JSONObject obj = result.GetActivityResponse( APIRequest.REQUEST_ID.GACHA_GET_HISTORY_LIST ) ;
        response_GACHA_GET_HISTORY_LIST resp = new response_GACHA_GET_HISTORY_LIST(obj) ;
        
        GachaData gachaData = masterDataManager.Instance.gachaData ;
        // Both history lists are replaced from the one response.
        gachaData.gachaHistoryListItemsForRare      = resp.CreateGachaHistoryListItemForRare() ;
        gachaData.gachaHistoryListItemsForNormal    = resp.CreateGachaHistoryListItemForNormal() ;
    }
}
