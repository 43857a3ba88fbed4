/*
 * Stores, per stage ID, the numeric IDs of the battle map, sky image, background image, map type,
 * weather type and cloud type, each exposed through a plain get/set property. The static debug
 * routine fills the shared list on masterDataManager.Instance with 62 hard-coded records, stage
 * IDs 0 through 61 in ascending order, creating and appending one object per stage. makeInstance
 * instead builds a single record from a JSONObject and returns it without adding it anywhere.
 * Nothing here enforces unique stage IDs or checks the range of any of the other IDs.
 */
using UnityEngine;

[System.Serializable]
public class WorldStageMapMasterData {

	/// <summary>
	/// Key for the record; in the debug data it runs 0 to 61 with no gaps, so when the list starts
	/// empty each record sits at the index equal to its stageId.
	/// </summary>
	private int stageId;					// ステージID

	/// <summary>
	/// Not unique across stages: the debug data gives several stages the same value, for example 27
	/// for stages 38, 39, 44, 53 and 54.
	/// </summary>
	private int battleMapId;				// バトルマップID
	/// <summary>
	/// Set independently of backGroundId after stage 7; for example stage 10 pairs sky 2 with
	/// background 3, and stage 11 pairs sky 1 with background 4.
	/// </summary>
	private int skyId;						// 空の画像ID

	/// <summary>
	/// Often differs from battleMapId from stage 8 on; for example stage 9 pairs battle map 1 with
	/// background 2, so the two IDs must be set separately.
	/// </summary>
	private int backGroundId;				// 背景画像ID

	/// <summary>
	/// Takes 0, 1, 2 or 3 in the debug data; every row with 1 also has skyId 2 and cloudType 0, and
	/// every row with 2 has skyId 5.
	/// </summary>
	private int mapType;					// マップタイプ

	/// <summary>
	/// Is 0 in most debug rows; 1 appears only for stages 10 and 23, and 2 only for stages 44 to 46
	/// and 49 to 51, each of those with cloudType 0.
	/// </summary>
	private int weatherType;				// 天候IDタイプ

	/// <summary>
	/// Ranges from 0 to 6 in the debug data; values above 2 appear only for stages 1, 2, 4, 6 and
	/// 38.
	/// </summary>
	private int cloudType;					// 雲タイプ

	/// <summary>
	/// Leaves every ID at the int default 0, so a record built here and never assigned has the same
	/// values as stage 0's hard-coded row.
	/// </summary>
	public WorldStageMapMasterData(){}

	//--------------------------ゲッタ・セッタ-------------------------------

	public int StageId{
		get{
			return stageId;
		}
		// Setters accept any int, negatives included, with no validation; the debug routine
		// bypasses them and writes the fields directly.
		set{
			stageId = value;
		}
	}

	public int BattleMapId{
		get{
			return battleMapId;
		}
		set{
			battleMapId = value;
		}
	}

	public int SkyId{
		get{
			return skyId;
		}
		set{
			skyId = value;
		}
	}

	public int BackGroundId{
		get{
			return backGroundId;
		}
		set{
			backGroundId = value;
		}
	}

	public int MapType{
		get{
			return mapType;
		}
		set{
			mapType = value;
		}
	}

	public int WeatherType{
		get{
			return weatherType;
		}
		set{
			weatherType = value;
		}
	}

	public int CloudType{
		get{
			return cloudType;
		}
		set{
			cloudType = value;
		}
	}

