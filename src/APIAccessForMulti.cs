using UnityEngine;


//=============================================================================
//!	APIアクセス用の関数群
//=============================================================================
public class APIAccessForMulti
{
	#region チェック用

	/** 有効なコメントチェック
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_CHECK_ROOM_COMMENT(APIRequest request, APIAccessParameter param)
	{
		// Only the presence of the comment is checked here; whether it is acceptable is decided by
		// the server request.
		if( param==null || param.m_oStrMultiRoomComment==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		return null;
	}

	/** アイテム情報取得
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_GET_ITEM_INFO(APIRequest request, APIAccessParameter param)
	{
		return null;
	}

	/** アイテム交換
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_EXCHANGE_ITEM(APIRequest request, APIAccessParameter param)
	{
		return null;
	}

	#endregion	// チェック用

	#region オンライン用

	/** 有効なコメントチェック
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_CHECK_ROOM_COMMENT(APIRequest request, APIAccessParameter param)
	{
		request.AddRequestParam("roomMessage", param.m_oStrMultiRoomComment);

		request.SetRequestId(APIRequest.REQUEST_ID.MULTI_CHECK_ROOM_COMMENT);
	}

	/** アイテム情報取得
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_GET_ITEM_INFO(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.MULTI_GET_ITEM_INFO);
	}

	/** アイテム交換
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_EXCHANGE_ITEM(APIRequest request, APIAccessParameter param)
	{
		request.AddRequestParam("exchangeId", param.m_nMultiExchangeId);
	
		request.SetRequestId(APIRequest.REQUEST_ID.MULTI_EXCHANGE_ITEM);
		// Multi info is fetched along with the exchange so that updateOnline_EXCHANGE_ITEM can
		// refresh it.
		request.SetRequestId(APIRequest.REQUEST_ID.WORLD_GET_MULTI_INFO);
	}

	/** マルチルーム一覧取得
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_GET_ROOM_LIST(APIRequest request, APIAccessParameter param)
	{
		// Room number is sent only when positive; zero or less leaves it out so the list is not
		// narrowed by number.
		if(param.m_nMultiRoomNumber>0){
			request.AddRequestParam("roomNumber", param.m_nMultiRoomNumber);
		}
		request.AddRequestParam("roomPolicy", param.m_nMultiRoomPolicy);
		request.AddRequestParam("recruitmentPolicy", param.m_nMultiRecruitmentPolicy);
		request.AddRequestParam("dungeonLevel", param.m_nMultiDungeonLevel);
		request.AddRequestParam("isShowClearedQuest", param.m_nMultiIsShowClearedQuest);

		request.SetRequestId(APIRequest.REQUEST_ID.MULTI_GET_ROOM_LIST);
	}

	/** アイテム加算(デバッグ用)
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_DEBUG_ADD_ITEM(APIRequest request, APIAccessParameter param)
	{
		request.AddRequestParam("itemId",param.m_nMultiDebugAddItemId);
		request.AddRequestParam("itemNum",param.m_nMultiDebugAddItemNum);
	
		request.SetRequestId(APIRequest.REQUEST_ID.MULTI_DEBUG_ADD_ITEM);
	}


	/** [レスポンス]アップデート
	*	有効なコメントチェック
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_CHECK_ROOM_COMMENT( APIRequestResult result )
	{
		return;
	}

	/** [レスポンス]アップデート
	*	アイテム情報取得
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_GET_ITEM_INFO( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MULTI_GET_ITEM_INFO);
		// A missing response is logged and skipped, leaving the previous exchange info unchanged.
		if(json==null){
			Debug.LogWarning("json is null");
			return;
		}
		response_MULTI_GET_ITEM_INFO res = new response_MULTI_GET_ITEM_INFO(json);

		// マネージャデータを直書きする
		MultiInfo multiInfo = masterDataManager.Instance.worldQuestData.multiInfo;
		multiInfo.exchangeInfos = res.CreateExchangeInfo();
	}

	/** [レスポンス]アップデート
	*	アイテム交換
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_EXCHANGE_ITEM( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MULTI_EXCHANGE_ITEM);
		if(json==null){
			Debug.LogWarning("json is null");
			return;
		}
		response_MULTI_EXCHANGE_ITEM res = new response_MULTI_EXCHANGE_ITEM(json);

		// マネージャデータを直書きする
		MultiInfo multiInfo = masterDataManager.Instance.worldQuestData.multiInfo;
		multiInfo.itemDatas = res.items;
		// The items just received are stored as the last exchange before multi info is refreshed
		// from the same result.
		multiInfo.lastExchangeItem.items = res.exchanges;

		// Multiの最新情報に切り替える
		APIAccessForWorld.updateOnline_GET_MULTI_INFO( result );
	}

	/** [レスポンス]アップデート
	*	マルチルーム一覧取得
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_GET_ROOM_LIST( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MULTI_GET_ROOM_LIST);
		// When the response is missing, the previous room list is kept.
		if(json==null){
			Debug.LogWarning("json is null");
			return;
		}
		response_MULTI_GET_ROOM_LIST res = new response_MULTI_GET_ROOM_LIST(json);

		// マネージャデータを直書きする
		masterDataManager.Instance.worldQuestData.multiInfo.roomList = res.roomList;
	}

	/** [レスポンス]アップデート
	*	アイテム加算(デバッグ用)
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_DEBUG_ADD_ITEM( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MULTI_DEBUG_ADD_ITEM);
		if(json==null){
			Debug.LogWarning("json is null");
			return;
		}
		return;
	}


	#endregion	// オンライン用
	
}
