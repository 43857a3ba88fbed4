/*
 * Parses end-of-dungeon results from the server into response objects and converts them to
 * DungeonResultData and related client types. The star-collection and puzzle-technique parts
 * accept a null or incomplete JSON object by falling back to zeros and empty arrays. The
 * endless-dungeon result turns reward ids into floor-relative rewards using master data and the
 * endless dungeon info cached in worldQuestData. The event result also reads scores, clear bonuses
 * and per-floor scores, and the per-floor scores depend on the user world data masterDataManager
 * already holds. Each Create method reads only fields set by its own constructor.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class response_WORLD_END_DUNGEON_STAR_COLLECTION : responseBase
{
	/// <summary>
	/// 有効フラグ
	/// </summary>
	public bool isValid		= false;
	/// <summary>
	/// ふぶきを開くのに必要な進捗（⭐︎）
	/// </summary>
	public int beforeNeedStarNum;
	/// <summary>
	/// ふぶきを開くのに必要な進捗（更新後） 進捗(⭐︎)*2
	/// </summary>
	public int afterNeedStarNum;
	public int[] afterStarNumDetail;
	public int[] beforeStarNumDetail;
	// beforeStarNumDetail, afterStarNumDetail の 1 の数が beforeStarNum, afterStarNum
	public int beforeStarNum;
	public int afterStarNum;
	public response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD[] rewards;
	
	public response_WORLD_END_DUNGEON_STAR_COLLECTION (JSONObject json)
	{
		// A missing beforeNeedStarNum is treated as no star-collection data at all. Every number
		// is zero, every array is empty and isValid is false, so
		// CreateDungeonResultStarCollectionData still works.
		if (json == null || !json.HasField ("beforeNeedStarNum")) {
			beforeNeedStarNum		= 0;
			afterNeedStarNum		= 0;
			beforeStarNumDetail		= new int[0];
			afterStarNumDetail		= new int[0];
			afterStarNum			= 0;
			beforeStarNum			= 0;
			rewards					= new response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD[0];
			isValid = false;
			return;
		}
		///	beforeNeedStarNum	ふぶきを開くのに必要な進捗(⭐︎)
		beforeNeedStarNum	= json.GetInt ("beforeNeedStarNum");
		///	afterNeedStarNum	ふぶきを開くのに必要な進捗(更新後) 進捗(⭐︎)*2
		afterNeedStarNum	= json.GetInt ("afterNeedStarNum");
		///	beforeStarNumDetail	0/1 配列、各クリア状況(⭐︎)
		beforeStarNumDetail	= json.GetIntArray ("beforeStarNumDetail");
		///	afterStarNumDetail	0/1 配列、各クリア状況(⭐︎)
		afterStarNumDetail	= json.GetIntArray ("afterStarNumDetail");

		// ⭐︎数を計算
		// PvE dungeon で clearType を調べてもよいが、合ってる保証がないので...
		beforeStarNum = 0;
		// Only entries equal to exactly 1 are counted, and any other value is ignored. For
		// example, [1, 0, 1, 1] gives 3.
		for (int i = 0; i < beforeStarNumDetail.Length; i++) {
			if (beforeStarNumDetail [i] == 1) {
				beforeStarNum++;
			}
		}
		afterStarNum = 0;
		for (int i = 0; i < afterStarNumDetail.Length; i++) {
			if (afterStarNumDetail [i] == 1) {
				afterStarNum++;
			}
		}

		///	reward	開放された報酬(新規ゲット分だけが入ってくるのがベストですがこの辺りはやり方は変わらないです。)
		JSONObject rewardsJson = json.GetJSONObject ("reward");
		// Rewards are read only when the reward node exists and IsProperArray accepts it on
		// assetCategoryId. Otherwise an empty array is used, so later loops need no null check.
		if (rewardsJson != null && rewardsJson.IsProperArray ("assetCategoryId")) {
			rewards = new response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD[rewardsJson.Count];
			for (int i = 0; i < rewardsJson.Count; ++i) {
				rewards [i] = new response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD (rewardsJson [i]);
			}
		} else {
			rewards = new response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD[0];
		}

		// ⭐︎数が増えていたら
		if (beforeStarNum < afterStarNum) {
			isValid = true;
		}
	}

	/// <summary>
	/// DungeonResultStarCollectionDataを生成する
	/// </summary>
	/// <returns></returns>
	public DungeonResultStarCollectionData CreateDungeonResultStarCollectionData() {
		// Each parsed reward is converted in order, and the detail arrays and star counts are
		// passed into the result as they are.
		DungeonResultStarCollectionReward[] rewards = new DungeonResultStarCollectionReward[this.rewards.Length];
		for (int i=0; i<this.rewards.Length; i++) {
			rewards[i] = this.rewards[i].CreateDungeonResultStarCollectionReward();
		}
		return new DungeonResultStarCollectionData() {
			IsValid					= this.isValid,
			BeforeNeedStarNum		= this.beforeNeedStarNum,
			AfterNeedStarNum		= this.afterNeedStarNum,
			BeforeStarNumDetail		= this.beforeStarNumDetail,
			AfterStarNumDetail		= this.afterStarNumDetail,
			BeforeStarNum			= this.beforeStarNum,
			AfterStarNum			= this.afterStarNum,
			Rewards					= rewards,
		};
	}
}
/// <summary>
/// <see cref="response_WORLD_END_DUNGEON_STAR_COLLECTION"/>の要素です
/// </summary>
public class response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD : responseBase
{
	public int worldStarCollectionRewardId;
	public int needStarNum;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public response_WORLD_END_DUNGEON_STAR_COLLECTION_REWARD(JSONObject json) {
		this.worldStarCollectionRewardId = json.GetInt("worldStarCollectionRewardId");
		this.needStarNum = json.GetInt("needStarNum");
		this.assetCategoryId = json.GetInt("assetCategoryId");
		this.assetValue = json.GetInt("assetValue");
		this.assetNum = json.GetInt("assetNum");
	}

	/// <summary>
	/// DungeonResultStarCollectionRewardを生成する
	/// </summary>
	public DungeonResultStarCollectionReward CreateDungeonResultStarCollectionReward() {
		// assetCategoryId is cast straight to AssetData.CATEGORY. C# does not check that the
		// number is a defined member, so any int passes through unchanged.
		return new DungeonResultStarCollectionReward() {
			WorldStarCollectionRewardId	= this.worldStarCollectionRewardId,
			NeedStarNum					= this.needStarNum,
			Asset						= new AssetData((AssetData.CATEGORY)this.assetCategoryId, this.assetValue, this.assetNum),
		};
	}
}

/// <summary>
/// PvE専用
/// <see cref="response_WORLD_END_DUNGEON"/>の要素です
/// </summary>
public class response_WORLD_END_DUNGEON_PUZZLE_TECHNIQUE : responseBase
{
	/// <summary>
	/// 	beforePuzzleTechnique 変動前の称号
	/// </summary>
	public int beforePuzzleTechnique;
	/// <summary>
	/// afterPuzzleTechnique 変動後の称号
	/// </summary>
	public int afterPuzzleTechnique;

	public response_WORLD_END_DUNGEON_PUZZLE_TECHNIQUE(JSONObject json) {
		// Both values are read whenever beforePuzzleTechnique exists. A null object, or one
		// without that key, yields 0 for both.
		if (json != null && json.HasField ("beforePuzzleTechnique")) {
			this.beforePuzzleTechnique	= json.GetInt ("beforePuzzleTechnique");
			this.afterPuzzleTechnique	= json.GetInt ("afterPuzzleTechnique");
		} else {
			this.beforePuzzleTechnique	= 0;
			this.afterPuzzleTechnique	= 0;
		}
	}

	/// <summary>
	/// DungeonResultPuzzleRankDataを生成する
	/// </summary>
	public DungeonResultPuzzleRankData CreateDungeonResultPuzzleRankData() {
		return new DungeonResultPuzzleRankData() {
			PuzzleRankBefore	= this.beforePuzzleTechnique,
			PuzzleRankAfter		= this.afterPuzzleTechnique,
		};
	}
}

/// <summary>
/// 世界樹の迷宮専用
/// </summary>
public class response_WORLD_END_ENDLESS_DUNGEON : responseBase {
	public int clearType;
	public int[] rewardIds;
	
	public response_WORLD_END_ENDLESS_DUNGEON(JSONObject json) {
		// The reward key holds reward ids, and CreateEndlessDungeonRewards resolves them through
		// master data.
		this.clearType = json.GetInt("clearType");
		this.rewardIds = json.GetIntArray("reward");
	}
	
	/// <summary>
	/// DungeonResultEndlessRewardsを生成する
	/// </summary>
	private EndlessDungeonReward[] CreateEndlessDungeonRewards() {
		EndlessDungeonReward[] rewards = new EndlessDungeonReward[this.rewardIds.Length];
		
		for (int i=0; i<this.rewardIds.Length; i++) {
			// Each id is looked up in the endless reward master data, and the master's absolute
			// floor is then turned into a floor counted from the start of its dungeon.
			WorldEndlessDungeonRewardMasterData master = masterDataManager.Instance.getWorldEndlessDungeonRewardMasterData(rewardIds[i]);
			int floorNum = master.FloorNum;
			foreach (EndlessDungeonInfo dungeon in masterDataManager.Instance.worldQuestData.endlessDungeonInfo) {
				if (dungeon.WorldDungeonId == master.WorldDungeonId) {
					// Converts to a 1-based floor within the dungeon: FloorNum 23 in a dungeon
					// starting at floor 21 gives 23 - 21 + 1 = 3. When no entry in
					// endlessDungeonInfo matches, the absolute floor is kept.
					floorNum = floorNum - dungeon.StartFloor + 1;
					break;
				}
			}
			rewards[i] = new EndlessDungeonReward(
				master.WorldEndlessDungeonRewardId,
				floorNum,
				new AssetData(
					(AssetData.CATEGORY)master.AssetCategoryId,
					master.AssetValue,
					master.AssetNum
				)
			);
		}
		return rewards;
	}
	
	/// <summary>
	/// DungeonResultDataを生成する
	/// </summary>
	public DungeonResultData CreateDungeonResultData() {
		DungeonResultData data = new DungeonResultData();
		// clearType is cast to _QUEST_CLEAR_TYPE with no check on its range.
		data.ClearType					= (DungeonResultData._QUEST_CLEAR_TYPE)this.clearType;
		data.EndlessRewards				= this.CreateEndlessDungeonRewards();
		// An empty DungeonResultPuzzleRankData is set in place of parsed ranks, and StarCollection
		// is not set by this method.
		data.PuzzleRank					= new DungeonResultPuzzleRankData();
		return data;
	}
}

/// <summary>
/// イベント専用
/// </summary>
public class response_WORLD_END_EVENT_DUNGEON : responseBase {
	/// <summary>
	/// 	clearType	クリア種類
	/// </summary>
	public int clearType;

	/// <summary>
	/// 	clearBonus	初回クリア報酬
	/// </summary>
	public response_MONSTER_DATA[] clearBonus;

	/// <summary>
	/// 	clearBonusList	MP配布の場合、配布した場合。
	/// </summary>
	public response_ASSET_DATA[] clearBonusList;

	/// <summary>
	/// puzzleTechnique	パズルの評価
	/// </summary>
	public response_WORLD_END_EVENT_DUNGEON_PUZZLE_TECHNIQUE puzzleTechnique;

	/// <summary>
	/// starCollection	★の集まってる情報のヤツをライトに
	/// </summary>
	public response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION starCollection;

	/// <summary>
	/// 	eventRank	総合順位
	/// </summary>
	public int eventRank;

	/// <summary>
	/// 	eventHighScore	全体最高スコア
	/// </summary>
	public int eventHighScore;

	/// <summary>
	/// 	eventTotalScore	イベント総スコア
	/// </summary>
	public int eventTotalScore;

	/// <summary>
	/// 	eventScore		各フロアのスコア
	/// </summary>
	public List<int> eventScoreList;

	/// <summary>
	/// 	intrusionFlag	0:未挑戦、1:侵入ON、2:侵入OFF
	/// </summary>
	public INTRUSION_FLAG intrusionFlag;

	/// <summary>
	/// 	score	スコア
	/// </summary>
	public int score;

	/// <summary>
	/// 	scoreDetail	スコア詳細
	/// </summary>
	public int[] scoreDetail;

	public response_WORLD_END_EVENT_DUNGEON(JSONObject json) {
		this.clearType = json.GetInt("clearType");
		// intrusionFlg is cast to INTRUSION_FLAG without a range check.
		this.intrusionFlag = (INTRUSION_FLAG)json.GetInt("intrusionFlg");
		{ // 	clearBonus	初回クリア報酬 (MONSTER)
			JSONObject bonusJson = json.GetJSONObject("clearBonus");
			// Clear-bonus monsters are parsed only when IsProperArray accepts the node on
			// userMonsterId. Otherwise the array is empty, which CreateDungeonResultData treats as
			// no bonus monster.
			if (bonusJson != null && bonusJson.IsProperArray ("userMonsterId")) {
				this.clearBonus = new response_MONSTER_DATA[bonusJson.Count];
				for (int i = 0; i < bonusJson.Count; ++i) {
					this.clearBonus [i] = new response_MONSTER_DATA (bonusJson [i]);
				}
			} else {
				this.clearBonus = new response_MONSTER_DATA[0];
			}
		}

		{ // 	clearBonusList	MP配布の場合、配布した場合。(ASSET_DATA)
			JSONObject bonusListJson = json.GetJSONObject("clearBonusList");
			// Same rule for the asset list, checked on assetCategoryId, with an empty array as the
			// fallback.
			if (bonusListJson != null && bonusListJson.IsProperArray ("assetCategoryId")) {
				this.clearBonusList = new response_ASSET_DATA[bonusListJson.Count];
				for (int i = 0; i < bonusListJson.Count; ++i) {
					this.clearBonusList [i] = new response_ASSET_DATA (bonusListJson [i]);
				}
			} else {
				this.clearBonusList = new response_ASSET_DATA[0];
			}
		}

		JSONObject puzzleTechniqueJson = json.GetJSONObject("puzzleTechnique");
		// A null or partial puzzleTechnique or starCollection object still yields an instance,
		// because both constructors fall back to zeros. That means these fields are never left
		// null here.
		this.puzzleTechnique = new response_WORLD_END_EVENT_DUNGEON_PUZZLE_TECHNIQUE(puzzleTechniqueJson);
		
		JSONObject starCollectionJson = json.GetJSONObject("starCollection");
		this.starCollection = new response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION(starCollectionJson);

		this.eventRank			= json.GetInt("eventRank");
		
		this.eventHighScore		= json.GetInt("eventHighScore");
		
		// クリアするたびに増えてると考えられる
		this.eventTotalScore	= json.GetInt("eventTotalScore");
		
		{ // 	eventScore		各フロアのスコア
			JSONObject eventScoreJson = json.GetJSONObject("eventScore");
			this.eventScoreList	= new List<int>();
			// ダンジョンリストを作るのに必要なMasterData
			UserTemporary userTemp			= masterDataManager.Instance.userTemporary;
			// Per-floor scores follow the dungeon list of the first stage in the first area of
			// world 4, as currently held in worldQuestData. If the world, area or stage is
			// missing, eventScoreList stays empty.
			UserWorldData userWorld			= masterDataManager.Instance.worldQuestData.getUserWorldData( 4 );
			UserAreaData userArea			= userWorld == null ||
											userWorld.AreaDataList.Count <= 0 ?
												null : userWorld.AreaDataList[0];
			UserStageData userStage			= userArea == null ||
											userArea.StageDataList.Count <= 0 ?
												null : userArea.StageDataList[0];
			// ダンジョンリストを作って必要な数のスコア情報を取得、取得できない場合は0を入れて上がり
			if (userStage != null) {
				foreach (UserDungeonData dungeonData in userStage.DungeonDataList) {
					// Scores are keyed by dungeon id as a string, so list index i matches the i-th
					// dungeon of that stage.
					int dungeonScore	= eventScoreJson.GetInt( "" + dungeonData.DungeonId );
					this.eventScoreList.Add ( dungeonScore );
				}
			}
		}

		// score and scoreDetail are optional. Without them the result gets 0 and a ten-element
		// array of zeros.
		if (json.HasField ("score")) {
			this.score		= json.GetInt ("score");
		} else {
			this.score		= 0;
		}

		if (json.HasField ("scoreDetail")) {
			this.scoreDetail	= json.GetIntArray ("scoreDetail");
		} else {
			this.scoreDetail = new int[10];
			for (int i=0; i<this.scoreDetail.Length; i++) {
				this.scoreDetail [i]	= 0;
			}
		}
	}

	/// <summary>
	/// DungeonResultDataを生成する
	/// </summary>
	public DungeonResultData CreateDungeonResultData() {
		DungeonResultData data			= new DungeonResultData();
		data.ClearType					= (DungeonResultData._QUEST_CLEAR_TYPE)this.clearType;
		// Both calls rely on the constructor having set starCollection and puzzleTechnique, which
		// it does on every path.
		data.StarCollection				= this.starCollection.CreateDungeonResultStarCollectionData();
		data.PuzzleRank					= this.puzzleTechnique.CreateDungeonResultPuzzleRankData();
		data.Score						= this.score;
		data.ScoreDetail				= this.scoreDetail;
		// Only the first clear-bonus monster is used, and only when at least one was parsed.
		if (this.clearBonus.Length > 0) {
			data.ClearBonusMonster		= this.clearBonus[0].CreateUserMonsterData();
		}
		// The id list is built from each clearBonusList entry's assetValue, and only when
		// IsClearBonusMonsterValid, which is checked after ClearBonusMonster is set, reports true.
		// Otherwise ClearBonusMonsterIds stays unset.
		if (data.IsClearBonusMonsterValid) {
			int[] mp = new int[this.clearBonusList.Length];
			for(int i=0; i<this.clearBonusList.Length; ++i){
				mp[i] = this.clearBonusList[i].assetValue;
			}
			data.ClearBonusMonsterIds	= mp;
		}
		return data;
	}

	/// <summary>
	/// The values must stay 0, 1 and 2, because the constructor casts the raw intrusionFlg int to
	/// this enum.
	/// </summary>
	public enum INTRUSION_FLAG {
		/** 未挑戦 */
		NONE	= 0,
		/** 侵入ON */
		ON		= 1,
		/** 侵入OFF */
		OFF		= 2,
	}
}

