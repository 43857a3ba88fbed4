/*
 * Holds one player's view of a world. The constructor copies identity, ordering and type from a
 * WorldMasterData, derives the daily, event and endless flags from the type, and starts with an
 * empty area list. The lock, new and clear flags start false and are changed later through
 * setters. Lookups, the IsBlocked query and the bulk blocking calls all walk the held list of
 * UserAreaData, and the blocking calls pass straight through to each area.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-player state of one world, seeded from master data, plus the areas it holds.
/// </summary>
public class UserWorldData {
	private int worldId;
	private string worldName;
	private string worldDescription;
	private int priority;
	private int type;
	private bool is_daily_dungeon;
	private bool is_event_dungeon;
	private bool is_endless_dungeon;
	private bool is_locked;
	private bool is_new;
	private bool is_clear;
	
	private List<UserAreaData> areaDataList;

	/** ------------------------------------------------------------------ **/
	// コンストラクタ
	/** ------------------------------------------------------------------ **/
	public UserWorldData( WorldMasterData master ) {
		
		if( master != null ) {
			worldId             = master.WorldID;
			worldName           = master.Name;
			worldDescription    = master.Description;
			priority            = master.Priority;
			type                = master.Type;
			// Type 2, 3 and 4 map to daily, event and endless; any other type leaves all three
			// flags false.
			is_daily_dungeon    = (master.Type == 2)?true:false;
			is_event_dungeon    = (master.Type == 3)?true:false;
			is_endless_dungeon  = (master.Type == 4)?true:false;
		} else {
			// A null master gives an empty world with id 0. The event and endless flags are not
			// assigned here, so they keep their field default of false.
			worldId              = 0;
			worldName            = string.Empty;
			worldDescription     = string.Empty;
			priority             = 0;
			type                 = 0;
			is_daily_dungeon     = false;
		}
		// These three flags start false for every master and change only through their setters.
		is_locked = false;
		is_new    = false;
		is_clear  = false;
		
		// An empty list makes IsBlocked return true until areas are added.
		areaDataList = new List<UserAreaData>();
	}

	/** ------------------------------------------------------------------ **/
	// Getter/Setter
	/** ------------------------------------------------------------------ **/
	public int WorldId {
		set { worldId = value; }
		get { return worldId; }
	}
	public string WorldName {
		set { worldName = value; }
		get { return worldName; }
	}
	public string WorldDescription {
		set { worldDescription = value; }
		get { return worldDescription; }
	}
	public int Priority {
		set { priority = value; }
		get { return priority; }
	}
	/// <summary>
	/// Assigning Type does not recompute the daily, event or endless flags, which follow the type
	/// only in the constructor.
	/// </summary>
	public int Type {
		set { type = value; }
		get { return type; }
	}
	public bool IsDailyDungeon {
		set { is_daily_dungeon = value; }
		get { return is_daily_dungeon; }
	}
	public bool IsEventDungeon {
		set { is_event_dungeon = value; }
		get { return is_event_dungeon; }
	}
	public bool IsEndlessDungeon {
		set { is_endless_dungeon = value; }
		get { return is_endless_dungeon; }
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
    /// True when no area is both unlocked and unblocked, so a world with no areas counts as
    /// blocked.
    /// </summary>
    public bool IsBlocked
    {
        get
        {
            // The loop stops at the first area that is neither locked nor blocked. For example,
            // areas [locked, unlocked but blocked] give true, and adding one open area gives
            // false.
            foreach (UserAreaData data in areaDataList)
            {
                if (data.IsLocked == false && data.IsBlocked == false)
                    return false;
            }
            return true;
        }
    }
	
	public List<UserAreaData> AreaDataList {
		set { areaDataList = value; }
		get { return areaDataList; }
	}
	
	/** ------------------------------------------------------------------ **/
	// コピー
	/** ------------------------------------------------------------------ **/
	public void Copy( UserWorldData data ) {
		worldId             = data.worldId;
		worldName           = data.worldName;
		worldDescription    = data.worldDescription;
		priority            = data.priority;
		type                = data.type;
		is_daily_dungeon    = data.is_daily_dungeon;
		is_event_dungeon    = data.is_event_dungeon;
		is_endless_dungeon  = data.is_endless_dungeon;
		is_locked           = data.is_locked;
		is_new              = data.is_new;
		is_clear            = data.is_clear;
		// The list reference is shared, not copied, so both objects see the same areas afterwards.
		// A null argument throws before any field changes.
		areaDataList        = data.areaDataList;
	}

	/** ------------------------------------------------------------------ **/
	// デバック用のログ
	/** ------------------------------------------------------------------ **/
	public void DumpLog() {

	}

	// エリアデータ取得
	public UserAreaData getAreaData ( int _id )
	{
		// This is a linear search. With duplicate ids the first match in list order wins, and an
		// unknown id gives null.
		foreach (UserAreaData areaData in areaDataList)
		{
			if( areaData.AreaId == _id )
				return areaData;
		}

		return null;
	}

	// エリアデータ取得
	public UserAreaData getAreaDataAt ( int _at )
	{
		// Out-of-range indexes, negative included, return null instead of throwing.
		if( _at >= 0 && _at < areaDataList.Count)
			return areaDataList[_at];

		return null;
	}
	
	// ダンジョンを全てblocked
	public void SetDungeonBlockedAll()
	{
		foreach (UserAreaData areaData in areaDataList)
		{
			// Each area handles its own dungeons. The world keeps no blocked state of its own,
			// because IsBlocked is read from the areas.
			areaData.SetDungeonBlockedAll();
		}
	}
	
	// idsの値を持つDungeonDataのブロックを解除
	public void SetDungeonBlockedOffForIds( int[] ids )
	{
		// Every area receives the same id list, so one id unblocks matching dungeons in all areas.
		foreach (UserAreaData areaData in areaDataList)
		{
			areaData.SetDungeonBlockedOffForIds(ids);
		}
	}
}
