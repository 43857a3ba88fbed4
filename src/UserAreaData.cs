/*
 * Holds one area's user-side state: id, name, description and priority copied from a
 * WorldAreaMasterData, lock, new and clear flags, and the area's UserStageData list. A null master
 * gives id 0 and empty strings. The area counts as blocked when none of its unlocked stages is
 * open, and the bulk blocking methods forward to every stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserAreaData {
	
	private int areaId 								= 0;
	private string areaName							= string.Empty;
	private string areaDescription					= string.Empty;
	private int priority							= 0;
	
	private bool is_locked 							= false;
	private bool is_new								= false;
	private bool is_clear							= false;
	
	// エリア内のステージ一覧.
	private List<UserStageData> stageDataList		= null;
	
	public UserAreaData ( WorldAreaMasterData master ) {
		if( master != null ) {
			this.areaId 					= master.WorldAreaID;
			this.areaName					= master.Name;
			this.areaDescription			= master.Description;
			this.priority					= master.Priority;
		} else {
			this.areaId 					= 0;
			this.areaName					= string.Empty;
			this.areaDescription			= string.Empty;
			this.priority					= 0;
		}
		
		this.is_locked 					= false;
		this.is_new						= false;
		this.is_clear					= false;
		
		stageDataList					= new List<UserStageData>();
	}
	
	
	
	public int AreaId {
		get {
			return areaId;
		}
		set {
			areaId = value;
		}
	}
	
	public string AreaName {
		get {
			return areaName;
		}
		set {
			areaName = value;
		}
	}
	
	public string AreaDescription {
		get {
			return areaDescription;
		}
		set {
			areaDescription = value;
		}
	}
	
	public int Priority {
		get {
			return priority;
		}
		set {
			priority = value;
		}
	}
	
	public bool IsLocked {
		get {
			return is_locked;
		}
		set {
			is_locked = value;
		}
	}
	
	public bool IsNew {
		get {
			return is_new;
		}
		set {
			is_new = value;
		}
	}
	
	public bool IsClear {
		get {
			return is_clear;
		}
		set {
			is_clear = value;
		}
	}
	
	public bool IsBlocked {
		get {
			// Returns false at the first stage that is neither locked nor blocked; an empty list,
			// or one where every stage is locked or blocked, yields true.
			foreach ( UserStageData stage in stageDataList ) {
				if ( ! stage.IsLocked ) {
					if ( ! stage.IsBlocked ) {					
						return false;
					}
				}
			}
			return true;
		}
	}
	
	public List<UserStageData> StageDataList {
		get {
			return stageDataList;
		}
		set {
			stageDataList = value;
		}
	}
	
	
	public void DumpLog() {

	}
	
	public UserStageData getStageData ( int _id ) {
		// Linear search returning the first stage whose StageId matches, or null when none does.
		foreach ( UserStageData stage in stageDataList ) {
			if ( stage.StageId == _id ) {
				return stage;
			}
		}
		return null;
	}
	
	// ダンジョン情報を強制的に全てロックにする
	public void SetDungeonBlockedAll () {
		foreach ( UserStageData stage in stageDataList ) {
			stage.SetDungeonBlockedAll();
		}
	}

	#region 指定アイテムID一覧以外をブロックにしたいときに使用する
	public void SetDungeonBlockedOffForIds( int[] ids ) {
		// Every stage receives the same ids array; what stays open is decided inside
		// UserStageData.
		foreach ( UserStageData stage in stageDataList ) {
			stage.SetDungeonBlockedOffForIds( ids );
		}
	}
	#endregion
}