/// <summary>
/// <see cref="response_WORLD_END_EVENT_DUNGEON"/>の星表示部分
/// </summary>
public class response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION : responseBase
{
	/// <summary>
	/// 有効フラグ
	/// </summary>
	public bool isValid = false;
	/// <summary>
	/// ★復活に必要な数（更新前）
	/// </summary>
	public int beforeNeedStarNum;
	/// <summary>
	/// ★復活に必要な数（更新後）
	/// </summary>
	public int afterNeedStarNum;
	public response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD[] rewards;
	
	public response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION (JSONObject json)
	{
		// Same null fallback as the non-event star collection, but without per-star arrays or
		// counts. No path here sets isValid to true, so it keeps its false initializer.
		if (json == null || !json.HasField ("beforeNeedStarNum")) {
			beforeNeedStarNum		= 0;
			afterNeedStarNum		= 0;
			rewards					= new response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD[0];
			isValid = false;
			return;
		}
		///	beforeNeedStarNum	★を開くのに必要な進捗(⭐︎)
		beforeNeedStarNum	= json.GetInt ("beforeNeedStarNum");
		///	afterNeedStarNum	★を開くのに必要な進捗(更新後) 進捗(⭐︎)*2
		afterNeedStarNum	= json.GetInt ("afterNeedStarNum");
		///	reward				★を開放して得た報酬
		JSONObject rewardsJson = json.GetJSONObject ("reward");
		// Same reward rule: the node must exist and pass IsProperArray on assetCategoryId, or an
		// empty array is used.
		if (rewardsJson != null && rewardsJson.IsProperArray ("assetCategoryId")) {
			rewards = new response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD[rewardsJson.Count];
			for (int i = 0; i < rewardsJson.Count; ++i) {
				rewards [i] = new response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD (rewardsJson [i]);
			}
		} else {
			rewards = new response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD[0];
		}
	}

