/*
 * Holds the client-side state for the world map and its dungeons: the per-world progress tree,
 * rankings, results, and event, endless, summon and guerrilla dungeon data, mostly as public
 * fields filled in from outside. Lookup methods walk the userWorldDataList tree of worlds, areas,
 * stages and dungeons and return the first match or a not-found value. The star-piece methods
 * temporarily rewrite the StarPiece value on masterDataManager.Instance.userDataInfo so a clear
 * screen can play. They keep the old value in m_nStarPieceBackUp and restore it later, so each Fix
 * call must be followed by its Finish call before another Fix. Tower-production methods read and
 * store a flag through ClientDataMgr.
 */
using System.Collections.Generic;
using System;

[Serializable()]
public class WorldQuestData
{
	/// <summary>
	/// The numbered days index dailyDungeonClearFlags. SEAL_DUNGEON shares the value 7 with MAX, so
	/// the two compare equal.
	/// </summary>
	public enum DAILY_DUNGEON_TYPE
	{
		NONE = 0,
		MONDAY = 1,
		TUESDAY = 2,
		WEDNESDAY = 3,
		THURSDAY = 4,
		FRIDAY = 5,
		SATURDAY_SUNDAY = 6,

		MAX = 7,

		SEAL_DUNGEON	= MAX,
	}

	public enum DAILY_DUNGEON_CLEAR_TYPE
	{
		NONE			= 0,
		SEAL_CLEAR_FIRST= 1,
		SEAL_CLEAR		= 2,
		GOD_CLEAR		= 3,
	}

	public enum EVENT_DUNGEON_TYPE
	{
		NONE = 0,
		FIRE = 1,
		WATER = 2,
		THUNDER = 3,
		DARK = 4,
		LIGHT = 5,

		MAX = 6
	}

	/// <summary>
	/// Set only by FixForTutorialClearScreen and cleared only by FinishTutorialClearScreen, so it
	/// tells whether a tutorial backup is still waiting to be restored.
	/// </summary>
	private bool m_bAfterTutorial;
	/// <summary>
	/// Shared by the tutorial and area-clear paths, so whichever Fix method ran last decides the
	/// value that gets restored.
	/// </summary>
	private int m_nStarPieceBackUp;			// チュートリアル時の星ピースサブ金退避

