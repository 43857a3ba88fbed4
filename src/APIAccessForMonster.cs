/*
 * Static routines for the monster-related server calls, grouped into pre-send checks, offline
 * updates, request building and response handling. Each precheck_ method validates the parameters
 * against the local user data and returns null to pass or the first CheckDataErrorItem it meets.
 * Each setRequestOnline_ method fills an APIRequest with named parameters and request ids, and
 * some of them stash values in masterDataManager.Instance.userTemporary. The matching
 * updateOnline_ method parses the activity response and writes the results into the manager data.
 * The party updates read those stashed values back, so setRequestOnline_SET_PARTY_ALL or
 * setRequestOnline_SET_ENDLESS_PARTY_ALL must run before the matching updateOnline_ method; the
 * updateOffline_ methods change local data through LocalMonsterMgr and then save.
 */
using UnityEngine;

//=============================================================================
//!	APIアクセス用の関数群
//=============================================================================
public class APIAccessForMonster
{
	#region チェック用

	/** :precheck
	*	@brief	売却のprecheck
	*/
	public static CheckDataErrorItem precheck_SELL(APIRequest request, APIAccessParameter param)
	{
		// A null parameter object or a null consume list is rejected outright. An empty list
		// passes, because the loop never runs and null is returned.
		if( param==null || param.m_naMonsterIdsForConsume==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}

		// Stays null unless a check fails, so reaching the end of the method means success.
		CheckDataErrorItem result = null;
		// Checks each consumed monster in list order and stops at the first failure. Existence is
		// checked before in-use status, so an unknown id reports the validity error rather than
		// the in-use error.
		for( int i = 0; i < param.m_naMonsterIdsForConsume.Length; i ++ ){
			result = CheckData.CheckValidMonster( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
			result = CheckData.CheckMonsterUsed( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
		}

		// Always null here, since every non-null result returned early.
		return result;
	}

	/** [APIアクセス]強化合成
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_POWER_UP(APIRequest request, APIAccessParameter param)
	{
		// Same validation as selling; the difference is that this method also totals the gold
		// cost.
		if( param==null || param.m_naMonsterIdsForConsume==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}

		// Running total of the feed cost over all consumed monsters. It is checked once against
		// the player's money after the loop, not monster by monster.
		int gold = 0;
		CheckDataErrorItem result = null;
		for( int i = 0; i < param.m_naMonsterIdsForConsume.Length; i ++ ){
			result = CheckData.CheckValidMonster( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
			result = CheckData.CheckMonsterUsed( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
			// The monster data is looked up only after CheckValidMonster passed for this id. The
			// cost comes from the monster's master id and level; for example, two materials
			// costing 100 and 250 give gold = 350.
			gold += CalcMonster.CalcGoldForFeed( (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_naMonsterIdsForConsume[i] ).MonsterId, (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_naMonsterIdsForConsume[i] ).Level );
		}

		// Fails if the player cannot pay the whole summed cost, e.g. 350 against 300 in hand.
		result = CheckData.HasGameMoney(gold);
		if( result!=null ){
			return result;
		}

		return result;
	}


	/** [APIアクセス]進化
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_EVOLUTION(APIRequest request, APIAccessParameter param)
	{
		// Only the target monster is validated directly. The materials are checked by their master
		// ids and counts below, not by user monster ids from the parameters.
		if( param==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		CheckDataErrorItem result = null;

		result = CheckData.CheckValidMonster( param.m_nMonsterTargetId );
		if( result!=null ){
			return result;
		}

		// Safe to dereference only because CheckValidMonster has just accepted this id.
		userMonsterData tgt = masterDataManager.Instance.userMonster.getMonsterData(param.m_nMonsterTargetId);
		monsterMasterData tgtMaster = masterDataManager.Instance.getMonsterMasterData(tgt.MonsterId);

		// The five material slots from the target's master data, copied into local arrays so
		// duplicate slots can be zeroed while merging.
		int[] tgt_monsterIDList = new int[5];
		tgt_monsterIDList[0] = tgtMaster.EvolutionMaterial1ID;
		tgt_monsterIDList[1] = tgtMaster.EvolutionMaterial2ID;
		tgt_monsterIDList[2] = tgtMaster.EvolutionMaterial3ID;
		tgt_monsterIDList[3] = tgtMaster.EvolutionMaterial4ID;
		tgt_monsterIDList[4] = tgtMaster.EvolutionMaterial5ID;

		// Required counts, index-aligned with the material ids above.
		int[] tgt_reqNumList = new int[5];
		tgt_reqNumList[0] = tgtMaster.EvolutionMaterial1Num;
		tgt_reqNumList[1] = tgtMaster.EvolutionMaterial2Num;
		tgt_reqNumList[2] = tgtMaster.EvolutionMaterial3Num;
		tgt_reqNumList[3] = tgtMaster.EvolutionMaterial4Num;
		tgt_reqNumList[4] = tgtMaster.EvolutionMaterial5Num;
		
		// Worked example: ids [10,20,10,0,0] with counts [2,1,3,0,0]. At i=0 the count becomes
		// 2+3=5 and slot 2 is zeroed, giving HasFreeMonster(10,5); i=1 gives HasFreeMonster(20,1);
		// slots 2 to 4 are then skipped.
		for (int i = 0; i < tgt_monsterIDList.Length; i++) {

			// モンスター指定がない場合はチェックしない
			if (tgt_monsterIDList[i] <= 0) {
				// Covers empty material slots and also slots zeroed by an earlier merge, so each
				// material id is checked once with its total count.
				continue;
			}

			// 同一素材をカウント
			int count = tgt_reqNumList[i];
			
			// Only later slots are scanned, because earlier duplicates have already been folded
			// into the first occurrence.
			for(int k = i+1; k < tgt_monsterIDList.Length; k++)
			{
				if (tgt_monsterIDList[i] == tgt_monsterIDList[k])
				{
					count += tgt_reqNumList[k];
					// Zeroing marks the slot as merged, so the outer loop skips it when it gets
					// there.
					tgt_monsterIDList[k] = 0;
				}
			}

		
			// Checks the merged total, so two slots asking for the same monster need enough free
			// copies for both together.
			result = CheckData.HasFreeMonster(tgt_monsterIDList[i], count);

			if( result!=null ){
				return result;
			}
			
		}
		
		// The gold check runs only after every material check passed, so a shortage of materials
		// is reported before a shortage of money.
		int gold = CalcMonster.CalcGoldForEvolution( (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterTargetId ).MonsterId, (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterTargetId ).Level );
		result = CheckData.HasGameMoney(gold);
		if( result!=null ){
			return result;
		}


		return result;
	}

	/** [APIアクセス]合成
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_FUSION(APIRequest request, APIAccessParameter param)
	{
		// Fusion takes two single ids instead of a list, so only the parameter object itself is
		// null-checked.
		if( param==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		CheckDataErrorItem result = null;

		// The base monster only has to exist. The partner is also checked for being in use,
		// because the partner is the monster consumed.
		result = CheckData.CheckValidMonster( param.m_nMonsterTargetId );
		if( result!=null ){
			return result;
		}
		result = CheckData.CheckValidMonster( param.m_nMonsterIdForFusionPartner );
		if( result!=null ){
			return result;
		}
		result = CheckData.CheckMonsterUsed( param.m_nMonsterIdForFusionPartner );
		if( result!=null ){
			return result;
		}

		// These lookups are reached only after both ids passed CheckValidMonster.
		int targetId1 = (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterTargetId ).MonsterId;
		int targetLevel1 = (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterTargetId ).Level;

		int targetId2 = (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterIdForFusionPartner ).MonsterId;
		int targetLevel2 = (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_nMonsterIdForFusionPartner ).Level;

		// The cost depends on both monsters' master ids and levels.
		int gold = CalcMonster.CalcGoldForFusion( targetId1, targetLevel1, targetId2, targetLevel2 );
		result = CheckData.HasGameMoney(gold);
		if( result!=null ){
			return result;
		}

		return result;
	}

	/** [APIアクセス]パーティ設定(すべて)
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_SET_PARTY_ALL(APIRequest request, APIAccessParameter param)
	{
		// All three inputs are required: the default number, the party numbers and the per-party
		// id arrays.
		if( param==null || param.m_naMonsterPartyNos==null || param.m_naaMonsterIdsForPartys==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}

		CheckDataErrorItem result = null;

		// The default party number is validated before the list of party numbers.
		result = CheckData.CheckValidParty( param.m_nMonsterPartyDefaultNo );
		if( result!=null ){
			return result;
		}
		foreach( int partyNo in param.m_naMonsterPartyNos ){
			result = CheckData.CheckValidParty( partyNo );
			if( result!=null ){
				return result;
			}
		}
		// The cost limits are checked per party before the individual ids, so an over-cost party
		// is reported even if it also holds an unknown id.
		foreach( int[] ids in param.m_naaMonsterIdsForPartys ){
			result = CheckData.CheckPartyCostOverForIds( ids );
			if( result!=null ){
				return result;
			}
		}
		// Each inner array must be non-null, since its Length is read without a check.
		for( int i = 0; i < param.m_naaMonsterIdsForPartys.Length; i ++ ){
			for( int j = 0; j < param.m_naaMonsterIdsForPartys[i].Length; j ++ ){
				// A zero id marks an empty slot and is not validated.
				if( param.m_naaMonsterIdsForPartys[i][j]!=0 ){
					result = CheckData.CheckValidMonster( param.m_naaMonsterIdsForPartys[i][j] );
					if( result!=null ){
						return result;
					}
				}
			}
		}
		return result;
	}


	/** [APIアクセス]モンスター図鑑
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_GET_ALBUM(APIRequest request, APIAccessParameter param)
	{
		// Fetching one's own album takes no parameters, so there is nothing to check.
		return null;
	}

	/** [APIアクセス]モンスター図鑑(他プレイヤー用)
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_GET_ALBUM_FOR_OTHER(APIRequest request, APIAccessParameter param)
	{
		// Only the presence of the parameter object is checked; the target user id is not
		// validated here.
		if( param==null ){ 
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		CheckDataErrorItem result = null;

		return result;
	}

	/** [APIアクセス]モンスター入手先情報取得
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_GET_DROP_INFO(APIRequest request, APIAccessParameter param)
	{
		// No parameters are needed to fetch drop info, so this check always passes.
		return null;
	}


	/** [APIアクセス]スキル強化
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_SKILL_POWER_UP(APIRequest request, APIAccessParameter param)
	{
		// Same checks and feed-cost total as precheck_POWER_UP.
		if( param==null || param.m_naMonsterIdsForConsume==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}

		int gold = 0;
		CheckDataErrorItem result = null;
		for( int i = 0; i < param.m_naMonsterIdsForConsume.Length; i ++ ){
			result = CheckData.CheckValidMonster( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
			result = CheckData.CheckMonsterUsed( param.m_naMonsterIdsForConsume[i] );
			if( result!=null ){
				return result;
			}
			// Uses the same feed cost formula as a normal power-up.
			gold += CalcMonster.CalcGoldForFeed( (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_naMonsterIdsForConsume[i] ).MonsterId, (int)masterDataManager.Instance.userMonster.getMonsterData( param.m_naMonsterIdsForConsume[i] ).Level );
		}

		result = CheckData.HasGameMoney(gold);
		if( result!=null ){
			return result;
		}

		return result;
	}

	/** [APIアクセス]エンドレスパーティ設定(すべて)
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_SET_ENDLESS_PARTY_ALL(APIRequest request, APIAccessParameter param)
	{
		// Only per-monster validity is checked here; unlike the regular party check, there are no
		// party-number or cost checks.
		if( param==null || param.m_naMonsterPartyNos==null || param.m_naaMonsterIdsForPartys==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}

		CheckDataErrorItem result = null;
		for( int i = 0; i < param.m_naaMonsterIdsForPartys.Length; i ++ ){
			for( int j = 0; j < param.m_naaMonsterIdsForPartys[i].Length; j ++ ){
				// Uses > 0, so zero and negative ids both count as empty slots.
				if( param.m_naaMonsterIdsForPartys[i][j] > 0 ){
					result = CheckData.CheckValidMonster( param.m_naaMonsterIdsForPartys[i][j] );
					if( result!=null ){
						return result;
					}
				}
			}
		}
		return result;
	}



	/** [APIアクセス]お気に入り設定(1体)
	*	通信前チェック
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*	@retval null : 通過した それ以外 : エラー内容
	*/
	public static CheckDataErrorItem precheck_SET_FAVORITE(APIRequest request, APIAccessParameter param)
	{
		// Only the target monster's existence is checked; the favorite flag value itself is not
		// validated.
		if( param==null ){
			return new CheckDataErrorItem(CheckData.ERROR.INVALID_PARAM);
		}
		CheckDataErrorItem result = null;

		result = CheckData.CheckValidMonster( param.m_nMonsterTargetId );
		if( result!=null ){
			return result;
		}

		return result;
	}



	#endregion	// チェック用


	#region オフライン用

	/** オフライン更新
	*	@brief	スキル強化
	*/
	public static void updateOffline_SKILL_POWER_UP(APIRequestResult result, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterIdsForConsume==null ){}

		// The offline path skips the server. It applies the power-up to the local tables, charges
		// the gold that PowerUpMonsterForUserMaster returns, records the result type, and then
		// saves.
		LocalPlayerMgr  pMgr  = APIAgent.Instance.GetLocalPlayerMgr();
		LocalMonsterMgr mgr = APIAgent.Instance.GetLocalMonsterMgr();

		// Fixed result type 1, passed both to the local power-up and into m_nPowerUpResultType.
		// Online, updateOnline_POWER_UP stores the server's fusionType in that same field.
		int fusionType = 1;

		// データ書き換え（スキル強化は必ず成功とする）
		int addGold = mgr.PowerUpMonsterForUserMaster( param.m_nMonsterTargetId, param.m_naMonsterIdsForConsume, fusionType );
		// ゴールドを消費
		pMgr.UseGameMoneyForUserMaster(addGold);

		// The same temporary store that the online response handlers write into.
		UserTemporary tmp = masterDataManager.Instance.userTemporary;

		// 強化の結果を格納
		tmp.m_nPowerUpResultType = fusionType;

		// Persists the changes to money, monsters and result only after all of them have been
		// applied.
		SaveDataMgr.SaveAll();
	}

	/** オフライン更新
	*	@brief	エンドレスパーティ設定(すべて)
	*/
	public static void updateOffline_SET_ENDLESS_PARTY_ALL(APIRequestResult result, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterPartyNos!=null && param.m_naaMonsterIdsForPartys==null ){}

		LocalMonsterMgr mgr = APIAgent.Instance.GetLocalMonsterMgr();

		// UserMasterテーブルを書き換え
		int[] partyNos = param.m_naMonsterPartyNos;
		// ids must have at least as many entries as partyNos, since it is indexed by the same i.
		int[][] ids = param.m_naaMonsterIdsForPartys;
		for( int i = 0; i < partyNos.Length; i ++ ){
			// The party number written is the position i+1, not partyNos[i]. For example, partyNos
			// [3,1] writes ids[0] to party 1 and ids[1] to party 2.
			mgr.SetEndlessPartyForUserMaster( i+1, ids[i] );	// 1から
		}
		// Saved once after all parties have been written.
		SaveDataMgr.SaveAll();

	}

