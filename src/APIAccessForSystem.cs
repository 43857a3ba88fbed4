/*
 * Turns system-level game API actions (login, start-up sync, presents, transfer codes, asset and
 * master-data versions, profile name and message, and similar) into server requests, and writes
 * their replies into the client's shared state. Most actions have matching static stages.
 * precheck_X returns a CheckDataErrorItem, or null when nothing failed. setRequestOnline_X adds
 * named parameters to an APIRequest and queues one or more request ids, so a single request can
 * carry several server calls. updateOnline_X reads each queued id's activity response from the
 * APIRequestResult and stores the parsed data in masterDataManager.Instance, ClientDataMgr and
 * related singletons. Update handlers only find data for ids their request builder queued, and
 * several handlers reuse each other or handlers from the monster, friend, world, colosseum and
 * profile classes.
 */
using System.Security.Cryptography;

/// <summary>
/// APIアクセス用：システム(その他)
/// </summary>
public class APIAccessForSystem
{
	//============================================================
	//事前チェック
	//============================================================
	public static CheckDataErrorItem precheck_START(APIRequest request, APIAccessParameter param)
	{
		// A null result means no check failed; START takes no parameters, so nothing is validated
		// before the request is built.
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_PLAYER_INFO(APIRequest request, APIAccessParameter param)
	{
		// Nothing to validate; the request only queues a fetch id.
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_MONSTER_INFO(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_PLAYER_AND_MONSTER_INFO(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_SET_OPTION(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_SET_USER_NAME(APIRequest request, APIAccessParameter param)
	{
		// Only null is rejected, so an empty name string passes this check and is sent as the
		// nickname.
		if (param == null || param.m_oStrNewPlayerName == null) {
			// The second constructor value 0 marks this INVALID_PARAM as the missing-parameter
			// case.
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_LOGIN(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_MY_PAGE_STATUS(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	/// <summary>
	/// Checks run in order and the first failure is returned, so when both the capacity limit and
	/// the star piece count fail, the capacity error is the one reported.
	/// </summary>
	public static CheckDataErrorItem precheck_ADD_MONSTER_MAX(APIRequest request, APIAccessParameter param)
	{
		// チェック
		
		CheckDataErrorItem err = null;
		
		// Refuses the purchase when monster capacity is already at its maximum.
		err = CheckData.CheckMaxMonsterMax();
		if (err != null) { return err; }
		
		// Requires at least one star piece before the exchange request is built.
		err = CheckData.HasStarPiece(1);
		if (err != null) { return err; }
		
		return null;
		
	}
	public static CheckDataErrorItem precheck_GET_INFORMATION_LIST(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_PRESENT_LIST(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_RECIEVE_PRESENT(APIRequest request, APIAccessParameter param)
	{
		if (param == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		// Receive type 2 needs an explicit id list, matching setRequestOnline_RECIEVE_PRESENT,
		// which sends receiveIds only for that type; any other type passes without ids. The value
		// 1 here separates this failure from the null-param case, which uses 0.
		if (param.m_nPresentRecieveType == 2 && param.m_naPresentRecieveIds == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 1);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_ALBUM_PRESENT_LIST(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_RECIEVE_ALBUM_PRESENT(APIRequest request, APIAccessParameter param)
	{
		// Only a null param is rejected; the reward id itself is not range-checked before being
		// sent.
		if (param == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_MASTER_DATA_INFO(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_ASSET_BUNDLE_INFO_VOLATILE(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_ASSET_BUNDLE_INFO_FOR_FIRST(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_RECOVER_STAMINA_ALL(APIRequest request, APIAccessParameter param)
	{
		// チェック
		
		CheckDataErrorItem err = null;
		
		// Same order as precheck_ADD_MONSTER_MAX: the stamina check runs before the star piece
		// check, and the first failure is returned.
		err = CheckData.CheckStaminaMax();
		if (err != null) { return err; }
		
		err = CheckData.HasStarPiece(1);
		if (err != null) { return err; }
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_TRANSFER_CODE(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_SEND_TRANSFER_CODE(APIRequest request, APIAccessParameter param)
	{
		// Both the transfer code and the user code must be present, because
		// setRequestOnline_SEND_TRANSFER_CODE converts the user code to a number and sends both.
		if (param == null || param.m_oStrTransferCode == null || param.m_oStrTransferUserCode == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_SEND_PRE_REGISTER_CODE(APIRequest request, APIAccessParameter param)
	{
		// The code string is sent unchanged as game_code, so only its presence is checked here.
		if (param == null || param.m_oStrPreRegisterCode == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_HELP_LIST(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_STAR_PIECE_INFO(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_COMPASS_SUPPORT_URL(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	public static CheckDataErrorItem precheck_SET_USER_NAME_AND_MESSAGE(APIRequest request, APIAccessParameter param)
	{
		// Name and message are both required, since setRequestOnline_SET_USER_NAME_AND_MESSAGE
		// sends both in one request and updateOffline_SET_USER_NAME_AND_MESSAGE writes both
		// locally.
		if (param == null || param.m_oStrNewPlayerName == null || param.m_oStrProfileMessage == null) {
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM, 0);
		}
		
		return null;
	}
	
	public static CheckDataErrorItem precheck_GET_ASSET_BUNDLE_INFO_FOR_SEPARATE(APIRequest request, APIAccessParameter param)
	{
		return null;
	}
	
	//============================================================
	//ローカル処理
	//============================================================
	public static void updateOffline_SET_USER_NAME_AND_MESSAGE(APIRequestResult result, APIAccessParameter param)
	{
		// プレイヤー名
		LocalPlayerMgr lpm = APIAgent.Instance.GetLocalPlayerMgr();
		// param is dereferenced without a null test; the matching precheck rejects a null param or
		// null strings.
		lpm.SetNameForUserMaster(param.m_oStrNewPlayerName);
		
		// メッセージ
		LocalUserMgr lum = APIAgent.Instance.GetLocalUserMgr();
		lpm.SetMessageForUserMaster(param.m_oStrProfileMessage);
		
		//プロフィール
		ProfileData profileData = masterDataManager.Instance.profileData;
		// Rebuilds the stored profile detail for the current APIAgent user id, so the profile
		// screen data is replaced instead of patched field by field.
		profileData.detailData = lum.CreateProfileDetailData(APIAgent.Instance.userId);
		
		// 保存
		SaveDataMgr.SaveAll();
	}
	
	//============================================================
	//API接続
	//============================================================
	public static void setRequestOnline_START(APIRequest request, APIAccessParameter param)
	{
		// Start-up batches many fetches into one request. updateOnline_START itself reads only
		// help list, album, drop info and friend status; the user, monster, party and world ids
		// are read by other handlers.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);		// 順位戦の編成データを受取る
		
		request.SetRequestId(APIRequest.REQUEST_ID.GET_HELP_LIST);
		
		// These builders are given a null parameter, so they must not need one.
		APIAccessForMonster.setRequestOnline_GET_ALBUM(request, null);
		APIAccessForMonster.setRequestOnline_GET_DROP_INFO(request, null);
		APIAccessForFriend.setRequestOnline_GET_STATUS(request, null);
	}
	
	public static void setRequestOnline_GET_PLAYER_INFO(APIRequest request, APIAccessParameter param)
	{
		// updateOnline_GET_PLAYER_INFO is empty; this id's reply is read by
		// updateOnline_COMMON_GET_USER_INFO.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	public static void setRequestOnline_GET_MONSTER_INFO(APIRequest request, APIAccessParameter param)
	{
		// Monster list plus normal, endless and league parties are fetched together; their replies
		// are read by the COMMON_GET_USER_* handlers below.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);		// 順位戦の編成データを受取る
		
	}
	
	public static void setRequestOnline_GET_PLAYER_AND_MONSTER_INFO(APIRequest request, APIAccessParameter param)
	{
		// The union of the GET_PLAYER_INFO and GET_MONSTER_INFO id sets, used when both need
		// refreshing, as chosen in updateOnline_SEND_PRE_REGISTER_CODE.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);		// 順位戦の編成データを受取る
		
	}
	
	public static void setRequestOnline_SET_OPTION(APIRequest request, APIAccessParameter param)
	{
		// The option item is created with no arguments and param is not used, so the option values
		// it sends come from within the item type.
		APIRequestItem_ITEM_FOR_SET_OPTION item = new APIRequestItem_ITEM_FOR_SET_OPTION();
		request.AddRequestParam("optionList", item);
		request.SetRequestId(APIRequest.REQUEST_ID.SET_OPTION);
	}
	
	public static void setRequestOnline_SET_USER_NAME(APIRequest request, APIAccessParameter param)
	{
		// Uses the same nickname parameter key as the combined name-and-message request.
		request.AddRequestParam("nickname", param.m_oStrNewPlayerName);
		
		request.SetRequestId(APIRequest.REQUEST_ID.SET_USER_NAME);
		
		// User info is queued after the rename, so the batch also returns the user record.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	public static void setRequestOnline_LOGIN(APIRequest request, APIAccessParameter param)
	{
		// Android devices send osType 2; every other platform sends 1.
		int osType = APIAgent.Instance.IsANDROID ? 2 : 1;
		
		// Device and app details come from NpDeviceInfoController and are sent as strings beside
		// osType.
		string osVersion =  NpDeviceInfoController.GetOSVersion();
		string modelName =  NpDeviceInfoController.GetPlatform();
		string appVersion = NpDeviceInfoController.GetAppVersion();
		
		request.AddRequestParam("osType", osType);
		request.AddRequestParam("osVersion", osVersion);
		request.AddRequestParam("modelName", modelName);
		request.AddRequestParam("appVersion", appVersion);
		
		request.SetRequestId(APIRequest.REQUEST_ID.LOGIN);
	}
	
	public static void setRequestOnline_GET_MY_PAGE_STATUS(APIRequest request, APIAccessParameter param)
	{
		// My-page status and marquee are queued together because updateOnline_GET_MY_PAGE_STATUS
		// writes the marquee fields into the status object built from the first reply.
		request.SetRequestId(APIRequest.REQUEST_ID.GET_MY_PAGE_STATUS);
		request.SetRequestId(APIRequest.REQUEST_ID.GET_MARQUEE);
		// Each extra id here has a reader in updateOnline_GET_MY_PAGE_STATUS: league info,
		// guerrilla dungeon info and dungeon resume.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_STATUS);
		
		// 順位戦
		request.SetRequestId(APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO);
		
		// ゲリラ
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO);
		
		//再開
		request.SetRequestId(APIRequest.REQUEST_ID.WORLD_RESUME_DUNGEON);
		
		// The same masterDataConnect flag decides, on the update side, whether MonsterManager is
		// refreshed, so the monster list is fetched only when that refresh will run.
		if (APIAgent.Instance.masterDataConnect) {
			request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		}
	}
	
	public static void setRequestOnline_ADD_MONSTER_MAX(APIRequest request, APIAccessParameter param)
	{
		// A fixed shop exchange id selects the capacity purchase; the star piece requirement was
		// checked in precheck_ADD_MONSTER_MAX.
		int exchangeId = 7;		// 交換ID
		
		request.AddRequestParam("shopExchangeId", exchangeId);
		request.SetRequestId(APIRequest.REQUEST_ID.SHOP_EXCHANGE);
		// User info is queued after the exchange so the same batch also returns the user record.
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	public static void setRequestOnline_GET_INFORMATION_LIST(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_INFORMATION_LIST);
	}
	
	public static void setRequestOnline_GET_PRESENT_LIST(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_PRESENT_LIST);
	}
	
	public static void setRequestOnline_RECIEVE_PRESENT(APIRequest request, APIAccessParameter param)
	{
		// The receive type is always sent; receiveIds is added only for type 2, the case the
		// precheck requires ids for.
		request.AddRequestParam("receiveType", param.m_nPresentRecieveType);
		if (param.m_nPresentRecieveType == 2) {
			request.AddRequestParam("receiveIds", param.m_naPresentRecieveIds);
		}
		
		request.SetRequestId(APIRequest.REQUEST_ID.RECIEVE_PRESENT);
		// The present list is queued after the receive so updateOnline_RECIEVE_PRESENT can refresh
		// the list from the same result.
		request.SetRequestId(APIRequest.REQUEST_ID.GET_PRESENT_LIST);
		
		AssetData[] assets = null;
		// For type 2 the assets are looked up for the chosen ids; for any other type null is
		// passed to the same lookup.
		if (param.m_nPresentRecieveType == 2) {
			assets = masterDataManager.Instance.userPresent.GetPresentListItemAssets(param.m_naPresentRecieveIds);
		} else {
			assets = masterDataManager.Instance.userPresent.GetPresentListItemAssets(null);
		}
		
		//必要なアセットを設定
		request.SetRequestForAssets(assets);
	}
	
	public static void setRequestOnline_GET_ALBUM_PRESENT_LIST(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_ALBUM_PRESENT_LIST);
	}
	
	public static void setRequestOnline_RECIEVE_ALBUM_PRESENT(APIRequest request, APIAccessParameter param)
	{
		// The same reward id is sent to the server and used below to look up the assets the reward
		// needs.
		request.AddRequestParam("rewardId", param.m_nAlbumPresentRewardId);
		
		request.SetRequestId(APIRequest.REQUEST_ID.RECIEVE_ALBUM_PRESENT);
		// The album present list is queued after the receive so updateOnline_RECIEVE_ALBUM_PRESENT
		// can refresh it from the same result.
		request.SetRequestId(APIRequest.REQUEST_ID.GET_ALBUM_PRESENT_LIST);
		
		AssetData[] assets = masterDataManager.Instance.userPresent.GetAlbumPresentListItemAssets(param.m_nAlbumPresentRewardId);
		//必要なアセットを設定
		request.SetRequestForAssets(assets);
	}
	
	public static void setRequestOnline_GET_MASTER_DATA_INFO(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_MASTER_DATA_INFO);
	}
	
	public static void setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE(APIRequest request, APIAccessParameter param)
	{
		// All three asset bundle variants share one request id and differ only in downloadType (2
		// here, 1 and 3 below); their update handlers all forward to
		// updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE.
		request.AddRequestParam("downloadType", 2);
		request.SetRequestId(APIRequest.REQUEST_ID.GET_ASSET_BUNDLE_INFO);
	}
	
	public static void setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_FIRST(APIRequest request, APIAccessParameter param)
	{
		request.AddRequestParam("downloadType", 1);
		request.SetRequestId(APIRequest.REQUEST_ID.GET_ASSET_BUNDLE_INFO);
	}
	
	public static void setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_SEPARATE(APIRequest request, APIAccessParameter param)
	{
		request.AddRequestParam("downloadType", 3);
		request.SetRequestId(APIRequest.REQUEST_ID.GET_ASSET_BUNDLE_INFO);
	}
	
	public static void setRequestOnline_RECOVER_STAMINA_ALL(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.RECOVER_STAMINA_ALL);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
	}
	
	public static void setRequestOnline_GET_TRANSFER_CODE(APIRequest request, APIAccessParameter param)
	{
		// The device uuid comes from NpOAuthController.
		request.AddRequestParam("uuid", NpOAuthController.getUuid());
		
		// APIリクエストID
		request.SetRequestId(APIRequest.REQUEST_ID.GET_TRANSFER_CODE);
	}
	
	public static void setRequestOnline_SEND_TRANSFER_CODE(APIRequest request, APIAccessParameter param)
	{
		// The displayed user code is converted to a long and then sent as a decimal string under
		// transferUserId.
		long userId = CalcUser.ConvUserCodeStringToLong(param.m_oStrTransferUserCode);
		
		// The uuid of the current device is sent along with the code pair.
		request.AddRequestParam("uuid", NpOAuthController.getUuid());
		request.AddRequestParam("transferUserId", userId.ToString());
		request.AddRequestParam("transferCode", param.m_oStrTransferCode);
		
		// APIリクエストID
		request.SetRequestId(APIRequest.REQUEST_ID.SEND_TRANSFER_CODE);
	}
	
	public static void setRequestOnline_SEND_PRE_REGISTER_CODE(APIRequest request, APIAccessParameter param)
	{
		// The code string checked in precheck_SEND_PRE_REGISTER_CODE is sent under game_code.
		request.AddRequestParam("game_code", param.m_oStrPreRegisterCode);
		
		// APIリクエストID
		request.SetRequestId(APIRequest.REQUEST_ID.SEND_PRE_REGISTER_CODE);
	}
	
	public static void setRequestOnline_GET_HELP_LIST(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_HELP_LIST);
	}
	
	public static void setRequestOnline_GET_STAR_PIECE_INFO(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_STAR_PIECE_INFO);
	}
	
	public static void setRequestOnline_GET_COMPASS_SUPPORT_URL(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.GET_COMPASS_SUPPORT_URL);
	}
	
	public static void setRequestOnline_SET_USER_NAME_AND_MESSAGE(APIRequest request, APIAccessParameter param)
	{
		// ユーザー名
		request.AddRequestParam("nickname", param.m_oStrNewPlayerName);
		
		request.SetRequestId(APIRequest.REQUEST_ID.SET_USER_NAME);
		
		// プロフィール・1行文
		request.AddRequestParam("description", param.m_oStrProfileMessage);
		
		request.SetRequestId(APIRequest.REQUEST_ID.PROFILE_SET_MESSAGE);
		
		// ユーザー情報の取得
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		
		// 合わせて自分の情報を取得するように追加
		// ユーザーID
		request.AddRequestParam("targetUserId", APIAgent.Instance.userId);
		// プロフィール・取得
		request.SetRequestId(APIRequest.REQUEST_ID.PROFILE_GET_TOP);
		
		// 取得した対象ターゲットのユーザーIDを記憶しておく
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The target id is stored when the request is built, before any reply arrives, matching
		// the targetUserId sent above.
		userTemporary.m_nProfileTargetUserId = APIAgent.Instance.userId;
	}
	
	public static void setRequestOnline_CHECK_VERSION(APIRequest request, APIAccessParameter param)
	{
		// Version checking only queues the marquee fetch, and updateOnline_CHECK_VERSION does
		// nothing with the result.
		request.SetRequestId(APIRequest.REQUEST_ID.GET_MARQUEE);
	}
	
	public static void setRequestOnline_DEBUG_SYNC(APIRequest request, APIAccessParameter param)
	{
		request.SetRequestId(APIRequest.REQUEST_ID.DEBUG_SYNC);
	}
	
	//============================================================
	//更新
	//============================================================
	public static void updateOnline_START(APIRequestResult result)
	{
		// Reads only the replies that setRequestOnline_START queued through these same builders.
		updateOnline_GET_HELP_LIST(result);
		APIAccessForMonster.updateOnline_GET_ALBUM(result);
		APIAccessForMonster.updateOnline_GET_DROP_INFO(result);
		APIAccessForFriend.updateOnline_GET_STATUS(result);
		
		// ユーザーの状態を有効にしておく
		masterDataManager.Instance.IsUserDataValid = true;
	}
	
	public static void updateOnline_GET_PLAYER_INFO(APIRequestResult result)
	{
	}
	
	public static void updateOnline_GET_MONSTER_INFO(APIRequestResult result)
	{
	}
	
	public static void updateOnline_GET_PLAYER_AND_MONSTER_INFO(APIRequestResult result)
	{
	}
	
	public static void updateOnline_SET_OPTION(APIRequestResult result)
	{
		// The server reply is parsed, and then locally held options are saved.
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.SET_OPTION);
		response_SET_OPTION res = new response_SET_OPTION(activityData);
		
		//変更したオプションを保存
		ClientDataMgr.SaveAll();
		
		//プッシュ設定の更新
		masterDataManager.Instance.userDataInfo.SetLocalPush();
	}
	
	public static void updateOnline_SET_USER_NAME(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.SET_USER_NAME);
		response_SET_USER_NAME res = new response_SET_USER_NAME(activityData);
	}
	
	public static void updateOnline_LOGIN(APIRequestResult result)
	{
		// Tutorial status, step and gacha theme are copied from the login reply before any
		// decision below depends on IsTutorial.
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.LOGIN);
		response_LOGIN res = new response_LOGIN(activityData);
		
		TutorialData userTutorial = masterDataManager.Instance.tutorialData;
		userTutorial.Status = res.GetTutorialStatus();
		userTutorial.Step = res.GetTutorialStep();
		userTutorial.GachaThemeId = res.GetTutorialGachaThemeId();
		
		// While in the tutorial, today's event popup is marked as already read.
		if(userTutorial.IsTutorial){
			ClientDataMgr.SetReadEventPopupDialogToday();
		}
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		etcData.worldFellowHistory = res.CreateWorldFellowHistory();
		
		// 必要なブランチなら変更しておく
		if (res.appBranchName != null) {
			APIAgent.Instance.ChangeBranchForApiRootUrl(res.appBranchName);
		}
		
		//チュートリアル
		if(userTutorial.IsTutorial && userTutorial.Step <= 0){
			ClientDataMgr.ResetAll();
			AlbumDataMgr.ResetAll();
			NewDataMgr.ResetAll();
		}
		
		//ガチャフラグ
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_GACHA, !userTutorial.IsTutorialGacha);
		
		//Push通知
		if (res.IsFlag1Valid()) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_UPDATE, res.GetFlag1());
		}
		if (res.IsFlag2Valid()) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_EVENT, res.GetFlag2());
		}
		if (res.IsFlag3Valid()) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_RECIEVE_FRIEND_REQUEST, res.GetFlag3());
		}
		if (res.IsFlag4Valid()) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.PUSH_RECIEVE_PROFILE_COMMENT, res.GetFlag4());
		}
		if (res.IsFlag5Valid()) {
			ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.IS_VIEW_COLLECTION, res.GetFlag5());
		}
		
		// One save after all flag writes persists them together.
		ClientDataMgr.SaveAll();
		
		//転生ボーナス
		etcData.LoadTransferInfo();
		
		//複数ボス表示メッセージの初期化
		ClientDataMgr.InitMultiCreateRoomMessage();
	}
	
	public static void updateOnline_MY_PAGE_STATUS(APIRequestResult result)
	{
		// Shared by updateOnline_GET_MY_PAGE_STATUS; it creates a new myPageStatus object that
		// later marquee fields are written into.
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_MY_PAGE_STATUS);
		response_GET_MY_PAGE_STATUS res = new response_GET_MY_PAGE_STATUS(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		etcData.myPageStatus = res.CreateMyPageStatus();
		etcData.loginBonusItems = res.CreateLoginBonusItemsForNormal();
		etcData.loginBonusSpecialItem = res.CreateLoginBonusItemForSpecial();
		etcData.loginBonusCampaignItem = res.CreateLoginBonusItemForCampaign();
		// Continuation login bonus data is built from a sub-object of the reply, not from the
		// top-level response.
		etcData.continuationLoginBonusDatas = res.continuationLoginBonus.CreateMyPageContinuationLoginBonusDatas();
		etcData.multiStatus = res.multiStatus;
		
		// ガチャ情報
		ClientDataMgr.SetupGachaNew(res.gachaControlId, res.gachaTimestamp);
		
		// Any positive resumeDisabled value clears the saved dungeon resume state; zero or less
		// keeps it.
		if (res.resumeDisabled > 0) {
			GBResume.Clear();
		}
	}
	
	public static void updateOnline_GET_MY_PAGE_STATUS(APIRequestResult result)
	{
		// Must run first: it replaces etcData.myPageStatus, so marquee fields written before it
		// would land on the old object and be lost.
		updateOnline_MY_PAGE_STATUS(result);
		
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_MARQUEE);
		response_GET_MARQUEE res = new response_GET_MARQUEE(activityData);
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		etcData.myPageStatus.MarqueeMessage = res.GetMarqueeMessage();
		etcData.myPageStatus.MarqueeIsForce = res.GetMarqueeIsForce();
		
		// マスタデータを更新
		if (APIAgent.Instance.masterDataConnect) {
			Singleton<MonsterManager>.Instance.setMonsterManagerData();
		}
		
		// push通知
		NpPushController.BadgeNumberChange(0);
		
		//順位戦ステータス更新
		APIAccessForColosseum.updateOnline_LEAGUE_GET_INFO(result);
		
		//ゲリライベント
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO(result);
		
		//ダンジョン再開
		APIAccessForWorld.updateOnline_DUNGEON_RESUME(result);
	}
	
	public static void updateOnline_ADD_MONSTER_MAX(APIRequestResult result)
	{
		// Reads the exchange reply; the same request also queued COMMON_GET_USER_INFO for the
		// updated user record.
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.SHOP_EXCHANGE);
		response_SHOP_EXCHANGE res = new response_SHOP_EXCHANGE(activityData);
	}
	
	public static void updateOnline_GET_INFORMATION_LIST(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_INFORMATION_LIST);
		response_GET_INFORMATION_LIST res = new response_GET_INFORMATION_LIST(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		// The information list is replaced as a whole from the reply.
		etcData.informationListItems = res.CreateInformationListItems();
	}
	
	public static void updateOnline_GET_PRESENT_LIST(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_PRESENT_LIST);
		response_GET_PRESENT_LIST res = new response_GET_PRESENT_LIST(activityData);
		
		PlayerPresentData pp = masterDataManager.Instance.userPresent;
		// Replaces the whole present list; updateOnline_RECIEVE_PRESENT reuses this after a
		// receive.
		pp.presentListItems = res.CreatePresentListItems();
	}
	
	public static void updateOnline_RECIEVE_PRESENT(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.RECIEVE_PRESENT);
		response_RECIEVE_PRESENT res = new response_RECIEVE_PRESENT(activityData);
		
		// プレゼント情報を更新
		updateOnline_GET_PRESENT_LIST(result);
	}
	
	public static void updateOnline_GET_ALBUM_PRESENT_LIST(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_ALBUM_PRESENT_LIST);
		response_GET_ALBUM_PRESENT_LIST res = new response_GET_ALBUM_PRESENT_LIST(activityData);
		
		PlayerPresentData pp = masterDataManager.Instance.userPresent;
		// The album present list is replaced as a whole.
		pp.albumPresentListItems = res.CreateAlbumPresentListItems();
		
		// プレゼント情報取得時は読み取り済みにする
		masterDataManager.Instance.userEtcData.NewFlagOffForAlbumPresent();
	}
	
	public static void updateOnline_RECIEVE_ALBUM_PRESENT(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.RECIEVE_ALBUM_PRESENT);
		response_RECIEVE_ALBUM_PRESENT res = new response_RECIEVE_ALBUM_PRESENT(activityData);
		
		// プレゼント情報を更新
		updateOnline_GET_ALBUM_PRESENT_LIST(result);
	}
	
	public static void updateOnline_GET_MASTER_DATA_INFO(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_MASTER_DATA_INFO);
		response_GET_MASTER_DATA_INFO res = new response_GET_MASTER_DATA_INFO(activityData);
		
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The overall master data version and the per-entry version dictionary are stored together
		// in userTemporary.
		userTemporary.m_nMasterDataVersion = res.version.version;
		userTemporary.m_oDictMasterDataInfo = res.CreateMasterDataVersionInfoDict();
	}
	
	public static void updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_ASSET_BUNDLE_INFO);
		response_GET_ASSET_BUNDLE_INFO res = new response_GET_ASSET_BUNDLE_INFO(activityData);
		
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The overall asset bundle version and the per-bundle dictionary are stored in
		// userTemporary; all three download types end up here.
		userTemporary.m_nAssetBundleVersion = res.version.version;
		userTemporary.m_oDictAssetBundleInfo = res.CreateAssetBundleVersionInfoDict();
	}
	
	public static void updateOnline_GET_ASSET_BUNDLE_INFO_FOR_FIRST(APIRequestResult result)
	{
		// The reply layout does not depend on downloadType, so this variant reuses the volatile
		// handler.
		APIAccessForSystem.updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE(result);
	}
	
	public static void updateOnline_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE(APIRequestResult result)
	{
		APIAccessForSystem.updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE(result);
	}
	
	public static void updateOnline_RECOVER_STAMINA_ALL(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.RECOVER_STAMINA_ALL);
		response_RECOVER_STAMINA_ALL res = new response_RECOVER_STAMINA_ALL(activityData);
	}
	
	public static void updateOnline_GET_TRANSFER_CODE(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_TRANSFER_CODE);
		response_GET_TRANSFER_CODE res = new response_GET_TRANSFER_CODE(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		etcData.transferData = res.CreateTransferData();
		// The new code and its expiry time are persisted locally through ClientDataMgr as well as
		// held in etcData.
		ClientDataMgr.SaveTransferInfo(etcData.transferData.TransferCode, etcData.transferData.ExpireTime);
	}
	
	public static void updateOnline_SEND_TRANSFER_CODE(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.SEND_TRANSFER_CODE);
		// The reply is read and parsed; nothing is stored from it here.
		response_SEND_TRANSFER_CODE res = new response_SEND_TRANSFER_CODE(activityData);
	}
	
	public static void updateOnline_SEND_PRE_REGISTER_CODE(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.SEND_PRE_REGISTER_CODE);
		response_SEND_PRE_REGISTER_CODE res = new response_SEND_PRE_REGISTER_CODE(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		// The pre-registration reward data is stored before its assets are scanned below.
		etcData.preRegisterPresentData = res.CreatePreRegisterPresentData();
		
		// 再取得
		bool isNeedUpdateUserInfo = false;
		bool isNeedUpdateMonsterInfo = false;
		AssetData[] naAssets = etcData.preRegisterPresentData.Assets;
		// Any single asset can raise either flag. Example: one asset needs user info and another
		// needs monster info, so both flags are true and the combined player-and-monster access is
		// chosen. An empty asset array leaves both false and adds no access.
		for (int n = 0; n < naAssets.Length; n++) {
			if (naAssets[n].IsUpdateNeedForUserInfo() == true) {
				isNeedUpdateUserInfo = true;
			}
			if (naAssets[n].IsUpdateNeedForMonsterInfo() == true) {
				isNeedUpdateMonsterInfo = true;
			}
		}
		if (isNeedUpdateUserInfo == true && isNeedUpdateMonsterInfo == true) {
			// Chains a follow-up access with a null parameter; the GET_*_INFO prechecks return
			// null without reading it.
			result.SetAdditionalAccess(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO, null);
		} else if (isNeedUpdateUserInfo == true) {
			result.SetAdditionalAccess(APIAccessId.SYSTEM_GET_PLAYER_INFO, null);
		} else if (isNeedUpdateMonsterInfo == true) {
			result.SetAdditionalAccess(APIAccessId.SYSTEM_GET_MONSTER_INFO, null);
		}
	}
	
	public static void updateOnline_GET_HELP_LIST(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_HELP_LIST);
		response_GET_HELP_LIST res = new response_GET_HELP_LIST(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		// Help categories are rebuilt from the reply, then serialized back to JSON for the help
		// list view.
		etcData.helpCategorys = res.CreateHelpCategorys();
		
		// ヘルプのJSON文字列をクライアント側にも保持しておく
		GUIViewHelpList.SetHelpJson(etcData.GetJsonStringForHelpList());
	}
	
	public static void updateOnline_GET_STAR_PIECE_INFO(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_STAR_PIECE_INFO);
		response_GET_STAR_PIECE_INFO res = new response_GET_STAR_PIECE_INFO(activityData);
		
		UserEtcData etcData = masterDataManager.Instance.userEtcData;
		// Star piece info is replaced as a whole from the reply.
		etcData.starPieceInfo = res.CreateStarPieceInfo();
		
	}
	
	public static void updateOnline_GET_COMPASS_SUPPORT_URL(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.GET_COMPASS_SUPPORT_URL);
		response_GET_COMPASS_SUPPORT_URL res = new response_GET_COMPASS_SUPPORT_URL(activityData);
		
		// 運営サポートURLを記憶
		UserTemporary ut = masterDataManager.Instance.userTemporary;
		// The support URL is kept in userTemporary.
		ut.m_oStrCompassSupoortUrl = res.compassUrl;
	}
	
	public static void updateOnline_SET_USER_NAME_AND_MESSAGE(APIRequestResult result)
	{
		//レスポンスはSET_USER_NAMEとPROFILE_SET_MESSAGE両方ともnullなので、ここではハンドリングせずに。
		
		// プロフィール設定で追加した対象のユーザー情報を取得
		// 自分のプロフィール情報の更新を行う
		APIAccessForProfile.updateOnline_GET_TOP(result);
		
		// プロフファイコメント設定済みフラグをオン
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.API_PROFILE_COMMENT_DONE, true);
		// The profile-comment-done flag is saved right after being set.
		ClientDataMgr.SaveAll();
	}
	
	public static void updateOnline_CHECK_VERSION(APIRequestResult result)
	{
	}
	
	public static void updateOnline_COMMON_GET_USER_INFO(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		// A missing reply keeps the current userDataInfo instead of replacing it.
		if (activityData == null) {
			// 取得失敗は無視
			return;
		}
		response_GET_USER_INFO res = new response_GET_USER_INFO(activityData);
		// userDataInfo is replaced by a new object, not updated in place.
		masterDataManager.Instance.userDataInfo = res.CreateUserData();
	}
	
	/**
	 * ユーザーモンスタを取得
	 */
	public static void updateOnline_COMMON_GET_USER_MONSTER(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		if (activityData == null) {
			// 取得失敗は無視
			return;
		}
		response_GET_USER_MONSTER res = new response_GET_USER_MONSTER(activityData);
		UserMonster userMonster = masterDataManager.Instance.userMonster;
		// The monster list is replaced as a whole, and album collection status is then recomputed
		// from it.
		userMonster.monsterDataList = res.CreateUserMonsterDataList();
		
		// モンスターの生成IDからアルバムの回収ステータスを再計算
		masterDataManager.Instance.userMonster.fixAlbumDataOnLocal(false);
	}
	
	public static void updateOnline_COMMON_GET_USER_PARTY(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		if (activityData == null) {
			// 取得失敗は無視
			return;
		}
		response_GET_USER_PARTY res = new response_GET_USER_PARTY(activityData);
		UserMonster userMonster = masterDataManager.Instance.userMonster;
		// The server's selected deck number is zero-based while deck ids here start at 1: a
		// selectDeckNum of 0 becomes default party 1.
		userMonster.monsterPartyDefaultNo = res.selectDeckNum + 1;
		userMonster.monsterPartyDataList = res.CreateUserMonsterPartyDataList();
		
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The default party number is mirrored into userTemporary.
		userTemporary.m_nMonsterPartyDefaultNo = userMonster.monsterPartyDefaultNo;
		
		// Guarantees decks 1 to 5 exist. Example: a reply with decks 1 and 3 gets empty decks 2, 4
		// and 5 appended at the end, so list order does not follow deck id.
		for (int i = 0; i < 5;i++){
			userMonsterPartyData data = userMonster.getMonsterPartyData(i + 1);
			if (data == null) {
				// データなしの場合は補完
				data = new userMonsterPartyData();
				data.DeckId = (i + 1);
				userMonster.monsterPartyDataList.Add(data);
			}
		}
	}
	
	public static void updateOnline_COMMON_GET_USER_ENDLESS_PARTY(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		if (activityData == null) {
			// 取得失敗は無視
			return;
		}
		response_GET_USER_ENDLESS_PARTY res = new response_GET_USER_ENDLESS_PARTY(activityData);
		UserMonster userMonster = masterDataManager.Instance.userMonster;
		userMonster.monsterEndlessPartyDataList = res.CreateUserMonsterEndlessPartyDataList();
		
		// Same fill-in as the normal parties, but for endless decks 1 to 3.
		for (int i = 0; i < 3;i++){
			userMonsterPartyData data = userMonster.getMonsterEndlessPartyData(i + 1);
			if (data == null) {
				// データなしの場合は補完
				data = new userMonsterPartyData();
				data.DeckId = (i + 1);
				userMonster.monsterEndlessPartyDataList.Add(data);
			}
		}
	}
	
	/**
	 * 順位戦編成データを受取る. 
	 * 
	 * @param	result	結果
	 */
	public static void updateOnline_COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);
		if (activityData == null) {
			return;
		}
		
		// Attack and defense league parties are read from separate sub-objects of one reply.
		JSONObject attackData = activityData.GetJSONObject("attack");
		JSONObject defenseData = activityData.GetJSONObject("defense");
		UserMonster userMonster = masterDataManager.Instance.userMonster;
		
		// A missing or empty sub-object keeps the previously stored party, so each side is
		// replaced only when the reply carries it.
		if (attackData != null && attackData.Count > 0) {
			response_GET_USER_COLOSSEUM_LEAGUE_PARTY res = new response_GET_USER_COLOSSEUM_LEAGUE_PARTY(attackData);
			userMonster.monsterColosseumLeagueAttackPartyData = res.CreateUserMonsterColosseumLeaguePartyData();
		}
		
		if (defenseData != null && defenseData.Count > 0) {
			response_GET_USER_COLOSSEUM_LEAGUE_PARTY res = new response_GET_USER_COLOSSEUM_LEAGUE_PARTY(defenseData);
			userMonster.monsterColosseumLeagueDefensePartyData = res.CreateUserMonsterColosseumLeaguePartyData();
		}
	}
	
	public static void updateOnline_DEBUG_SYNC(APIRequestResult result)
	{
		JSONObject activityData = result.GetActivityResponse(APIRequest.REQUEST_ID.DEBUG_SYNC);
		if (activityData == null) {
			return;
		}
		// The sequence value from the reply is stored on worldQuestData.
		int sequence = activityData.GetInt("sequence");
		masterDataManager.Instance.worldQuestData.debugSequenceId = sequence;
	}
}
