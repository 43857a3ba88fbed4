/*
 * Builds a stage's user-side state from a WorldStageMasterData row and holds the stage's
 * UserDungeonData list. The constructor copies the master fields, or zero and empty values for a
 * null master, and resets every flag. Callers then fill DungeonDataList, after which the lookup,
 * the blocking helpers and IsBlocked all walk that same list in place. CopyPeoperty copies the
 * scalar state from another instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserStageData {
	private int stageId;
	private string stageName;
	private string stageDescription;
	private int priority;
	private int type;
	private bool is_locked;
	private bool is_new;
	private bool is_clear;
	private bool is_open;
	/// <summary>
	/// These two fields are public and also exposed through the RemainingTime and
	/// RemainingTimeForOpen properties, so either route changes the same value.
	/// </summary>
	public int remainingTime;
	public string remainingTimeForOpen;

	/// <summary>
	/// The dungeon helpers below read and change the UserDungeonData objects held here, so the
	/// changes are visible to any other holder of the same list or objects.
	/// </summary>
	private List<UserDungeonData> dungeonDataList;

	/** ------------------------------------------------------------------ **/
	// コンストラクタ
	/** ------------------------------------------------------------------ **/
	public UserStageData( WorldStageMasterData master ) {

		// A null master gives id 0 and empty strings instead of throwing, so an instance is always
		// fully initialized.
		if( master != null ) {
			stageId          = master.WorldStageID;
			stageName        = master.Name;
			stageDescription = master.Description;
			priority         = master.Priority;
			type             = master.Type;
		} else {
			stageId          = 0;
			stageName        = string.Empty;
			stageDescription = string.Empty;
			priority         = 0;
			type             = 0;
		}
		is_locked = false;
		is_new    = false;
		is_clear  = false;
		is_open = false;
		remainingTime = 0;
		remainingTimeForOpen = string.Empty;

		// Starts as an empty list, not null, so the foreach loops below work before any dungeons
		// are added.
		dungeonDataList = new List<UserDungeonData>();
	}

	/** ------------------------------------------------------------------ **/
	// Getter/Setter
	/** ------------------------------------------------------------------ **/
	public int StageId {
		set { stageId = value; }
		get { return stageId; }
	}
	public string StageName {
		set { stageName = value; }
		get { return stageName; }
	}
	public string StageDescription {
		set { stageDescription = value; }
		get { return stageDescription; }
	}
	public int Priority {
		set { priority = value; }
		get { return priority; }
	}
	public int Type {
		set { type = value; }
		get { return type; }
	}

	public bool IsLocked {
		set { is_locked = value; }
		get { return is_locked; }
	}
	public bool IsNew {
		set { is_new = value; }
		get { return is_new; }
	}
	public bool IsClear {
		set { is_clear = value; }
		get { return is_clear; }
	}
    /// <summary>
    /// The stage counts as blocked unless some dungeon is both unlocked and unblocked. For example,
    /// dungeons (locked), (blocked) and (locked, blocked) give true, and adding one free dungeon
    /// gives false. An empty list also gives true.
    /// </summary>
    public bool IsBlocked
    {
        get
        {
            foreach (UserDungeonData data in dungeonDataList)
            {
                if (data.IsLocked == false && data.IsBlocked == false)
                    return false;
            }
            return true;
        }
    }
	
	public bool IsOpen {
		set { is_open = value; }
		get { return is_open; }
	}
	public int RemainingTime {
		set { remainingTime = value; }
		get { return remainingTime; }
	}
	public string RemainingTimeForOpen {
		set { remainingTimeForOpen = value; }
		get { return remainingTimeForOpen; }
	}
	public List<UserDungeonData> DungeonDataList {
		// Assigning replaces the list that getDungeonData, IsBlocked and both blocking helpers
		// operate on. A null value would make those loops throw.
		set { dungeonDataList = value; }
		get { return dungeonDataList; }
	}
	
	/** ------------------------------------------------------------------ **/
	// プロパティをコピー
	/** ------------------------------------------------------------------ **/
	public void CopyPeoperty( UserStageData data ) {
		stageId          = data.stageId;
		stageName        = data.stageName;
		stageDescription = data.stageDescription;
		priority         = data.priority;
		type             = data.type;
		is_locked        = data.is_locked;
		is_new           = data.is_new;
		is_clear         = data.is_clear;
		is_open          = data.is_open;
		remainingTime    = data.remainingTime;
		remainingTimeForOpen = data.remainingTimeForOpen;
	}

	/** ------------------------------------------------------------------ **/
	// デバック用のログ
	/** ------------------------------------------------------------------ **/
	public void DumpLog() {
		
	}

	// ダンジョンデータ取得
	public UserDungeonData getDungeonData ( int _id )
	{
		// Linear search that returns the first dungeon with a matching DungeonId, or null when
		// none matches.
		foreach (UserDungeonData dungeonData in dungeonDataList)
		{
			if( dungeonData.DungeonId == _id )
				return dungeonData;
		}

		return null;
	}

	// ダンジョンを全てblocked
	public void SetDungeonBlockedAll()
	{
		foreach (UserDungeonData dungeonData in dungeonDataList)
		{
			// Sets IsBlocked on every dungeon, so calling SetDungeonBlockedOffForIds afterwards
			// leaves only the listed ids unblocked.
			dungeonData.IsBlocked = true;
		}
	}
	
	// idsの値を持つDungeonDataのブロックを解除
	public void SetDungeonBlockedOffForIds( int[] ids )
	{
		// Checks each dungeon against every id. Duplicate ids, or ids with no matching dungeon,
		// have no further effect, and dungeons not listed keep their current blocked value.
		foreach (UserDungeonData dungeonData in dungeonDataList)
		{
			for(int ii = 0; ii < ids.Length; ii++)
			{
				if(dungeonData.DungeonId == ids[ii])
				{
					dungeonData.IsBlocked = false;
				}
			}
		}
	}
}