	/// <summary>
	/// DungeonResultStarCollectionDataを生成する
	/// </summary>
	/// <returns></returns>
	public DungeonResultStarCollectionData CreateDungeonResultStarCollectionData() {
		// Only validity, need counts and rewards are filled in. The result's detail arrays and
		// star counts are not set by this method.
		DungeonResultStarCollectionReward[] rewards = new DungeonResultStarCollectionReward[this.rewards.Length];
		for (int i=0; i<this.rewards.Length; i++) {
			rewards[i] = this.rewards[i].CreateDungeonResultStarCollectionReward();
		}
		return new DungeonResultStarCollectionData() {
			IsValid					= this.isValid,
			BeforeNeedStarNum		= this.beforeNeedStarNum,
			AfterNeedStarNum		= this.afterNeedStarNum,
			Rewards					= rewards,
		};
	}
}
/// <summary>
/// <see cref="response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION"/>の要素です
/// </summary>
public class response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD : responseBase
{
	public int worldStarCollectionRewardId;
	public int needStarNum;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public response_WORLD_END_EVENT_DUNGEON_STAR_COLLECTION_REWARD(JSONObject json) {
		this.worldStarCollectionRewardId = json.GetInt("worldStarCollectionRewardId");
		this.needStarNum = json.GetInt("needStarNum");
		this.assetCategoryId = json.GetInt("assetCategoryId");
		this.assetValue = json.GetInt("assetValue");
		this.assetNum = json.GetInt("assetNum");
	}
	
