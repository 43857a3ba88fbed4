/*
 * Stores a single in-progress battle in the local table battle_t, as one row under the fixed id in
 * s_strBattleCacheId. InitTable must run first: it drops a table whose columns do not match the
 * expected five and then creates it if missing. StartQuestBattle writes the row, UpdateQuestBattle
 * changes only its status, and EndQuestBattle blanks it. The getters read that same row back each
 * time they are called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CacheBattleMgr {
	/// <summary>
	/// Stored as an int in the type column; NONE marks a row that has been ended.
	/// </summary>
	public enum TYPE {
		NONE = 0,
		QUEST = 1,
		PVP = 2,
		COOP = 3,
	}

	private static string s_strTableName = "battle_t";
	private static string s_strColumnId = "id";
	private static string s_strColumnType = "type";
	private static string s_strColumnGame = "game";
	private static string s_strColumnSetting = "setting";
	private static string s_strColumnStatus = "status";

	/// <summary>
	/// Every read and write uses this one id, so the table never holds more than one battle.
	/// </summary>
	private static string s_strBattleCacheId = "_battle_cache_id";

	public static void InitTable() {
		// Any mismatch in the existing schema drops the table, and any saved battle is lost with
		// it.
		if (IsTableInvalid()) {
			NpLocalDbController.dropTable(s_strTableName);
		}

		if (!NpLocalDbController.tableExists(s_strTableName)) {
			string sql = "CREATE TABLE IF NOT EXISTS " + s_strTableName + "( "
							+ s_strColumnId + " text primary key, "
							+ s_strColumnType + " int, "
							+ s_strColumnGame + " text, "
							+ s_strColumnSetting + " text, "
							+ s_strColumnStatus + " text )";
			NpLocalDbController.executeSql(sql);
		}
	}

	/// <summary>
	/// Column names are compared in order against the expected list. A table with 4 columns, or
	/// with the same names in another order, counts as invalid, while a missing table counts as
	/// valid so that InitTable simply creates it.
	/// </summary>
	private static bool IsTableInvalid() {
		if (NpLocalDbController.tableExists(s_strTableName)) {
			NpLocalDbController.TableInfo info = NpLocalDbController.tableInfo(s_strTableName);
			string[] columns = info.fieldNames.ToArray();

			if (columns.Length != 5) {
				return true;
			}

			if (!(columns[0].Equals(s_strColumnId))) {
				return true;
			}
			if (!(columns[1].Equals(s_strColumnType))) {
				return true;
			}
			if (!(columns[2].Equals(s_strColumnGame))) {
				return true;
			}
			if (!(columns[3].Equals(s_strColumnSetting))) {
				return true;
			}
			if (!(columns[4].Equals(s_strColumnStatus))) {
				return true;
			}
		}

		return false;
	}

	public static void DumpLog() {
	}

	private static Dictionary<string, object> GetBattleCache() {
		List<string> columnNames = new List<string>();
		columnNames.Add(s_strColumnId);
		columnNames.Add(s_strColumnType);
		columnNames.Add(s_strColumnGame);
		columnNames.Add(s_strColumnSetting);
		columnNames.Add(s_strColumnStatus);

		Dictionary<string, object> whereObjs = new Dictionary<string, object>();
		whereObjs.Add(s_strColumnId, s_strBattleCacheId);

		// Returns the row for the fixed id, or null when no battle has been started.
		return NpLocalDbController.selectRow(s_strTableName, columnNames, whereObjs);
	}

	public static bool CheckQuestBattleRemaining() {
		Dictionary<string, object> row = GetBattleCache();
		if (row != null) {
			// An ended battle keeps its row but has type NONE, so this reports false after
			// EndQuestBattle.
			return ((int)(row[s_strColumnType]) == (int)(TYPE.QUEST));
		}

		return false;
	}

	public static string GetQuestBattleGame() {
		Dictionary<string, object> row = GetBattleCache();
		if (row != null) {
			return (string)(row[s_strColumnGame]);
		}

		// No row gives string.Empty rather than null.
		return string.Empty;
	}

	public static string GetQuestBattleSetting() {
		Dictionary<string, object> row = GetBattleCache();
		if (row != null) {
			return (string)(row[s_strColumnSetting]);
		}

		return string.Empty;
	}

	public static string GetQuestBattleStatus() {
		Dictionary<string, object> row = GetBattleCache();
		if (row != null) {
			return (string)(row[s_strColumnStatus]);
		}

		return string.Empty;
	}

	/// <summary>
	/// insertOrReplace overwrites any earlier battle and clears the status; true means at least one
	/// row was affected.
	/// </summary>
	public static bool StartQuestBattle(string strGame, string strSetting) {
		Dictionary<string, object> rowColumnValue = new Dictionary<string, object>();
		rowColumnValue.Add(s_strColumnId, s_strBattleCacheId);
		rowColumnValue.Add(s_strColumnType, (int)TYPE.QUEST);
		rowColumnValue.Add(s_strColumnGame, strGame);
		rowColumnValue.Add(s_strColumnSetting, strSetting);
		rowColumnValue.Add(s_strColumnStatus, string.Empty);

		int ret = NpLocalDbController.insertOrReplace(s_strTableName, rowColumnValue);
		return (ret > 0);
	}

	public static bool UpdateQuestBattle(string strStatus) {
		Dictionary<string, object> rowColumnValue = new Dictionary<string, object>();
		rowColumnValue.Add(s_strColumnId, s_strBattleCacheId);
		rowColumnValue.Add(s_strColumnStatus, strStatus);

		// Only the status column changes. This gives false when StartQuestBattle has never created
		// the row.
		int ret = NpLocalDbController.update(s_strTableName, s_strColumnId, rowColumnValue);
		return (ret > 0);
	}

	/// <summary>
	/// The row is kept and blanked rather than deleted; it returns false if no row exists yet.
	/// </summary>
	public static bool EndQuestBattle() {
		Dictionary<string, object> rowColumnValue = new Dictionary<string, object>();
		rowColumnValue.Add(s_strColumnId, s_strBattleCacheId);
		rowColumnValue.Add(s_strColumnType, (int)TYPE.NONE);
		rowColumnValue.Add(s_strColumnGame, string.Empty);
		rowColumnValue.Add(s_strColumnSetting, string.Empty);
		rowColumnValue.Add(s_strColumnStatus, string.Empty);

		int ret = NpLocalDbController.update(s_strTableName, s_strColumnId, rowColumnValue);
		return (ret > 0);
	}
}
