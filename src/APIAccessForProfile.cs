/*
 * @file andAPIAccessForProfile.cs
 * @brief APIプロフィール関連機能アクセス処理
 */

//----------------------------------------------------------------------
#region CheckFunctions
//----------------------------------------------------------------------

public class APIAccessForProfile
{
	/**
	 * @brief [GET_TOP] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_TOP( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief [GET_DETAIL] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_DETAIL( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [GET_COMMENT_LIST] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_COMMENT_LIST( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [SET_MESSAGE] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SET_MESSAGE( APIRequest request, APIAccessParameter param )
	{
		if( param == null || param.m_oStrProfileMessage == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [SEND_COMMENT] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SEND_COMMENT( APIRequest request, APIAccessParameter param )
	{
		if( param == null || param.m_oStrProfileComment == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [SET_FAVORITE] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SET_FAVORITE( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [REMOVE_COMMENT] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_REMOVE_COMMENT( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [SET_LEADER_MONSTER] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SET_LEADER_MONSTER( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}

		CheckDataErrorItem error = null;
		// チェック

		// モンスターが有効か
		error =  CheckData.CheckValidMonster( param.m_nProfileTargetMonsterId );
		if( error != null ){ return error; }

		return null;
	}

	/**
	 * @brief [GET_PLAY_DATA] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_PLAY_DATA( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM );
		}
		return null;
	}

	/**
	 * @brief [GET_FAVORITE_LIST] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_FAVORITE_LIST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief [GET_FAVORITE_MONSTER_LIST] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_GET_FAVORITE_MONSTER_LIST( APIRequest request, APIAccessParameter param )
	{
		// 機能無効化等の場合のエラーチェック等
		// 特にないのでnullを返す
		return null;
	}

	/**
	 * @brief [SET_FAVORITE_MONSTER_LIST] 事前チェック
	 * @param request APIリクエスト
	 * @param param APIアクセスパラメータ
	 * @return エラー情報
	 */
	public static CheckDataErrorItem precheck_SET_FAVORITE_MONSTER_LIST( APIRequest request, APIAccessParameter param )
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
	 * @brief [GET_TOP] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_TOP( APIRequest request, APIAccessParameter param )
	{
		// Clearing this flag makes updateOnline_GET_TOP fill only detailData when the target is
		// the player, because the target is always the player here.
		masterDataManager.Instance.userTemporary.m_bProfilePlayerAsOther = false;

		// A fresh parameter set is built and the caller's param is never read, which is why
		// precheck_GET_TOP accepts a null param.
		APIAccessParameter inner_param = new APIAccessParameter();
		// The target is forced to the logged-in user, so GET_TOP always loads the player's own
		// profile.
		inner_param.m_nProfileTargetUserId = APIAgent.Instance.userId;

		setRequestOnline_GET_DETAIL_COMMON( request, inner_param );
	}