	/// <summary>
	/// DungeonResultStarCollectionRewardを生成する
	/// </summary>
	public DungeonResultStarCollectionReward CreateDungeonResultStarCollectionReward() {
		// The category id is cast to AssetData.CATEGORY unchecked, as in the non-event reward.
		return new DungeonResultStarCollectionReward() {
			WorldStarCollectionRewardId	= this.worldStarCollectionRewardId,
			NeedStarNum					= this.needStarNum,
			Asset						= new AssetData((AssetData.CATEGORY)this.assetCategoryId, this.assetValue, this.assetNum),
		};
	}
}

/// <summary>
/// PvE専用
/// <see cref="response_WORLD_END_EVENT_DUNGEON"/>の要素です
/// </summary>
public class response_WORLD_END_EVENT_DUNGEON_PUZZLE_TECHNIQUE : responseBase
{
	/// <summary>
	/// 	beforePuzzleTechnique 変動前の称号
	/// </summary>
	public int beforePuzzleTechnique;
	/// <summary>
	/// afterPuzzleTechnique 変動後の称号
	/// </summary>
	public int afterPuzzleTechnique;
	
	public response_WORLD_END_EVENT_DUNGEON_PUZZLE_TECHNIQUE(JSONObject json) {
		// Both ranks come from the object only when beforePuzzleTechnique exists, otherwise both
		// are 0.
		if (json != null && json.HasField ("beforePuzzleTechnique")) {
			this.beforePuzzleTechnique	= json.GetInt ("beforePuzzleTechnique");
			this.afterPuzzleTechnique	= json.GetInt ("afterPuzzleTechnique");
		} else {
			this.beforePuzzleTechnique	= 0;
			this.afterPuzzleTechnique	= 0;
		}
	}
	
	/// <summary>
	/// DungeonResultPuzzleRankDataを生成する
	/// </summary>
	public DungeonResultPuzzleRankData CreateDungeonResultPuzzleRankData() {
		return new DungeonResultPuzzleRankData() {
			PuzzleRankBefore	= this.beforePuzzleTechnique,
			PuzzleRankAfter		= this.afterPuzzleTechnique,
		};
	}
}
