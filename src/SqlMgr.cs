/*
 * Names the local database file, builds tables from hard-coded column definitions, refreshes and
 * loads their rows, and answers monster and skill lookups with fixed SQL through
 * NpLocalDbController. TableDefine maps a table name to a column-to-type dictionary, and
 * CreateTableSql, RefreshTable, LoadTable and the master copy all build on that map.
 * CopyMasterFromSourceDb attaches a source database as srcdb, rebuilds every table in
 * managedMasterTables from it, updates version rows in master_data_version_t, and stores a
 * PlayerPrefs marker so later calls skip the copy. CheckMasterMngRecords clears that marker when a
 * name in masterRecordKeys has no version row, which makes the next copy call run again.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SqlMgr
{
	static private string s_strDbFileName = "local_data.db";

	/// <summary>
	/// Tables that CopyMasterFromSourceDb drops, recreates and fills whole from srcdb; each name
	/// needs a case in TableDefine, because that definition builds the new table.
	/// </summary>
	static public List<string> managedMasterTables = new List<string> () {
		"monster_m",
		"monster_auto_skill_m",
		"monster_action_skill_m",
		"monster_evolution_m",
		"monster_experience_m",
		"world_dungeon_m",
		"user_enhance_m",
		"user_experience_m",
		"monster_scale_m",
	};

	/// <summary>
	/// Names that CheckMasterMngRecords expects as rows in master_data_version_t; a single missing
	/// one resets the copy marker. The list holds every managed table plus names that only have
	/// version rows, and the control entry.
	/// </summary>
	static public List<string> masterRecordKeys = new List<string> () {
		"monster_m",
		"monster_auto_skill_m",
		"monster_action_skill_m",
		"monster_evolution_m",
		"monster_experience_m",
		"world_dungeon_m",
		"user_enhance_m",
		"user_experience_m",
		"monster_scale_m",
		"login_bonus_m",
		"login_bonus_reward_m",
		"asset_category_m",
		"marquee_m",
		"monster_evolution_ultimate_m",
		"monster_shake_quest",
		"world_star_m",
		"world_m",
		"world_area_m",
		"world_stage_m",
		"world_dungeon_floor_message_m",
		"world_endless_dungeon_reward_m",
		"multi_play_item_m",
		"monster_puzzle_skill_m",
		"__version_for_control",
	};

	static public void InitDataBase()
	{
		// Only hands the file name to the controller; no table is created here.
		NpLocalDbController.setDbFileName (SqlMgr.s_strDbFileName);
	}

	/// <summary>
	/// Creates the table if it is absent, then applies all rows in one transaction: a row whose
	/// deleteFlg is 1 deletes by primary key, and any other row is inserted or replaced after
	/// columns outside the definition are dropped. Null rows and rows lacking the primary key are
	/// skipped without error. Returns false after a rollback if any write throws or reports no
	/// change; exceptions from TableDefine, CreateTable or tableInfo happen before the try and are
	/// not caught here.
	/// </summary>
	static public bool RefreshTable(string tableName, List<Dictionary<string, object>> rows)
	{
		Debug.Log ("RefreshTable table = " + tableName);
		
		// テーブル定義を取得
		Dictionary<string, string[]> define = TableDefine (tableName);

		// テーブル定義にしたがってテーブルを作る
		CreateTable(tableName, define);

		// プライマリキーセルを取得
		NpLocalDbController.TableInfo info = NpLocalDbController.tableInfo(tableName);
		var primaryKey = info.primaryKeyName;

		NpLocalDbController.beginTransaction ();
		try
		{
			foreach (var row in rows) {
				if (row == null) {
					continue;
				}
				if (!row.ContainsKey(primaryKey)) {
					// プライマリがないとエラー
					continue;
				}

				// A row without deleteFlg counts as 0 and is kept. Convert.ToInt32 accepts a boxed
				// long or the string "1", but a non-numeric string throws, which lands in the
				// catch and rolls back the whole batch.
				int deleteFlg = 0;
				if(row.ContainsKey("deleteFlg")) {
					deleteFlg = System.Convert.ToInt32(row["deleteFlg"]);
				}

				// Only exactly 1 deletes; values such as 2 or -1 go down the insert path.
				if(deleteFlg == 1) {
					NpLocalDbController.delete (tableName, new Dictionary<string, object>() {
						{primaryKey, row[primaryKey]}
					});
				} else {
					// RemoveInvalidFields edits the caller's dictionary in place, so the row loses
					// deleteFlg and any other undefined key after this call.
					int result = NpLocalDbController.insertOrReplace (tableName, RemoveInvalidFields(define, row));
					// A result of zero or less is turned into an exception so the single catch
					// below rolls back every row written so far.
					if (result <= 0) {
						// 意図しない事象のためエラー
						throw new Exception();
					}
				}
			}
			// Commit comes only after the loop, so one bad row discards the whole batch rather
			// than leaving it half applied.
			NpLocalDbController.commitTransaction ();
		}
		catch (Exception)
		{
			NpLocalDbController.rollbackTransaction ();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads only the columns named in the table's definition, so columns the definition lacks are
	/// never returned.
	/// </summary>
	static public List<Dictionary<string, object>> LoadTable(string tableName)
	{
		Debug.Log ("LoadTable table = " + tableName);

		// テーブル定義を取得
		Dictionary<string, string[]> define = TableDefine (tableName);

		List<string> columns = new List<string> ();
		foreach (var kv in define) {
			columns.Add(kv.Key);
		}

		var rows = NpLocalDbController.selectRows (tableName, columns, null, 1);

		return rows;
	}

	static public void CreateTable(string tableName, Dictionary<string, string[]> define)
	{
		string sql = CreateTableSql(tableName, define);

		NpLocalDbController.executeSql (sql);
	}
	

	// 定義外のフィールドを除外する
	static public Dictionary<string, object> RemoveInvalidFields(Dictionary<string, string[]> define, Dictionary<string, object> row)
	{
		// Keys are collected first and removed in a second loop, because removing from a
		// Dictionary while enumerating it throws InvalidOperationException.
		List<string> removeColumns = new List<string> ();
		foreach(var item in row) {
			if(!define.ContainsKey(item.Key)) {
				removeColumns.Add(item.Key);
			}
		}
		
		foreach(var removeColumn in removeColumns) {
			row.Remove(removeColumn);
		}

		// Returns the same instance it was given, now trimmed.
		return row;
	}




	// テーブル作成SQL
	static public string CreateTableSql(string tableName, Dictionary<string, string[]> define)
	{
		// For the quest_resume_data_t definition this yields "CREATE TABLE IF NOT EXISTS
		// quest_resume_data_t(resumeId int primary key,resumeData blob)". IF NOT EXISTS leaves an
		// existing table and its old columns untouched, so a changed definition does not alter a
		// table that is already there.
		StringBuilder sb = new StringBuilder ();
		sb.Append ("CREATE TABLE IF NOT EXISTS ");
		sb.Append (tableName);
		sb.Append ("(");

		bool isFirst = true;
		foreach (var kv in define) {
			// Commas go before every column except the first, so no trailing comma is produced.
			if(!isFirst) {
				sb.Append (",");
			}
			sb.Append (kv.Key);
			sb.Append (" ");
			// The first array element is written as the column type; a second element adds
			// "primary key" only when it is exactly "primary", and any other second value is
			// ignored.
			sb.Append (kv.Value[0]);
			if (kv.Value.Length > 1 && kv.Value [1] == "primary") {
				sb.Append (" primary key");
			}
			if(isFirst) {
				isFirst = false;
			}
		}
		sb.Append (")");

		string sql = sb.ToString ();
		Debug.Log (sql);
		return sql;
	}


	// テーブル定義を取得
	static public Dictionary<string, string[]> TableDefine(string tableName)
	{
		// Any name not listed here returns null, for example login_bonus_m; CreateTableSql and
		// LoadTable iterate the result, so they throw for such a name.
		if (tableName == "monster_m") {
			return DefineMonsterM ();
		}
		if (tableName == "monster_auto_skill_m") {
			return DefineMonsterAutoSkillM ();
		}
		if (tableName == "monster_action_skill_m") {
			return DefineMonsterActionSkillM ();
		}
		if (tableName == "monster_evolution_m") {
			return DefineMonsterEvolutionM ();
		}
		if (tableName == "monster_experience_m") {
			return DefineMonsterExperienceM ();
		}
		if (tableName == "world_dungeon_m") {
			return DefineWorldDungeonM ();
		}
		if (tableName == "user_enhance_m") {
			return DefineUserEnhanceM ();
		}
		if (tableName == "user_experience_m") {
			return DefineUserExperienceM ();
		}
		if (tableName == "monster_scale_m") {
			return DefineMonsterScaleM ();
		}

		// This table is not in managedMasterTables, so CopyMasterFromSourceDb never drops or
		// rebuilds it.
		if (tableName == "quest_resume_data_t") {
			return DefineQuestResumeDataT ();
		}

		return null;
	}

	static public Dictionary<string, string[]> DefineMonsterM()
	{
		// monsterId is the key; RefreshTable deletes and upserts monster rows by it.
		Dictionary<string, string[]> define = new Dictionary<string, string[]>
		{
			{"monsterId", new string[]{"int", "primary"}},
			{"monsterCollectionId", new string[]{"int"}},
			{"monsterCategoryId", new string[]{"int"}},
			{"monsterName", new string[]{"text"}},
			{"monsterDescription", new string[]{"text"}},
			{"monsterSimpleDescription", new string[]{"text"}},
			{"evolutionStep", new string[]{"int"}},
			{"evolutionType", new string[]{"int"}},
			{"rare", new string[]{"int"}},
			{"maxLevel", new string[]{"int"}},
			{"maxLimitPlus", new string[]{"int"}},
			{"attribute", new string[]{"int"}},
			{"tribe", new string[]{"int"}},
			{"autoSkillId", new string[]{"int"}},
			{"autoSkillId2", new string[]{"int"}},
			{"actionSkillId", new string[]{"int"}},
			{"puzzleSkillId", new string[]{"int"}},
			{"hp", new string[]{"int"}},
			{"hpMax", new string[]{"int"}},
			{"hpMaxOver", new string[]{"int"}},
			{"attack", new string[]{"int"}},
			{"attackMax", new string[]{"int"}},
			{"attackMaxOver", new string[]{"int"}},
			{"magic", new string[]{"int"}},
			{"magicMax", new string[]{"int"}},
			{"magicMaxOver", new string[]{"int"}},
			{"cost", new string[]{"int"}},
			{"experienceType", new string[]{"int"}},
			{"price", new string[]{"int"}},
			{"priceRise", new string[]{"int"}},
			{"fusionExp", new string[]{"int"}},
			{"fusionExpRise", new string[]{"int"}},
			{"monsterEvolutionUltimateId", new string[]{"int"}},
			{"size", new string[]{"int"}},
			{"focusPointX", new string[]{"int"}},
			{"focusPointY", new string[]{"int"}},
			{"nikotamaFlg", new string[]{"int"}},
			{"autoSkillType", new string[]{"int"}},
			{"autoSkillType2", new string[]{"int"}},
			{"actionSkillType", new string[]{"int"}},
			{"puzzleSkillType", new string[]{"int"}},
			{"shadowSize", new string[]{"int"}},
			{"shakeFlg", new string[]{"int"}},
			{"evolutionFutureFlg", new string[]{"int"}},
			{"attackEffect", new string[]{"int"}},
			{"soundEffect", new string[]{"int"}},
		};
		return define;
	}

	static public Dictionary<string, string[]> DefineMonsterAutoSkillM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]>
		{
			{"monsterAutoSkillId", new string[]{"int", "primary"}},
			{"name", new string[]{"text"}},
			{"simpleDescription", new string[]{"text"}},
			{"description", new string[]{"text"}},
			{"type", new string[]{"int"}},
			{"effect", new string[]{"int"}},
			{"attribute", new string[]{"int"}},
			{"tribe", new string[]{"int"}},
			{"target", new string[]{"int"}},
			{"rate", new string[]{"int"}},
			{"point", new string[]{"int"}},
			{"second", new string[]{"real"}},
		};
		return define;
	}

	static public Dictionary<string, string[]> DefineMonsterActionSkillM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]>
		{
			{"monsterActionSkillId", new string[]{"int", "primary"}},
			{"name", new string[]{"text"}},
			{"simpleDescription", new string[]{"text"}},
			{"description", new string[]{"text"}},
			{"label", new string[]{"int"}},
			{"categoryId", new string[]{"int"}},
			{"rank", new string[]{"int"}},
			{"experienceNum", new string[]{"int"}},
			{"type", new string[]{"int"}},
			{"effect", new string[]{"int"}},
			{"attribute", new string[]{"int"}},
			{"tribe", new string[]{"int"}},
			{"target", new string[]{"int"}},
			{"chargeTime", new string[]{"int"}},
			{"point", new string[]{"int"}},
			{"motionCount", new string[]{"int"}},
			{"effectiveTime", new string[]{"int"}},
			{"second", new string[]{"real"}},
			{"attackEffect", new string[]{"int"}},
			{"soundEffect", new string[]{"int"}},
		};
		return define;
	}

	static public Dictionary<string, string[]> DefineMonsterScaleM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]>
		{
			{"monsterScaleId", new string[]{"int", "primary"}},
			{"monsterId", new string[]{"int"}},
			{"type", new string[]{"int"}},
			{"sizeRate", new string[]{"int"}},
			{"positionX", new string[]{"int"}},
			{"positionY", new string[]{"int"}},
		};
		return define;
	}

	static public Dictionary<string, string[]> DefineMonsterEvolutionM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]> {
			{"monsterEvolutionId", new string[]{"int", "primary"}},
			{"monsterId", new string[]{"int"}},
			{"materialId1", new string[]{"int"}},
			{"materialId2", new string[]{"int"}},
			{"materialId3", new string[]{"int"}},
			{"materialId4", new string[]{"int"}},
			{"materialId5", new string[]{"int"}},
			{"materialNum1", new string[]{"int"}},
			{"materialNum2", new string[]{"int"}},
			{"materialNum3", new string[]{"int"}},
			{"materialNum4", new string[]{"int"}},
			{"materialNum5", new string[]{"int"}},
			{"needMoney", new string[]{"int"}},
			{"levelMaxNeedMoney", new string[]{"int"}},
		};
		return define;
	}
	
	static public Dictionary<string, string[]> DefineMonsterExperienceM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]> {
			{"monsterExperienceId", new string[]{"int", "primary"}},
			{"experienceType", new string[]{"int"}},
			{"level", new string[]{"int"}},
			{"experienceNum", new string[]{"int"}}
		};
		return define;
	}
	
	static public Dictionary<string, string[]> DefineUserEnhanceM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]> {
			{"userEnhanceId", new string[]{"int", "primary"}},
			{"level", new string[]{"int"}},
			{"assetCategoryId", new string[]{"int"}},
			{"assetValue", new string[]{"int"}},
			{"assetNum", new string[]{"int"}}
		};
		return define;
	}
	
	static public Dictionary<string, string[]> DefineUserExperienceM()
	{
		Dictionary<string, string[]> define = new Dictionary<string, string[]> {
			{"userExperienceId", new string[]{"int", "primary"}},
			{"level", new string[]{"int"}},
			{"experienceNum", new string[]{"int"}}
		};
		return define;
	}
	
	static public Dictionary<string, string[]> DefineWorldDungeonM()
	{
		// level, attribute and tribe are declared text in this table, while the same names are int
		// columns in the monster tables.
		Dictionary<string, string[]> define = new Dictionary<string, string[]> {
			{"worldDungeonId", new string[]{"int", "primary"}},
			{"worldStageId", new string[]{"int"}},
			{"priority", new string[]{"int"}},
			{"name", new string[]{"text"}},
			{"description", new string[]{"text"}},
			{"level", new string[]{"text"}},
			{"type", new string[]{"int"}},
			{"prerequisiteWorldDungeonId", new string[]{"int"}},
			{"needStamina", new string[]{"int"}},

			{"battleNum", new string[]{"int"}},
			{"attribute", new string[]{"text"}},
			{"tribe", new string[]{"text"}},
			{"encountRate1", new string[]{"int"}},
			{"encountRate2", new string[]{"int"}},
			{"encountRate3", new string[]{"int"}},

			{"minExp", new string[]{"int"}},
			{"maxExp", new string[]{"int"}},
			{"minMoney", new string[]{"int"}},
			{"maxMoney", new string[]{"int"}},
			{"scoreBronze", new string[]{"int"}},
			{"scoreSilver", new string[]{"int"}},
			{"scoreGold", new string[]{"int"}},

			{"panelDiffic", new string[]{"int"}},
			{"lead1", new string[]{"int"}},
			{"lead2", new string[]{"int"}},
			{"lead3", new string[]{"int"}},
			{"leadDownRate", new string[]{"int"}},
			{"leadStopChain", new string[]{"int"}},
			{"fluke", new string[]{"int"}},
			{"flukeRise", new string[]{"int"}},
			{"bombRate", new string[]{"int"}},
			{"clearBorderTurn", new string[]{"int"}},

			{"fieldBase", new string[]{"int"}},
			{"fieldType", new string[]{"int"}},
			{"background", new string[]{"int"}},
			{"sky", new string[]{"int"}},
			{"timeZone", new string[]{"int"}},
			{"weather", new string[]{"int"}},
			{"cloud", new string[]{"int"}},
			{"flare", new string[]{"int"}},
			{"environmentSound", new string[]{"int"}},
			{"bgm", new string[]{"int"}},
			{"bossBgm", new string[]{"int"}},
			{"superBossBgm", new string[]{"int"}},
			{"bgmIntroFlg", new string[]{"int"}},
			{"bossBgmIntroFlg", new string[]{"int"}},
			{"superBossBgmIntroFlg", new string[]{"int"}},

			{"intrusionBossBgm", new string[]{"int"}},
			{"intrusionBossBgmIntroFlg", new string[]{"int"}},

			{"canContinue", new string[]{"int"}},
			{"puzzleRule", new string[]{"int"}},
		};
		return define;
	}

	static public Dictionary<string, string[]> DefineQuestResumeDataT()
	{
		// resumeData is the table's one blob column, keyed by resumeId.
		Dictionary<string, string[]> define = new Dictionary<string, string[]>
		{
			{"resumeId", new string[]{"int", "primary"}},
			{"resumeData", new string[]{"blob"}},
		};
		return define;
	}

	static public Dictionary<string, object> GetMonsterRecordOrderByRand()
	{
		string tableName = "monster_m";
		// RANDOM() reorders all rows and LIMIT 1 keeps one, so each call can return a different
		// monster.
		string sql = "select * from " + tableName + " ORDER BY RANDOM() LIMIT 1";
		return NpLocalDbController.selectRowSQL (sql);
	}

	static public List<Dictionary<string, object>> GetMonsterRecordsWithRare(int rare, int limit = 0)
	{
		string tableName = "monster_m";
		// rare is bound as a parameter; limit is appended only when above 0, so 0 or a negative
		// value returns every match.
		string sql = "select * from " + tableName + " WHERE rare = ?";
		if (limit > 0) {
			sql += " LIMIT " + limit;
		}
		List<object> args = new List<object> () { rare };
		return NpLocalDbController.selectRowsSQL (sql, args);
	}

	static public List<Dictionary<string, object>> GetMonsterRecordsWithCategoryAndIsNikotama(int category)
	{
		string tableName = "monster_m";
		// Only rows whose nikotamaFlg equals 1 exactly are returned.
		string sql = "select * from " + tableName + " WHERE monsterCategoryId = ? AND nikotamaFlg = 1";
		List<object> args = new List<object> () { category };
		return NpLocalDbController.selectRowsSQL (sql, args);
	}

	static public Dictionary<string, object> GetMonsterRecordWithCategoryAndEvolutionStep(int category, int step)
	{
		string tableName = "monster_m";
		// The query has no ORDER BY, so when several rows share category and step, which one LIMIT
		// 1 keeps is not fixed by the query.
		string sql = "select * from " + tableName + " WHERE monsterCategoryId = ? AND evolutionStep = ? LIMIT 1";
		List<object> args = new List<object> () { category, step };
		return NpLocalDbController.selectRowSQL (sql, args);
	}

	static public List<Dictionary<string, object>> GetMonsterCntForShakeGroupByRare()
	{
		string tableName = "monster_m";
		// Counts first-step monsters whose shakeFlg is above 1 (a flag of 1 is excluded), giving
		// one row per rare with the count in cnt.
		string sql = "select rare,count(*) as cnt from " + tableName + " WHERE shakeFlg > 1 AND evolutionStep = 1 GROUP BY rare";
		return NpLocalDbController.selectRowsSQL (sql);
	}

	static public Dictionary<string, object> GetMonsterAutoSkillRecord(int _id)
	{
		string tableName = "monster_auto_skill_m";
		List<string> columns = new List<string> () {"*"};
		Dictionary<string, object> whereArgs = new Dictionary<string, object> ();
		// selectRow matches this key by equality and fetches every column of the row.
		whereArgs.Add ("monsterAutoSkillId", _id);

		return NpLocalDbController.selectRow (tableName, columns, whereArgs);
	}

	static public Dictionary<string, object> GetMonsterActionSkillRecord(int _id)
	{
		string tableName = "monster_action_skill_m";
		List<string> columns = new List<string> () {"*"};
		Dictionary<string, object> whereArgs = new Dictionary<string, object> ();
		whereArgs.Add ("monsterActionSkillId", _id);

		return NpLocalDbController.selectRow (tableName, columns, whereArgs);
	}

	static public Dictionary<string, object> GetMonsterActionSkillRecordWithCategoryAndRank(int category, int rank)
	{
		string tableName = "monster_action_skill_m";
		// Returns one row that matches both the category and the exact rank given.
		string sql = "select * from " + tableName + " WHERE categoryId = ? AND rank = ? ORDER BY rank DESC LIMIT 1";
		List<object> args = new List<object> () { category, rank };
		return NpLocalDbController.selectRowSQL (sql, args);
	}

	static public Dictionary<string, object> GetMonsterActionSkillRecordWithCategoryLevelMax(int category)
	{
		string tableName = "monster_action_skill_m";
		// Takes the highest rank in the category: with ranks 1, 2 and 5 present, the rank 5 row is
		// returned.
		string sql = "select * from " + tableName + " WHERE categoryId = ? ORDER BY rank DESC LIMIT 1";
		List<object> args = new List<object> () { category };
		return NpLocalDbController.selectRowSQL (sql, args);
	}

	static public List<Dictionary<string, object>> GetMonsterActionSkillRecordsWithCategoryOrderByRank(int category)
	{
		string tableName = "monster_action_skill_m";
		// Every rank in the category, lowest first.
		string sql = "select * from " + tableName + " WHERE categoryId = ? ORDER BY rank ASC";
		List<object> args = new List<object> () { category };
		return NpLocalDbController.selectRowsSQL (sql, args);
	}

	static public Dictionary<string, object> GetMonsterScaleRecord(int _id)
	{
		string tableName = "monster_scale_m";
		List<string> columns = new List<string> () { "*" };
		Dictionary<string, object> whereArgs = new Dictionary<string, object> ();
		whereArgs.Add ("monsterScaleId", _id);
		
		return NpLocalDbController.selectRow (tableName, columns, whereArgs);
	}

	static public Dictionary<string, object> GetMonsterScaleRecordByMonsterAndType(int monsterId, int type)
	{
		string tableName = "monster_scale_m";
		List<string> columns = new List<string> () { "*" };
		Dictionary<string, object> whereArgs = new Dictionary<string, object> ();
		// Both monsterId and type must match for a row to be returned.
		whereArgs.Add ("monsterId", monsterId);
		whereArgs.Add ("type", type);

		return NpLocalDbController.selectRow (tableName, columns, whereArgs);
	}

	// マスターデータ版管理テーブルのレコードに、未登録のレコードがないチェック
	static public void CheckMasterMngRecords()
	{
		// Each key starts as false in contents; every local version row then sets its name to
		// true. The indexer also adds names that are not in masterRecordKeys, but those are true
		// and never trigger a reset. Example: if marquee_m has no row, its entry stays false and
		// the marker is cleared.
		bool notFound = false;
		Dictionary<string, bool> contents = new Dictionary<string, bool> ();
		foreach (var key in SqlMgr.masterRecordKeys) {
			contents.Add (key, false);
		}
		List<Dictionary<string, object>> rows = NpLocalDbController.selectRowsSQL ("select * from master_data_version_t");
		foreach (var row in rows) {
			// The cast requires name to come back as a string.
			contents[(string)row["name"]] = true;
		}
		foreach (var kv in contents) {
			if (!kv.Value) {
				notFound = true;
				break;
			}
		}

		if (notFound) {
			// 未登録にレコードが存在した場合、強制的に再コピー
			PlayerPrefs.SetInt ("CheckedSourceDbVer", 0);
		}
	}

	// srcdb からマスターデータを DB にコピー
	static public void CopyMasterFromSourceDb()
	{
		Debug.Log ("SqlMgr.CopyMasterFromOrg() start");

		// Once a full copy ends, 10902 is stored and later calls return here; the default 0 or any
		// other stored value runs the copy.
		if(PlayerPrefs.GetInt("CheckedSourceDbVer", 0) == 10902) {
			// check済み
			Debug.Log("SqlMgr.CopyMasterFromOrg() no check");
			return;
		}

		// initialize
		SourceDbController.initializeSourceDb();

		// create org path
		var path = SourceDbController.createPath ();
		Debug.Log(path);
		
		// check exists file
		if (!System.IO.File.Exists (path)) {
			Debug.Log ("SqlMgr.CopyMasterFromOrg() return");
			return;
		}

		// ATTACH
		bool isUpdated = false;
		int controlVersion = 0;
		// The attached file is then reachable as srcdb.<table> in the queries below, alongside the
		// local tables.
		string attachSql = "ATTACH DATABASE '"+path+"' AS srcdb KEY ''";
		NpLocalDbController.executeSql(attachSql);

		// Master管理テーブルを取得
		List<Dictionary<string, object>> masterDataVersions = NpLocalDbController.selectRowsSQL ("select * from srcdb.master_data_version_t");
		foreach (var masterDataVersion in masterDataVersions) {
			// 各情報を取得
			string name = (string)masterDataVersion ["name"];
			// This is an unboxing cast, so the version column must come back as a boxed int.
			int version = (int)masterDataVersion ["version"];
			string content = masterDataVersion.ContainsKey("content") ? (string)masterDataVersion ["content"] : string.Empty;

			// local にあったら取得
			int curVersion = 0;
			// curVersion stays 0 when the local database has no version row for this name, so any
			// source version above 0 counts as newer.
			var localMasterDataVersion = NpLocalDbController.selectRow("master_data_version_t", new List<string>{"*"}, new Dictionary<string, object>{
				{"name", name},
			});
			if (localMasterDataVersion != null && localMasterDataVersion.ContainsKey("version")) {
				curVersion = (int)localMasterDataVersion["version"];
			}

			// Three cases: the control row only has its source version read; managed tables are
			// always rebuilt whatever the versions; other names only get their version row updated
			// when the source is newer, e.g. local 3 and source 5 updates, local 5 and source 5
			// skips.
			if (name == "__version_for_control") {
				controlVersion = (int)masterDataVersion ["version"];
			} else if (managedMasterTables.Contains (name)) {
				// 管理テーブルの場合
				if (NpLocalDbController.tableExists (name)) {
					// テーブルが存在しているなら削除
					NpLocalDbController.dropTable (name);
				}
				// テーブルを作成
				var define = TableDefine (name);
				CreateTable (name, define);
				// コピー
				string copySql = "INSERT INTO " + name + " SELECT * FROM srcdb." + name;
				NpLocalDbController.executeSql (copySql);
				NpLocalDbController.insertOrReplace ("master_data_version_t", new Dictionary<string, object> {
					{"name", name},
					{"version", version},
					{"content", content},
				});
				isUpdated = true;
				Debug.Log("SqlMgr.CopyMasterFromOrg() create " + name);
			} else if (curVersion < version) {
				// バージョンアップされている場合
				NpLocalDbController.insertOrReplace ("master_data_version_t", new Dictionary<string, object> {
					{"name", name},
					{"version", version},
					{"content", content},
				});
				isUpdated = true;
				Debug.Log("SqlMgr.CopyMasterFromOrg() insert " + name);
			}
		}


		// When anything changed, the local control entry is written with version 1, independent of
		// the source's control row.
		if (isUpdated) {
			// バージョン調査テーブルをアップさせる
			NpLocalDbController.insertOrReplace ("master_data_version_t", new Dictionary<string, object> {
				{"name", "__version_for_control"},
				{"version", 1},
				{"content", string.Empty},
			});
		}

		// DETACH
		string detachSql = "DETACH DATABASE srcdb";
		// srcdb is detached before the source database is disposed.
		NpLocalDbController.executeSql(detachSql);

		// 原作渡DB dispose
		SourceDbController.disposeSourcDb ();

		// The marker is written only at the end, so a run that throws midway leaves it unset and
		// the copy is attempted again on the next call.
		PlayerPrefs.SetInt ("CheckedSourceDbVer", 10902);
	}
}
