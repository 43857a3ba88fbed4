/*
 * Static helpers for colosseum and league API requests, in three groups. The precheck_ methods
 * validate parameters before sending and return null or the first CheckDataErrorItem. The
 * setRequestOnline_ methods add parameters and request ids to an APIRequest, usually also
 * LEAGUE_GET_INFO so the league header is refreshed. The updateOnline_ methods parse those
 * responses into masterDataManager.Instance.colosseumQuestData, and most of them first call
 * updateOnline_LEAGUE_GET_INFO. userTemporary carries party ids and the ranking type from the
 * request step to the update step, so each request must be built before its response is applied.
 */
using UnityEngine;

public class APIAccessForColosseum
{

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_GET_INFO( APIRequest request, APIAccessParameter param )
	{
		// Null means the check passed; a CheckDataErrorItem describes the first failure found.
		return null;	//ok
	}

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_GET_INFO( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}

	/// <summary>
	/// Checks run in this order and the first failure is returned: dungeon id, party number, party
	/// cost, stamina. Stamina comes last, so the dungeon master data is looked up only for an id
	/// that CheckValidDungeon accepted.
	/// </summary>
	public static CheckDataErrorItem precheck_PVP_START( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			// A missing param is reported as INVALID_PARAM with value 0; the other parameter
			// checks in this class use the same form.
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );
		}
		CheckDataErrorItem checkErrorItem = null;

		//ダンジョンがあるか
		checkErrorItem = CheckData.CheckValidDungeon( param.m_nWorldDungeonIdForStart );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		
		//パーティ番号が有効か
		checkErrorItem = CheckData.CheckValidParty( param.m_nWorldDeckNoForStart );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		
		//パーティのコストがオーバーしてないか
		checkErrorItem = CheckData.CheckPartyCostOver( param.m_nWorldDeckNoForStart );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		
		//スタミナが十分にあるか？
		WorldDungeonMasterData dungeonData = masterDataManager.Instance.getWorldDungeonMasterData( param.m_nWorldDungeonIdForStart );
		checkErrorItem = CheckData.HasStamina( dungeonData.NeedStamina );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		
		// Reaching here means all four checks returned null, so null is returned.
		return checkErrorItem;	//ok
	}


	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_RESULT( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_SEARCH_BY_SHAKE( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_SHAKE_SELECT_USER( APIRequest request, APIAccessParameter param )
	{
		// Only the presence of param is checked; the selected user id itself is not validated
		// here.
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );
		}
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_SHAKE_WAIT_RESULT( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_SHAKE_CANCEL( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_PVP_GET_HISTORY( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_GET_INFO( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_SEARCH_BY_AUTO( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_SELECT_USER( APIRequest request, APIAccessParameter param )
	{
		if( param == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );
		}
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_REPLAY( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_GET_HISTORY( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_SET_PARTY_ATTACK( APIRequest request, APIAccessParameter param )
	{
		// A null param or a null id array is INVALID_PARAM; an empty array passes both checks
		// below and returns null.
		if( param == null  ||   param.m_naColosseumMonsterIdsForPartys == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );
		}
		CheckDataErrorItem checkErrorItem = null;
		
		//パーティコストがオーバーしてないか
		checkErrorItem = CheckData.CheckPartyCostOverForIds( param.m_naColosseumMonsterIdsForPartys );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		
		//出現させようとしているモンスターが有効か
		for (int i = 0; i < param.m_naColosseumMonsterIdsForPartys.Length; i++)
		{
			// Zero entries are skipped: ids {12, 0, 7} validate 12 and then 7, stopping at the
			// first invalid one.
			if( param.m_naColosseumMonsterIdsForPartys[i] != 0 )
			{
				checkErrorItem = CheckData.CheckValidMonster( param.m_naColosseumMonsterIdsForPartys[i] );
				if( checkErrorItem != null )
				{
					return checkErrorItem;	//error
				}
			}
		}
		
		return checkErrorItem;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_SET_PARTY_DEFENSE( APIRequest request, APIAccessParameter param )
	{
		// The defense party follows the same rules as the attack party.
		return precheck_LEAGUE_SET_PARTY_ATTACK( request, param );
	}
	
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_START( APIRequest request, APIAccessParameter param )
	{
		// Only null checks; the deck contents are not inspected.
		if( param == null  ||  param.m_naColosseumMonsterDeck == null )
		{
			return new CheckDataErrorItem( CheckData.ERROR.INVALID_PARAM, 0 );
		}
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_RECOVER_BP_ALL( APIRequest request, APIAccessParameter param )
	{
		// BP must not already be at its maximum, and one star piece is required;
		// updateOnline_LEAGUE_RECOVER_BP_ALL subtracts exactly that one piece locally.
		CheckDataErrorItem checkErrorItem = null;
		
		//BPが最大値でないか
		checkErrorItem = CheckData.CheckBpMax();
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		//スターピースの個数は十分か
		checkErrorItem = CheckData.HasStarPiece( 1 );
		if( checkErrorItem != null )
		{
			return checkErrorItem;	//error
		}
		return null;	//ok
	}
	
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_REVENGE( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}

	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_REVENGE_MATCHING( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_GET_RANKING_LIST( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	//オンラインリクエストを実行する前の引数チェック
	public static CheckDataErrorItem precheck_LEAGUE_GET_RANKING_DECK( APIRequest request, APIAccessParameter param )
	{
		return null;	//ok
	}
	//---------------------
	//リクエストを登録する
	//GET_INFO
	public static void setRequestOnline_GET_INFO( APIRequest request, APIAccessParameter param )
	{
		// Two ids are passed in this order, and updateOnline_GET_INFO reads the responses for
		// both.
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_GET_INFO );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_GET_INFO
	public static void setRequestOnline_LEAGUE_GET_INFO( APIRequest request, APIAccessParameter param )
	{
		// A non-null array means an initial attack party was built. It is saved through the
		// set-party path, which also adds LEAGUE_GET_INFO, so league info is requested either way.
		// The caller's param is not used.
		int[] ids = masterDataManager.Instance.userMonster.initMonsterColosseumLeagueAttackParty();
		if( ids != null )
		{	//初期値が設定できるのでデータベースに登録要求
			APIAccessParameter paramTmp = new APIAccessParameter();
			paramTmp.m_naColosseumMonsterIdsForPartys = ids;
			setRequestOnline_LEAGUE_SET_PARTY_ATTACK( request, paramTmp );
		}
		else
		{	//通常のリクエスト
			request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
		}
	}
	//LEAGUE_SEARCH_BY_AUTO
	public static void setRequestOnline_LEAGUE_SEARCH_BY_AUTO( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_SELECT_USER
	public static void setRequestOnline_LEAGUE_SELECT_USER( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// The chosen opponent id is kept in colosseumQuestData instead of being sent as a request
		// parameter.
		colosseumQuestData.userId = param.m_nColosseumLeagueUserId;
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_GET_INFO );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_REPLAY
	public static void setRequestOnline_LEAGUE_REPLAY( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// leagueHistory must be set beforehand; its HistoryId selects the battle to replay.
		request.AddRequestParam( "battleHistoryId", colosseumQuestData.leagueHistory.HistoryId );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REPLAY );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_GET_HISTORY
	public static void setRequestOnline_LEAGUE_GET_HISTORY( APIRequest request, APIAccessParameter param )
	{
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_HISTORY );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_SET_PARTY_ATTACK
	public static void setRequestOnline_LEAGUE_SET_PARTY_ATTACK( APIRequest request, APIAccessParameter param )
	{
		UserTemporary    userTemporary    = masterDataManager.Instance.userTemporary;
		// The ids are stored in userTemporary so updateOnline_LEAGUE_SET_PARTY_ATTACK can apply
		// them to userMonster after the response. Attack and defense share this field, so a second
		// set call before then overwrites them.
		userTemporary.m_naMonsterColosseumPartyNos = param.m_naColosseumMonsterIdsForPartys;
		
		request.AddRequestParam( "deckType", 1);//攻撃デッキ
		request.AddRequestParam( "deckData", param.m_naColosseumMonsterIdsForPartys );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_SET_PARTY );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	//LEAGUE_SET_PARTY_DEFENSE
	public static void setRequestOnline_LEAGUE_SET_PARTY_DEFENSE( APIRequest request, APIAccessParameter param )
	{
		UserTemporary    userTemporary    = masterDataManager.Instance.userTemporary;
		userTemporary.m_naMonsterColosseumPartyNos = param.m_naColosseumMonsterIdsForPartys;
		
		request.AddRequestParam( "deckType", 2);//防御デッキ
		request.AddRequestParam( "deckData", param.m_naColosseumMonsterIdsForPartys );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_SET_PARTY );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	
	//LEAGUE_START
	public static void setRequestOnline_LEAGUE_START( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// matchingId is the one stored by the last updateOnline_LEAGUE_SEARCH_BY_AUTO, so a search
		// must have completed first.
		request.AddRequestParam( "matchingId", colosseumQuestData.matchingId );
		request.AddRequestParam( "targetUserId", param.m_nColosseumLeagueUserId );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_START );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	
	//LEAGUE_RECOVER_BP_ALL
	public static void setRequestOnline_LEAGUE_RECOVER_BP_ALL( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		
		// No parameters are added for this request.
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_RECOVER_BP_ALL );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	
	//LEAGUE_REVENGE
	public static void setRequestOnline_LEAGUE_REVENGE( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// Opponent and history come from the stored leagueHistory; matchingId is the one from the
		// last search.
		request.AddRequestParam( "targetUserId", colosseumQuestData.leagueHistory.Detail.UserId );
		request.AddRequestParam( "battleHistoryId", colosseumQuestData.leagueHistory.HistoryId );
		request.AddRequestParam( "matchingId", colosseumQuestData.matchingId );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REVENGE );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	
	//LEAGUE_REVENGE_MATCHING
	public static void setRequestOnline_LEAGUE_REVENGE_MATCHING( APIRequest request, APIAccessParameter param )
	{
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// Unlike LEAGUE_REVENGE, no matchingId is sent.
		request.AddRequestParam( "targetUserId", colosseumQuestData.leagueHistory.Detail.UserId );
		request.AddRequestParam( "battleHistoryId", colosseumQuestData.leagueHistory.HistoryId );
		
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REVENGE_MATCHING );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
	}
	
	//LEAGUE_GET_RANKING_LIST
	public static void setRequestOnline_LEAGUE_GET_RANKING_LIST( APIRequest request, APIAccessParameter param )
	{
		// The enum value is sent one-based: value 0 goes out as type 1, and value 2 as type 3.
		int custom = (int)param.m_nColosseumRankingType;
		request.AddRequestParam( "type"    , custom + 1);
		// Only the ranking-list id is requested here; league info is not refreshed with it.
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_RANKING_LIST );
		
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		// The zero-based value is kept so updateOnline_LEAGUE_GET_RANKING_LIST knows which slot of
		// leagueRankings to fill.
		userTemporary.m_nColosseumRankingType = custom;
		
	}
	//LEAGUE_GET_RANKING_DECK
	public static void setRequestOnline_LEAGUE_GET_RANKING_DECK( APIRequest request, APIAccessParameter param )
	{
		int custom = (int)param.m_nColosseumRankingType;
		// Uses the same one-based mapping as the ranking list, but the type is not stored in
		// userTemporary.
		request.AddRequestParam( "type"    , custom + 1);
		request.AddRequestParam( "targetUserId", param.m_nColosseumLeagueUserId );
		request.SetRequestId( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_RANKING_DECK );
		
	}
	//---------------------
	//レスポンスを更新する
	//GET_INFO
	public static void updateOnline_GET_INFO( APIRequestResult result )
	{
		// League info is applied first and on its own, so the league header is updated even when
		// the colosseum-info response is missing.
		updateOnline_LEAGUE_GET_INFO( result );
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_GET_INFO );
		if( responseJson == null )
		{
			return;
		}
		response_COLOSSEUM_INFO response = new response_COLOSSEUM_INFO( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		colosseumQuestData.info = response.CreateColosseumInfo();
		
	}
	//LEAGUE_GET_INFO
	public static void updateOnline_LEAGUE_GET_INFO( APIRequestResult result )
	{
		// A missing response leaves leagueHeader unchanged. Most update methods call this first
		// because their requests also include LEAGUE_GET_INFO.
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_INFO );
		if( responseJson == null )
		{
			return;
		}
		response_COLOSSEUM_LEAGUE_HEADER response = new response_COLOSSEUM_LEAGUE_HEADER( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		colosseumQuestData.leagueHeader = response.CreateColosseumLeagueHeader();
	}
	//LEAGUE_SEARCH_BY_AUTO
	public static void updateOnline_LEAGUE_SEARCH_BY_AUTO( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO );
		if( responseJson == null )
		{
			return;
		}
		response_LEAGUE_SEARCH_BY_AUTO response = new response_LEAGUE_SEARCH_BY_AUTO( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// Both the candidate list and matchingId are replaced; matchingId is later sent by
		// LEAGUE_START and LEAGUE_REVENGE.
		colosseumQuestData.leagueSearchResult.Items = response.CreateUserHeaders();
		colosseumQuestData.matchingId = response.matchingId;
	}
	//LEAGUE_SELECT_USER
	public static void updateOnline_LEAGUE_SELECT_USER( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
	}
	//LEAGUE_REPLAY
	public static void updateOnline_LEAGUE_REPLAY( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REPLAY );
		if( responseJson == null )
		{
			Debug.Log("!!! json null");
			return;
		}
		Debug.Log("@@@@@@@@@@@@");
		Debug.Log("@@@@@@@@@@@@ updateOnline_LEAGUE_REPLAY");
		Debug.Log(responseJson.ToString());
		Debug.Log("@@@@@@@@@@@@");
		Debug.Log("@@@@@@@@@@@@");
		
		// The replay is built from the response's battleSetup, battleTurn and battleFinish objects
		// and its turn count.
		JSONObject battleSetup = responseJson.GetJSONObject( "battleSetup" );
		JSONObject battleTurn  = responseJson.GetJSONObject( "battleTurn" );
		JSONObject battleFinish= responseJson.GetJSONObject( "battleFinish" );
		int		  nTurn		   = responseJson.GetInt( "turn" );
		
		//instanceを直接作成してC#側返還まで作成
		response_BATTLE_DETAIL response = new response_BATTLE_DETAIL( battleSetup, battleTurn, battleFinish, nTurn );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		colosseumQuestData.leagueBattleReplay = response.Create();
	}
	//LEAGUE_GET_HISTORY
	public static void updateOnline_LEAGUE_GET_HISTORY( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_HISTORY );
		if( responseJson == null )
		{
			Debug.Log("!!! json null");
			return;
		}
		
		response_COLOSSEUM_LEAGUE_GET_SUMMARY_HISTORY response = new response_COLOSSEUM_LEAGUE_GET_SUMMARY_HISTORY( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// The summary is stored before ClearNewDefenseNum runs, so the new-defense count is
		// cleared only after a history response arrived.
		colosseumQuestData.leagueSummaryHistory = response.CreateLeaguSummaryHistory();
		
		//新着履歴制御
		colosseumQuestData.ClearNewDefenseNum();
	}
	//LEAGUE_SET_PARTY_ATTACK
	public static void updateOnline_LEAGUE_SET_PARTY_ATTACK( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		UserTemporary    userTemporary    = masterDataManager.Instance.userTemporary;
		UserMonster      userMonster      = masterDataManager.Instance.userMonster;
		// Applies the ids stored by setRequestOnline_LEAGUE_SET_PARTY_ATTACK to the attack party.
		userMonster.updateColosseumLeagueAttackPartyData( userTemporary.m_naMonsterColosseumPartyNos );
	}
	//LEAGUE_SET_PARTY_DEFENSE
	public static void updateOnline_LEAGUE_SET_PARTY_DEFENSE( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		UserTemporary    userTemporary    = masterDataManager.Instance.userTemporary;
		UserMonster      userMonster      = masterDataManager.Instance.userMonster;
		// Applies the same stored ids to the defense party.
		userMonster.updateColosseumLeagueDefensePartyData( userTemporary.m_naMonsterColosseumPartyNos );
	}
	//LEAGUE_START
	public static void updateOnline_LEAGUE_START( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_START );
		// LEAGUE_START and LEAGUE_REVENGE parse the same response type into leagueBattleResult.
		response_COLOSSEUM_LEAGUE_START response = new response_COLOSSEUM_LEAGUE_START( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		colosseumQuestData.leagueBattleResult = response.Create();
	}
	//LEAGUE_RECOVER_BP_ALL
	public static void updateOnline_LEAGUE_RECOVER_BP_ALL( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		
		// One star piece is taken locally, matching HasStarPiece(1) in the precheck.
		masterDataManager.Instance.userDataInfo.StarPiece--;
	}
	
	//LEAGUE_REVENGE
	public static void updateOnline_LEAGUE_REVENGE( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REVENGE );
		response_COLOSSEUM_LEAGUE_START response = new response_COLOSSEUM_LEAGUE_START( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		colosseumQuestData.leagueBattleResult = response.Create();
	}
	//LEAGUE_REVENGE_MATCHING
	public static void updateOnline_LEAGUE_REVENGE_MATCHING( APIRequestResult result )
	{
		updateOnline_LEAGUE_GET_INFO( result );
		
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_REVENGE_MATCHING );
		response_LEAGUE_SEARCH_BY_AUTO response = new response_LEAGUE_SEARCH_BY_AUTO( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// Parsed with the auto-search response type; only the first user header becomes the
		// opponent.
		colosseumQuestData.leagueOpponent.Header = response.CreateUserHeaders()[0];
	}
	
	//LEAGUE_GET_RANKING_LIST
	public static void updateOnline_LEAGUE_GET_RANKING_LIST( APIRequestResult result )
	{
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_RANKING_LIST );
		if( responseJson == null )
		{
			Debug.Log("json null");
			return;
		}
		
		response_COLOSSEUM_LEAGUE_GET_RANKING_LIST response = new response_COLOSSEUM_LEAGUE_GET_RANKING_LIST( responseJson );
		
		//UserTemporary.m_nColosseumRankingType の値に対応してランキング配列を更新
		UserTemporary    userTemporary    = masterDataManager.Instance.userTemporary;
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// The slot index is the zero-based type saved by setRequestOnline_LEAGUE_GET_RANKING_LIST:
		// type value 1 was sent as 2 and lands in leagueRankings[1]. Both names are overwritten on
		// every ranking response.
		colosseumQuestData.leagueRankings[userTemporary.m_nColosseumRankingType] = response.Create();
		colosseumQuestData.leagueRankingNames[0] = response.currentName;
		colosseumQuestData.leagueRankingNames[1] = response.lastestName;
		
	}
	//LEAGUE_GET_RANKING_DECK
	public static void updateOnline_LEAGUE_GET_RANKING_DECK( APIRequestResult result )
	{
		JSONObject responseJson = result.GetActivityResponse( APIRequest.REQUEST_ID.COLOSSEUM_LEAGUE_GET_RANKING_DECK );
		if( responseJson == null )
		{
			Debug.Log("json null");
			return;
		}
		
		response_COLOSSEUM_LEAGUE_GET_RANKING_DECK response = new response_COLOSSEUM_LEAGUE_GET_RANKING_DECK( responseJson );
		
		ColosseumQuestData colosseumQuestData = masterDataManager.Instance.colosseumQuestData;
		// Replaces the stored deck with the one returned for the requested user and type.
		colosseumQuestData.leagueRankingDeck = response.Create();
	}
	
	//---------------------
}