	/** オフライン更新
	*	@brief	お気に入り設定(1体)
	*/
	public static void updateOffline_SET_FAVORITE(APIRequestResult result, APIAccessParameter param)
	{
		if( param==null ){}
		// The flag is passed through unchanged to SetFavoriteFlag, whereas the online request
		// normalizes it to 0 or 1.
		int id			= param.m_nMonsterTargetId;
		int flag		= param.m_nMonsterFavoriteFlag;

		LocalMonsterMgr mgr = APIAgent.Instance.GetLocalMonsterMgr();
		// Updates the local flag and then saves it immediately.
		mgr.SetFavoriteFlag( id, flag );
		SaveDataMgr.SaveAll();
	}


	#endregion	// オフライン用

	#region オンライン用

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_SELL(APIRequest request, APIAccessParameter param)
	{
		// ゴールドと対象のモンスターデータ
		APIRequestItem_MONSTER_SELL[] references = new APIRequestItem_MONSTER_SELL[param.m_naMonsterIdsForConsume.Length];
		// Sum of the client-computed sale prices for all the monsters being sold.
		int gold = 0;
		for(int i=0; i<param.m_naMonsterIdsForConsume.Length; i++){
			references[i] = new APIRequestItem_MONSTER_SELL();
			references[i].userMonsterId = param.m_naMonsterIdsForConsume[i];

			// ゴールドを計算
			userMonsterData mdata = masterDataManager.Instance.userMonster.getMonsterData(references[i].userMonsterId);
			// The price is computed on the client from the master id and level, and it is sent per
			// monster in the request.
			references[i].monsterPrice = CalcMonster.CalcGoldForSell( (int)mdata.MonsterId, (int)mdata.Level );
			gold += references[i].monsterPrice;
		}
	
		// 売却後のゲーム通貨
		int saleMoneyAfter = masterDataManager.Instance.userDataInfo.Gamemoney + gold;


		// The before and after money is sent with the list. Example: with 1000 gold and monsters
		// priced 300 and 200, saleMoneyBefore is 1000 and saleMoneyAfter is 1500.
		request.AddRequestParam("saleMonsterDataList", references);
		request.AddRequestParam("saleMoneyBefore", masterDataManager.Instance.userDataInfo.Gamemoney);
		request.AddRequestParam("saleMoneyAfter", saleMoneyAfter);

		// Three request ids are set in turn: the sale itself, then user info and the user's
		// monster list.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_SELL);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_POWER_UP(APIRequest request, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterIdsForConsume==null ){}

		// baseMonster is always sent; materialMonster is only added when the list is non-empty. A
		// null list would throw at the Length check that follows.
		request.AddRequestParam("baseMonster", param.m_nMonsterTargetId);

		// 0件の場合は値を設定しない
		if( param.m_naMonsterIdsForConsume.Length > 0 ){
			request.AddRequestParam("materialMonster", param.m_naMonsterIdsForConsume);
		}

		// The power-up id, followed by user info and the monster list.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_POWER_UP);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
	}


	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_EVOLUTION(APIRequest request, APIAccessParameter param)
	{
		if( param==null ){}

		// Only the base monster is sent; the materials are not listed in the request.
		request.AddRequestParam("baseMonster", param.m_nMonsterTargetId);
	
		// Besides the evolution itself, user info, monsters, party, endless party and colosseum
		// league party are requested. updateOnline_EVOLUTION records the server's party cost-over
		// flag.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_EVOLUTION);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);

		// 仮データマネージャに進化後モンスターのユーザーモンスターIDを格納する
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// Stores the same id that was sent as baseMonster.
		tmp.m_nUserMonsterIdAfterEvolution = param.m_nMonsterTargetId;
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_FUSION(APIRequest request, APIAccessParameter param)
	{
		if( param==null ){}

		// Sends both ids; the parameter names mark which one is the base and which is the partner.
		request.AddRequestParam("baseMonster", param.m_nMonsterTargetId);
		request.AddRequestParam("partnerMonster", param.m_nMonsterIdForFusionPartner);
	
		// Same set of follow-up request ids as evolution, and updateOnline_FUSION also records the
		// cost-over flag.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_FUSION);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_ENDLESS_PARTY);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY);

		// 仮データマネージャに合成後モンスターのユーザーモンスターIDを格納する
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// Stores the id that was sent as baseMonster.
		tmp.m_nUserMonsterIdAfterFusion = param.m_nMonsterTargetId;
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_SET_PARTY_ALL(APIRequest request, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterPartyNos!=null && param.m_naaMonsterIdsForPartys==null ){}

		// These values are read back by updateOnline_SET_PARTY_ALL, which writes them into
		// UserMonster once the response arrives.
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		tmp.m_naMonsterPartyNos = param.m_naMonsterPartyNos;
		tmp.m_naaMonsterPartys = param.m_naaMonsterIdsForPartys;
		tmp.m_nMonsterPartyDefaultNo = param.m_nMonsterPartyDefaultNo;

		// Converts the one-based default party number to a zero-based index; e.g. default party 3
		// is sent as selectDeckNum 2.
		int defaultDecklNumber = param.m_nMonsterPartyDefaultNo - 1;

		int[] keys = param.m_naMonsterPartyNos;
		int[][] values = param.m_naaMonsterIdsForPartys;
		// Sized to the number of parties, so the party numbers must be exactly 1..N. A number
		// above N throws IndexOutOfRangeException, and a duplicate number leaves one slot null.
		int[][] sortValues = new int[keys.Length][];
		// パーティ番号を配列の添字 -1 にする
		for( int i = 0; i < keys.Length; i ++ ){
			int pNo = keys[i] - 1;
			// Reorders by party number; for example keys [2,1] with values [A,B] gives deckData
			// [B,A].
			sortValues[pNo] = values[i];
		}
		// パーティデータを key position 値に変換して渡す
		request.AddRequestParam("deckData", sortValues );
		request.AddRequestParam("selectDeckNum", defaultDecklNumber );

		// Only the party update id is set; no follow-up refresh ids are added.
		request.SetRequestId(APIRequest.REQUEST_ID.SET_USER_PARTY);
	}


	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_GET_ALBUM(APIRequest request, APIAccessParameter param)
	{
		// Requests the current player's own album by sending their user id.
		request.AddRequestParam("targetUserId", APIAgent.Instance.userId);
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_GET_ALBUM);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_GET_ALBUM_FOR_OTHER(APIRequest request, APIAccessParameter param)
	{
		if( param==null ){}

		// Same request id as the player's own album, with a different target user id; the two
		// update methods store the results in separate lists.
		request.AddRequestParam("targetUserId", param.m_nMonsterAlbumUserId);
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_GET_ALBUM);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_GET_DROP_INFO(APIRequest request, APIAccessParameter param)
	{
		// No parameters are sent; the request id alone is enough.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_GET_DROP_INFO);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_SKILL_POWER_UP(APIRequest request, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterIdsForConsume==null ){}

		// Same request shape as a normal power-up; materialMonster is omitted when the list is
		// empty.
		request.AddRequestParam("baseMonster", param.m_nMonsterTargetId);

		if( param.m_naMonsterIdsForConsume.Length > 0 ){
			request.AddRequestParam("materialMonster", param.m_naMonsterIdsForConsume);
		}

		// The skill power-up id, followed by user info and the monster list.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_SKILL_POWER_UP);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_INFO);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_SET_ENDLESS_PARTY_ALL(APIRequest request, APIAccessParameter param)
	{
		if( param!=null && param.m_naMonsterPartyNos!=null && param.m_naaMonsterIdsForPartys==null ){}

		// Read back by updateOnline_SET_ENDLESS_PARTY_ALL. No default party is stored for endless
		// parties.
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		tmp.m_naMonsterEndlessPartyNos = param.m_naMonsterPartyNos;
		tmp.m_naaMonsterEndlessPartys = param.m_naaMonsterIdsForPartys;

		int[] keys = param.m_naMonsterPartyNos;
		int[][] values = param.m_naaMonsterIdsForPartys;
		// Unlike the regular party request, values are copied in list order, so the party numbers
		// do not reorder them.
		int[][] sortValues = new int[keys.Length][];
		for( int i = 0; i < keys.Length; i ++ ){
			sortValues[i] = values[i];
		}
		// パーティデータを key position 値に変換して渡す
		request.AddRequestParam("deckData", sortValues );

		// The endless party update id alone.
		request.SetRequestId(APIRequest.REQUEST_ID.SET_USER_ENDLESS_PARTY);
	}

	/** [APIアクセス]設定
	*	リクエスト設定
	*	@param	request		AccessRequestのハンドル
	*	@param	param		パラメータ
	*/
	public static void setRequestOnline_SET_FAVORITE(APIRequest request, APIAccessParameter param)
	{
		if( param==null ){}
		
		int userMonsterId	= param.m_nMonsterTargetId;
		// Normalizes the flag: only 1 sets the favorite, and any other value such as 2 or -1 sends
		// 0.
		int setFlg			= param.m_nMonsterFavoriteFlag == 1 ? 1 : 0; // 1でセット 0で解除

		request.AddRequestParam("userMonsterId", userMonsterId);
		request.AddRequestParam("setFlg", setFlg);
		// The monster list is requested as well as the favorite update.
		request.SetRequestId(APIRequest.REQUEST_ID.MONSTER_SET_FAVORITE);
		request.SetRequestId(APIRequest.REQUEST_ID.COMMON_GET_USER_MONSTER);
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_SELL( APIRequestResult result )
	{
		// The sale response is parsed, but nothing from it is copied into the manager data here.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_SELL);
		response_MONSTER_SELL res = new response_MONSTER_SELL(json);
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_POWER_UP( APIRequestResult result )
	{
		// Reads the power-up activity from the combined result.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_POWER_UP);
		response_MONSTER_POWER_UP res = new response_MONSTER_POWER_UP(json);

		// 仮データマネージャに強化の結果を格納
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// The result type comes from the server's fusionType, replacing the fixed value that the
		// offline path uses.
		tmp.m_nPowerUpResultType = res.fusionType;
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_EVOLUTION(APIRequestResult result)
	{
		// Reads the evolution activity and keeps only its cost-over flag.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_EVOLUTION);
		response_MONSTER_EVOLUTION res = new response_MONSTER_EVOLUTION(json);

		// 仮データマネージャに進化によるコスト超過フラグを格納
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// Shares m_bIsUserPartyCostOver with fusion, so this value is overwritten by whichever of
		// the two responses is handled last.
		tmp.m_bIsUserPartyCostOver = res.isDeckCostOverFlg;
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_FUSION(APIRequestResult result)
	{
		// Reads the fusion activity and keeps only its cost-over flag.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_FUSION);
		response_MONSTER_FUSION res = new response_MONSTER_FUSION(json);

		// 仮データマネージャに合成によるコスト超過フラグを格納
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// The same field that updateOnline_EVOLUTION writes.
		tmp.m_bIsUserPartyCostOver = res.isDeckCostOverFlg;
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_SET_PARTY_ALL( APIRequestResult result )
	{
		// The response is parsed, but the party data written below comes from the values stashed
		// when the request was built.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.SET_USER_PARTY);
		response_SET_USER_PARTY res = new response_SET_USER_PARTY(json);

		// マネージャデータを直書きする
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// The stashed party numbers are used as-is here, unlike the request, which reordered them
		// by number.
		UserMonster data = masterDataManager.Instance.userMonster;
		int[] partyNos = tmp.m_naMonsterPartyNos;
		int[][] ids = tmp.m_naaMonsterPartys;
		// Writes each party under its own party number from the stashed list.
		for( int i = 0; i < partyNos.Length; i ++ ){
			data.updateMonsterPartyData( partyNos[i], ids[i] );
		}
		// The default party is restored as the one-based number, not the zero-based index that was
		// sent.
		data.monsterPartyDefaultNo = tmp.m_nMonsterPartyDefaultNo;
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_GET_ALBUM( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_GET_ALBUM);
		// The album list is rebuilt from the response and replaces the previous list.
		response_MONSTER_GET_ALBUM res = new response_MONSTER_GET_ALBUM(json);

		// マネージャデータを直書きする
		UserMonster data = masterDataManager.Instance.userMonster;

		data.monsterAlbumDataList = res.CreateMonsterAlbumDataList();

		// Reset first, so any monster whose status is no longer GET loses its flag.
		AlbumDataMgr.ResetAll();
		foreach( monsterAlbumData iData in data.monsterAlbumDataList ){
			// Only entries with status GET set a flag; entries with other statuses leave it
			// cleared.
			if( iData.Status == monsterAlbumData.STATUS.GET ){
				AlbumDataMgr.SetMonsterFlag( iData.MonsterId, AlbumDataMgr.MONSTER_FLAG.GET );
			}
		}
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_GET_ALBUM_FOR_OTHER( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_GET_ALBUM);
		// Parses the same album response type as the player's own album.
		response_MONSTER_GET_ALBUM res = new response_MONSTER_GET_ALBUM(json);

		// マネージャデータを直書きする
		UserMonster data = masterDataManager.Instance.userMonster;
		// Stored in a separate list and AlbumDataMgr is left untouched, so viewing another
		// player's album does not change the player's own flags.
		data.monsterAlbumDataListForOther = res.CreateMonsterAlbumDataList();
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_GET_DROP_INFO( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_GET_DROP_INFO);
		// Parses the drop info response.
		response_MONSTER_GET_DROP_INFO res = new response_MONSTER_GET_DROP_INFO(json);

		// マネージャデータを直書きする
		UserMonster data = masterDataManager.Instance.userMonster;
		// The previous drop info is replaced entirely.
		data.dropInfos = res.CreateMonsterDropInfos();
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_SKILL_POWER_UP( APIRequestResult result )
	{
		// Skill power-up responses are parsed with the power-up response type.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_SKILL_POWER_UP);
		response_MONSTER_POWER_UP res = new response_MONSTER_POWER_UP(json);

		// 仮データマネージャに強化の結果を格納( 強化のレスポンスをそのまま使用 )
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// Shares the result field with the normal power-up.
		tmp.m_nPowerUpResultType = res.fusionType;
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_SET_ENDLESS_PARTY_ALL( APIRequestResult result )
	{
		// JSON部分を切り出す
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.SET_USER_ENDLESS_PARTY);

		// マネージャデータを直書きする
		UserTemporary tmp = masterDataManager.Instance.userTemporary;
		// As with regular parties, the data comes from the values stashed at request time, not
		// from the response body.
		UserMonster data = masterDataManager.Instance.userMonster;
		int[] partyNos = tmp.m_naMonsterEndlessPartyNos;
		int[][] ids = tmp.m_naaMonsterEndlessPartys;
		// partyNos and ids come from the same request and are expected to be index-aligned.
		for( int i = 0; i < partyNos.Length; i ++ ){
			// Uses the stored party numbers, whereas the offline path uses the position i+1.
			data.updateMonsterEndlessPartyData( partyNos[i], ids[i] );
		}
	}

	/** [レスポンス]アップデート
	*	受信したレスポンスを処理
	*	@param	result	レスポンス
	*/
	public static void updateOnline_SET_FAVORITE( APIRequestResult result )
	{
		// Parsed but not applied here; the refreshed monster list was requested alongside, through
		// COMMON_GET_USER_MONSTER.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MONSTER_SET_FAVORITE);
		response_MONSTER_SET_FAVORITE res = new response_MONSTER_SET_FAVORITE(json);
	}


	#endregion	// オンライン用

}
