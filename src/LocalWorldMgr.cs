using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalWorldMgr
{
	/// <summary>
	/// Each level is stored under two PlayerPrefs keys: an item count and one string holding every
	/// item's data joined by SaveDataMgr.s_cSepObj. LoadData checks the two against each other.
	/// </summary>
	public const string KEY_WORLD_DATA_SIZE		= "ld_WorldDataSize";
	public const string KEY_WORLD_DATA_ARRAY	= "ld_WorldDataArray";
	public const string KEY_AREA_DATA_SIZE		= "ld_AreaDataSize";
	public const string KEY_AREA_DATA_ARRAY		= "ld_AreaDataArray";
	public const string KEY_STAGE_DATA_SIZE		= "ld_StageDataSize";
	public const string KEY_STAGE_DATA_ARRAY	= "ld_StageDataArray";
	public const string KEY_DUNGEON_DATA_SIZE	= "ld_DungeonDataSize";
	public const string KEY_DUNGEON_DATA_ARRAY	= "ld_DungeonDataArray";

	/// <summary>
	/// One status entry per master record of its level, in master-list order after Construct. Each
	/// entry has a target id and the id of the item that must be cleared before it opens, with 0
	/// meaning no prerequisite.
	/// </summary>
	List<LocalWorldItemStatus>	m_oListWorldStatus;
	List<LocalWorldItemStatus>	m_oListAreaStatus;
	List<LocalWorldItemStatus>	m_oListStageStatus;
	List<LocalWorldItemStatus>	m_oListDungeonStatus;

	public LocalWorldMgr()
	{
		m_oListWorldStatus		= new List<LocalWorldItemStatus>();
		m_oListAreaStatus		= new List<LocalWorldItemStatus>();
		m_oListStageStatus		= new List<LocalWorldItemStatus>();
		m_oListDungeonStatus	= new List<LocalWorldItemStatus>();
	}
	
	/// <summary>
	/// Writes the four lists in a fixed order: world, area, stage, dungeon. Each list follows the
	/// same steps: join the entries, store the count, store the string. Every call returns true.
	/// </summary>
	public bool SaveData()
	{
		int			nCount;
		string		strData = string.Empty;

		nCount = m_oListWorldStatus.Count;
		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			// Repeated string concatenation builds a new string for each entry, so the cost grows
			// with the square of the list length.
			strData += it.GetDataString() + SaveDataMgr.s_cSepObj;
		}
		// Each entry is followed by a separator, so removing the last character drops the trailing
		// one. This holds while s_cSepObj is a single character. For example, two entries "a" and
		// "b" with separator "," give "a,b,", which is trimmed to "a,b".
		if (strData.Length > 0) {
			strData = strData.Substring(0, strData.Length-1);
		}
		PlayerPrefs.SetInt(KEY_WORLD_DATA_SIZE, nCount);
		PlayerPrefs.SetString(KEY_WORLD_DATA_ARRAY, strData);

		strData = string.Empty;
		nCount = m_oListAreaStatus.Count;
		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			strData += it.GetDataString() + SaveDataMgr.s_cSepObj;
		}
		if (strData.Length > 0) {
			strData = strData.Substring(0, strData.Length-1);
		}
		PlayerPrefs.SetInt(KEY_AREA_DATA_SIZE, nCount);
		PlayerPrefs.SetString(KEY_AREA_DATA_ARRAY, strData);

		strData = string.Empty;
		nCount = m_oListStageStatus.Count;
		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			strData += it.GetDataString() + SaveDataMgr.s_cSepObj;
		}
		if (strData.Length > 0) {
			strData = strData.Substring(0, strData.Length-1);
		}
		PlayerPrefs.SetInt(KEY_STAGE_DATA_SIZE, nCount);
		PlayerPrefs.SetString(KEY_STAGE_DATA_ARRAY, strData);

		strData = string.Empty;
		nCount = m_oListDungeonStatus.Count;
		foreach (LocalWorldItemStatus it in m_oListDungeonStatus) {
			strData += it.GetDataString() + SaveDataMgr.s_cSepObj;
		}
		if (strData.Length > 0) {
			strData = strData.Substring(0, strData.Length-1);
		}
		PlayerPrefs.SetInt(KEY_DUNGEON_DATA_SIZE, nCount);
		PlayerPrefs.SetString(KEY_DUNGEON_DATA_ARRAY, strData);
		return true;
	}
	
	/// <summary>
	/// Restores the four lists from PlayerPrefs. It returns false before touching any list if even
	/// one of the eight keys is missing. It also returns false when a stored count disagrees with
	/// the number of split pieces, or when an entry fails to parse. After a failure, lists loaded
	/// earlier keep their restored contents and the list being loaded stays partly filled.
	/// </summary>
	public bool LoadData()
	{
		string[]	strAry;
		int			nCount;
		string		strData;

		if (!PlayerPrefs.HasKey(KEY_WORLD_DATA_ARRAY))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_WORLD_DATA_SIZE))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_AREA_DATA_ARRAY))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_AREA_DATA_SIZE))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_STAGE_DATA_ARRAY))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_STAGE_DATA_SIZE))		{ return false; }
		if (!PlayerPrefs.HasKey(KEY_DUNGEON_DATA_ARRAY))	{ return false; }
		if (!PlayerPrefs.HasKey(KEY_DUNGEON_DATA_SIZE))		{ return false; }

		m_oListWorldStatus.Clear();
		nCount  = PlayerPrefs.GetInt(KEY_WORLD_DATA_SIZE);
		strData	= PlayerPrefs.GetString(KEY_WORLD_DATA_ARRAY);
		// Splitting on every character of s_cSepObj reverses the join in SaveData. The piece count
		// must equal the stored size exactly, otherwise the whole load is rejected.
		strAry = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
		if (nCount != strAry.Length) {
			Debug.Log("% DATA SIZE UNMATCH:WORLD_ARRAY");
			return false;
		}
		for (int ii=0; ii<nCount; ii++) {
			// The constructor's two ids are only a starting state. LoadDataString then fills the
			// entry from the stored piece, and a false return from it aborts the load.
			LocalWorldItemStatus	itStatus = new LocalWorldItemStatus(1, 1);
			if (!itStatus.LoadDataString(strAry[ii])) { return false; }
			m_oListWorldStatus.Add(itStatus);
		}

		m_oListAreaStatus.Clear();
		nCount  = PlayerPrefs.GetInt(KEY_AREA_DATA_SIZE);
		strData	= PlayerPrefs.GetString(KEY_AREA_DATA_ARRAY);
		strAry = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
		if (nCount != strAry.Length) {
			Debug.Log("% DATA SIZE UNMATCH:AREA_ARRAY");
			return false;
		}
		for (int ii=0; ii<nCount; ii++) {
			LocalWorldItemStatus	itStatus = new LocalWorldItemStatus(1, 1);
			if (!itStatus.LoadDataString(strAry[ii])) { return false; }
			m_oListAreaStatus.Add(itStatus);
		}

		m_oListStageStatus.Clear();
		nCount  = PlayerPrefs.GetInt(KEY_STAGE_DATA_SIZE);
		strData	= PlayerPrefs.GetString(KEY_STAGE_DATA_ARRAY);
		strAry = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
		if (nCount != strAry.Length) {
			Debug.Log("% DATA SIZE UNMATCH:STAGE_ARRAY");
			return false;
		}
		for (int ii=0; ii<nCount; ii++) {
			LocalWorldItemStatus	itStatus = new LocalWorldItemStatus(1, 1);
			if (!itStatus.LoadDataString(strAry[ii])) { return false; }
			m_oListStageStatus.Add(itStatus);
		}

		m_oListDungeonStatus.Clear();
		nCount  = PlayerPrefs.GetInt(KEY_DUNGEON_DATA_SIZE);
		strData	= PlayerPrefs.GetString(KEY_DUNGEON_DATA_ARRAY);
		strAry = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
		if (nCount != strAry.Length) {
			Debug.Log("% DATA SIZE UNMATCH:DUNGEON_ARRAY");
			return false;
		}
		for (int ii=0; ii<nCount; ii++) {
			LocalWorldItemStatus	itStatus = new LocalWorldItemStatus(1, 1);
			if (!itStatus.LoadDataString(strAry[ii])) { return false; }
			m_oListDungeonStatus.Add(itStatus);
		}
		return true;
	}

	public void Update(float deltaTime)
	{
		// Nothing
	}
	
	/// <summary>
	/// Builds fresh status lists from master data, discarding any loaded progress. The order
	/// matters: UnlockWorldAll opens everything before FixStatusAll runs, so the open passes skip
	/// those items. The clear passes still run and mark as clear any group whose members are all
	/// clear. The returned clear type is discarded here.
	/// </summary>
	public void Construct()
	{
		ConstructWorldStatus();
		ConstructAreaStatus();
		ConstructStageStatus();
		ConstructDungeonStatus();

		if (APIAgent.Instance.IsUnlockWorldAll) {
			UnlockWorldAll();
		}
		FixStatusAll();
	}

	/// <summary>
	/// Each world gets one status, keyed by WorldID, whose prerequisite is PrerequisiteWorldID. The
	/// three Construct methods that follow do the same for areas, stages and dungeons using each
	/// level's own id pair.
	/// </summary>
	void ConstructWorldStatus()
	{
		List<WorldMasterData>	worldMasterDataList = masterDataManager.Instance.worldMasterDataList;
		m_oListWorldStatus.Clear();
		foreach (WorldMasterData it in worldMasterDataList) {
			LocalWorldItemStatus itStatus = new LocalWorldItemStatus(it.WorldID, it.PrerequisiteWorldID);
			m_oListWorldStatus.Add(itStatus);
		}
	}
	
	void ConstructAreaStatus()
	{
		List<WorldAreaMasterData>	worldAreaMasterDataList = masterDataManager.Instance.worldAreaMasterDataList;
		m_oListAreaStatus.Clear();
		foreach (WorldAreaMasterData it in worldAreaMasterDataList) {
			LocalWorldItemStatus itStatus = new LocalWorldItemStatus(it.WorldAreaID, it.PrerequisiteAreaID);
			m_oListAreaStatus.Add(itStatus);
		}
	}

	void ConstructStageStatus()
	{
		List<WorldStageMasterData>	worldStageMasterDataList = masterDataManager.Instance.worldStageMasterDataList;
		m_oListStageStatus.Clear();
		foreach (WorldStageMasterData it in worldStageMasterDataList) {
			LocalWorldItemStatus itStatus = new LocalWorldItemStatus(it.WorldStageID, it.PrerequisiteStageID);
			m_oListStageStatus.Add(itStatus);
		}
	}

	void ConstructDungeonStatus()
	{
		List<WorldDungeonMasterData>	worldDungeonMasterDataList = masterDataManager.Instance.worldDungeonMasterDataList;
		m_oListDungeonStatus.Clear();
		foreach (WorldDungeonMasterData it in worldDungeonMasterDataList) {
			LocalWorldItemStatus itStatus = new LocalWorldItemStatus(it.WorldDungeonID, it.PrerequisiteDungeonID);
			m_oListDungeonStatus.Add(itStatus);
		}
	}

	/// <summary>
	/// Refreshes the shared WorldQuestData in masterDataManager. It creates a new world list,
	/// overlays the local lock, new and clear flags, then sets today's daily dungeon type and the
	/// event id held by APIAgent.
	/// </summary>
	public void SetUserWorldDataForUserMaster() 
	{
		WorldQuestData	worldQuestData = masterDataManager.Instance.worldQuestData;
		worldQuestData.userWorldDataList	= CreateUserWorldDataList();
		UpdateUserWorldDataList(worldQuestData.userWorldDataList);
		worldQuestData.dailyDungeonType		= CheckDailyDungeonType();
		worldQuestData.eventId				= APIAgent.Instance.EventId;
	}

	/// <summary>
	/// Linear scan that returns the first entry whose target id matches, or null when none does.
	/// The next three search methods follow the same rule for their own lists.
	/// </summary>
	LocalWorldItemStatus SearchWorldStatus(int id)
	{
		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			if (it.m_nTargetId == id) {
				return it;
			}
		}
		return null;
	}

	LocalWorldItemStatus SearchAreaStatus(int id)
	{
		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			if (it.m_nTargetId == id) {
				return it;
			}
		}
		return null;
	}

	LocalWorldItemStatus SearchStageStatus(int id)
	{
		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			if (it.m_nTargetId == id) {
				return it;
			}
		}
		return null;
	}

	LocalWorldItemStatus SearchDungeonStatus(int id)
	{
		foreach (LocalWorldItemStatus it in m_oListDungeonStatus) {
			if (it.m_nTargetId == id) {
				return it;
			}
		}
		return null;
	}

	/// <summary>
	/// Records one finished battle and reports the highest kind of clear it caused. Every call
	/// turns off the dungeon's new flag. A result of exactly 1 also sets the dungeon to CLEAR and
	/// passes the score to UpdateScore. FixStatusAll then cascades the change upward, and its clear
	/// type replaces the dungeon one when it is greater in the enum's order.
	/// </summary>
	public DungeonResultData._QUEST_CLEAR_TYPE SetBattleResult(int dungeonId, int result, int score)
	{
		DungeonResultData._QUEST_CLEAR_TYPE		retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE;

		LocalWorldItemStatus	dungeonStatus	= SearchDungeonStatus(dungeonId);
		dungeonStatus.SetNewOff();

		if (1 == result) {
			// The dungeon clear type is reported only when SetStatus returns true. The score
			// update runs either way once the result is 1.
			if (dungeonStatus.SetStatus(LocalWorldItemStatus.STATUS.CLEAR)) {
				retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_DUNGEON;
			}
			dungeonStatus.UpdateScore(score);
	
		}

		DungeonResultData._QUEST_CLEAR_TYPE		clearType = FixStatusAll();
		if (clearType > retClear) { retClear = clearType; }
		return retClear;
	}

	/// <summary>
	/// Runs ten ordered passes. First it opens dungeons, then for stages, areas and worlds in turn
	/// it marks items clear, sets their new flag and opens them. Because each level's clear pass
	/// runs before its open pass, clearing the last dungeon of a stage can open the next stage
	/// within the same call. Each clear pass overwrites retClear, and the passes go up from stage
	/// to world, so the value returned is the highest level that became clear during this call.
	/// Items that were already clear are skipped and never raise it.
	/// </summary>
	DungeonResultData._QUEST_CLEAR_TYPE FixStatusAll()
	{
		DungeonResultData._QUEST_CLEAR_TYPE		retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE;

		List<WorldDungeonMasterData>	worldDungeonMasterDataList	= masterDataManager.Instance.worldDungeonMasterDataList;
		List<WorldStageMasterData>		worldStageMasterDataList	= masterDataManager.Instance.worldStageMasterDataList;
		List<WorldAreaMasterData>		worldAreaMasterDataList		= masterDataManager.Instance.worldAreaMasterDataList;

		foreach (LocalWorldItemStatus it in m_oListDungeonStatus) {
			if (it.IsOpen()) { continue; }
			// A prerequisite id of 0 means the item opens unconditionally. Otherwise it opens only
			// once the prerequisite item in the same list is clear.
			if (it.m_nReqTargetId == 0) {
				it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
			} else {
				LocalWorldItemStatus	itStatus = SearchDungeonStatus(it.m_nReqTargetId);
				if (itStatus.IsClear()) {
					it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
				}
			}
		}

		// A stage becomes clear when every dungeon whose master record points at it is clear. The
		// flag starts true, so a stage with no dungeons in master data is marked clear at once.
		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			if (it.IsClear()) { continue; }
			bool	bClear	= true;
			foreach (WorldDungeonMasterData itDungeon in worldDungeonMasterDataList) {
				if (itDungeon.WorldStageID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchDungeonStatus(itDungeon.WorldDungeonID);
					if (!itStatus.IsClear()) {
						bClear = false;
						break;
					}
				}
			}
			if (bClear) {
				it.SetStatus(LocalWorldItemStatus.STATUS.CLEAR);
				it.SetNewOff();
				retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_STAGE;
			}
		}

		// An uncleared stage is shown as new when any of its dungeons is new; otherwise its new
		// flag is turned off. Cleared stages keep the flag that SetNewOff gave them in the
		// previous pass.
		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			if (it.IsClear()) { continue; }
			bool	bNew	= false;
			foreach (WorldDungeonMasterData itDungeon in worldDungeonMasterDataList) {
				if (itDungeon.WorldStageID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchDungeonStatus(itDungeon.WorldDungeonID);
					if (itStatus.IsNew()) {
						bNew = true;
						break;
					}
				}
			}
			if (bNew) {
				it.SetNew();
			} else {
				it.SetNewOff();
			}
		}

		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			if (it.IsOpen()) { continue; }
			if (it.m_nReqTargetId == 0) {
				it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
			} else {
				LocalWorldItemStatus	itStatus = SearchStageStatus(it.m_nReqTargetId);
				if (itStatus.IsClear()) {
					it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
				}
			}
		}

		// The area passes repeat the stage logic one level up. Areas clear from their stages
		// through WorldAreaID, then their new flag and open state are worked out.
		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			if (it.IsClear()) { continue; }
			bool	bClear	= true;
			foreach (WorldStageMasterData itStage in worldStageMasterDataList) {
				if (itStage.WorldAreaID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchStageStatus(itStage.WorldStageID);
					if (!itStatus.IsClear()) {
						bClear = false;
						break;
					}
				}
			}
			if (bClear) {
				it.SetStatus(LocalWorldItemStatus.STATUS.CLEAR);
				it.SetNewOff();
				retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_AREA;
			}
		}

		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			if (it.IsClear()) { continue; }
			bool	bNew	= false;
			foreach (WorldStageMasterData itStage in worldStageMasterDataList) {
				if (itStage.WorldAreaID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchStageStatus(itStage.WorldStageID);
					if (itStatus.IsNew()) {
						bNew = true;
						break;
					}
				}
			}
			if (bNew) {
				it.SetNew();
			} else {
				it.SetNewOff();
			}
		}

		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			if (it.IsOpen()) { continue; }
			if (it.m_nReqTargetId == 0) {
				it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
			} else {
				LocalWorldItemStatus	itStatus = SearchAreaStatus(it.m_nReqTargetId);
				if (itStatus.IsClear()) {
					it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
				}
			}
		}

		// Worlds clear from their areas. Unlike the stage and area passes, this clear pass does
		// not turn off the world's new flag.
		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			if (it.IsClear()) { continue; }
			bool	bClear	= true;
			foreach (WorldAreaMasterData itArea in worldAreaMasterDataList) {
				if (itArea.WorldID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchAreaStatus(itArea.WorldAreaID);
					if (!itStatus.IsClear()) {
						bClear = false;
						break;
					}
				}
			}
			if (bClear) {
				it.SetStatus(LocalWorldItemStatus.STATUS.CLEAR);
				retClear = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD;
			}
		}

		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			if (it.IsClear()) { continue; }
			bool	bNew	= false;
			foreach (WorldAreaMasterData itArea in worldAreaMasterDataList) {
				if (itArea.WorldID == it.m_nTargetId) {
					LocalWorldItemStatus	itStatus	= SearchAreaStatus(itArea.WorldAreaID);
					if (itStatus.IsNew()) {
						bNew = true;
						break;
					}
				}
			}
			if (bNew) {
				it.SetNew();
			} else {
				it.SetNewOff();
			}
		}

		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			if (it.IsOpen()) { continue; }
			if (it.m_nReqTargetId == 0) {
				it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
			} else {
				LocalWorldItemStatus	itStatus = SearchWorldStatus(it.m_nReqTargetId);
				if (itStatus.IsClear()) {
					it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
				}
			}
		}
		return retClear;
	}

	/// <summary>
	/// Forces OPEN on every item at all four levels regardless of prerequisites. Construct calls it
	/// only when APIAgent reports IsUnlockWorldAll.
	/// </summary>
	void UnlockWorldAll()
	{
		foreach (LocalWorldItemStatus it in m_oListWorldStatus) {
			it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
		}
		foreach (LocalWorldItemStatus it in m_oListAreaStatus) {
			it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
		}
		foreach (LocalWorldItemStatus it in m_oListStageStatus) {
			it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
		}
		foreach (LocalWorldItemStatus it in m_oListDungeonStatus) {
			it.SetStatus(LocalWorldItemStatus.STATUS.OPEN);
		}
	}

	/// <summary>
	/// Creates one UserWorldData per world master record by passing that record to the
	/// UserWorldData constructor. This method adds no areas, stages or dungeons itself.
	/// </summary>
	public List<UserWorldData> CreateUserWorldDataList()
	{
		List<UserWorldData> worldList = new List<UserWorldData>();

		List<WorldMasterData>		worldMasterDataList			= masterDataManager.Instance.worldMasterDataList;
		foreach (WorldMasterData itWorld in worldMasterDataList) {
			UserWorldData	userWorldData	= new UserWorldData(itWorld);
			worldList.Add(userWorldData);
		}

		return worldList;
	}

	/// <summary>
	/// Builds a full world tree for one world id by nested scans of the area, stage and dungeon
	/// master lists, matching each child by its parent id. Each dungeon also receives its stage's
	/// Priority. Children keep the order of the master lists.
	/// </summary>
	public UserWorldData CreateUserWorldData(int worldId)
	{
		WorldMasterData				worldMasterData				= masterDataManager.Instance.getWorldMasterData(worldId);
		List<WorldAreaMasterData>	worldAreaMasterDataList		= masterDataManager.Instance.worldAreaMasterDataList;
		List<WorldStageMasterData>	worldStageMasterDataList	= masterDataManager.Instance.worldStageMasterDataList;
		List<WorldDungeonMasterData>	worldDungeonMasterDataList	= masterDataManager.Instance.worldDungeonMasterDataList;

		UserWorldData	userWorldData	= new UserWorldData(worldMasterData);

		foreach (WorldAreaMasterData itData in worldAreaMasterDataList) {
			if (worldMasterData.WorldID == itData.WorldID) {
				UserAreaData	userAreaData	= new UserAreaData(itData);
				userWorldData.AreaDataList.Add(userAreaData);

				foreach (WorldStageMasterData itStage in worldStageMasterDataList) {
					if (itData.WorldAreaID == itStage.WorldAreaID) {
						UserStageData	userStageData	= new UserStageData(itStage);
						userAreaData.StageDataList.Add(userStageData);

						foreach (WorldDungeonMasterData itDungeon in worldDungeonMasterDataList) {
							if (itStage.WorldStageID == itDungeon.WorldStageID) {
								UserDungeonData	userDungeonData	= new UserDungeonData(itDungeon, itStage.Priority);
								userStageData.DungeonDataList.Add(userDungeonData);
							}
						}
					}
				}
			}
		}

		return userWorldData;
	}

	/// <summary>
	/// Uses the type held by APIAgent when its integer value is between 0 and 6. Otherwise it casts
	/// today's DayOfWeek from the local clock. Sunday returns the same value as Saturday (6), so
	/// both days share one type. For example, a Wednesday gives 3.
	/// </summary>
	public WorldQuestData.DAILY_DUNGEON_TYPE CheckDailyDungeonType()
	{
		if(((int)APIAgent.Instance.DailyDungeonType >= 0) && ((int)APIAgent.Instance.DailyDungeonType <= 6))
		{
			return APIAgent.Instance.DailyDungeonType;
		}
		DateTime dt = DateTime.Now;
		if (dt.DayOfWeek == DayOfWeek.Sunday) {
			return (WorldQuestData.DAILY_DUNGEON_TYPE)DayOfWeek.Saturday;
		}
		return (WorldQuestData.DAILY_DUNGEON_TYPE)dt.DayOfWeek;
	}

	/// <summary>
	/// Accepts the APIAgent event type only when its value is from 1 to 5. Any other value, 0
	/// included, falls back to FIRE.
	/// </summary>
	public WorldQuestData.EVENT_DUNGEON_TYPE CheckEventDungeonType()
	{
		if(((int)APIAgent.Instance.EventDungeonType > 0) && ((int)APIAgent.Instance.EventDungeonType < 6)) {
			return APIAgent.Instance.EventDungeonType;
		}
		return WorldQuestData.EVENT_DUNGEON_TYPE.FIRE;
	}

	/// <summary>
	/// Always reports 13 of 17, with no link to stored progress.
	/// </summary>
	public StarCollectionData CreateStarCollectionData()
	{
		StarCollectionData starCollection = new StarCollectionData();
		starCollection.TotalNum = 17;
		starCollection.NeedNum = 13;
		return starCollection;
	}

	/// <summary>
	/// Walks the world, area, stage and dungeon tree and copies lock, new and clear flags from the
	/// matching status entries. Every id in the tree must have a status entry, since the search
	/// result is used without a null check.
	/// </summary>
	public void UpdateUserWorldDataList(List<UserWorldData> worldList)
	{
		LocalWorldItemStatus	itStatus;
		LocalMonsterMgr			localMonsterMgr	= APIAgent.Instance.GetLocalMonsterMgr();

		// When the random event lock applies, Random.Range with integer bounds picks 1, 2 or 3.
		// Within each stage of the event world, dungeons at that position or later are forced to
		// be locked. For example, a pick of 2 leaves positions 0 and 1 as their status says and
		// locks the rest.
		int				indexLockedDungeon = -1;
		if ((APIAgent.Instance.IsLockedEventDungeonRandom) && (!APIAgent.Instance.IsOnline) ) {
			indexLockedDungeon = UnityEngine.Random.Range(1, 4);
			Debug.Log("indexLockedDungeon : " + indexLockedDungeon);
		}

		foreach (UserWorldData itWorld in worldList) {
			itStatus			= SearchWorldStatus(itWorld.WorldId);
			itWorld.IsLocked	= itStatus.IsLocked();
			itWorld.IsNew		= itStatus.IsNew();
			itWorld.IsClear		= itStatus.IsClear();

			foreach (UserAreaData itArea in itWorld.AreaDataList) {
				itStatus			= SearchAreaStatus(itArea.AreaId);
				itArea.IsLocked		= itStatus.IsLocked();
				itArea.IsNew		= itStatus.IsNew();
				itArea.IsClear		= itStatus.IsClear();

				foreach (UserStageData itStage in itArea.StageDataList) {
					itStatus			= SearchStageStatus(itStage.StageId);
					itStage.IsLocked	= itStatus.IsLocked();
					itStage.IsNew		= itStatus.IsNew();
					itStage.IsClear		= itStatus.IsClear();

					// dungeonIdx counts from zero for each stage, so the forced lock applies per
					// stage rather than across the world.
					int		dungeonIdx = 0;
					foreach (UserDungeonData itDungeon in itStage.DungeonDataList) {
						itStatus = SearchDungeonStatus(itDungeon.DungeonId);
						itDungeon.IsLocked	= itStatus.IsLocked();
						itDungeon.IsNew		= itStatus.IsNew();
						itDungeon.IsClear	= itStatus.IsClear();

						// Force locked at offline only
						if ( (APIAgent.Instance.IsLockedEventDungeonRandom) && (!APIAgent.Instance.IsOnline) ) {
							if ( (itWorld.WorldId == APIAccessForWorld.getEventDungeonWorldId()) && (dungeonIdx >= indexLockedDungeon)) {
								itDungeon.IsLocked = true;
							}
						}

						// Cleared dungeons get a random overall rank from 1 to 999 and the stored
						// high score as their star count. Uncleared ones get 0 for both.
						if (itStatus.IsClear()) {
							itDungeon.RankAll	   = UnityEngine.Random.Range(1, 1000);
							itDungeon.HighStarNum  = itStatus.m_nHighScore;
						} else {
							itDungeon.RankAll	   = 0;
							itDungeon.HighStarNum  = 0;
						}

						dungeonIdx++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the daily dungeon part of questData. It uses the first world flagged IsDailyDungeon,
	/// that world's first area, and the stage whose type matches today's daily type. It returns
	/// early and changes nothing if any of these is missing. Otherwise it sets the daily dungeon
	/// ids and timing, then rebuilds dungeonEvolutionMaterials for both the daily stage and the
	/// stage of type 9.
	/// </summary>
	public void UpdateWorldQuestDataListForDailyDungeon(WorldQuestData questData)
	{
		WorldQuestData.DAILY_DUNGEON_TYPE			todayDailyDungeonType = CheckDailyDungeonType();

		// Search for Daily Session
		UserWorldData	dailyWorld = null;
		foreach (UserWorldData itWorld in questData.userWorldDataList) {
			if (itWorld.IsDailyDungeon) {
				dailyWorld = itWorld;
				break;
			}
		}
		if (dailyWorld == null) { return; }
		UserAreaData	dailyArea = dailyWorld.getAreaDataAt(0);
		if (dailyArea == null) { return; }

		WorldStageMasterData.STAGE_TYPE		targetStageType = WorldStageMasterData.STAGE_TYPE.NONE;
		// A day type with no case leaves targetStageType as NONE, and then dailyStage is found
		// only if a stage has that type.
		switch (todayDailyDungeonType) {
		case WorldQuestData.DAILY_DUNGEON_TYPE.MONDAY:		targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_MONDAY;				break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.TUESDAY:		targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_TUESDAY;			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.WEDNESDAY:	targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_WEDNESDAY;			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.THURSDAY:	targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_THURSDAY;			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.FRIDAY:		targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_FRIDAY;				break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.SATURDAY_SUNDAY:	targetStageType = WorldStageMasterData.STAGE_TYPE.DAILY_SATURDAY_SUNDAY;	break;
		}
		UserStageData	dailyStage = null;
		UserStageData	advenStage = null;
		// The loop does not break, so when several stages match, the last one wins for both
		// dailyStage and advenStage.
		foreach (UserStageData itStage in dailyArea.StageDataList) {
			WorldStageMasterData	stageMst = masterDataManager.Instance.getWorldStageMasterData(itStage.StageId);
			if (stageMst.Type == (int)targetStageType) {
				dailyStage = itStage;
			}else if (stageMst.Type == 9) {
				advenStage = itStage;
			}
		}
		if (dailyStage == null) { return; }

		// Make Data
		int	count = 0;
		foreach (UserDungeonData itDungeon in dailyStage.DungeonDataList) {
			WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
			if (dungeonMst.Type == 3) { count ++; }
		}
		int index = 0;
		int[]	dungeonIds = new int[count];
		foreach (UserDungeonData itDungeon in dailyStage.DungeonDataList) {
			WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
			if (dungeonMst.Type == 3) { dungeonIds[index++] = itDungeon.DungeonId; }
		}
		// The response object is filled as the server would send it, then applies the daily
		// dungeon ids to the user world list itself.
		response_WORLD_GET_DAILY_DUNGEON_INFO		resp = new response_WORLD_GET_DAILY_DUNGEON_INFO();
		resp.worldWeekDungeon	= (int)todayDailyDungeonType;
		resp.remainingTime		= 999;
		resp.normalDungeon		= dungeonIds;
		resp.UpdateUserWorldDataListForDailyDungeon(questData.userWorldDataList);

		questData.dailyDungeonType			= (WorldQuestData.DAILY_DUNGEON_TYPE)resp.worldWeekDungeon;
		questData.remainingTime				= resp.remainingTime;
		// Time.time is stored with the remaining time, so the countdown can later be measured from
		// the moment it was set.
		questData.remainingTimeGetTime		= Time.time;

		// Make DungeonEnvolutionMaterial
		int				advenCount	= 0;
		int[]			advenDungeonIds;
		// Only dungeons of master type 5 or 6 in the type 9 stage are counted. Without such a
		// stage, an empty array keeps the length sum below valid.
		if (advenStage != null) {
			foreach (UserDungeonData itDungeon in advenStage.DungeonDataList) {
				WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
				if (	(dungeonMst.Type == 5)
					||	(dungeonMst.Type == 6)			) { advenCount ++; }
			}
			index = 0;
			advenDungeonIds = new int[advenCount];
			foreach (UserDungeonData itDungeon in advenStage.DungeonDataList) {
				WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
				if (	(dungeonMst.Type == 5)
					||	(dungeonMst.Type == 6)			) { advenDungeonIds[index++] = itDungeon.DungeonId; }
			}
		} else {
			advenDungeonIds = new int[0];
		}

		// The materials array holds the daily entries first and the entries from the type 9 stage
		// after them, and evolMatIdx runs across both loops.
		int				evolMatCount = dungeonIds.Length + advenDungeonIds.Length;
		DungeonEvolutionMaterial[]		evolMats = new DungeonEvolutionMaterial[evolMatCount];
		int evolMatIdx = 0;
		for (int ii=0; ii<dungeonIds.Length; ii++) {
			DungeonEvolutionMaterial			evolMat = new DungeonEvolutionMaterial();
			evolMat.DungeonId				= dungeonIds[ii];
			evolMat.MaterialMonsterIds		= new int[5];
			// Four of the five ids shift with the dungeon's position. For example, ii = 1 gives
			// 258, 263, 268, 252 and the fixed 248.
			evolMat.MaterialMonsterIds[0]	= 257 + ii;
			evolMat.MaterialMonsterIds[1]	= 262 + ii;
			evolMat.MaterialMonsterIds[2]	= 267 + ii;
			evolMat.MaterialMonsterIds[3]	= 251 + ii;
			evolMat.MaterialMonsterIds[4]	= 248;
			evolMats[evolMatIdx++] = evolMat;
		}

		// The first material id is 565 plus the table entry at Priority minus 1, so Priority must
		// be from 1 to 6. For example, Priority 3 reads convTbl[2] = 5 and gives 570. Type 6 and
		// the other type differ only in the last two ids.
		int[]	convTbl = { 6, 2, 5, 3, 1, 0 };
		for (int ii=0; ii<advenDungeonIds.Length; ii++) {
			DungeonEvolutionMaterial	evolMat = new DungeonEvolutionMaterial();
			evolMat.DungeonId				= advenDungeonIds[ii];
			WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(advenDungeonIds[ii]);
			if (dungeonMst.Type == 6) {
				evolMat.MaterialMonsterIds		= new int[3];
				evolMat.MaterialMonsterIds[0]	= 565 + convTbl[dungeonMst.Priority - 1];
				evolMat.MaterialMonsterIds[1]	= 255;
				evolMat.MaterialMonsterIds[2]	= 250;
			} else {
				evolMat.MaterialMonsterIds		= new int[3];
				evolMat.MaterialMonsterIds[0]	= 565 + convTbl[dungeonMst.Priority - 1];
				evolMat.MaterialMonsterIds[1]	= 256;
				evolMat.MaterialMonsterIds[2]	= 249;
			}
			evolMats[evolMatIdx++] = evolMat;
		}

		questData.dungeonEvolutionMaterials	= evolMats;
	}

	/// <summary>
	/// Fills the event dungeon part of questData from the first world flagged IsEventDungeon, its
	/// first area, and the first stage whose type matches the current event type. If any of these
	/// is missing it returns without changes. Rank, score and event id are set to fixed values, and
	/// the evolution materials are rebuilt for the event dungeons only.
	/// </summary>
	public void UpdateWorldQuestDataListForEventDungeon(WorldQuestData questData)
	{
		WorldQuestData.EVENT_DUNGEON_TYPE		todayEventDungeonType = CheckEventDungeonType();

		// Search for Event Session
		UserWorldData	eventWorld = null;
		foreach (UserWorldData itWorld in questData.userWorldDataList) {
			if (itWorld.IsEventDungeon) {
				eventWorld = itWorld;
				break;
			}
		}
		if (eventWorld == null) { return; }
		UserAreaData	eventArea = eventWorld.getAreaDataAt(0);
		if (eventArea == null) { return; }

		WorldStageMasterData.STAGE_TYPE		targetStageType = WorldStageMasterData.STAGE_TYPE.NONE;
		switch (todayEventDungeonType) {
		case WorldQuestData.EVENT_DUNGEON_TYPE.FIRE:	targetStageType = WorldStageMasterData.STAGE_TYPE.EVENT_FIRE;		break;
		case WorldQuestData.EVENT_DUNGEON_TYPE.WATER:	targetStageType = WorldStageMasterData.STAGE_TYPE.EVENT_WATER;		break;
		case WorldQuestData.EVENT_DUNGEON_TYPE.THUNDER:	targetStageType = WorldStageMasterData.STAGE_TYPE.EVENT_THUNDER;	break;
		case WorldQuestData.EVENT_DUNGEON_TYPE.DARK:	targetStageType = WorldStageMasterData.STAGE_TYPE.EVENT_DARK;		break;
		case WorldQuestData.EVENT_DUNGEON_TYPE.LIGHT:	targetStageType = WorldStageMasterData.STAGE_TYPE.EVENT_LIGHT;		break;
		}
		Debug.Log("target = " + targetStageType);
		UserStageData	eventStage = null;
		foreach (UserStageData itStage in eventArea.StageDataList) {
			WorldStageMasterData	stageMst = masterDataManager.Instance.getWorldStageMasterData(itStage.StageId);
			if (stageMst.Type == (int)targetStageType) {
				eventStage = itStage;
				break;
			}
		}
		if (eventStage == null) { return; }

		// Make Data
		int	count = 0;
		// Only dungeons of master type 7 are collected, using the same count-then-fill passes as
		// the daily version.
		foreach (UserDungeonData itDungeon in eventStage.DungeonDataList) {
			WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
			if (dungeonMst.Type == 7) { count ++; }
		}
		int index = 0;
		int[]	dungeonIds = new int[count];
		foreach (UserDungeonData itDungeon in eventStage.DungeonDataList) {
			WorldDungeonMasterData		dungeonMst = masterDataManager.Instance.getWorldDungeonMasterData(itDungeon.DungeonId);
			if (dungeonMst.Type == 7) { dungeonIds[index++] = itDungeon.DungeonId; }
		}
		response_WORLD_GET_EVENT_DUNGEON_INFO	resp = new response_WORLD_GET_EVENT_DUNGEON_INFO();
		resp.SetupDungeonRecord(eventStage.StageId, 9999, 999999, 9999, 9999, dungeonIds);
		questData.eventRank				= 9999;
		questData.eventKnockdownRank	= 9999;
		questData.eventTotalScore		= 999999;

		questData.eventDungeonList		= new List<int>();
		foreach (var id in dungeonIds) {
			questData.eventDungeonList.Add(id);
		}

		// This appends five entries to whatever eventHighScoreList already holds rather than
		// replacing it.
		for (int ii=0; ii<5; ii++) {
			questData.eventHighScoreList.Add(99999);
		}

		questData.eventId = 1;
		questData.IsEventMaintenance = APIAgent.Instance.IsDummyEventMaintenance ? true : false;	// Locked Dummy
		resp.UpdateUserWorldDataListForEventDungeon(questData.userWorldDataList);

		// Make DungeonEnvolutionMaterial
		int				evolMatCount = dungeonIds.Length;
		DungeonEvolutionMaterial[]		evolMats = new DungeonEvolutionMaterial[evolMatCount];
		index = 0;
		for (int ii=0; ii<dungeonIds.Length; ii++) {
			DungeonEvolutionMaterial			evolMat = new DungeonEvolutionMaterial();
			evolMat.DungeonId				= dungeonIds[ii];
			evolMat.MaterialMonsterIds		= new int[5];
			evolMat.MaterialMonsterIds[0]	= 1;
			evolMat.MaterialMonsterIds[1]	= 249;
			evolMat.MaterialMonsterIds[2]	= 254;
			evolMat.MaterialMonsterIds[3]	= 559;
			evolMat.MaterialMonsterIds[4]	= 660;
			evolMats[index++] = evolMat;
		}
		questData.dungeonEvolutionMaterials = evolMats;
	}

	/// <summary>
	/// Fills the endless dungeon part of questData from the first world flagged IsEndlessDungeon.
	/// It uses that world's first area and the last stage in it, since the stage loop never breaks.
	/// The friend history and floor and rank values are fixed.
	/// </summary>
	public void UpdateWorldQuestDataListForEndlessDungeon(WorldQuestData questData)
	{
		// Search for Endless Session
		UserWorldData	endlessWorld = null;
		foreach (UserWorldData itWorld in questData.userWorldDataList) {
			if (itWorld.IsEndlessDungeon) {
				endlessWorld = itWorld;
				break;
			}
		}
		if (endlessWorld == null) { return; }
		UserAreaData	endlessArea = endlessWorld.getAreaDataAt(0);
		if (endlessArea == null) { return; }
		UserStageData	endlessStage = null;
		foreach (UserStageData itStage in endlessArea.StageDataList) {
			WorldStageMasterData	stageMst = masterDataManager.Instance.getWorldStageMasterData(itStage.StageId);
			endlessStage = itStage;
		}
		if (endlessStage == null) { return; }

		// Make Data
		EndlessDungeonFriendHistory[]		friendHistory = new EndlessDungeonFriendHistory[4];
		friendHistory[0] = new EndlessDungeonFriendHistory("1日前", "フレンド名トップ", 30, 3, 1, 1);
		friendHistory[1] = new EndlessDungeonFriendHistory("20分前", "フレンド名ああ",  29, 2, 0, 2);
		friendHistory[2] = new EndlessDungeonFriendHistory("2時間前", "フレンド名いいい", 24, 2, 0, 3);
		friendHistory[3] = new EndlessDungeonFriendHistory("3日前", "フレンド名うううう", 15, 4, 0, 4);
		
		questData.endlessDungeonFriendHistory		= friendHistory;
		questData.endlessDungeonMaxFloor			= 1;
		questData.endlessDungeonRank				= 99999;
		questData.endlessDungeonWorldTopLayerNum	= 1;
	}

	/// <summary>
	/// Builds the start data for one battle from the dungeon's master record. It takes the normal
	/// party or the three endless parties, and adds five generated floors: four normal floors
	/// numbered 1 to 4 and a boss floor 5 with attribute 1. It also spends the dungeon's
	/// NeedStamina through the player manager, so each call costs stamina.
	/// </summary>
	public DungeonStartData CreateDungeonStartData(int dungeonId, int deckNo, int fellowId, bool isEndless = false)
	{
		WorldDungeonMasterData	dungeonMst =  masterDataManager.Instance.getWorldDungeonMasterData(dungeonId);

		// Create Data
		DungeonStartData		data = new DungeonStartData();
		data.Fluke				= dungeonMst.Fluke;
		data.PanelDiffic		= dungeonMst.PanelDiffic;
		data.Lead1				= dungeonMst.Lead1;
		data.Lead2				= dungeonMst.Lead2;
		data.Lead3				= dungeonMst.Lead3;
		data.LeadDownRate		= dungeonMst.LeadDownRate;
		data.LeadStopChain		= dungeonMst.LeadStopChain;
		data.BombRate			= dungeonMst.BombRate;
		data.ClearBorderTurn	= dungeonMst.ClearBorderTurn;
		data.AddExp				= 0;
		data.AddMoney			= 0;
		data.RecoveryPieceAppearRate	 = 10;
		data.RecoveryPieceParameterRate  = 100;
		data.AttackUpPieceAppearRate	 = 10;
		data.AttackUpPieceParameterRate  = 100;

		if (!isEndless) {
			data.DeckMonsters		= CreateDungeonDeckMonsterForDeck(deckNo, fellowId);
		} else {
			data.DeckEndlessMonsters		= CreateDungeonEndlessDeckMonsterForDeck();
		}

		int			floorCount = 5;
		DungeonFloor[]		floors = new DungeonFloor[floorCount];
		for (int ii=0; ii<floorCount-1; ii++) {
			floors[ii] = CreateDungeonFloorForNormalFloor(ii + 1);
		}

		floors[floorCount-1] = CreateDungeonFloorForBossFloor(floorCount, 1);
		data.Floors = floors;


		// Consume Power
		LocalPlayerMgr		localPlayerMgr	= APIAgent.Instance.GetLocalPlayerMgr();
		localPlayerMgr.UseStaminaForUserMaster(dungeonMst.NeedStamina);
		return data;
	}

	/// <summary>
	/// Replaces every monster drop in the start data with a random id taken from the evolution
	/// materials of this dungeon. If several entries match, the last one wins. If none does, the
	/// data is left unchanged. Call it after CreateDungeonStartData and after
	/// dungeonEvolutionMaterials has been filled.
	/// </summary>
	public void FixDungeonStartDataForDailyDungeon(DungeonStartData data, int dungeonId)
	{
		// Find target EvolutionMaterialMonster
		DungeonEvolutionMaterial[]			evolMats = masterDataManager.Instance.worldQuestData.dungeonEvolutionMaterials;
		int[]								monsterIds = null;
		for (int ii=0; ii<evolMats.Length; ii++) {
			if (evolMats[ii].DungeonId == dungeonId) { monsterIds = evolMats[ii].MaterialMonsterIds; }
		}
		if (monsterIds != null) {
			// Fix all evolution material monster drop data
			DungeonFloor[]		dungeonFloor	= data.Floors;
			for (int ii=0; ii<dungeonFloor.Length; ii++) {
				DungeonFloorMonster[]		monsters		= dungeonFloor[ii].Monsters;
				for (int jj=0; jj<monsters.Length; jj++) {
					AssetData[]		drops			= monsters[jj].Drops;
					for (int kk=0; kk<drops.Length; kk++) {
						if (drops[kk].AssetCategoryId == AssetData.CATEGORY.MONSTER) {
							// The integer Range excludes its upper bound, so pick always indexes
							// inside monsterIds.
							int		pick = UnityEngine.Random.Range(0, monsterIds.Length);
							drops[kk].AssetValue = monsterIds[pick];
						}
					}
				}
			}
		}
	}

	public void FixDungeonStartDataForEventDungeon(DungeonStartData data, int dungeonId)
	{
		// Do nothing now
	}

	public void FixDungeonStartDataForEndlessDungeon(DungeonStartData data, int dungeonId)
	{
		// Do nothing now
	}

	/// <summary>
	/// Converts the chosen party into battle entries, skipping slots whose id is 0 or less. A
	/// positive fellowId only decides whether a helper is appended last. The helper is always built
	/// from monster master id 1 at level 5, with stats from CalcMonster. For example, a party of
	/// {10, 0, 12, 0, 0} with fellowId 3 yields three entries, and the last has FellowFlg 1.
	/// </summary>
	DungeonDeckMonster[] CreateDungeonDeckMonsterForDeck(int deckNo, int fellowId)
	{
		userMonsterPartyData partyData =  masterDataManager.Instance.userMonster.getMonsterPartyData(deckNo);
		int[]		monsterIds	= partyData.GetMonsterIds();

		int			monsterCount = 0;
		for (int ii=0; ii<monsterIds.Length; ii++) {
			if (monsterIds[ii] > 0) { monsterCount ++; }
		}
		if (fellowId > 0) { monsterCount ++; }

		DungeonDeckMonster			param;
		DungeonDeckMonster[]		deckParams	= new DungeonDeckMonster[monsterCount];
		int index = 0;
		for (int ii=0; ii<monsterIds.Length; ii++) {
			if (monsterIds[ii] > 0) {
				userMonsterData		monsterData =  masterDataManager.Instance.userMonster.getMonsterData(monsterIds[ii]);;
				param				= new DungeonDeckMonster();
				param.MonsterId		= monsterData.MonsterId;
				param.Level			= monsterData.Level;
				param.Hp			= monsterData.Hp;
				param.Attack		= monsterData.Attack;
				param.Magic			= monsterData.Magic;
				param.AutoSkillIds	= new int[2] { monsterData.AutoSkillId, monsterData.AutoSkillId2 };
				param.ActionSkillId = monsterData.ActionSkillId;
				param.FellowFlg		= 0;
				deckParams[index++]	= param;
			}
		}

		if (fellowId > 0) {
			monsterMasterData		monsterMst =  masterDataManager.Instance.getMonsterMasterData(1);
			param				= new DungeonDeckMonster();
			param.MonsterId		= monsterMst.MonsterId;
			param.Level			= 5;
			param.Hp			= CalcMonster.CalcHp(monsterMst, param.Level);
			param.Attack		= CalcMonster.CalcAttack(monsterMst, param.Level);
			param.Magic			= CalcMonster.CalcMagic(monsterMst, param.Level);
			param.AutoSkillIds	= new int[2] { monsterMst.AutoSkillId, monsterMst.AutoSkillId2};
			param.ActionSkillId = monsterMst.ActionSkillId;
			param.FellowFlg		= 1;
			deckParams[index++]	= param;
		}

		return deckParams;
	}


	/// <summary>
	/// Builds three decks from endless parties 1 to 3, which are deckNo plus 1. Each deck is sized
	/// to its non-empty slots and has no helper.
	/// </summary>
	DungeonDeckMonster[][] CreateDungeonEndlessDeckMonsterForDeck()
	{
		DungeonDeckMonster[][]		retMonsters =  new DungeonDeckMonster[3][];
	
		for (int deckNo=0; deckNo<3; deckNo++) {
			userMonsterPartyData partyData =  masterDataManager.Instance.userMonster.getMonsterEndlessPartyData(deckNo + 1);
			int[]		monsterIds	= partyData.GetMonsterIds();

			int			monsterCount = 0;
			for (int ii=0; ii<monsterIds.Length; ii++) {
				if (monsterIds[ii] > 0) { monsterCount ++; }
			}

			retMonsters[deckNo]   = new DungeonDeckMonster[monsterCount];
			DungeonDeckMonster			param;
			int index = 0;
			for (int ii=0; ii<monsterIds.Length; ii++) {
				if (monsterIds[ii] > 0) {
					userMonsterData		monsterData =  masterDataManager.Instance.userMonster.getMonsterData(monsterIds[ii]);
					param				= new DungeonDeckMonster();
					param.MonsterId		= monsterData.MonsterId;
					param.Level			= monsterData.Level;
					param.Hp			= monsterData.Hp;
					param.Attack		= monsterData.Attack;
					param.Magic			= monsterData.Magic;
					param.AutoSkillIds	= new int[2] { monsterData.AutoSkillId, monsterData.AutoSkillId2 };
					param.ActionSkillId = monsterData.ActionSkillId;
					param.FellowFlg		= 0;
					retMonsters[deckNo][index++]	= param;
				}
			}
		}
		return retMonsters;
	}

	/// <summary>
	/// Gives a normal floor a random Exp from 30 to 59 and a fixed set of enemy master ids chosen
	/// by floorNo. Case 1 shares the default branch, so any floor number outside 1 to 9 gets the
	/// floor 1 layout.
	/// </summary>
	DungeonFloor CreateDungeonFloorForNormalFloor(int floorNo)
	{
		DungeonFloor		floor = new DungeonFloor();
		DungeonFloorMonster[]	monsters = null;

		floor.FloorNo		= floorNo;
		floor.FloorType		= DungeonFloor.TYPE.NORMAL;
		floor.Exp			= 30 + UnityEngine.Random.Range(0, 30);

		int		monsterCount = 0;
		switch (floorNo) {
		case 1:
		default:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(5, floorNo);
			break;
		case 2:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(2, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(2, floorNo);
			break;
		case 3:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(4, floorNo);
			break;
		case 4:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(3, floorNo);
			break;
		case 5:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(5, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(6, floorNo);
			break;
		case 6:
			monsters			= new DungeonFloorMonster[6];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(1, floorNo);
			break;
		case 7:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(4, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(3, floorNo);
			break;
		case 8:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(6, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(6, floorNo);
			break;
		case 9:
			monsters			= new DungeonFloorMonster[3];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(3, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(4, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(3, floorNo);
			break;
		}
		floor.Monsters		= monsters;
		return floor;
	}

	/// <summary>
	/// Gives a boss floor a random Exp from 90 to 149, fixed start and end message ids, and enemies
	/// chosen by attribute. An attribute value that matches no named case falls into the RED branch
	/// through default.
	/// </summary>
	DungeonFloor CreateDungeonFloorForBossFloor(int floorNo, int attribute)
	{
		DungeonFloor		floor = new DungeonFloor();
		DungeonFloorMonster[]	monsters = null;

		floor.FloorNo		= floorNo;
		floor.FloorType		= DungeonFloor.TYPE.BOSS;
		floor.Exp			= 90 + UnityEngine.Random.Range(0, 60);

		int monsterCount = 0;
		switch ((monsterMasterData.MONSTER_ATTRIBUTE)attribute) {
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED:
		default:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(7, floorNo);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(8, floorNo);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN:
			monsters			= new DungeonFloorMonster[2];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(9, floorNo);
			monsters[monsterCount++]	= CreateDungeonFloorMonster(9, floorNo);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(10, floorNo);
			break;
		case monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE:
			monsters			= new DungeonFloorMonster[1];
			monsters[monsterCount++]	= CreateDungeonFloorMonster(11, floorNo);
			break;
		}
		floor.StartMessageIds		= new int[] { 1 };
		floor.EndMessageIds			= new int[] { 2 };
		floor.Monsters				= monsters;
		return floor;
	}

	/// <summary>
	/// Makes one level-1 enemy from its master record with doubled HP and defense set to Magic / 5
	/// using integer division. For example, Magic 47 gives Defense 9. Two separate 33-in-100 rolls
	/// decide a drop of the monster itself and a money drop of 80 to 159. The array is sized to the
	/// number of successful rolls, so index fills it exactly.
	/// </summary>
	DungeonFloorMonster CreateDungeonFloorMonster(int enemyId, int floorNo)
	{
		DungeonFloorMonster	monster = new DungeonFloorMonster();
		monsterMasterData	monsterMst = masterDataManager.Instance.getMonsterMasterData(enemyId);
		monster.MonsterId	= monsterMst.MonsterId;
		monster.Level		= 1;
		monster.Hp			= 2 * monsterMst.Hp;
		monster.Attack		= monsterMst.Attack;
		monster.Defense		= monsterMst.Magic / 5;
		monster.AttackInterval		= 3;
		monster.InitAttackInterval	= 3;

		monster.Size		= monsterMst.Size;
		monster.FloorNo		= floorNo;

		bool	bDropMonster	= (UnityEngine.Random.Range(0, 100) < 33);
		bool	bDropMoney		= (UnityEngine.Random.Range(0, 100) < 33);
		AssetData[]		drops;
		if (bDropMonster && bDropMoney) {
			drops			= new AssetData[2];
		} else if (bDropMonster || bDropMoney) {
			drops			= new AssetData[1];
		} else {
			drops			= new AssetData[0];
		}
		monster.Drops			= drops;

		int		index = 0;
		if (bDropMonster) { drops[index++] = new AssetData(AssetData.CATEGORY.MONSTER,    monster.MonsterId, 1); }
		if (bDropMoney)   { drops[index++] = new AssetData(AssetData.CATEGORY.GAME_MONEY, 0, (80 + UnityEngine.Random.Range(0, 80))); }

		monster.AI				= new DungeonFloorMonsterAI();

		return monster;
	}

	public DungeonResultData CreateDungeonResultData(DungeonStartData startData)
	{
		return new DungeonResultData()
		{
			// Nothing list
			ClearBonusMonster		= new userMonsterData(),
			ClearBonusMonsterIds	= new int[0],
			StarCollection			= new DungeonResultStarCollectionData(),
			PuzzleRank				= new DungeonResultPuzzleRankData(),
			ScoreDetail				= new int[10],
		};
	}

	/// <summary>
	/// Grants one star piece for each floor threshold at or below the floor reached. For example,
	/// reaching floor 17 passes 5, 10 and 15 and stops at 20, giving three rewards numbered 1 to 3.
	/// Reaching 30 or more gives all six.
	/// </summary>
	public DungeonResultData CreateEndlessDungeonResultData(DungeonStartData startData, int worldDungeonBattleFloorReached)
	{
		DungeonResultData		resultData	= new DungeonResultData();
		resultData.ClearBonusMonster		= new userMonsterData();
		resultData.ClearBonusMonsterIds		= new int[0];

		int[]		floors = new int[] { 5, 10, 15, 20, 25, 30 };
		int			ii;
		for (ii=0; ii<floors.Length; ii++) {
			if (floors[ii] > worldDungeonBattleFloorReached) { break; }
		}
		EndlessDungeonReward[]		rewards	= new EndlessDungeonReward[ii];
		for (int jj=0; jj<ii; jj++) {
			rewards[jj]	= new EndlessDungeonReward(jj + 1, floors[jj], 
							new AssetData(AssetData.CATEGORY.STAR_PIECE, 0, 1));
		}
		resultData.EndlessRewards	=	rewards;
		resultData.PuzzleRank = new DungeonResultPuzzleRankData();

		return resultData;
	}

	public DungeonRankingListItem[] CreateDungeonRankingListItemsForAll(int dungeonId, bool isRank = true)
	{
		return CreateDungeonRankingForDungeon(dungeonId, false, isRank);
	}

	public DungeonRankingListItem[] CreateDungeonRankingListItemsForFriend(int dungeonId, bool isRank = true)
	{
		return CreateDungeonRankingForDungeon(dungeonId, true, isRank);
	}

	/// <summary>
	/// Rebuilds the whole ranking and returns the entry whose UserId equals the current user. If
	/// the user is absent it returns a new empty item. The friend version below does the same over
	/// the friend-only list.
	/// </summary>
	public DungeonRankingListItem CreateDungeonRankingListItemForMineForAll(int dungeonId, bool isRank = true)
	{
		DungeonRankingListItem[]	items = CreateDungeonRankingForDungeon(dungeonId, false, isRank);
		for (int ii=0; ii<items.Length; ii++) {
			if (items[ii].UserId == APIAgent.Instance.userId) {
				return items[ii];
			}
		}
		return new DungeonRankingListItem();
	}

	public DungeonRankingListItem CreateDungeonRankingListItemForMineForFriend(int dungeonId, bool isRank = true)
	{
		DungeonRankingListItem[]	items = CreateDungeonRankingForDungeon(dungeonId, true, isRank);
		for (int ii=0; ii<items.Length; ii++) {
			if (items[ii].UserId == APIAgent.Instance.userId) {
				return items[ii];
			}
		}
		return new DungeonRankingListItem();
	}

	/// <summary>
	/// Ranks the local user list by m_nDummyScore. It first writes this dungeon's stored high score
	/// into the player's own entry, so the player's place reflects this dungeon. That write changes
	/// the shared player object returned by GetLocalPlayer.
	/// </summary>
	public DungeonRankingListItem[] CreateDungeonRankingForDungeon(int dungeonId, bool IsFriendOnly, bool isRank)
	{
		// Get dungeon status
		LocalWorldItemStatus	dungeonStatus	= SearchDungeonStatus(dungeonId);
		LocalUserData			playerData		= APIAgent.Instance.GetLocalPlayer();
		playerData.m_nDummyScore				= dungeonStatus.m_nHighScore;

		int					listCount;
		LocalUserData[]		userData;
		List<LocalUserData>	localList = APIAgent.Instance.GetLocalUserList();

		// The friend list keeps friends and the player, using the same count-then-fill passes to
		// size the array.
		if (IsFriendOnly) {
			listCount = 0;
			for (int ii=0; ii<localList.Count; ii++) {
				if (localList[ii].IsFriend() || localList[ii].IsPlayer()) { listCount ++; }
			}

			int		index	= 0;
			userData		= new LocalUserData[listCount];
			for (int ii=0; ii<localList.Count; ii++) {
				if (localList[ii].IsFriend() || localList[ii].IsPlayer()) { userData[index++] = localList[ii]; }
			}
		} else {
			listCount		= localList.Count;
			userData		= new LocalUserData[listCount];
			for (int ii=0; ii<listCount; ii++) {
				userData[ii] = localList[ii];
			}
		}

		// Sort By HighScore
		for (int ii=0; ii<listCount-1; ii++) {
			int indexMax= ii;
			for (int jj=ii+1; jj<listCount; jj++) {
				if (userData[indexMax].m_nDummyScore < userData[jj].m_nDummyScore) {
					indexMax = jj;
				}
			}
			if (indexMax != ii) {
				LocalUserData		tmpUser = userData[indexMax];
				userData[indexMax] = userData[ii];
				userData[ii] = tmpUser;
			}
		}


		DungeonRankingListItem[]	items	= new DungeonRankingListItem[listCount];
		for (int ii=0; ii<listCount; ii++) {
			// Ranks are 1-based positions in the sorted array.
			items[ii] = userData[ii].CreateDungeonRankingItem(ii + 1, isRank);
		}

		return items;
	}

	/// <summary>
	/// Builds six rows, one per rarity index from 0 to 5, each with up to 10 monster ids from the
	/// monster manager. An id of 0 or less leaves a default item in its slot. Score and use rate
	/// fall with position, from 96 and 13 at jj = 0 to 24 and 4 at jj = 9.
	/// </summary>
	public DungeonMonsterRankingListItem[][] CreateDungeonMonsterRankingListItemArray2()
	{
		LocalMonsterMgr	localMonsterMgr	= APIAgent.Instance.GetLocalMonsterMgr();
		int				monsterNum		= 6;

		DungeonMonsterRankingListItem[][]	items = new DungeonMonsterRankingListItem[monsterNum][];

		for (int ii=0; ii<monsterNum; ii++) {
			int[]	monsterIds = localMonsterMgr.GetMonsterMasterIdsForRarity(ii, 10);
			items[ii] = new DungeonMonsterRankingListItem[monsterIds.Length];
			for (int jj=0; jj<monsterIds.Length; jj++) {
				DungeonMonsterRankingListItem	item = new DungeonMonsterRankingListItem();
				if (monsterIds[jj] > 0) {
					item.MonsterId	= monsterIds[jj];
					item.Rank		= jj + 1;
					item.Score		= 8 * (12 - jj);
					item.UseRate	= 13 - jj;
				}
				items[ii][jj] = item;
			}
		}

		return items;
	}

	public StarRewardListItem[] CreateStarRewardListItems()
	{
		// Presents
		AssetData[]	starRewards	= new AssetData[1];
		starRewards[0] = new AssetData(AssetData.CATEGORY.STAR_PIECE, 0, 5);
		StarRewardListItem[]	starRewardListItems = new StarRewardListItem[8];
		starRewardListItems[0] = new StarRewardListItem(10,  StarRewardListItem.STATUS.DONE, starRewards);
		starRewardListItems[1] = new StarRewardListItem(30,  StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[2] = new StarRewardListItem(50,  StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[3] = new StarRewardListItem(100, StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[4] = new StarRewardListItem(150, StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[5] = new StarRewardListItem(200, StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[6] = new StarRewardListItem(250, StarRewardListItem.STATUS.LOCKED, starRewards);
		starRewardListItems[7] = new StarRewardListItem(300, StarRewardListItem.STATUS.LOCKED, starRewards);

		return starRewardListItems;
	}

	public void RecieveStarRewardListItems(int starNum)
	{
		// Each call adds a fixed 5 through the player manager.
		LocalPlayerMgr localPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		localPlayerMgr.AddMagicStoneForUserMaster(5);
	}

	/// <summary>
	/// Opens the given stage and all its dungeons, then blocks every dungeon and unblocks only the
	/// ids whose master type is 9. The block-all call must come before the unblock call, or the
	/// unblock would be undone. The stage's remaining time is cleared to 0 and an empty string.
	/// </summary>
	public void FixUserStageDataForDailyAdvent(UserStageData data)
	{
		List<int>	dungeonIdList = new List<int>();

		foreach (WorldDungeonMasterData itDungeon in masterDataManager.Instance.worldDungeonMasterDataList) {
			if (itDungeon.Type == 9) {
				dungeonIdList.Add(itDungeon.WorldDungeonID);
			}
		}

		foreach (UserDungeonData itDungeon in data.DungeonDataList) {
			itDungeon.IsLocked = false;
		}

		data.IsLocked				= false;
		data.IsOpen					= true;
		data.SetDungeonBlockedAll();
		data.SetDungeonBlockedOffForIds(dungeonIdList.ToArray());
		data.RemainingTime			= 0;
		data.RemainingTimeForOpen	= string.Empty;
	}

	/// <summary>
	/// Returns two fixed endless history entries for dungeon 308. Each entry has three decks with
	/// preset stats and five monster slots, where 0 marks an empty slot.
	/// </summary>
	public EndlessDungeonHistoryListItem[] CreateEndlessDungeonHistoryListItems()
	{
		EndlessDungeonHistoryListItem[]	items	= new EndlessDungeonHistoryListItem[2];

		// Item 1
		items[0] = new EndlessDungeonHistoryListItem();
		items[0].WorldDungeonId	= 308;
		items[0].ArrivalFloor	= 5;
		items[0].ClearTime		= "12月31日 23:59:59";
		EndlessDungeonHistoryListItemDeck[]		decks1	= new EndlessDungeonHistoryListItemDeck[3];
		int[] monsters11 = new int[] { 4, 0, 0, 0, 0 };
		int[] monsters12 = new int[] { 7, 0, 0, 0, 0 };
		int[] monsters13 = new int[] { 496, 0, 0, 0, 0 };
		decks1[0] = new EndlessDungeonHistoryListItemDeck();
		decks1[0].DeckNum		= 0;
		decks1[0].Hp			= 410;
		decks1[0].Attack		= 230;
		decks1[0].Magic			= 170;
		decks1[0].MonsterList	= monsters11;
		decks1[1] = new EndlessDungeonHistoryListItemDeck();
		decks1[1].DeckNum		= 1;
		decks1[1].Hp			= 390;
		decks1[1].Attack		= 240;
		decks1[1].Magic			= 170;
		decks1[1].MonsterList	= monsters12;
		decks1[2] = new EndlessDungeonHistoryListItemDeck();
		decks1[2].DeckNum		= 2;
		decks1[2].Hp			= 250;
		decks1[2].Attack		= 180;
		decks1[2].Magic			= 230;
		decks1[2].MonsterList	= monsters13;
		items[0].Decks			= decks1;


		// Item 2
		items[1] = new EndlessDungeonHistoryListItem();
		items[1].WorldDungeonId	= 308;
		items[1].ArrivalFloor	= 5;
		items[1].ClearTime		= "1月31日 23:59:59";
		EndlessDungeonHistoryListItemDeck[]		decks2	= new EndlessDungeonHistoryListItemDeck[3];
		int[] monsters21 = new int[] { 4, 7, 496, 0, 0 };
		int[] monsters22 = new int[] { 1, 0, 0, 0, 0 };
		int[] monsters23 = new int[] { 498, 0, 0, 0, 0 };
		decks2[0] = new EndlessDungeonHistoryListItemDeck();
		decks2[0].DeckNum		= 0;
		decks2[0].Hp			= 1050;
		decks2[0].Attack		= 650;
		decks2[0].Magic			= 570;
		decks2[0].MonsterList	= monsters21;
		decks2[1] = new EndlessDungeonHistoryListItemDeck();
		decks2[1].DeckNum		= 1;
		decks2[1].Hp			= 390;
		decks2[1].Attack		= 240;
		decks2[1].Magic			= 170;
		decks2[1].MonsterList	= monsters22;
		decks2[2] = new EndlessDungeonHistoryListItemDeck();
		decks2[2].DeckNum		= 2;
		decks2[2].Hp			= 290;
		decks2[2].Attack		= 180;
		decks2[2].Magic			= 330;
		decks2[2].MonsterList	= monsters23;
		items[1].Decks			= decks2;

		return items;
	}

	/// <summary>
	/// Returns one fixed best-history entry with the same three decks as the first history item but
	/// an arrival floor of 25.
	/// </summary>
	public EndlessDungeonHistoryListItem CreateEndlessDungeonBestHistory()
	{
		EndlessDungeonHistoryListItem item = new EndlessDungeonHistoryListItem();

		// Item 1
		item.WorldDungeonId	= 308;
		item.ArrivalFloor	= 25;
		item.ClearTime		= "12月31日 23:59:59";
		EndlessDungeonHistoryListItemDeck[]		decks1	= new EndlessDungeonHistoryListItemDeck[3];
		int[] monsters11 = new int[] { 4, 0, 0, 0, 0 };
		int[] monsters12 = new int[] { 7, 0, 0, 0, 0 };
		int[] monsters13 = new int[] { 496, 0, 0, 0, 0 };
		decks1[0] = new EndlessDungeonHistoryListItemDeck();
		decks1[0].DeckNum		= 0;
		decks1[0].Hp			= 410;
		decks1[0].Attack		= 230;
		decks1[0].Magic			= 170;
		decks1[0].MonsterList	= monsters11;
		decks1[1] = new EndlessDungeonHistoryListItemDeck();
		decks1[1].DeckNum		= 1;
		decks1[1].Hp			= 390;
		decks1[1].Attack		= 240;
		decks1[1].Magic			= 170;
		decks1[1].MonsterList	= monsters12;
		decks1[2] = new EndlessDungeonHistoryListItemDeck();
		decks1[2].DeckNum		= 2;
		decks1[2].Hp			= 250;
		decks1[2].Attack		= 180;
		decks1[2].Magic			= 230;
		decks1[2].MonsterList	= monsters13;
		item.Decks			= decks1;

		return item;
	}
}
