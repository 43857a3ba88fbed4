/*
 * Static handlers that rebuild in-memory master tables from server results. Each one takes an
 * APIRequestResult, gets the response JSON stored for a fixed request id, and reads the array
 * under a named key. It builds one master-data record per element with makeInstance(element, true,
 * index). Most handlers store the records by clearing a list in masterDataManager.Instance and
 * adding them back one at a time; the asset-category, experience and enhance handlers instead fill
 * an array and pass the whole set to a static setter. Several categories have a dispatcher that
 * uses APIRequest.IsManagedMasterRequest to choose between a _JSON variant and a _MSGPACK variant,
 * which reads rows from a local table through SqlMgr.
 */
using System.Collections.Generic;

/// <summary>
/// 各種マスタ通信アクセスクラス.
/// </summary>
public class APIAccessForMaster
{
	/// <summary>
	/// Holds no state; every handler below is static and is called without an instance.
	/// </summary>
	public APIAccessForMaster()
	{
	}

	// ==========================================================
	// ログインボーナス
	// ==========================================================

	/// <summary>
	/// オンラインマップルのログインボーナス情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_LOGIN_BONUS(APIRequestResult result)
	{
		// The result can hold responses for several requests, so the response is picked out by
		// this master's request id.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS);

		// The records sit under the "loginBonusM" key as an array that is indexed by position
		// below.
		var jsonResult = json.GetJSONObject("loginBonusM");

		// Clearing before the loop makes each call a full replacement: if one response has 5
		// entries and the next has 3, the list ends with 3 entries, not 8.
		masterDataManager.Instance.clearLoginBonusMasterList();

		for (int i=0; i<jsonResult.Count; i++)
		{
			// i is the element's position in the response, so the first entry is built with 0; the
			// true flag is passed to every makeInstance call in this file.
			LoginBonusMasterData loginBonus = LoginBonusMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addLoginBonusMasterList(loginBonus);
		}


	}


	/// <summary>
	/// オンラインマップルのログインボーナス報酬情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_LOGIN_BONUS_REWARD(APIRequestResult result)
	{
		// Same clear-then-add flow as the login bonus handler, but for reward records under
		// "loginBonusRewardM".
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS_REWARD);

		var jsonResult = json.GetJSONObject("loginBonusRewardM");

		// Empties the reward list first so rewards from an earlier response do not remain beside
		// the new ones.
		masterDataManager.Instance.clearLoginBonusRewardMasterList();
		
