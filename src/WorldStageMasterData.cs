/*
 * Holds one stage's master record: its IDs, display priority, name, description, stage type,
 * prerequisite stage and open/close times, all exposed only through getters. The private
 * constructor leaves makeInstance as the only way to create one; it fills every field from a
 * JSONObject, reading camelCase keys when isFromServer is true and snake_case keys otherwise.
 * STAGE_TYPE names the values the int type field can hold, and CheckDailyDungeon groups some of
 * them.
 */
using UnityEngine;

[System.Serializable]
public class WorldStageMasterData {

	/// <summary>
	/// type is stored as a plain int, so it must be cast to STAGE_TYPE before calling
	/// CheckDailyDungeon; ints outside 0 to 15 cast without error but match no member.
	/// </summary>
	public enum STAGE_TYPE
	{
		NONE = 0,

		NORMAL			= 1,			// 通常ステージ
		BONUS			= 2,			// ボーナスステージ

		DAILY_MONDAY		= 3,		// 月曜ダンジョン
		DAILY_TUESDAY		= 4,		// 火曜ダンジョン
		DAILY_WEDNESDAY		= 5,		// 水曜ダンジョン
		DAILY_THURSDAY		= 6,		// 木曜ダンジョン
		DAILY_FRIDAY		= 7,		// 金曜ダンジョン
		DAILY_SATURDAY_SUNDAY	= 8,	// 土日ダンジョン
		DAILY_SEAL			= 9,		// 封印ダンジョン

		EVENT_FIRE			= 10,		// 炎属性のイベントダンジョン
		EVENT_WATER			= 11,		// 水属性のイベントダンジョン
		EVENT_THUNDER		= 12,		// 雷属性のイベントダンジョン
		EVENT_DARK			= 13,		// 闇属性のイベントダンジョン
		EVENT_LIGHT			= 14,		// 光属性のイベントダンジョン

		ENDLESS_NORMAL		= 15,		// エンドレスダンジョン
	};

	private int world_stage_id;					//< ワールドステージID
	private int world_area_id;					//< エリアID
	private int priority;						//< 表示優先度
	private string name;						//< ステージ名
	private string description;					//< ステージ説明文
	private int type;							//< ステージタイプ
	private int prerequisite_stage_id;              //< 前提ステージID
	/// <summary>
	/// Open and close times are kept as the raw JSON strings; nothing here parses them into dates.
	/// </summary>
	private string open_time;					//< 表示開始日時
	private string close_time;					//< 表示終了日時

	private WorldStageMasterData()
	{
	}

	//------------------ ゲッター ------------------
	public int WorldStageID{
		get{ return world_stage_id; }
	}
	public int WorldAreaID{
		get{ return world_area_id; }
	}
	public int Priority{
		get{ return priority; }
	}
	public string Name{
		get{ return name; }
	}
	public string Description{
		get{ return description; }
	}
	public  int Type{
		get{ return type; }
	}
	public int PrerequisiteStageID{
		get{ return prerequisite_stage_id; }
	}
	public string OpenTime{
		get{ return open_time; }
	}
	public string CloseTime{
		get{ return close_time; }
	}

	//=========================================================================
	// static method
	//=========================================================================

	public static WorldStageMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		WorldStageMasterData masterData = new WorldStageMasterData();

		// サーバからレスポンスの場合
		if( isFromServer ) {
			masterData.world_stage_id = json.GetInt("worldStageId");
			masterData.world_area_id = json.GetInt("worldAreaId");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.type = json.GetInt("type");
			// In both branches the prerequisite key adds World compared with the field name:
			// prerequisiteWorldStageId here and prerequisite_world_stage_id below.
			masterData.prerequisite_stage_id = json.GetInt("prerequisiteWorldStageId");
			masterData.open_time = json.GetString("openTime");
			masterData.close_time = json.GetString("closeTime");

		} else {
			masterData.world_stage_id = json.GetInt("world_stage_id");
			masterData.world_area_id = json.GetInt("world_area_id");
			masterData.priority = json.GetInt("priority");
			masterData.name = json.GetString("name");
			masterData.description = json.GetString("description");
			masterData.type = json.GetInt("type");
			masterData.prerequisite_stage_id = json.GetInt("prerequisite_world_stage_id");
			masterData.open_time = json.GetString("open_time");
			masterData.close_time = json.GetString("close_time");
		} 
		return masterData;
	}

	// DEBUG: 入っているデータを検証する
	public void DumpLog( int i = 0 )
	{
	}

	/// <summary>
	/// 曜日ダンジョンかチェック
	/// </summary>
	/// <param name="type"> 
	/// 曜日ダンジョンかチェックするステージのタイプ
	/// </param>
	public static bool CheckDailyDungeon( STAGE_TYPE type )
	{
		// Returns true only for values 3 to 8. DAILY_SEAL (9) falls to default and returns false,
		// as do NONE, NORMAL, BONUS, the event types and ENDLESS_NORMAL; for example,
		// (STAGE_TYPE)8 gives true and (STAGE_TYPE)9 gives false.
		switch( type )
		{
		case STAGE_TYPE.DAILY_MONDAY:
		case STAGE_TYPE.DAILY_TUESDAY:
		case STAGE_TYPE.DAILY_WEDNESDAY:
		case STAGE_TYPE.DAILY_THURSDAY:
		case STAGE_TYPE.DAILY_FRIDAY:
		case STAGE_TYPE.DAILY_SATURDAY_SUNDAY:
			return true;
		default:
			return false;
		}
	}
}