	/**
	 * @brief [GET_DETAIL] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_DETAIL( APIRequest request, APIAccessParameter param )
	{
		// With this flag set, updateOnline_GET_TOP also fills detailDataForOther when the
		// requested user is the player. The player's own profile can then be shown through the
		// "other player" view.
		masterDataManager.Instance.userTemporary.m_bProfilePlayerAsOther = true;

		// param must be non-null here because the common routine reads m_nProfileTargetUserId from
		// it; precheck_GET_DETAIL enforces this.
		setRequestOnline_GET_DETAIL_COMMON( request, param );
	}

	/**
	 * @brief [GET_DETAIL,GET_TOP] 共通アクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	private static void setRequestOnline_GET_DETAIL_COMMON( APIRequest request, APIAccessParameter param )
	{
		// GET_TOP and GET_DETAIL both reach this point, and only the source of the target id and
		// the m_bProfilePlayerAsOther flag differ between them.
		int target_userId = param.m_nProfileTargetUserId;

		// プロフィールトップ
		request.AddRequestParam( "targetUserId", target_userId );
		// Two activities are queued into the one request. updateOnline_GET_TOP later reads
		// PROFILE_GET_TOP itself and PROFILE_GET_PLAY_DATA through updateOnline_GET_PLAY_DATA from
		// the same result.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_TOP );

		// プレイ情報取得
		request.AddRequestParam( "targetUserId", target_userId );
		// targetUserId is added again before the second request id, following the same
		// add-then-set order used for the first activity.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_PLAY_DATA );

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The stored target is what updateOnline_GET_TOP compares with the player's id to pick
		// detailData or detailDataForOther. It must be written before the response is processed.
		userTemporary.m_nProfileTargetUserId      = target_userId;
	}

	/**
	 * @brief [GET_COMMENT_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_COMMENT_LIST( APIRequest request, APIAccessParameter param )
	{
		// param is dereferenced directly, so precheck_GET_COMMENT_LIST rejects a null param.
		int target_userId = param.m_nProfileTargetUserId;

		// コメント一覧
		request.AddRequestParam( "targetUserId", target_userId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_COMMENT_LIST );

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// updateOnline_GET_COMMENT_LIST uses this stored id to choose which comment list to fill.
		// setRequestOnline_REMOVE_COMMENT later reuses it as the owner of the comment list to
		// reload.
		userTemporary.m_nProfileTargetUserId = target_userId;
	}

	/**
	 * @brief [SET_MESSAGE] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SET_MESSAGE( APIRequest request, APIAccessParameter param )
	{
		// precheck_SET_MESSAGE refuses a null m_oStrProfileMessage before this point. An empty
		// string is still accepted and sent.
		request.AddRequestParam( "description", param.m_oStrProfileMessage );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_SET_MESSAGE );

		// After the message is set, the player's own profile top is queued in the same request, so
		// updateOnline_SET_MESSAGE can refresh it through updateOnline_GET_TOP. No
		// PROFILE_GET_PLAY_DATA activity is queued here.
		request.AddRequestParam( "targetUserId", APIAgent.Instance.userId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_TOP );

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// m_bProfilePlayerAsOther is not touched here. If the last load was a GET_DETAIL of the
		// player, detailDataForOther is refreshed as well.
		userTemporary.m_nProfileTargetUserId = APIAgent.Instance.userId;	// 自分の情報更新が返ってくるので自分のIDを退避
	}

	/**
	 * @brief [SEND_COMMENT] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SEND_COMMENT( APIRequest request, APIAccessParameter param )
	{
		// precheck_SEND_COMMENT has already rejected a null param or a null comment.
		int target_userId = param.m_nProfileTargetUserId;

		// コメント送信
		request.AddRequestParam( "targetUserId", target_userId );
		request.AddRequestParam( "comment", param.m_oStrProfileComment );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_SEND_COMMENT );

		// コメント一覧
		request.AddRequestParam( "targetUserId", target_userId );
		// Queuing the comment list after the send lets updateOnline_SEND_COMMENT rebuild the list
		// without a separate round trip.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_COMMENT_LIST );

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		userTemporary.m_nProfileTargetUserId = target_userId;
	}

	/**
	 * @brief [SET_FAVORITE] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SET_FAVORITE( APIRequest request, APIAccessParameter param )
	{
		// m_nProfileFavoriteSetType goes out unchanged as "isDeleteFlg", so its value decides
		// whether the favorite is added or removed.
		int target_userId = param.m_nProfileTargetUserId;

		// 押下したボタンがお気に入り追加・解除、お気に入り一覧での解除
		request.AddRequestParam( "targetUserId", target_userId );
		request.AddRequestParam( "isDeleteFlg", param.m_nProfileFavoriteSetType );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_SET_FAVORITE_FRIEND );

		// 更新情報タイプ
		int favorite_set_update_type = param.m_nProfileFavoriteSetUpdateType;

		// The update type chooses which views are reloaded in the same request. DETAIL queues the
		// profile top, FAVORITE_LIST queues the favorite list, and ALL queues both, which makes
		// three activities. Any other value queues only the favorite change.
		if( favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.DETAIL ||
			favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.ALL )
		{
			// プロフィールトップ
			request.AddRequestParam( "targetUserId", target_userId );
			request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_TOP );
		}
		// The favorite list activity gets no parameters of its own.
		if( favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.ALL ||
			favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.FAVORITE_LIST )
		{
			// お気に入り一覧
			request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_FAVORITE_LIST );
		}

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		userTemporary.m_nProfileTargetUserId = target_userId;
		// The update type is kept so that updateOnline_SET_FAVORITE reads back exactly the
		// activities queued here. A mismatch would make it ask the result for an activity that was
		// never added.
		userTemporary.m_nProfileFavoriteSetUpdateType = favorite_set_update_type;
	}

	/**
	 * @brief [REMOVE_COMMENT] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_REMOVE_COMMENT( APIRequest request, APIAccessParameter param )
	{
		// The target is read from the stored value, not from param, so a comment list must already
		// have been loaded (GET_COMMENT_LIST or SEND_COMMENT). Otherwise the reload goes to
		// whichever user was stored last.
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		int target_userId = userTemporary.m_nProfileTargetUserId;

		// コメント削除
		request.AddRequestParam( "comment_id", param.m_nProfileCommentId );
		// Only the comment id is sent for the deletion. It comes from param, so
		// precheck_REMOVE_COMMENT rejects a null param.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_REMOVE_COMMENT );

		// コメント一覧
		request.AddRequestParam( "targetUserId", target_userId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_COMMENT_LIST );

		// 情報退避
		userTemporary.m_nProfileTargetUserId = target_userId;
	}

	/**
	 * @brief [SET_LEADER_MONSTER] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SET_LEADER_MONSTER( APIRequest request, APIAccessParameter param )
	{
		// precheck_SET_LEADER_MONSTER has already passed this monster id through
		// CheckData.CheckValidMonster.
		request.AddRequestParam( "userMonsterId", param.m_nProfileTargetMonsterId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_SET_LEADER_MONSTER );

		request.AddRequestParam( "targetUserId", APIAgent.Instance.userId );
		// As with SET_MESSAGE, the player's own profile top is queued after the change so
		// updateOnline_GET_TOP can refresh it.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_TOP );

		// 情報退避
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		userTemporary.m_nProfileTargetUserId = APIAgent.Instance.userId;	// 自分の情報更新が返ってくるので自分のIDを退避
		// The chosen monster id is kept because updateOnline_SET_LEADER_MONSTER copies it into
		// userData.LeaderUserMonsterId after the response arrives.
		userTemporary.m_nProfileFavoriteMonsterId = param.m_nProfileTargetMonsterId;
	}

	/**
	 * @brief [GET_PLAY_DATA] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_PLAY_DATA( APIRequest request, APIAccessParameter param )
	{
		// Unlike the other profile reads, this does not store the target in userTemporary, so it
		// leaves the stored profile target unchanged.
		int target_userId = param.m_nProfileTargetUserId;

		// プレイ情報取得
		request.AddRequestParam( "targetUserId", target_userId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_PLAY_DATA );
	}

	/**
	 * @brief [GET_FAVORITE_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_FAVORITE_LIST( APIRequest request, APIAccessParameter param )
	{
		// No parameters are added; the list is requested for the current session's user.
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_FAVORITE_LIST );
	}

	/**
	 * @brief [GET_FAVORITE_MONSTER_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_GET_FAVORITE_MONSTER_LIST( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_GET_FAVORITE_MONSTER_LIST );
	}

	/**
	 * @brief [SET_FAVORITE_MONSTER_LIST] APIアクセス設定
	 * @param APIRequest リクエスト
	 * @param paarm APIアクセスバラメータ
	 */
	public static void setRequestOnline_SET_FAVORITE_MONSTER_LIST( APIRequest request, APIAccessParameter param )
	{
		// Only the user monster id is sent. precheck_SET_FAVORITE_MONSTER_LIST accepts any param,
		// including null.
		request.AddRequestParam( "targetUserMonsterId", param.m_nProfileTargetUserMonsterId );
		request.SetRequestId( APIRequest.REQUEST_ID.PROFILE_SET_FAVORITE_MONSTER_LIST );
	}
	#endregion // SetRequest

//----------------------------------------------------------------------