	/// <summary>
	/// Collections start empty rather than null, so lookup loops run zero times and return their
	/// not-found value. The result-ranking fields, adventDungeonDatas, multiUserList and the
	/// history fields are left null here and must be assigned before use.
	/// </summary>
	public WorldQuestData()
	{
		m_bAfterTutorial	= false;
		m_nStarPieceBackUp	= 0;
		dailyDungeonType	= DAILY_DUNGEON_TYPE.NONE;

		eventId				= 0;

		remainingTime = 0;
		remainingTimeGetTime = 0;

        bonusDailyDungeonData = new BonusDailyDungeonData();
        userWorldDataList = new List<UserWorldData>();

		beforeUserWorldDataList = new List<UserWorldData>();

		sealStageData = new UserStageData(null);
		godStageData = new UserStageData(null);

		fellowListItems = new DungeonFellowListItem[] { };
		friendNumForFellowList = 0;
		friendMaxForFellowList = 0;

		rankingListItemsForAll = new DungeonRankingListItem[] { };
		rankingListItemsForFriend = new DungeonRankingListItem[] { };
		playerRankForAll = new DungeonRankingListItem();
		playerRrankForFriend = new DungeonRankingListItem();

		monsterRanking = new DungeonMonsterRankingListItem[][]{};

		dungeonStartData = new DungeonStartData();

		dungeonResultData = new DungeonResultData();
		dungeonEvolutionMaterials = new DungeonEvolutionMaterial[]{};

		starCollectionData = new StarCollectionData();

		starRewardListItems = new StarRewardListItem[] { };

		// One slot for each value from NONE through SATURDAY_SUNDAY, at indexes 0 to 6.
		dailyDungeonClearFlags			= new bool[(int)DAILY_DUNGEON_TYPE.MAX];
		dailyDungeonClearFlags0			= new bool[(int)DAILY_DUNGEON_TYPE.MAX];
		dailyDungeonClearSortedIds		= new int[] { };
		dailyDungeonClearType			= DAILY_DUNGEON_CLEAR_TYPE.NONE;

		eventTotalScore = 0;
		eventStageId = 0;
		eventRank               = 0;

		eventHighScoreList      = new List<int>();
		eventDungeonList        = new List<int>();
		isClearSpecialBoss      = false;
		isEventMaintenance = false;
		eventDungeonIdForOpenEffect = 0;
		maintenanceString = string.Empty;

		endlessDungeonFriendHistory = new EndlessDungeonFriendHistory[]{};
		endlessDungeonMaxFloor = 0;
		endlessDungeonRewards = new EndlessDungeonReward[]{};
		endlessDungeonRank = 0;
		endlessDungeonInfo = new EndlessDungeonInfo[]{};
		rankingEndlessListItemsForAll = new DungeonEndlessRankingListItem[]{};
		rankingEndlessListItemsForFriend = new DungeonEndlessRankingListItem[]{};
		showWorld03TowerFlag = 0;
		summonMonsterId = 0;
		summonOpenRemainingTime = 0;
		summonCloseRemainingTime = 0;
		summonRemainingTimeGetTime = 0f;
		summonDungeonInfos = new SummonDungeonInfo[]{};
		worldWeekDungeonReal = 0;

		guerrillaDungeonInfo = new GuerrillaDungeonInfo[]{};

		debugSequenceId = 0;

        multiInfo = new MultiInfo();
	}

	/// <summary>
	/// This getter and the three below read Rank from result-ranking fields that the constructor
	/// leaves null, so they throw until those fields are assigned.
	/// </summary>
	public int WorldRankForResult
	{
		get { return playerRankForAllForResult.Rank; }
	}

	public int FriendRankForResult
	{
		get { return playerRrankForFriendForResult.Rank; }
	}

	/// <summary>
	/// 殲滅の順位を返す
	/// </summary>
	public int WorldSubdueRankForResult
	{
		get { return playerSubdueRankForAllForResult.Rank; }
	}

	/// <summary>
	/// 殲滅の順位を返す
	/// </summary>
	public int FriendSubdueRankForResult
	{
		get { return playerSubdueRrankForFriendForResult.Rank; }
	}

	public void DumpLogForWorld ()
	{
	}
	
	public int getUserWorldDataNum ()
	{
		return userWorldDataList.Count;
	}