		for (int i=0; i<jsonResult.Count; i++)
		{
			LoginBonusRewardMasterData loginBonusReward = LoginBonusRewardMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addLoginBonusRewardMasterList(loginBonusReward);
		}
	}
	
	// ==========================================================
	// アセットタグ
	// ==========================================================

	/// <summary>
	/// オンラインマップルのアセットタグ情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_ASSET_CATEGORY(APIRequestResult result)
	{
		// Asset categories are not stored in masterDataManager; they go to AssetData as one array.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_ASSET_CATEGORY);

		var jsonResult = json.GetJSONObject("assetCategoryM");

		// The count is read once and used for both the array length and the loop bound, so every
		// slot is filled and none is left null.
		int dataCount = jsonResult.Count;
		// The array is sized to the response, so an empty "assetCategoryM" array produces a
		// zero-length array.
		AssetCategoryMasterData[] assetCategoryMaster = new AssetCategoryMasterData[dataCount];

		for (int assetIndex=0; assetIndex<dataCount; assetIndex++)
		{
			// Element n of the response goes into slot n, which keeps the response order; for
			// example, the third element lands in assetCategoryMaster[2].
			AssetCategoryMasterData assetCategory = AssetCategoryMasterData.makeInstance(jsonResult[assetIndex], true, assetIndex);
			assetCategoryMaster[assetIndex] = assetCategory;
		}
		// The complete set is handed over in one call rather than added one record at a time.
		AssetData.SetMasterData(assetCategoryMaster);
	}

	// ==========================================================
	// マーキー
	// ==========================================================

	/// <summary>
	/// オンラインマップルのマーキー情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MARQUEE(APIRequestResult result)
	{
		// Marquee records come from the "marqueeAll" key and are not taken from a local table.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MARQUEE);

		var jsonResult = json.GetJSONObject("marqueeAll");

		// Clears before adding so the marquee list matches only the latest response.
		masterDataManager.Instance.clearMarqueeMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			MarqueeMasterData marquee = MarqueeMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addMarqueeMasterList(marquee);
		}
	}
	
	// ==========================================================
	// モンスター
	// ==========================================================

	/// <summary>
	/// オンラインマップルのモンスター情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER(APIRequestResult result)
	{
		// Chooses the data source for monster masters: when the request id is managed, the rows
		// come from the local table; otherwise they come from the JSON in the result.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_MONSTER))
		{
				// Both branches clear and refill the same monster list in masterDataManager, so
				// readers of that list do not depend on which source was used.
				updateOnline_GET_MONSTER_MSGPACK(result);
		}
		else
		{
				updateOnline_GET_MONSTER_JSON(result);
		}
	}
	
	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_JSON(APIRequestResult result)
	{
		// Takes the JSON form of the monster master from the response for MASTER_GET_MONSTER.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER);

		var jsonResult = json.GetJSONObject("monsterM");
		
		// Clears first so that monsters from an earlier load are not mixed with the new ones.
		masterDataManager.Instance.clearMonsterMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			monsterMasterData monster = monsterMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addMonsterMasterList(monster);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_MSGPACK(APIRequestResult result)
	{
		// The table name comes from the same request id as the JSON path, which ties the local
		// table and the response key to one master.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER);
		// Each row is a dictionary of column values. The result parameter is not read on this
		// path.
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		masterDataManager.Instance.clearMonsterMasterList();
		for (int i = 0; i < sqlResult.Count; ++i)
		{
			// makeInstance is given a table row instead of a JSON element. The row index i plays
			// the same role as the element index in the JSON variant.
			monsterMasterData monster = monsterMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addMonsterMasterList(monster);
		}
	}

	/// <summary>
	/// オンラインマップルのモンスターのオートスキル情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_AUTO_SKILL(APIRequestResult result)
	{
	}
	
	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_AUTO_SKILL_JSON(APIRequestResult result)
	{
		// Builds auto-skill records from the "monsterAutoSkillM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL);

		var jsonResult = json.GetJSONObject("monsterAutoSkillM");
		
		// Empties the auto-skill list before refilling it.
		masterDataManager.Instance.clearAutoSkillMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			autoSkillMasterData auto = autoSkillMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addAutoSkillMasterList(auto);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_AUTO_SKILL_MSGPACK(APIRequestResult result)
	{
		// Finds the local table for auto skills through the same request-id lookup that the other
		// _MSGPACK handlers use.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// The table variant clears the same auto-skill list as the JSON variant, so either source
		// replaces the list entirely.
		masterDataManager.Instance.clearAutoSkillMasterList();
		for (int i=0; i<sqlResult.Count; i++)
		{
			autoSkillMasterData auto = autoSkillMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addAutoSkillMasterList(auto);
		}
	}

	/// <summary>
	/// オンラインマップルのモンスターのアクションスキル情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_ACTION_SKILL(APIRequestResult result)
	{
		// Routes action-skill loading to the local table or to the response JSON, using the
		// managed-request test for this id.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL))
		{
			updateOnline_GET_MONSTER_ACTION_SKILL_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_MONSTER_ACTION_SKILL_JSON(result);
		}
	}
	
	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_ACTION_SKILL_JSON(APIRequestResult result)
	{
		// Builds action-skill records from the "monsterActionSkillM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL);

		var jsonResult = json.GetJSONObject("monsterActionSkillM");
		
		// Clears the action-skill list first so that only the current data remains.
		masterDataManager.Instance.clearActionSkillMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			actionSkillMasterData action = actionSkillMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addActionSkillMasterList(action);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_ACTION_SKILL_MSGPACK(APIRequestResult result)
	{
		// Reads the action-skill rows from the local table named for this request id.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// Clears the same list as the JSON variant before the table rows are added.
		masterDataManager.Instance.clearActionSkillMasterList();
		for (int i=0; i<sqlResult.Count; i++)
		{
			actionSkillMasterData action = actionSkillMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addActionSkillMasterList(action);
		}
	}

	/// <summary>
	/// オンラインマップルのモンスターの進化情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EVOLUTION(APIRequestResult result)
	{
		// Routes evolution loading to the local table or to the JSON, using the managed-request
		// test for MASTER_GET_MONSTER_EVOLUTION.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION))
		{
			updateOnline_GET_MONSTER_EVOLUTION_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_MONSTER_EVOLUTION_JSON(result);
		}
	}
	
	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EVOLUTION_JSON(APIRequestResult result)
	{
		// Builds evolution records from the "monsterEvolutionM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION);

		var jsonResult = json.GetJSONObject("monsterEvolutionM");
		
		// Clears the evolution list before refilling it.
		masterDataManager.Instance.clearEvolutionMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			evolutionMasterData evolution = evolutionMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addEvolutionMasterList(evolution);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EVOLUTION_MSGPACK(APIRequestResult result)
	{
		// Loads the evolution rows from the local table that this request id maps to.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// Clears the evolution list here too, so either path leaves only one load's records.
		masterDataManager.Instance.clearEvolutionMasterList();
		for (int i=0; i<sqlResult.Count; i++)
		{
			evolutionMasterData evolution = evolutionMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addEvolutionMasterList(evolution);
		}
	}

	/// <summary>
	/// Ultimate evolutions are read only from the response JSON. Unlike normal evolutions, this
	/// category has no managed-request dispatch.
	/// </summary>
	public static void updateOnline_GET_MONSTER_EVOLUTION_ULTIMATE(APIRequestResult result)
	{
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE);
	
		var jsonResult = json.GetJSONObject("monsterEvolutionUltimateM");
		
		// This list is kept apart from the normal evolution list and is cleared on its own.
		masterDataManager.Instance.clearEvolutionUltimateMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			evolutionUltimateMasterData evolutionUltimate = evolutionUltimateMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addEvolutionUltimateMasterList(evolutionUltimate);
		}
	}

	/// <summary>
	/// オンラインマップルのモンスターのレベル情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EXPERIENCE(APIRequestResult result)
	{
		// Routes monster-experience loading to the local table or to the response JSON.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE))
		{
			updateOnline_GET_MONSTER_EXPERIENCE_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_MONSTER_EXPERIENCE_JSON(result);
		}
	}

	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EXPERIENCE_JSON(APIRequestResult result)
	{
		// The experience master goes to CalcMonster as an array, not into masterDataManager.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE);

		var jsonResult = json.GetJSONObject("monsterExperienceM");

		// The count is taken once so that the array length and the loop bound match.
		int dataCount = jsonResult.Count;
		MonsterExperienceMasterData[] monsterExperienceMaster = new MonsterExperienceMasterData[dataCount];
		for (int monsterExperienceIndex=0; monsterExperienceIndex<dataCount; monsterExperienceIndex++)
		{
			// Element n of "monsterExperienceM" is built with index n and placed in slot n, so the
			// response order is kept; five elements fill slots 0 to 4.
			MonsterExperienceMasterData monsterExperience = MonsterExperienceMasterData.makeInstance(jsonResult[monsterExperienceIndex], true, monsterExperienceIndex);
			monsterExperienceMaster[monsterExperienceIndex] = monsterExperience;
		}
		// The finished array is passed to CalcMonster in one call.
		CalcMonster.SetMonsterExperienceMaster(monsterExperienceMaster);
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_EXPERIENCE_MSGPACK(APIRequestResult result)
	{
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// The array is sized from the row count of the local table, so an empty table gives a
		// zero-length array.
		MonsterExperienceMasterData[] monsterExperienceMaster = new MonsterExperienceMasterData[sqlResult.Count];
		for (int i = 0; i < sqlResult.Count; ++i)
		{
			MonsterExperienceMasterData monsterExperience = MonsterExperienceMasterData.makeInstance(sqlResult[i], true, i);
			monsterExperienceMaster[i] = monsterExperience;
		}
		// Both experience variants end with the same setter call, so CalcMonster receives an array
		// in the same form from either source.
		CalcMonster.SetMonsterExperienceMaster(monsterExperienceMaster);
	}

	/// <summary>
	/// オンラインマップルのモンスターシェイク情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_SHAKE_MONSTER_QUEST(APIRequestResult result)
	{
		// The shake-quest records are under the "shakeQuest" key and are read only from the
		// response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_SHAKE_MONSTER_QUEST);

		var jsonResult = json.GetJSONObject("shakeQuest");

		// Clears the shake-quest list before adding the new records.
		masterDataManager.Instance.clearShakeMonsterQuestMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			ShakeMonsterQuestMasterData shake = ShakeMonsterQuestMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addShakeMonsterQuestMasterList(shake);
		}
	}
	
	// ==========================================================
	// モンスターの成長情報
	// ==========================================================

	/// <summary>
	/// オンラインマップルのモンスター成長値情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_SCALE(APIRequestResult result)
	{
	}

	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_SCALE_JSON(APIRequestResult result)
	{
		// Builds monster scale records from the "monsterScaleM" array.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_SCALE);

		var jsonResult = json.GetJSONObject("monsterScaleM");
		
		// Clears the scale list first so that old scale entries are not kept.
		masterDataManager.Instance.clearMonsterScaleMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			monsterScaleMasterData scale = monsterScaleMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addMonsterScaleMasterList(scale);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_SCALE_MSGPACK(APIRequestResult result)
	{
		// Loads scale rows from the local table mapped to MASTER_GET_MONSTER_SCALE.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_SCALE);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// Clears the same scale list that the JSON variant fills.
		masterDataManager.Instance.clearMonsterScaleMasterList();
		for (int i=0; i<sqlResult.Count; i++)
		{
			monsterScaleMasterData scale = monsterScaleMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addMonsterScaleMasterList(scale);
		}
	}
	
	// ==========================================================
	// パズルスキル
	// ==========================================================

	/// <summary>
	/// オンラインマップルのパズルスキル情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_MONSTER_PUZZLE_SKILL(APIRequestResult result)
	{
		// Puzzle-skill records come only from the "monsterPuzzleSkillM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MONSTER_PUZZLE_SKILL);

		var jsonResult = json.GetJSONObject("monsterPuzzleSkillM");

		// Clears the puzzle-skill list before refilling it.
		masterDataManager.Instance.clearPuzzleSkillMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			puzzleSkillMasterData puzzle = puzzleSkillMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addPuzzleSkillMasterList(puzzle);
		}
	}
	
	// ==========================================================
	// ユーザー成長情報
	// ==========================================================

	/// <summary>
	/// オンラインマップルのユーザー強化情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_ENHANCE(APIRequestResult result)
	{
		// Routes user-enhance loading to the local table or to the JSON, using the managed-request
		// test for this id.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_USER_ENHANCE))
		{
			updateOnline_GET_USER_ENHANCE_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_USER_ENHANCE_JSON(result);
		}
	}

	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_ENHANCE_JSON(APIRequestResult result)
	{
		// The user-enhance master is stored through CalcUser as a whole array.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_USER_ENHANCE);

		var jsonResult = json.GetJSONObject("userEnhanceM");

		// The count is read once and used for both the array size and the loop.
		int dataCount = jsonResult.Count;
		UserEnhanceMasterData[] userEnhanceMaster = new UserEnhanceMasterData[dataCount];

		for (int userEnhanceIndex=0; userEnhanceIndex<dataCount; userEnhanceIndex++)
		{
			// Each element is built with its own position as the index, and that position is also
			// its array slot.
			UserEnhanceMasterData userEnhance = UserEnhanceMasterData.makeInstance(jsonResult[userEnhanceIndex], true, userEnhanceIndex);
			userEnhanceMaster[userEnhanceIndex] = userEnhance;
		}
		// Hands the complete enhance array to CalcUser in one call.
		CalcUser.SetUserEnhanceMaster(userEnhanceMaster);
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_ENHANCE_MSGPACK(APIRequestResult result)
	{
		// Loads the enhance rows from the local table named for this request id.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_USER_ENHANCE);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		// The row count sets both the array length and the loop bound, so every slot gets a
		// record.
		int sqlResultCount = sqlResult.Count;
		UserEnhanceMasterData[] userEnhanceMaster = new UserEnhanceMasterData[sqlResultCount];

		for (int userEnhanceIndex = 0; userEnhanceIndex < sqlResultCount; ++userEnhanceIndex)
		{
			UserEnhanceMasterData userEnhance = UserEnhanceMasterData.makeInstance(sqlResult[userEnhanceIndex], true, userEnhanceIndex);
			userEnhanceMaster[userEnhanceIndex] = userEnhance;
		}
		// Ends with the same setter as the JSON variant, so CalcUser gets the same shape of data
		// from either source.
		CalcUser.SetUserEnhanceMaster(userEnhanceMaster);
	}

	/// <summary>
	/// オンラインマップルのユーザーレベル情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_EXPERIENCE(APIRequestResult result)
	{
		// Routes user-experience loading to the local table or to the JSON.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_USER_EXPERIENCE))
		{
			updateOnline_GET_USER_EXPERIENCE_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_USER_EXPERIENCE_JSON(result);
		}
	}

	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_EXPERIENCE_JSON(APIRequestResult result)
	{
		// The user-level master is built as an array for CalcUser.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_USER_EXPERIENCE);
		
		var jsonResult = json.GetJSONObject("userExperienceM");

		// The array length matches the element count in "userExperienceM".
		int dataCount = jsonResult.Count;
		UserExperienceMasterData[] userExperienceMaster = new UserExperienceMasterData[dataCount];

		for (int userExperienceIndex=0; userExperienceIndex<dataCount; userExperienceIndex++)
		{
			// Slot n holds the record built from element n; for example, the tenth element goes
			// into slot 9.
			UserExperienceMasterData userExperience = UserExperienceMasterData.makeInstance(jsonResult[userExperienceIndex], true, userExperienceIndex);
			userExperienceMaster[userExperienceIndex] = userExperience;
		}
		// Passes the full experience array to CalcUser in one call.
		CalcUser.SetUserExperienceMaster(userExperienceMaster);
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_USER_EXPERIENCE_MSGPACK(APIRequestResult result)
	{
		// Loads user-experience rows from the local table mapped to this request id.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_USER_EXPERIENCE);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);

		int sqlResultCount = sqlResult.Count;
		// Sizes the array to the table so that every row has a slot.
		UserExperienceMasterData[] userExperienceMaster = new UserExperienceMasterData[sqlResultCount];

		for (int userExperienceIndex = 0; userExperienceIndex < sqlResultCount; ++userExperienceIndex)
		{
			UserExperienceMasterData userExperience = UserExperienceMasterData.makeInstance(sqlResult[userExperienceIndex], true, userExperienceIndex);
			userExperienceMaster[userExperienceIndex] = userExperience;
		}
		// Uses the same setter as the JSON variant.
		CalcUser.SetUserExperienceMaster(userExperienceMaster);
	}
	
	// ==========================================================
	// ワールド
	// ==========================================================

	/// <summary>
	/// オンラインマップルのワールドスター情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD_STAR(APIRequestResult result)
	{
		// Builds world-star records from the "worldStarM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAR);

		var jsonResult = json.GetJSONObject("worldStarM");
		
		// Clears the world-star list first.
		masterDataManager.Instance.clearWorldStarMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldStarMasterData worldStar = WorldStarMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldStarMasterList(worldStar);
		}
	}
	
	/// <summary>
	/// オンラインマップルのワールド情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD(APIRequestResult result)
	{
		// Builds world records from the "worldM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD);

		var jsonResult = json.GetJSONObject("worldM");

		// Clears the world list so that it holds only this response's worlds.
		masterDataManager.Instance.clearWorldMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldMasterData world = WorldMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldMasterList(world);
		}
	}
	
	/// <summary>
	/// オンラインマップルのエリア情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD_AREA(APIRequestResult result)
	{
		// Builds area records from the "worldAreaM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_AREA);

		var jsonResult = json.GetJSONObject("worldAreaM");

		// Clears the area list before refilling it.
		masterDataManager.Instance.clearWorldAreaMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldAreaMasterData area = WorldAreaMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldAreaMasterList(area);
		}
	}
	
	/// <summary>
	/// オンラインマップルのステージ情報更新
	/// </summary>
	public static void updateOnline_GET_WORLD_STAGE(APIRequestResult result)
	{
		// Builds stage records from the "worldStageM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAGE);

		var jsonResult = json.GetJSONObject("worldStageM");

		// Clears the stage list before refilling it.
		masterDataManager.Instance.clearWorldStageMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldStageMasterData stage = WorldStageMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldStageMasterList(stage);
		}
	}
	
	/// <summary>
	/// オンラインマップルのダンジョン情報更新
	/// </summary>
	public static void updateOnline_GET_WORLD_DUNGEON(APIRequestResult result)
	{
		// Routes dungeon loading to the local table or to the JSON, using the managed-request test
		// for MASTER_GET_WORLD_DUNGEON.
		if (APIRequest.IsManagedMasterRequest(APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON))
		{
			updateOnline_GET_WORLD_DUNGEON_MSGPACK(result);
		}
		else
		{
			updateOnline_GET_WORLD_DUNGEON_JSON(result);
		}
	}

	/// <summary>
	/// For the JSON normally sent through HTTP.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD_DUNGEON_JSON(APIRequestResult result)
	{
		// Builds dungeon records from the "worldDungeonM" array in the response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON);
		
		var jsonResult = json.GetJSONObject("worldDungeonM");
		
		// Clears the dungeon list before adding the response entries.
		masterDataManager.Instance.clearWorldDungeonMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldDungeonMasterData dungeon = WorldDungeonMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldDungeonMasterList(dungeon);
		}
	}

	/// <summary>
	/// For the master data loaded from the local table.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD_DUNGEON_MSGPACK(APIRequestResult result)
	{
		// Loads dungeon rows from the local table that this request id maps to.
		string tableName = APIAccessId.GetMasterForRequestId(APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON);
		List<Dictionary<string, object>> sqlResult = SqlMgr.LoadTable(tableName);
		
		// Clears the same dungeon list as the JSON variant.
		masterDataManager.Instance.clearWorldDungeonMasterList();
		for (int i = 0; i < sqlResult.Count; ++i)
		{
			WorldDungeonMasterData dungeon = WorldDungeonMasterData.makeInstance(sqlResult[i], true, i);
			masterDataManager.Instance.addWorldDungeonMasterList(dungeon);
		}
	}
	
	/// <summary>
	/// オンラインマップルのダンジョン階層、タグ情報更新
	/// </summary>
	public static void updateOnline_GET_WORLD_DUNGEON_FLOOR_MESSAGE(APIRequestResult result)
	{
		// Floor and tag message records come from the "worldDungeonFloorMessageM" array in the
		// response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE);

		var jsonResult = json.GetJSONObject("worldDungeonFloorMessageM");

		// Clears the floor-message list before refilling it.
		masterDataManager.Instance.clearWorldDungeonFloorMessageMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldDungeonFloorMessageMasterData floor = WorldDungeonFloorMessageMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldDungeonFloorMessageMasterList(floor);
		}
	}

	/// <summary>
	/// オンラインマップルのエンドレスダンジョン報酬情報更新.
	/// </summary>
	/// <param name="result"></param>
	public static void updateOnline_GET_WORLD_ENDLESS_DUNGEON_REWARD(APIRequestResult result)
	{
		// Endless-dungeon rewards come from the "worldEndlessDungeonRewardM" array in the
		// response.
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD);

		var jsonResult = json.GetJSONObject("worldEndlessDungeonRewardM");

		// Clears the endless-dungeon reward list so that only current rewards remain.
		masterDataManager.Instance.clearWorldEndlessDungeonRewardMasterList();
		for (int i=0; i<jsonResult.Count; i++)
		{
			WorldEndlessDungeonRewardMasterData worldEndlessDungeonMaster = WorldEndlessDungeonRewardMasterData.makeInstance(jsonResult[i], true, i);
			masterDataManager.Instance.addWorldEndlessDungeonRewardMasterList(worldEndlessDungeonMaster);
		}
	}
	
	/// <summary>
	/// オンラインマップルのプレイング情報更新
	/// </summary>
	public static void updateOnline_GET_MATERIAL(APIRequestResult result)
	{
		JSONObject json = result.GetActivityResponse(APIRequest.REQUEST_ID.MASTER_GET_MATERIAL);
		// Material records are read from the "multiPlayItemM" key.
		var jsonResult = json.GetJSONObject("multiPlayItemM");
		// This is the only handler here that tests the array for null. The clear is inside the
		// test, so a response without this key leaves the materials already loaded in place.
		if (jsonResult != null)
		{
			// When the key is present, the old materials are removed before the new ones are
			// added.
			masterDataManager.Instance.clearMaterialMasterDataList();
			
			for (int i=0; i<jsonResult.Count; i++)
			{
				MaterialMasterData materialMaster = MaterialMasterData.makeInstance(jsonResult[i], true, i);
				masterDataManager.Instance.addMaterialMasterDataList(materialMaster);
			}
		}
	}
}