	#region UpdateData
//----------------------------------------------------------------------

	/**
	 * @brief [GET_TOP] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_TOP( APIRequestResult result )
	{
		// The profile top and the play data are both read from the same result, so the request
		// must have been built by one of the setRequestOnline paths that queue PROFILE_GET_TOP.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_GET_TOP );
		response_PROFILE_GET_TOP apiResponse = new response_PROFILE_GET_TOP( response );

		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		int target_userId = userTemporary.m_nProfileTargetUserId;

		// The two branches below are not exclusive. For a player id of 100: a target of 100 with
		// the flag false fills only detailData, and a target of 200 fills only detailDataForOther.
		// A target of 100 with the flag true fills both, each from its own CreateProfileDetailData
		// call.
		ProfileData profileData = masterDataManager.Instance.profileData;
		if( target_userId == APIAgent.Instance.userId )
		{
			// 自分のであればプレイヤー自身のデータを作成
			profileData.detailData = apiResponse.CreateProfileDetailData();

			UserEtcData userEtcData = masterDataManager.Instance.userEtcData;
			// The comment notification count only goes to the player's own my-page status, never
			// for another user's profile.
			userEtcData.myPageStatus.NumProfileComment = apiResponse.GetNotificationComment();
		}
		if( target_userId != APIAgent.Instance.userId ||
			masterDataManager.Instance.userTemporary.m_bProfilePlayerAsOther == true )
		{
			// 他人のであれば他のプレイヤーデータを作成
			profileData.detailDataForOther = apiResponse.CreateProfileDetailData();
		}

		// プレイ情報更新
		updateOnline_GET_PLAY_DATA( result );

		// userTemporary.m_nProfileTargetUserId is the same value as target_userId. Each
		// SetPlayData call relies on the matching detail object having been created in the
		// branches above.
		if( userTemporary.m_nProfileTargetUserId == APIAgent.Instance.userId )
		{
			// 自分のであればプレイヤー自身のデータにプレイ情報設定
			profileData.detailData.SetPlayData( profileData.playData );
		}
		// This uses the same condition as the branch above, so detailDataForOther is never null
		// here when the branch is taken.
		if( target_userId != APIAgent.Instance.userId ||
			masterDataManager.Instance.userTemporary.m_bProfilePlayerAsOther == true )
		{
			// 他人のであれば他のプレイヤーデータにプレイ情報設定
			profileData.detailDataForOther.SetPlayData( profileData.playData );
		}
	}

	/**
	 * @brief [GET_DETAIL] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_DETAIL( APIRequestResult result )
	{
		// The GET_DETAIL and GET_TOP responses have the same shape. The two paths differ only in
		// the flag and target stored when the request was built.
		updateOnline_GET_TOP( result );
	}

	/**
	 * @brief [GET_COMMENT_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_COMMENT_LIST( APIRequestResult result )
	{
		// This is called directly for GET_COMMENT_LIST and also from the SEND_COMMENT and
		// REMOVE_COMMENT updates, which all queue PROFILE_GET_COMMENT_LIST.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_GET_COMMENT_LIST );
		response_PROFILE_GET_COMMENT_LIST apiResponse = new response_PROFILE_GET_COMMENT_LIST( response );

		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		int target_userId = userTemporary.m_nProfileTargetUserId;

		ProfileData profileData = masterDataManager.Instance.profileData;
		// As in updateOnline_GET_TOP, the two branches can both run when the player views their
		// own profile through GET_DETAIL.
		if( target_userId == APIAgent.Instance.userId )
		{
			// 自分のであればプレイヤー自身のデータにコメント一覧設定
			profileData.commentListItems = apiResponse.CreateProfileCommentListItems();
			// The comment count on the profile is taken from the received list length, so an empty
			// list sets it to 0. detailData must already exist from an earlier profile top load.
			profileData.detailData.CommentNum = profileData.commentListItems.Length;
			// Reading the player's own comment list clears the new-comment flag. The badge is
			// reset only when online.
			masterDataManager.Instance.userEtcData.NewFlagOffForUserProfileComment();
			if(APIAgent.Instance.IsOnline)
			{
				NpPushController.BadgeNumberChange(0);
			}
		}
		// This writes to detailDataForOther, which assumes a GET_DETAIL or flagged GET_TOP load
		// has already created it.
		if( target_userId != APIAgent.Instance.userId ||									// 他人のであれば
			masterDataManager.Instance.userTemporary.m_bProfilePlayerAsOther == true )		// 他人のであれば他のプレイヤーデータにコメント一覧設定
		{
			profileData.commentListItemsForOther = apiResponse.CreateProfileCommentListItems();
			profileData.detailDataForOther.CommentNum = profileData.commentListItemsForOther.Length;
		}
	}

	/**
	 * @brief [SET_MESSAGE] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SET_MESSAGE( APIRequestResult result )
	{
		// メッセージ設定
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_SET_MESSAGE );
		// The profile data is refreshed from the PROFILE_GET_TOP activity that
		// setRequestOnline_SET_MESSAGE queued. Only after that is the "profile comment done"
		// client flag raised and all client data saved.
		response_PROFILE_SET_MESSAGE apiResponse = new response_PROFILE_SET_MESSAGE( response );

		// プロフィールトップを再取得して更新
		updateOnline_GET_TOP( result );

		// プロフィールコメント設定済みフラグON
		ClientDataMgr.SetClientFlag( ClientDataMgr.DATA_ID.API_PROFILE_COMMENT_DONE,
			true );

		// Client要素を保存
		ClientDataMgr.SaveAll();
	}

	/**
	 * @brief [SEND_COMMENT] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SEND_COMMENT( APIRequestResult result )
	{
		// コメント送信
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_SEND_COMMENT );
		// The comment list is rebuilt from the PROFILE_GET_COMMENT_LIST activity queued after the
		// send, with the target stored at request time.
		response_PROFILE_SEND_COMMENT apiResponse = new response_PROFILE_SEND_COMMENT( response );

		// コメント一覧を再取得して更新
		updateOnline_GET_COMMENT_LIST( result );
	}

	/**
	 * @brief [SET_FAVORITE] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SET_FAVORITE( APIRequestResult result )
	{
		// The favorite response is wrapped first. The reloads below then follow the update type
		// stored by setRequestOnline_SET_FAVORITE.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_SET_FAVORITE_FRIEND );
		response_PROFILE_SET_FAVORITE_FRIEND apiResponse = new response_PROFILE_SET_FAVORITE_FRIEND( response );

		int favorite_set_update_type = masterDataManager.Instance.userTemporary.m_nProfileFavoriteSetUpdateType;
		// These conditions mirror the request builder. DETAIL reloads the profile top,
		// FAVORITE_LIST reloads the favorite list, and ALL reloads both. Any other type changes no
		// profile data here.
		if( favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.DETAIL ||
			favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.ALL )
		{
			// プロフィールトップを再取得して更新
			updateOnline_GET_TOP( result );
		}
		if( favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.ALL ||
			favorite_set_update_type == APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.FAVORITE_LIST )
		{
			// お気に入り一覧を再取得して更新
			updateOnline_GET_FAVORITE_LIST( result );
		}
	}

	/**
	 * @brief [REMOVE_COMMENT] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_REMOVE_COMMENT( APIRequestResult result )
	{
		// コメント削除
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_REMOVE_COMMENT );
		// The reload relies on the target id that setRequestOnline_REMOVE_COMMENT kept in
		// userTemporary.
		response_PROFILE_REMOVE_COMMENT apiResponse = new response_PROFILE_REMOVE_COMMENT( response );

		// コメント一覧を再取得して更新
		updateOnline_GET_COMMENT_LIST( result );
	}

	/**
	 * @brief [SET_LEADER_MONSTER] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SET_LEADER_MONSTER( APIRequestResult result )
	{
		// The response is wrapped, but the new leader comes from the id stored at request time.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_SET_LEADER_MONSTER );
		response_PROFILE_SET_LEADER_MONSTER apiResponse = new response_PROFILE_SET_LEADER_MONSTER( response );

		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;

		userData userDataInfo = masterDataManager.Instance.userDataInfo;
		// LeaderUserMonsterId is set before the profile top is refreshed and before the client
		// flag is saved.
		userDataInfo.LeaderUserMonsterId = userTemporary.m_nProfileFavoriteMonsterId;

		// プロフィールトップを再取得して更新
		updateOnline_GET_TOP( result );


		// リーダーモンスター設定済みフラグON
		ClientDataMgr.SetClientFlag( ClientDataMgr.DATA_ID.API_LEADER_MONSTER_DONE,
			true );

		// Client要素を保存
		ClientDataMgr.SaveAll();
	}

	/**
	 * @brief [GET_PLAY_DATA] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_PLAY_DATA( APIRequestResult result )
	{
		// This is also called from updateOnline_GET_TOP, including after SET_MESSAGE, SET_FAVORITE
		// and SET_LEADER_MONSTER, which queue PROFILE_GET_TOP without PROFILE_GET_PLAY_DATA.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_GET_PLAY_DATA );
		// A null response leaves profileData.playData unchanged. updateOnline_GET_TOP then
		// attaches the previously held play data to the detail objects.
		if( response == null ){ return; }
		response_PROFILE_GET_PLAY_DATA apiResponse = new response_PROFILE_GET_PLAY_DATA( response );

		ProfileData profileData = masterDataManager.Instance.profileData;
		profileData.playData = apiResponse.CreateProfilePlayData();
	}

	/**
	 * @brief [GET_FAVORITE_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_FAVORITE_LIST( APIRequestResult result )
	{
		// This is reached directly for GET_FAVORITE_LIST and from updateOnline_SET_FAVORITE when
		// the update type is FAVORITE_LIST or ALL.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_GET_FAVORITE_LIST );
		response_PROFILE_GET_FAVORITE_LIST apiResponse = new response_PROFILE_GET_FAVORITE_LIST( response );

		ProfileData profileData = masterDataManager.Instance.profileData;
		// The whole list is replaced on each call rather than merged with the previous one.
		profileData.favoriteUserListItems = apiResponse.CreateProfileFavoriteUserListItems();
	}

	/**
	 * @brief [GET_FAVORITE_MONSTER_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_GET_FAVORITE_MONSTER_LIST( APIRequestResult result )
	{
		// The favorite monster list replaces profileData.favoriteMonsterListItems as a whole.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_GET_FAVORITE_MONSTER_LIST );
		response_PROFILE_GET_FAVORITE_MONSTER_LIST apiResponse = new response_PROFILE_GET_FAVORITE_MONSTER_LIST( response );

		ProfileData profileData = masterDataManager.Instance.profileData;
		profileData.favoriteMonsterListItems = apiResponse.CreateProfileFavoriteMonsterListItems();
	}

	/**
	 * @brief [SET_FAVORITE_MONSTER_LIST] APIレスポンスの内容によるゲームデータ更新
	 * @param result リクエスト結果
	 */
	public static void updateOnline_SET_FAVORITE_MONSTER_LIST( APIRequestResult result )
	{
		// The response is only wrapped here. No profile data is changed after setting the favorite
		// monster list.
		JSONObject response = result.GetActivityResponse( APIRequest.REQUEST_ID.PROFILE_SET_FAVORITE_MONSTER_LIST );
		response_PROFILE_SET_FAVORITE_MONSTER apiResponse = new response_PROFILE_SET_FAVORITE_MONSTER( response );
	}
	#endregion // UpdateData
//----------------------------------------------------------------------
}
