/*
 * @file andAPIAccessForShakeMonster.cs
 * @brief アクセス処理
 */

//----------------------------------------------------------------------
#region CheckFunctions
//----------------------------------------------------------------------
public class APIAccessForShakeMonster
{
	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SEND_REQUEST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SELECT_USER( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_WAIT_RESULT( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_USER_HISTORY_LIST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_MONSTER_HISTORY_LIST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_MONSTER_HISTORY_DETAIL( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_TOP_INFO( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_ALBUM( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_REWARD_LIST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_ADJUST_AFTER_SHAKE( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_CANCEL( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}
	#endregion // CheckFunctions

//----------------------------------------------------------------------


	#region SetRequest
//----------------------------------------------------------------------

	/**
	 * @brief [SEND_REQUEST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SEND_REQUEST( APIRequest request, APIAccessParameter param )
	{
		// 位置情報更新
		SystemData systemData   = masterDataManager.Instance.systemData;
		// Latitude and longitude are sent with 18 as the third argument to AddRequestParam.
		request.AddRequestParam( "latitude",  systemData.Latitude,  18 );
		request.AddRequestParam( "longitude", systemData.Longitude, 18 );
		// The location is updated first so the player list queued next in the same request is
		// built from the new position.
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_UPDATE_GPS );

		// 対象プレイヤー一覧取得
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_LIST );
	}

	/**
	 * @brief [SELECT_USER] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SELECT_USER( APIRequest request, APIAccessParameter param )
	{
		request.AddRequestParam( "partnerUserId", param.m_nShakeMonsterTargetUserId );
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_REQUEST );
	}

	/**
	 * @brief [WAIT_RESULT] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_WAIT_RESULT( APIRequest request, APIAccessParameter param )
	{
		UserTemporary  userTemporary = masterDataManager.Instance.userTemporary;

		// ゆらし結果詳細
		request.AddRequestParam( "shakeId", userTemporary.m_nShakeMonsterShakeId );
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL );
	}

	/**
	 * @brief [GET_USER_HISTORY_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_USER_HISTORY_LIST( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_USER_HISTORY );
	}

	/**
	 * @brief [GET_MONSTER_HISTORY_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_MONSTER_HISTORY_LIST( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY );
	}

	/**
	 * @brief [GET_MONSTER_HISTORY_DETAIL] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_MONSTER_HISTORY_DETAIL( APIRequest request, APIAccessParameter param )
	{
		request.AddRequestParam( "shakeId", param.m_nShakeMonsterHistoryId );
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL );
	}

	/**
	 * @brief [GET_TOP_INFO] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_TOP_INFO( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_TOP_INFO );
	}

	/**
	 * @brief [GET_ALBUM] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_ALBUM( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_ALBUM );
	}

	/**
	 * @brief [GET_REWARD_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_REWARD_LIST( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_REWARD_LIST );
	}

	/**
	 * @brief [ADJUST_AFTER_SHAKE] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_ADJUST_AFTER_SHAKE( APIRequest request, APIAccessParameter param )
	{
		// モンスター一覧取得
		request.SetRequestId( APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER );

		// TOP情報更新
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_TOP_INFO );
	}

	/**
	 * @brief [CANCEL] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_CANCEL( APIRequest request, APIAccessParameter param )
	{
		// ゆらし結果キャンセル処理
		UserTemporary  userTemporary = masterDataManager.Instance.userTemporary;
		// The cancel uses the shakeId saved by the last successful SELECT_USER.
		request.AddRequestParam( "shakeId", userTemporary.m_nShakeMonsterShakeId );
		request.SetRequestId( APIRequest.REQUEST_ID.SHAKE_MONSTER_CANCEL );

		// アクセス調整
		setRequestOnline_ADJUST_AFTER_SHAKE( request, param );
	}
	#endregion // SetRequest

//----------------------------------------------------------------------


	#region UpdateData
//----------------------------------------------------------------------

	/**
	 * @brief [SEND_REQUEST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SEND_REQUEST( APIRequestResult result )
	{
		// 位置情報更新
		JSONObject response1 = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_UPDATE_GPS );
		response_SHAKE_MONSTER_UPDATE_GPS apiResponse1 = new response_SHAKE_MONSTER_UPDATE_GPS( response1 );

		// 対象プレイヤー一覧取得
		JSONObject response2 = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_LIST );
		response_SHAKE_MONSTER_GET_LIST apiResponse2 = new response_SHAKE_MONSTER_GET_LIST( response2 );

		ShakeData  shakeData = masterDataManager.Instance.shakeData;
		// Only the player list is stored. The GPS response is parsed but nothing from it is kept.
		shakeData.shakeMonsterUserListItems = apiResponse2.CreateShakeMonsterUserListItems();
	}

	/**
	 * @brief [SELECT_USER] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SELECT_USER( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_REQUEST );
		response_SHAKE_MONSTER_REQUEST apiResponse = new response_SHAKE_MONSTER_REQUEST( response );

		UserTemporary  userTemporary = masterDataManager.Instance.userTemporary;
		ShakeData      shakeData     = masterDataManager.Instance.shakeData;
		// On success the status moves to WAIT and the shakeId is kept for WAIT_RESULT and CANCEL.
		// On failure the id is reset to 0 and the status to INVALID.
		if( apiResponse.IsSuccess() )
		{
			// ゆらし開始
			shakeData.ShakeMonsterStatus = ShakeData.SHAKE_STATUS.WAIT;
			// ゆらしIDを保存しておく
			userTemporary.m_nShakeMonsterShakeId = apiResponse.shakeId;
		}
		else
		{
			// 失敗
			shakeData.ShakeMonsterStatus = ShakeData.SHAKE_STATUS.INVALID;
			userTemporary.m_nShakeMonsterShakeId = 0;
		}
	}

	/**
	 * @brief [WAIT_RESULT] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_WAIT_RESULT( APIRequestResult result )
	{
		// ゆらし結果取得・ユーザー履歴反映
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL );
		response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL apiResponse = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL( response );
		ShakeData  shakeData = masterDataManager.Instance.shakeData;
		// While the result is not yet valid, the status stays WAIT with an empty detail array, so
		// callers can keep polling.
		if( apiResponse.IsValid() )
		{
			// 有効
			shakeData.ShakeMonsterStatus = ShakeData.SHAKE_STATUS.SUCCESS;
			// The result is always stored as an array of exactly one entry.
			shakeData.shakeMonsterResultDetails = new ShakeMonsterHistoryDetail[ 1 ];
			shakeData.shakeMonsterResultDetails[ 0 ] = apiResponse.CreateShakeMonsterHistoryDetail();

			// ゆらしゲット数カウントアップ
			if( shakeData.shakeMonsterResultDetails[ 0 ].ClearQuestId > 0 )
			{
				masterDataManager.Instance.userEtcData.AddPresentNum( 1 );
			}

			// 追加アクセス設定
			result.SetAdditionalAccess( APIAccessId.SHAKE_MONSTER_ADJUST_AFTER_SHAKE, null );
		}
		else
		{
			// 無効
			shakeData.ShakeMonsterStatus = ShakeData.SHAKE_STATUS.WAIT;
			shakeData.shakeMonsterResultDetails = new ShakeMonsterHistoryDetail[ 0 ];
		}
	}

	/**
	 * @brief [GET_USER_HISTORY_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_USER_HISTORY_LIST( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_USER_HISTORY );
		response_SHAKE_MONSTER_GET_USER_HISTORY apiResponse = new response_SHAKE_MONSTER_GET_USER_HISTORY( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterUserHistoryListItems = apiResponse.CreateShakeMonsterUserHistoryListItems();
	}

	/**
	 * @brief [GET_MONSTER_HISTORY_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_MONSTER_HISTORY_LIST( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY );
		response_SHAKE_MONSTER_GET_MONSTER_HISTORY apiResponse = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterHistoryListItems = apiResponse.CreateShakeMonsterHistoryListItems();
	}

	/**
	 * @brief [GET_MONSTER_HISTORY_DETAIL] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_MONSTER_HISTORY_DETAIL( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL );
		response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL apiResponse = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterHistoryDetail = apiResponse.CreateShakeMonsterHistoryDetail();
	}

	/**
	 * @brief [GET_TOP_INFO] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_TOP_INFO( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_TOP_INFO );
		response_SHAKE_MONSTER_GET_TOP_INFO apiResponse = new response_SHAKE_MONSTER_GET_TOP_INFO( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterTopInfo = apiResponse.CreateShakeMonsterTopInfo();
	}

	/**
	 * @brief [GET_ALBUM] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_ALBUM( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_ALBUM );
		response_SHAKE_MONSTER_GET_ALBUM apiResponse = new response_SHAKE_MONSTER_GET_ALBUM( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterAlbumData = apiResponse.CreateShakeMonsterAlbumData();
	}

	/**
	 * @brief [GET_REWARD_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_REWARD_LIST( APIRequestResult result )
	{
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_GET_REWARD_LIST );
		response_SHAKE_MONSTER_GET_REWARD_LIST apiResponse = new response_SHAKE_MONSTER_GET_REWARD_LIST( response );

		ShakeData shakeData = masterDataManager.Instance.shakeData;
		shakeData.shakeMonsterRewardListItems = apiResponse.CreateShakeMonsterRewardListItems();
	}

	/**
	 * @brief [ADJUST_AFTER_SHAKE] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_ADJUST_AFTER_SHAKE( APIRequestResult result )
	{
		// TOP情報更新
		updateOnline_GET_TOP_INFO( result );
	}

	/**
	 * @brief [CANCEL] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_CANCEL( APIRequestResult result )
	{
		// アクセス結果チェック
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.SHAKE_MONSTER_CANCEL );
		response_SHAKE_MONSTER_CANCEL apiResponse = new response_SHAKE_MONSTER_CANCEL( response );

		// アクセス調整
		updateOnline_ADJUST_AFTER_SHAKE( result );
	}
	#endregion // UpdateData
//----------------------------------------------------------------------
}