	/// <summary>
	///  マスターデータ生成処理
	/// </summary>
	public static void debugWorldStageMapMasterDataCreate(){

		// world_stage_map_0のデータ(init)
		WorldStageMapMasterData masterData = new WorldStageMapMasterData();
		// Stage 0 is an all-zero row. Each later block follows the same pattern: a new object,
		// seven field writes in the same order, then Add. A new stage is added by copying one
		// block and changing its values.
		masterData.stageId = 0;
		masterData.battleMapId = 0;
		masterData.backGroundId = 0;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		// Add appends without looking for an existing stageId, so a second call to this method
		// leaves two records for each stage ID 0 to 61, and a list that started empty grows from
		// 62 to 124 entries.
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_1のデータ(始まりの平原)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 1;
		// Stages 1 to 6 set battleMapId, backGroundId and skyId to the same value, 1000 plus the
		// stage ID (stage 3 gets 1003), and differ from each other only in that value and in
		// cloudType.
		masterData.battleMapId = 1001;
		masterData.backGroundId = 1001;
		masterData.skyId = 1001;
		masterData.weatherType = 0;
		masterData.cloudType = 3;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_2のデータ(廃都の大聖堂)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 2;
		masterData.battleMapId = 1002;
		masterData.backGroundId = 1002;
		masterData.skyId = 1002;
		masterData.weatherType = 0;
		masterData.cloudType = 4;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_3のデータ(山奥の森)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 3;
		masterData.battleMapId = 1003;
		masterData.backGroundId = 1003;
		masterData.skyId = 1003;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_4のデータ(埋もれた都市)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 4;
		// Stage 4 carries cloudType 5, a value no other row uses.
		masterData.battleMapId = 1004;
		masterData.backGroundId = 1004;
		masterData.skyId = 1004;
		masterData.weatherType = 0;
		masterData.cloudType = 5;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_5のデータ(繁栄の名残)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 5;
		masterData.battleMapId = 1005;
		masterData.backGroundId = 1005;
		masterData.skyId = 1005;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_6のデータ(結界)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 6;
		masterData.battleMapId = 1006;
		masterData.backGroundId = 1006;
		masterData.skyId = 1006;
		masterData.weatherType = 0;
		// cloudType 6 appears only for stage 6.
		masterData.cloudType = 6;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_7のデータ(ミコトの夢)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 7;
		// Stage 7 repeats stage 6's three 1006 IDs but has cloudType 0 instead of 6.
		masterData.battleMapId = 1006;
		masterData.backGroundId = 1006;
		masterData.skyId = 1006;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_8のデータ(終わりよければ全てよし)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 8;
		// From here on the IDs are small numbers, and battleMapId, backGroundId and skyId no
		// longer move together; stage 8 still has all three equal to 1.
		masterData.battleMapId = 1;
		masterData.backGroundId = 1;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 1;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_9のデータ(相反)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 9;
		masterData.battleMapId = 1;
		masterData.backGroundId = 2;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		// First row with mapType 1; like the other mapType 1 rows (stages 10, 15, 22 and 23), it
		// pairs that value with skyId 2 and cloudType 0.
		masterData.mapType = 1;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_10のデータ(背中あわせの三人)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 10;
		masterData.battleMapId = 2;
		masterData.backGroundId = 3;
		masterData.skyId = 2;
		// weatherType 1 is used here and at stage 23 only.
		masterData.weatherType = 1;
		masterData.cloudType = 0;
		masterData.mapType = 1;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_11のデータ(夢ではなかった)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 11;
		// Stages 11 and 12 differ only in battleMapId, 3 versus 4.
		masterData.battleMapId = 3;
		masterData.backGroundId = 4;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 1;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_12のデータ(生贄の祭殿)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 12;
		masterData.battleMapId = 4;
		masterData.backGroundId = 4;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 1;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_13のデータ(血の囚われ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 13;
		masterData.battleMapId = 5;
		masterData.backGroundId = 5;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_14のデータ(血の囚われ2)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 14;
		masterData.battleMapId = 6;
		masterData.backGroundId = 6;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_15のデータ(守護者の塔)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 15;
		masterData.battleMapId = 7;
		masterData.backGroundId = 7;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 1;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_16のデータ(虚像)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 16;
		// Stage 30 repeats these values exactly, so both stage IDs resolve to the same map
		// settings.
		masterData.battleMapId = 8;
		masterData.backGroundId = 8;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_17のデータ(血の囚われ3)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 17;
		masterData.battleMapId = 9;
		masterData.backGroundId = 4;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_18のデータ(生贄の祭殿2)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 18;
		masterData.battleMapId = 1;
		masterData.backGroundId = 4;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_19のデータ(山奥の祠)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 19;
		masterData.battleMapId = 11;
		masterData.backGroundId = 4;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_20のデータ(血の囚われ4)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 20;
		masterData.battleMapId = 12;
		masterData.backGroundId = 9;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 1;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_21のデータ(終わりの時)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 21;
		masterData.battleMapId = 13;
		masterData.backGroundId = 1;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 1;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_22のデータ(想い出の中へ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 22;
		masterData.battleMapId = 14;
		masterData.backGroundId = 11;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 1;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_23のデータ(最後)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 23;
		masterData.battleMapId = 5;
		masterData.backGroundId = 12;
		masterData.skyId = 2;
		masterData.weatherType = 1;
		masterData.cloudType = 0;
		masterData.mapType = 1;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_24のデータ(黒い絨毯3章1話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 24;
		masterData.battleMapId = 16;
		masterData.backGroundId = 13;
		masterData.skyId = 3;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_25のデータ(黒い絨毯3章2話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 25;
		masterData.battleMapId = 17;
		masterData.backGroundId = 14;
		// Stage 25 is one of the rows with skyId 0 (also 0, 34, 35, 36, 43, 57 and 58), all of
		// which also have cloudType 0, weatherType 0 and mapType 0.
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_26のデータ(黒い絨毯3章4話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 26;
		masterData.battleMapId = 9;
		masterData.backGroundId = 15;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_27のデータ(黒い絨毯3章5話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 27;
		// Stages 27 and 28 share background 16, sky 1 and cloudType 2, and differ only in
		// battleMapId, 19 versus 20.
		masterData.battleMapId = 19;
		masterData.backGroundId = 16;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_28のデータ(黒い絨毯3章5話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 28;
		masterData.battleMapId = 20;
		masterData.backGroundId = 16;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_29のデータ(黒い絨毯3章6話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 29;
		masterData.battleMapId = 21;
		masterData.backGroundId = 17;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_30のデータ(イベント用ボスマップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 30;
		// Copies stage 16 field for field: battle map 8, background 8, sky 1, clouds 0, mapType 0.
		masterData.battleMapId = 8;
		masterData.backGroundId = 8;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_31のデータ(黒い絨毯4章1話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 31;
		masterData.battleMapId = 22;
		masterData.backGroundId = 18;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_32のデータ(黒い絨毯4章2話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 32;
		masterData.battleMapId = 23;
		masterData.backGroundId = 19;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_33のデータ(黒い絨毯4章3話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 33;
		masterData.battleMapId = 24;
		masterData.backGroundId = 20;
		masterData.skyId = 4;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		// mapType 3 appears only here and at stage 39, with skyId 4 and 3 respectively.
		masterData.mapType = 3;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_34のデータ(黒い絨毯4章4話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 34;
		masterData.battleMapId = 25;
		masterData.backGroundId = 22;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);
		
		// world_stage_map_35のデータ(黒い絨毯4章5話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 35;
		masterData.battleMapId = 26;
		masterData.backGroundId = 23;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;

		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_36のデータ(黒い絨毯4章6話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 36;
		masterData.battleMapId = 26;
		// Same battle map as stage 35 but background 31, so background IDs are not assigned in
		// stage order; stage 43 later uses 30.
		masterData.backGroundId = 31;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_37のデータ(黒い絨毯4章2話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 37;
		// Battle map 9 is shared with stages 17 and 26.
		masterData.battleMapId = 9;
		masterData.backGroundId = 24;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_38のデータ(黒い絨毯5章1話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 38;
		masterData.battleMapId = 27;
		masterData.backGroundId = 25;
		masterData.skyId = 5;
		masterData.weatherType = 0;
		masterData.cloudType = 4;
		// First mapType 2 row; all four such rows (38, 54, 55 and 59) use skyId 5.
		masterData.mapType = 2;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_39のデータ(黒い絨毯5章2話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 39;
		masterData.battleMapId = 27;
		masterData.backGroundId = 26;
		masterData.skyId = 3;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 3;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_40のデータ(黒い絨毯5章3話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 40;
		masterData.battleMapId = 28;
		masterData.backGroundId = 27;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_41のデータ(黒い絨毯5章4話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 41;
		masterData.battleMapId = 5;
		masterData.backGroundId = 28;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_42のデータ(黒い絨毯5章5話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 42;
		masterData.battleMapId = 28;
		masterData.backGroundId = 29;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_43のデータ(黒い絨毯5章6話)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 43;
		masterData.battleMapId = 29;
		masterData.backGroundId = 30;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_44のデータ(黒い絨毯5章3話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 44;
		masterData.battleMapId = 27;
		masterData.backGroundId = 32;
		masterData.skyId = 2;
		// First weatherType 2 row; stages 44 to 46 and 49 to 51 all use it together with cloudType
		// 0.
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_45のデータ(黒い絨毯5章4話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 45;
		masterData.battleMapId = 32;
		masterData.backGroundId = 33;
		masterData.skyId = 2;
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_46のデータ(黒い絨毯5章5話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 46;
		masterData.battleMapId = 33;
		masterData.backGroundId = 34;
		// This is the only row with skyId 6.
		masterData.skyId = 6;
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_47のデータ(黒い絨毯4章2話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 47;
		masterData.battleMapId = 34;
		masterData.backGroundId = 35;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_48のデータ(黒い絨毯5章2話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 48;
		masterData.battleMapId = 35;
		masterData.backGroundId = 36;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);
		
		// world_stage_map_49のデータ(黒い絨毯5章3話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 49;
		// Stages 48 and 49 share battle map 35 and background 36 but differ in sky, weather and
		// clouds.
		masterData.battleMapId = 35;
		masterData.backGroundId = 36;
		masterData.skyId = 2;
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);
		
		// world_stage_map_50のデータ(黒い絨毯5章4話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 50;
		masterData.battleMapId = 33;
		masterData.backGroundId = 37;
		masterData.skyId = 2;
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);
		
		// world_stage_map_51のデータ(黒い絨毯5章5話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 51;
		// Stages 50 and 51 hold identical values apart from stageId.
		masterData.battleMapId = 33;
		masterData.backGroundId = 37;
		masterData.skyId = 2;
		masterData.weatherType = 2;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_52のデータ(黒い絨毯5章6話裏マップ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 52;
		masterData.battleMapId = 36;
		masterData.backGroundId = 38;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_53のデータ(黒い絨毯5章3話 螺旋の塔)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 53;
		masterData.battleMapId = 27;
		masterData.backGroundId = 39;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_54のデータ(黒い絨毯5章3話 森の子どもたちのお屋敷)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 54;
		masterData.battleMapId = 27;
		masterData.backGroundId = 40;
		masterData.skyId = 5;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 2;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_55のデータ(黒い絨毯5章5話 森の子どもたちのお屋敷)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 55;
		masterData.battleMapId = 37;
		masterData.backGroundId = 41;
		masterData.skyId = 5;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 2;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_56のデータ(黒い絨毯5章2話 フォール平原)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 56;
		// Battle map 37 is shared with stage 55, although the background, sky, clouds and mapType
		// all differ.
		masterData.battleMapId = 37;
		masterData.backGroundId = 42;
		masterData.skyId = 2;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_57のデータ(黒い絨毯5章5話 約束されたソレイユ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 57;
		masterData.battleMapId = 38;
		masterData.backGroundId = 43;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_58のデータ(黒い絨毯5章5話 約束されたソレイユ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 58;
		masterData.battleMapId = 38;
		// Stages 57 and 58 differ only in backGroundId, 43 versus 44.
		masterData.backGroundId = 44;
		masterData.skyId = 0;
		masterData.weatherType = 0;
		masterData.cloudType = 0;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_59のデータ(黒い絨毯5章7話 きょだいなこ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 59;
		masterData.battleMapId = 39;
		masterData.backGroundId = 45;
		masterData.skyId = 5;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 2;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_60のデータ(黒い絨毯5章8話 きょだいなこ)
		masterData = new WorldStageMapMasterData();
		masterData.stageId = 60;
		// Stages 59 and 60 share battle map 39, but 59 uses mapType 2 with sky 5 while 60 uses
		// mapType 0 with sky 1.
		masterData.battleMapId = 39;
		masterData.backGroundId = 46;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);

		// world_stage_map_61のデータ(黒い絨毯5章8話 湖のそこ)
		masterData = new WorldStageMapMasterData();
		// Last hard-coded record, stage 61; a record appended after it with stageId 62 keeps the
		// stage IDs in line with list positions.
		masterData.stageId = 61;
		masterData.battleMapId = 40;
		masterData.backGroundId = 47;
		masterData.skyId = 1;
		masterData.weatherType = 0;
		masterData.cloudType = 2;
		masterData.mapType = 0;
		
		masterDataManager.Instance.worldStageMapMasterDataList.Add (masterData);
	}
	
	/// <summary>
	///  World_StageMapMasterDataのサーバーレスポンスからインスタンスを生成する処理
	/// </summary>
	public static WorldStageMapMasterData makeInstance(JSONObject json, bool isFromServer = true, int i = 0){
		// Builds the record in one object initializer, which can assign the private fields because
		// it runs inside the class. Each field gets one json.GetInt call, and the record is handed
		// back to the caller rather than added to masterDataManager's list.
		return new WorldStageMapMasterData() {
			stageId = json.GetInt(""),
			battleMapId = json.GetInt(""),
			skyId = json.GetInt(""),
			backGroundId = json.GetInt(""),
			mapType = json.GetInt(""),
			weatherType = json.GetInt(""),
			cloudType = json.GetInt("")
		};
	}
	
	/// <summary>
	///  ログ出力処理
	/// </summary>
	public void DumpLog( int i = 0 ){
	}
}
