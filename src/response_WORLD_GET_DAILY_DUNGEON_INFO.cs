/*
 * Turns server JSON for world dungeon queries into response objects, and then into the client's
 * model types. The daily-dungeon response parses the week-dungeon block, its evolution-material
 * drops and its summon dungeons. It can also overwrite the blocked state of daily worlds, or build
 * advent stage data from the summons. The dungeon-info response collects per-dungeon status keyed
 * by numeric id. Using master data from masterDataManager, it assembles a world, area, stage and
 * dungeon tree whose lock, new and clear flags roll up from the leaves. Parsing happens only in
 * the constructors, and the Create methods only read the parsed fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class response_WORLD_GET_DAILY_DUNGEON_INFO : responseBase
{
	public int worldWeekDungeon;
	public int worldWeekDungeonReal;
	public int remainingTime;
	public int[] normalDungeon;
	public response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL[] dropEvolutionMaterial;
	public response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON[] summons;

	/// <summary>
	/// Everything is read from the nested worldWeekDungeonInfo object. When either sub-list is not
	/// accepted as an array, it becomes an empty array rather than null, so
	/// CreateDungeonEvolutionMaterials and CreateSummonDungeonInfos can loop over it without a null
	/// check.
	/// </summary>
	public response_WORLD_GET_DAILY_DUNGEON_INFO (JSONObject json)
	{
		JSONObject j = json.GetJSONObject ("worldWeekDungeonInfo");
		this.worldWeekDungeon	= j.GetInt ("worldWeekDungeon");
		this.worldWeekDungeonReal = j.GetInt ("worldWeekDungeonReal");
		this.remainingTime		= j.GetInt ("remainingTime");
		this.normalDungeon		= j.GetIntArray ("normalDungeon");

		JSONObject j1	= j.GetJSONObject ("dropEvolutionMaterial");
		// IsProperArray is checked on worldDungeonId. The array is sized to j1.Count and filled
		// index by index, so JSON element i becomes element i here.
		if (j1.IsProperArray ("worldDungeonId")) {
			this.dropEvolutionMaterial = new response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL[j1.Count];
			for (int i=0; i<j1.Count; ++i) {
				this.dropEvolutionMaterial[i] = new response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL (j1[i]);
			}
		} else {
			this.dropEvolutionMaterial = new response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL[0];
		}

		JSONObject j2	= j.GetJSONObject ("summonDungeon");
		if (j2.IsProperArray ("worldDungeonId")) {
			this.summons = new response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON[j2.Count];
			for (int i=0; i<j2.Count; ++i) {
				this.summons[i] = new response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON (j2[i]);
			}
		} else {
			this.summons = new response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON[0];
		}
	}
	
	/// <summary>
	/// NPC専用
	/// </summary>
	public response_WORLD_GET_DAILY_DUNGEON_INFO () {
	}

	/// <summary>
	/// 曜日ダンジョン情報で、ワールドデータを上書きする
	/// </summary>
	public void UpdateUserWorldDataListForDailyDungeon (List<UserWorldData> listWorld) {
		foreach (UserWorldData world in listWorld) {
			if (world.IsDailyDungeon) {
				// Order matters here: every dungeon of a daily world is blocked first, then only
				// the ids in normalDungeon are unblocked, and swapping the two calls would leave
				// everything blocked. The worlds in the list are changed in place, and non-daily
				// worlds are not touched.
				world.SetDungeonBlockedAll ();
				world.SetDungeonBlockedOffForIds (this.normalDungeon);
			}
		}
		return;
	}

	/// <summary>
	/// Maps each parsed drop entry to a DungeonEvolutionMaterial in the same order, and an empty
	/// dropEvolutionMaterial gives an empty array.
	/// </summary>
	public DungeonEvolutionMaterial[] CreateDungeonEvolutionMaterials()
	{
		DungeonEvolutionMaterial[] materials	= new DungeonEvolutionMaterial[this.dropEvolutionMaterial.Length];
		for( int i=0; i<this.dropEvolutionMaterial.Length; ++i )
		{
			materials[i] = this.dropEvolutionMaterial[i].CreateDungeonEvolutionMaterial();
		}
		return materials;
	}
	
	/// <summary>
	/// Same one-to-one mapping for summons. Each SummonDungeonInfo is stamped with the Unity time
	/// of this call, not the time the response was parsed.
	/// </summary>
	public SummonDungeonInfo[] CreateSummonDungeonInfos()
	{
		SummonDungeonInfo[] infos	= new SummonDungeonInfo[this.summons.Length];
		for( int i=0; i<this.summons.Length; ++i )
		{
			infos[i] = this.summons[i].CreateSummonDungeonInfo();
		}
		return infos;
	}
	
	public UserDungeonData[] CreateStageDataForAdvent()
	{
		UserDungeonData[] dungeons	= new UserDungeonData[this.summons.Length];
		for( int i=0; i<dungeons.Length; ++i )
		{
			// Each summon's dungeon is looked up in master data by worldDungeonId and wrapped with
			// a fixed stage priority of 1.
			WorldDungeonMasterData master	= masterDataManager.Instance.getWorldDungeonMasterData( this.summons[i].worldDungeonId );
			dungeons[i] = new UserDungeonData( master, 1 );
			
			// Only status 1 opens the dungeon. Every other status, including the 0 of an instance
			// built from null, leaves it both blocked and locked.
			if(this.summons[i].status == 1)
			{
				dungeons[i].IsBlocked	= false;
				dungeons[i].IsLocked	= false;
			}
			else
			{
				dungeons[i].IsBlocked	= true;
				dungeons[i].IsLocked	= true;
			}
		}
		return dungeons;
	}
}


public class response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON : responseBase
{
	public int status;
	public int worldDungeonId;
	public int summonMonsterId;
	public int openRemainingTime;
	public int closeRemainingTime;
	public int firstChallenge;
	
	/// <summary>
	/// A non-null json has each field read by its own key of the same name.
	/// </summary>
	public response_WORLD_GET_DAILY_DUNGEON_INFO_SUMMON (JSONObject json)
	{
		if (json != null) {
			this.status					= json.GetInt ("status");
			this.worldDungeonId			= json.GetInt ("worldDungeonId");
			this.summonMonsterId		= json.GetInt ("summonMonsterId");
			this.openRemainingTime		= json.GetInt ("openRemainingTime");
			this.closeRemainingTime		= json.GetInt ("closeRemainingTime");
			this.firstChallenge			= json.GetInt ("firstChallenge");
		} else { // 空っぽのインスタンスが欲しいだけの場合
			this.status					= 0;
			this.worldDungeonId			= 0;
			this.summonMonsterId		= 0;
			this.openRemainingTime		= 0;
			this.closeRemainingTime		= 0;
			this.firstChallenge			= 0;
		}
	}
	public SummonDungeonInfo CreateSummonDungeonInfo()
	{
		// GetTime takes Time.time, which is Unity's seconds since startup, at the moment of
		// conversion, while the open and close remaining times are copied as received.
		return new SummonDungeonInfo
		{
			Status				= this.status,
			WorldDungeonId		= this.worldDungeonId,
			SummonMonsterId		= this.summonMonsterId,
			OpenRemainingTime	= this.openRemainingTime,
			CloseRemainingTime	= this.closeRemainingTime,
			GetTime				= Time.time,
			FirstChallenge		= this.firstChallenge,
		};
	}
}



public class response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL : responseBase {
	
	public int worldDungeonId;
	public int[] dropEvolutionMaterial;
	
	public response_WORLD_GET_DAILY_DUNGEON_INFO_EVOLUTION_MATERIAL (JSONObject json)
	{
		// The drop list holds the material monster ids for this dungeon and is handed on as
		// MaterialMonsterIds.
		this.worldDungeonId				= json.GetInt ("worldDungeonId");
		this.dropEvolutionMaterial		= json.GetIntArray ("dropEvolutionMaterial");
	}
	
	public DungeonEvolutionMaterial CreateDungeonEvolutionMaterial ()
	{
		return new DungeonEvolutionMaterial {
			DungeonId			= this.worldDungeonId,
			MaterialMonsterIds	= this.dropEvolutionMaterial,
		};
	}
}



/// <summary>
/// ダンジョン取得部分のクエスト画面の一括取得の場合と同じデータを受信
/// </summary>
public class response_WORLD_GET_DUNGEON_INFO : responseBase
{
	
	public response_WORLD_GET_DUNGEON_INFO_STAR_COLLECTION worldStarCollection;
	public response_WORLD_GET_DUNGEON_INFO_ITEM[] dungeons;
	public int specialDungionOpenFlag;	// 特殊ダンジョンオープンフラグ(０：未オープン、１：持ち越し、２：当日)
	
	/// <summary>
	/// The optional specialDungionOpenFlg key, spelled that way in the JSON, falls back to 0 when
	/// absent.
	/// </summary>
	public response_WORLD_GET_DUNGEON_INFO (JSONObject json)
	{
		JSONObject starCollectionJson = json.GetJSONObject ("worldStarCollection");
		JSONObject dungeonInfoJson = json.GetJSONObject ("worldDungeonInfo");
		specialDungionOpenFlag = 0;
		if (json.HasField ("specialDungionOpenFlg")) {
			specialDungionOpenFlag = json.GetInt ("specialDungionOpenFlg");
		}
		
		this.worldStarCollection = new response_WORLD_GET_DUNGEON_INFO_STAR_COLLECTION (starCollectionJson);
		
		// Keys of worldDungeonInfo are dungeon ids as strings. The first pass counts only keys
		// that parse as int, so the array can be sized exactly, and the second pass fills it in
		// the same key order. For example, keys "101", "102" and "x" give a count of 2 and two
		// items, with "x" skipped in both passes. Both passes must skip the same keys, or i would
		// run past the array.
		var keys = dungeonInfoJson.keys;
		int i = 0, count = 0;
		if (keys != null) {
			foreach (string key in keys) {
				int id;
				if (int.TryParse (key, out id))
					++count;
			}
		}
		this.dungeons = new response_WORLD_GET_DUNGEON_INFO_ITEM[count];

		if (keys != null) {
			foreach (string key in keys) {
				int id;
				if (!int.TryParse (key, out id))
					continue;

				this.dungeons [i++] = new response_WORLD_GET_DUNGEON_INFO_ITEM (id, dungeonInfoJson.GetJSONObject (key));
			}
		}
	}

	public StarCollectionData CreateStarCollectionData ()
	{
		return this.worldStarCollection.CreateStarCollectionData ();
	}

	public UserWorldData CreateUserWorldData (int worldId)
	{
		// Returns null when worldId has no master entry, so callers must handle a missing world.
		// Otherwise the world's areas are built from master data filtered by worldId.
		WorldMasterData wmd = masterDataManager.Instance.getWorldMasterData (worldId);
		if (wmd == null) // マスターにない場合は弾く
			return null;

		return new UserWorldData (wmd) {
			AreaDataList = this.CreateUserAreaDataList (worldId),
		};
	}

	public List<UserAreaData> CreateUserAreaDataList (int worldId)
	{
		List<UserAreaData> areaDataList = new List<UserAreaData>();
		// Walks the whole area master list and keeps the areas of this world, in master-list
		// order.
		foreach( WorldAreaMasterData master in masterDataManager.Instance.worldAreaMasterDataList )
		{
			if( master.WorldID == worldId )
			{
				UserAreaData area	= new UserAreaData( master );
				area.StageDataList	= this.CreateUserStageDataList( master.WorldAreaID );
				// ロック、NEW、クリアの状態を設定
				// （ダンジョンのデータから取得して詰めればリストから状態を取得する処理は撤去可能）
				bool areaLock	= true;
				bool areaIsNew	= false;
				bool areaClear	= true;
				// Roll-up rule: an area is locked only if every stage is locked, new if any stage
				// is new, and clear only if every stage is clear. With no stages it stays locked,
				// not new and clear. For example, one locked uncleared stage plus one open cleared
				// stage give an open, not-clear area.
				foreach( UserStageData stage in area.StageDataList )
				{
					if( !stage.IsLocked ) areaLock	= false;
					if( stage.IsNew ) areaIsNew	= true;
					if( !stage.IsClear ) areaClear = false;
				}
				area.IsLocked	= areaLock;
				area.IsNew		= areaIsNew;
				area.IsClear	= areaClear;
				
				areaDataList.Add( area );
			}
		}
		return areaDataList;
	}

	public List<UserStageData> CreateUserStageDataList (int areaId)
	{
		List<UserStageData> stageDataList = new List<UserStageData>();
		// Same pattern one level down: the stages of this area come from master data in list
		// order, and each passes its own priority to the dungeons it holds.
		foreach( WorldStageMasterData master in masterDataManager.Instance.worldStageMasterDataList )
		{
			if( master.WorldAreaID == areaId )
			{
				UserStageData stage	= new UserStageData( master );
				stage.DungeonDataList = this.CreateUserDungeonDataList( master.WorldStageID, master.Priority );
				// ロック、NEW、クリアの状態を設定
				// （ダンジョンのデータから取得して詰めればリストから状態を取得する処理は撤去可能）
				bool stageLock	= true;
				bool stageIsNew	= false;
				bool stageClear	= true;
				// Same roll-up as for areas, applied over dungeons: any open dungeon opens the
				// stage, any new one marks it new, and a single uncleared dungeon makes it not
				// clear.
				foreach( UserDungeonData dungeon in stage.DungeonDataList )
				{
					if( !dungeon.IsLocked ) stageLock	= false;
					if( dungeon.IsNew ) stageIsNew	= true;
					if( !dungeon.IsClear ) stageClear = false;
				}
				stage.IsLocked	= stageLock;
				stage.IsNew		= stageIsNew;
				stage.IsClear	= stageClear;
				
				stageDataList.Add( stage );
			}
		}
		return stageDataList;
	}
	

	public List<UserDungeonData> CreateUserDungeonDataList (int stageId, int stagePriority)
	{
		List<UserDungeonData> dungeonDataList = new List<UserDungeonData>();
		foreach( WorldDungeonMasterData master in masterDataManager.Instance.worldDungeonMasterDataList )
		{
			if( master.WorldStageID == stageId )
			{
				response_WORLD_GET_DUNGEON_INFO_ITEM qres = null;
				// Linear search of the parsed items by id. A master dungeon with no matching item
				// is left out of the list entirely, so only dungeons the server reported appear.
				// The total work grows with master size times item count.
				for( int i = 0; i < this.dungeons.Length; i++ )
				{
					if( this.dungeons[i].dungeonId == master.WorldDungeonID )
					{
						qres	= this.dungeons[i];
						break;
					}
				}
				if( qres != null )
				{
					UserDungeonData dungeon	= new UserDungeonData( master, stagePriority );
					// Locked is the inverse of the item's open flag, and all three flags come from
					// the status mapping in response_WORLD_GET_DUNGEON_INFO_ITEM.
					dungeon.IsLocked		= !qres.workIsOpen;
					dungeon.IsNew			= qres.workIsNew;
					dungeon.IsClear			= qres.workIsClear;
					dungeon.RankAll			= qres.ranking.all;
					dungeon.HighStarNum		= qres.starNum;
					dungeonDataList.Add( dungeon );
				}
			}
		}
		return dungeonDataList;
	}
}



/// <summary>worldStarCollection</summary>
public class response_WORLD_GET_DUNGEON_INFO_STAR_COLLECTION : responseBase
{
	
	public int starNum;
	public int nextStarNum;
	
	public response_WORLD_GET_DUNGEON_INFO_STAR_COLLECTION (JSONObject json)
	{
		this.starNum		= json.GetInt( "starNum" );
		this.nextStarNum	= json.GetInt( "nextStarNum" );
	}
	
	/// <summary>
	/// starNum becomes TotalNum and nextStarNum becomes NeedNum, with no other change.
	/// </summary>
	public StarCollectionData CreateStarCollectionData() {
		return new StarCollectionData
		{
			TotalNum	= this.starNum,
			NeedNum		= this.nextStarNum,
		};
	}
}

/// <summary>
/// worldDungeonInfo { key:0 [] }
/// 全ダンジョン情報
/// </summary>
public class response_WORLD_GET_DUNGEON_INFO_ITEM : responseBase
{
	
	public int dungeonId;
	public int status;
	public int starNum = 0;			// 取得したスターを増やす対応
	public response_WORLD_GET_DUNGEON_INFO_RANKING ranking;
	public bool workIsNew;
	public bool workIsOpen;
	public bool workIsClear;
	
	public response_WORLD_GET_DUNGEON_INFO_ITEM ( int id, JSONObject json )
	{
		this.dungeonId	= id;
		this.status		= json.GetInt( "status" );
		this.starNum	= json.GetInt( "starNum" );
		// Status drives all three flags: 2 is new and open, 3 is open, and 4 is open and clear.
		// Any other value sets none of them, which CreateUserDungeonDataList turns into a locked,
		// not-new, uncleared dungeon.
		this.workIsNew		= ( this.status == 2 );
		this.workIsOpen		= ( this.status == 2 || this.status == 3 || this.status == 4 );
		this.workIsClear	= ( this.status == 4 );
		// Only the all rank from the nested ranking object is kept, and CreateUserDungeonDataList
		// copies it into RankAll.
		this.ranking	= new response_WORLD_GET_DUNGEON_INFO_RANKING( json.GetJSONObject( "ranking" ) );
	}
}

public class response_WORLD_GET_DUNGEON_INFO_RANKING : responseBase {
	
	public int all;		// 全体順位
	
	public response_WORLD_GET_DUNGEON_INFO_RANKING ( JSONObject json )
	{
		this.all	= json.GetInt( "all" );
	}
}