	/// <summary>
	/// Scans the list by WorldId and returns the first match, or null. It behaves the same as
	/// GetUserWorldData.
	/// </summary>
	public UserWorldData getUserWorldData(int _id)
	{
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.WorldId == _id)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Updates in place. An entry with the same WorldId is overwritten via Copy and stays the same
	/// object in the list, so references held elsewhere see the new values. Only an unknown WorldId
	/// is appended, which keeps at most one entry per id as long as every addition goes through
	/// here. Null input is ignored.
	/// </summary>
	public void UpdateUserWorldData(UserWorldData newData)
	{
		if(newData == null)
		{
			return;
		}

		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.WorldId == newData.WorldId)
			{
				data.Copy(newData);
				return;
			}
		}
		userWorldDataList.Add(newData);
	}

	/// <summary>
	/// An unknown worldId counts as not cleared.
	/// </summary>
	public bool isClearedWorld(int worldId)
	{
		foreach(UserWorldData userworld in userWorldDataList)
		{
			if(userworld.WorldId == worldId)
			{
				return userworld.IsClear;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns an empty array rather than null on a miss, so callers can iterate the result
	/// directly.
	/// </summary>
	public int[] getEvolutionMaterialForDungeon(int dungeonId)
	{
		for(int i = 0; i < dungeonEvolutionMaterials.Length; i++)
		{
			if(dungeonEvolutionMaterials[i].DungeonId == dungeonId)
			{
				return dungeonEvolutionMaterials[i].MaterialMonsterIds;
			}
		}
		return new int[]{};
	}

	// 報酬配布後に報酬リストを更新する
	public void UpdateStarRewardListAfterRecieve(int starNum)
	{
		// Marks every item whose NeedNum equals starNum, not only the first. An unknown count
		// changes nothing.
		for(int i = 0; i < starRewardListItems.Length; i++)
		{
			if(starRewardListItems[i].NeedNum == starNum)
			{
				starRewardListItems[i].Status = StarRewardListItem.STATUS.DONE;
			}
		}
	}

	// 星ピースサブ金をエリアクリア分だけ減らして、エリアクリア画面を見れるようにする
	public void FixForAreaClearScreen()
	{
		// Does nothing unless the last result was an area clear, so FinishAreaClearScreen should
		// only follow a call that passed this check.
		if(CheckAreaClearScreenNeed() == false)
		{
			return;
		}

		// Example: a StarPiece of 12 is saved as 12 and lowered to 7, and FinishAreaClearScreen
		// later writes 12 back.
		m_nStarPieceBackUp	= masterDataManager.Instance.userDataInfo.StarPiece;
		masterDataManager.Instance.userDataInfo.StarPiece = m_nStarPieceBackUp - WorldQuestData.STAR_PIECE_NUM_FOR_AREA_CLEAR;
	}

	// エリアクリアの星ピースサブ金修正が必要かを調べる
	public bool CheckAreaClearScreenNeed()
	{
		if(dungeonResultData == null)
		{
			return false;
		}

		// Relies on the enum order: any clear type at or above the area level passes, and lower
		// ones do not.
		if(dungeonResultData.ClearType < DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_AREA)
		{
			return false;
		}

		return true;
	}

	// エリアクリア後の星ピースサブ金を元に戻す
	public void FinishAreaClearScreen()
	{
		// Writes back whatever m_nStarPieceBackUp holds, with no check, so it must run after
		// FixForAreaClearScreen has actually saved a value.
		masterDataManager.Instance.userDataInfo.StarPiece	= m_nStarPieceBackUp;
	}

	public const int STAR_PIECE_NUM_FOR_AREA_CLEAR = 5;
	
	// チュートリアル後に星ピースサブ金を0円にする
	public void FixForTutorialClearScreen()
	{
		// Saves before zeroing. The flag set below makes FinishTutorialClearScreen restore the
		// value only once.
		m_nStarPieceBackUp	= masterDataManager.Instance.userDataInfo.StarPiece;
		masterDataManager.Instance.userDataInfo.StarPiece	= 0;
		m_bAfterTutorial	= true;
	}

	// チュートリアルの星ピースサブ金修正が必要かを調べる
	public bool CheckTutorialClearScreenNeed()
	{
		return m_bAfterTutorial;
	}

	// チュートリアルのクリアスクリーンが見れたら星ピースサブ金を戻す
	public void FinishTutorialClearScreen()
	{
		// A second call, or a call with no earlier Fix, leaves StarPiece alone.
		if(m_bAfterTutorial == true)
		{
			masterDataManager.Instance.userDataInfo.StarPiece	= m_nStarPieceBackUp;
			m_bAfterTutorial	= false;
		}
	}

	/// <summary>
	/// Unlike getEvolutionMaterialForDungeon, a miss returns null, so callers must check the
	/// result.
	/// </summary>
	public AssetData[] GetRewardListItemAssets(int starNum)
	{
		for(int i = 0; i < starRewardListItems.Length; i++)
		{
			if(starRewardListItems[i].NeedNum == starNum)
			{
				return starRewardListItems[i].Assets;
			}
		}
		return null;
	}

	/// <summary>
	/// Counts only worlds that are neither daily nor event dungeons. The three methods below apply
	/// the same filter and each counts one level deeper.
	/// </summary>
	public int GetNormalWorldClearNum()
	{
		int clearNum = 0;

		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsDailyDungeon == true)
			{
				continue;
			}

			if(data.IsEventDungeon == true)
			{
				continue;
			}

			if(data.IsClear == true)
			{
				clearNum++;
			}
		}
		return clearNum;
	}

	public int GetNormalAreaClearNum()
	{
		int clearNum = 0;

		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsDailyDungeon == true)
			{
				continue;
			}

			if(data.IsEventDungeon == true)
			{
				continue;
			}

			// Example: two normal worlds with 3 and 1 cleared areas give 4.
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				if(areaData.IsClear == true)
				{
					clearNum ++;
				}
			}
		}
		return clearNum;
	}

	public int GetNormalStageClearNum()
	{
		int clearNum = 0;
		
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsDailyDungeon == true)
			{
				continue;
			}
			
			if(data.IsEventDungeon == true)
			{
				continue;
			}
			
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				foreach(UserStageData stageData in areaData.StageDataList)
				{
					if(stageData.IsClear == true)
					{
						clearNum ++;
					}
				}
			}
		}
		return clearNum;
	}

	public int GetNormalDungeonClearNum()
	{
		int clearNum = 0;
		
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsDailyDungeon == true)
			{
				continue;
			}
			
			if(data.IsEventDungeon == true)
			{
				continue;
			}
			
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				foreach(UserStageData stageData in areaData.StageDataList)
				{
					foreach(UserDungeonData dungeonData in stageData.DungeonDataList)
					{
						if(dungeonData.IsClear == true)
						{
							clearNum ++;
						}
					}
				}
			}
		}

		return clearNum;
	}

	/// <summary>
	/// Closes godStageData when none of the seal stage's dungeons is cleared. As soon as one
	/// cleared dungeon is found, the loop stops and IsOpen is left as it was, so this method never
	/// opens the stage.
	/// </summary>
	public void FixGodStage()
	{
		bool allClear = true;
		
		foreach(UserDungeonData data in sealStageData.DungeonDataList)
		{
			if(data.IsClear == true)
			{
				allClear = false;
				break;
			}
		}
		
		if(allClear == true)
		{
			godStageData.IsOpen = false;
		}
	}

	public bool IsDailyDungeonClear(DAILY_DUNGEON_TYPE type)
	{
		return false;
	}

	public void BackUpDailyDungeonClearFlags()
	{
	}

	public DAILY_DUNGEON_TYPE GetClearDailyDungeonId()
	{
		return DAILY_DUNGEON_TYPE.NONE;
	}

	public void ClearDailyDungeonStatus()
	{
	}

	public WorldQuestData.DAILY_DUNGEON_TYPE dailyDungeonType;

	public int remainingTime;
	public float remainingTimeGetTime;
	public int summonMonsterId;
	public int summonOpenRemainingTime;
	public int summonCloseRemainingTime;
	public float summonRemainingTimeGetTime;
	public SummonDungeonInfo[] summonDungeonInfos;
	public BonusDailyDungeonData bonusDailyDungeonData;

	public List<UserWorldData> userWorldDataList;


	// 遊んでいるデータが欲しい！

	public UserWorldData GetUserWorldData(int id)
	{
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.WorldId == id)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Searches every world, daily and event ones included, and returns the first area with that
	/// id. The stage and dungeon lookups below nest one level deeper in the same order.
	/// </summary>
	public UserAreaData GetUserAreaData(int id)
	{
		foreach(UserWorldData data in userWorldDataList)
		{
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				if(areaData.AreaId == id)
				{
					return areaData;
				}
			}
		}

		return null;
	}

	public UserStageData GetUserStageData(int id)
	{
		foreach(UserWorldData data in userWorldDataList)
		{
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				foreach(UserStageData stageData in areaData.StageDataList)
				{
					if(stageData.StageId == id)
					{
						return stageData;
					}
				}
			}
		}
		
		return null;
	}

	public UserDungeonData GetUserDungeonData(int id)
	{
		foreach(UserWorldData data in userWorldDataList)
		{
			foreach(UserAreaData areaData in data.AreaDataList)
			{
				foreach(UserStageData stageData in areaData.StageDataList)
				{
					foreach(UserDungeonData dungeonData in stageData.DungeonDataList)
					{
						if(dungeonData.DungeonId == id)
						{
							return dungeonData;
						}
					}
				}
			}
		}
		
		return null;
	}

	// 現在挑戦できる一番進んだ世界のidを返す
	public int GetLatestWorldId()
	{
		// Returns the highest WorldId among unlocked worlds, whatever the list order, or 0 when no
		// unlocked world has a positive id.
		int nextWorldId = 0;
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsLocked == false)
			{
				if(nextWorldId < data.WorldId)
				{
					nextWorldId = data.WorldId;
				}
			}
		}
		return nextWorldId;
	}

	// 指定タイプの中で最新WorldIDを返す
	public int GetLatestWorldIdFromType(int type)
	{
		// Works like GetLatestWorldId but considers only unlocked worlds whose Type equals type.
		int nextWorldId = 0;
		foreach(UserWorldData data in userWorldDataList)
		{
			if(data.IsLocked == false)
			{
				if(data.Type == type)
				{
					if(nextWorldId < data.WorldId)
					{
						nextWorldId = data.WorldId;
					}
				}
			}
		}
		return nextWorldId;
	}

	/// <summary>
	/// Collects the matching world's dungeon ids in area, stage, dungeon order. An unknown world_id
	/// gives an empty list.
	/// </summary>
	public List<int> GetDungeonIdListFromUserWorldData(int world_id)
	{
		List<int> idList = new List<int>();
		foreach(UserWorldData worldData in userWorldDataList)
		{
			if(worldData.WorldId == world_id)
			{
				foreach(UserAreaData tmp in worldData.AreaDataList)
				{
					foreach(UserStageData stageData in tmp.StageDataList)
					{
						foreach(UserDungeonData dungeonData in stageData.DungeonDataList)
						{
							idList.Add(dungeonData.DungeonId);
						}
					}
				}
			}
		}
		return idList;
	}

	public List<UserWorldData> beforeUserWorldDataList;
	private bool isClearSpecialBoss;
	public int debugSequenceId;

	public UserStageData godStageData;			// 王と神と天使と宝物庫のデータを実現するため
	public UserStageData sealStageData;			//　封印の世界1-2～5のデータを実現するため
	
	public UserDungeonData[] adventDungeonDatas;	// 出現ダンジョンデータ

	public DungeonFellowListItem[] fellowListItems;
	public int friendNumForFellowList;
	public int friendMaxForFellowList;
	public DungeonRankingListItem[] rankingListItemsForAll;
	public DungeonRankingListItem[] rankingListItemsForFriend;
	public DungeonRankingListItem playerRankForAll;
	public DungeonRankingListItem playerRrankForFriend;
	public DungeonEndlessRankingListItem[] rankingEndlessListItemsForAll;
	public DungeonEndlessRankingListItem[] rankingEndlessListItemsForFriend;
	public DungeonEndlessRankingListItem playerEndlessRankForAll;
	public DungeonEndlessRankingListItem playerEndlessRrankForFriend;
	public EndlessDungeonHistoryListItem[] historyListItems;
	public EndlessDungeonHistoryListItem historyMyBest;
	public DungeonMonsterRankingListItem[][] monsterRanking;
	public DungeonStartData dungeonStartData;
	public List<APISocketMultiUser> multiUserList;
	public DungeonResultData dungeonResultData;
	public DungeonRankingListItem[] rankingListItemsForAllForResult;
	public DungeonRankingListItem playerRankForAllForResult;
	public DungeonRankingListItem[] rankingListItemsForFriendForResult;
	public DungeonRankingListItem playerRrankForFriendForResult;
	public DungeonRankingListItem[] rankingSubdueListItemsForAllForResult;
	public DungeonRankingListItem playerSubdueRankForAllForResult;
	public DungeonRankingListItem[] rankingSubdueListItemsForFriendForResult;
	public DungeonRankingListItem playerSubdueRrankForFriendForResult;
	public DungeonEvolutionMaterial[] dungeonEvolutionMaterials;
	public EndlessDungeonReward[] endlessDungeonRewards;
	public StarCollectionData starCollectionData;
	public StarRewardListItem[] starRewardListItems;
	public bool[] dailyDungeonClearFlags;
	public bool[] dailyDungeonClearFlags0;
	public int[] dailyDungeonClearSortedIds;
	public WorldQuestData.DAILY_DUNGEON_CLEAR_TYPE dailyDungeonClearType;

	// イベント取得
	public int eventId;
	public int GetEventTotalScore()
	{
		return eventTotalScore;
	}
	public int GetEventStageId()
	{
		return eventStageId;
	}
	public int GetEventRank()
	{
		return eventRank;
	}
	/// <summary>
	/// Returns the list itself, so changes made by the caller change this object's data.
	/// </summary>
	public List<int> GetEventHighScoreList()
	{
		return eventHighScoreList;
	}
	/// <summary>
	/// Returns the position of dungeonID in eventDungeonList, or -1 when it is absent. For example,
	/// a list of 101, 105, 107 gives 1 for 105.
	/// </summary>
	public int GetDungeonIndex (int dungeonID)
	{
		int index = 0;
		foreach (int id in eventDungeonList)
		{
			if (id == dungeonID)
			{
				return index;
			}
			++index;
		}

		return -1;
	}

	public int GetEventDungeonIdForOpenEffect()
	{
		return eventDungeonIdForOpenEffect;
	}

	/// <summary>
	/// Afterwards GetEventDungeonIdForOpenEffect returns 0 until the field is set again.
	/// </summary>
	public void ResetEventDungeonIdForOpenEffect()
	{
		eventDungeonIdForOpenEffect = 0;
	}

	public bool IsEventDungeonReleased()
	{
		// An eventId of 0 or below counts as no event.
		return eventId <= 0 ? false : true;
	}

	public bool IsEventWorldLocked()
	{
		// Answers from the first event world in the list. Any later event worlds are not looked
		// at.
		foreach(UserWorldData userWorld in userWorldDataList)
		{
			if(userWorld.IsEventDungeon == true)
			{
				return userWorld.IsLocked;
			}
		}

		// イベントのワールドが見つからない場合(未開放イベント)はとりあえずロック済み
		return true;
	}

	public bool IsClearSpecialBoss
	{
		get { return isClearSpecialBoss; }
		set { isClearSpecialBoss = value; }
	}
	
	public int eventDungeonIdForOpenEffect;
	public int eventTotalScore;
	public int eventStageId;
	public int eventRank;
	public int eventKnockdownRank;
	public List<int> eventHighScoreList;
	public List<int> eventDungeonList;
	public AssetData[] eventBossSubdueRewards;	// ものまね世界の殲滅クエストの報酬一覧
	public int		  eventBossSubdueNumber;	//累積殲滅数
	public int		  eventBossSubdueNumberForGetNextReward; //次の称号報酬を獲得するために必要な殲滅数
	public AssetData[] eventBossSubdueNextRewards;
	public bool IsEventMaintenance
	{
		get { return isEventMaintenance; }
		set { isEventMaintenance = value; }
	}
	private bool isEventMaintenance;
	public string MaintenanceString
	{
		get { return maintenanceString; }
		set { maintenanceString = value; }
	}
	private string maintenanceString;

	public EndlessDungeonFriendHistory[] endlessDungeonFriendHistory;
	public EndlessDungeonInfo[] endlessDungeonInfo;
	public int endlessDungeonMaxFloor;
	public int endlessDungeonRank;
	public int endlessDungeonWorldTopLayerNum;

	public int showWorld03TowerFlag;		// 0-通常、その他-フラグ

	public int worldWeekDungeonReal;		// デイリー更新フラグ

	public GuerrillaDungeonInfo[] guerrillaDungeonInfo;
    /// <summary>
    /// マルチパーティ、ダンジョン情報
    /// </summary>
    public MultiInfo multiInfo;
	/// <summary>
	/// Requires adventDungeonDatas to be assigned, since the constructor does not create it. A miss
	/// returns null.
	/// </summary>
	public UserDungeonData GetUserDungeonDataInAdventDungeonDatas(int id)
	{
		foreach(UserDungeonData data in adventDungeonDatas)
		{
			if(data.DungeonId == id)
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Turns a floor inside one endless dungeon into an overall floor number: with StartFloor 21,
	/// floor 3 gives 21 + 3 - 1 = 23. When no info matches, the floor is returned unchanged.
	/// </summary>
	public int ConvertTotalFloorNumForEndlessDungeon(int dungeonId, int floor)
	{
		foreach(EndlessDungeonInfo info in endlessDungeonInfo)
		{
			if(info.WorldDungeonId == dungeonId)
			{
				return floor + info.StartFloor - 1;
			}
		}

		return floor;
	}

	/// <summary>
	/// Treats the dungeon's Priority as a 1-based position, so Priority 1 gives index 0. An unknown
	/// id gives -1.
	/// </summary>
	public int ConvertEndlessDungeonIndexFromDungeonId(int dungeonId)
	{
		UserDungeonData userdata = GetUserDungeonData(dungeonId);
		if(userdata == null)
		{
			return -1;
		}

		return userdata.Priority - 1;
	}

	public bool IsShowWorld03TowerLockButton()
	{
		// Any positive flag shows the lock button. Zero and negative values hide it.
		return showWorld03TowerFlag > 0 ? true : false;
	}
	
	public bool IsShowProductionWorld03Tower()
	{
		// Returns true only while the client flag is unset and showWorld03TowerFlag is positive.
		// Once SetSeenProductionWorld03Tower has stored 1, it returns false.
		if( ClientDataMgr.CheckClientFlag( ClientDataMgr.DATA_ID.TUTORIAL_WORLD03_TOWER ) == false )
		{
			if( showWorld03TowerFlag > 0 )
			{
				return true;
			}
		}
		return false;
	}

	public void SetSeenProductionWorld03Tower()
	{
		// Sets the flag that IsShowProductionWorld03Tower checks, then calls SaveAll.
		ClientDataMgr.SetClientData( ClientDataMgr.DATA_ID.TUTORIAL_WORLD03_TOWER, 1 );
		ClientDataMgr.SaveAll();
	}

	/// <summary>
	/// Both ids must match. Returns the first such entry, or null.
	/// </summary>
	public GuerrillaDungeonInfo GetGuerrillaDungeonInfo(int dungeonId, int stageId)
	{
		for(int i = 0; i < guerrillaDungeonInfo.Length; i++)
		{
			if(guerrillaDungeonInfo[i].WorldDungeonId == dungeonId && guerrillaDungeonInfo[i].WorldStageId == stageId)
			{
				return guerrillaDungeonInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Looks up by guerrilla id alone and returns the first match, or null.
	/// </summary>
	public GuerrillaDungeonInfo GetGuerrillaDungeonInfo(int worldGurrillaId)
	{
		for(int i = 0; i < guerrillaDungeonInfo.Length; i++)
		{
			if(guerrillaDungeonInfo[i].WorldGuerrillaDungeonId == worldGurrillaId)
			{
				return guerrillaDungeonInfo[i];
			}
		}
		return null;
	}
}
