// Stand-in of the game maker's Android SQLite plug-in (Java class jp.fennedor.neptune.plugin.sqlite.NPSQLite, reached through the engine's Android bridge) over a real SQLite file (Mono.Data.Sqlite); the key it is opened with is not used: this stand-in does not encrypt the file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The plug-in's static calls as NpAndroidSQLite makes them: one database open at a time, statements
/// with their arguments bound as SQL parameters, failures answered as false / -1 / null as the plug-in does.
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.sqlite.NPSQLite")]
public class NPSQLite
{
	// Cursor.FIELD_TYPE_* numbers
	public const int FIELD_TYPE_NULL = 0;
	public const int FIELD_TYPE_INTEGER = 1;
	public const int FIELD_TYPE_FLOAT = 2;
	public const int FIELD_TYPE_STRING = 3;
	public const int FIELD_TYPE_BLOB = 4;

	static SqliteConnection db;
	static SqliteTransaction transaction;
	static int transactionDepth;
	static bool transactionSuccessful;
	static bool pendingSuccess;

	/// <summary>Opens (creating it if needed) the database file at path; the key is not used.</summary>
	public static bool open(string path, string key, object context)
	{
		close();
		try {
			// the app's own files folder is always there on the device, even after the game has emptied it
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
			db.Open();
			return true;
		}
		catch (Exception e) {
			Fail(e);
			db = null;
			return false;
		}
	}

	public static void close()
	{
		if (db == null) return;
		if (transaction != null) transaction.Dispose();
		transaction = null;
		transactionDepth = 0;
		db.Close();
		db = null;
	}

	public static bool execSQL(string sql, IList bindArgs)
	{
		try {
			using (SqliteCommand command = Command(sql, bindArgs)) command.ExecuteNonQuery();
			return true;
		}
		catch (Exception e) {
			Fail(e);
			return false;
		}
	}

	/// <summary>conflictResolutionMode: 1 abort, 2 ignore, 3 replace. Answers the new row id, -1 when nothing was inserted.</summary>
	public static long insertWithOnConflict(string table, IDictionary values, int conflictResolutionMode)
	{
		string conflict = conflictResolutionMode == 2 ? " OR IGNORE" : conflictResolutionMode == 3 ? " OR REPLACE" : "";
		return Insert("INSERT" + conflict + " INTO ", table, values);
	}

	public static long insert(string table, IDictionary values)
	{
		return Insert("INSERT INTO ", table, values);
	}

	static long Insert(string verb, string table, IDictionary values)
	{
		List<object> keys = values.Keys.Cast<object>().ToList();
		string sql = verb + table + "(" + string.Join(",", keys) + ") VALUES (" + string.Join(",", keys.Select(k => "?")) + ")";
		try {
			using (SqliteCommand command = Command(sql, keys.Select(k => values[k]).ToList())) {
				if (command.ExecuteNonQuery() == 0) return -1;
			}
			using (SqliteCommand command = Command("SELECT last_insert_rowid()", null)) {
				return Convert.ToInt64(command.ExecuteScalar());
			}
		}
		catch (Exception e) {
			Fail(e);
			return -1;
		}
	}

	/// <summary>Answers the number of rows changed (0 on failure).</summary>
	public static int update(string table, IDictionary values, string whereClause, IList whereArgs)
	{
		List<object> keys = values.Keys.Cast<object>().ToList();
		string sql = "UPDATE " + table + " SET " + string.Join(",", keys.Select(k => k + "=?")) + Where(whereClause);
		List<object> args = keys.Select(k => values[k]).ToList();
		if (whereArgs != null) args.AddRange(whereArgs.Cast<object>());
		return Change(sql, args);
	}

	public static int delete(string table, string whereClause, IList whereArgs)
	{
		return Change("DELETE FROM " + table + Where(whereClause), whereArgs);
	}

	static string Where(string whereClause)
	{
		return string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause;
	}

	static int Change(string sql, IList args)
	{
		try {
			using (SqliteCommand command = Command(sql, args)) return command.ExecuteNonQuery();
		}
		catch (Exception e) {
			Fail(e);
			return 0;
		}
	}

	/// <summary>The rows of the query as a cursor (null on failure).</summary>
	public static NPSQLiteCursor selectRow(string sql, IList bindArgs, string format)
	{
		try {
			return Query(sql, bindArgs);
		}
		catch (Exception e) {
			Fail(e);
			return null;
		}
	}

	/// <summary>The rows of the query as a JSON array of objects (column name to value; a blob as base64), null on failure.</summary>
	public static string selectRows(string sql, IList bindArgs, string format)
	{
		try {
			NPSQLiteCursor cursor = Query(sql, bindArgs);
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			foreach (object[] values in cursor.rows) {
				Dictionary<string, object> row = new Dictionary<string, object>();
				for (int column = 0; column < values.Length; column++) row[cursor.columns[column]] = values[column];
				rows.Add(row);
			}
			return JsonConvert.SerializeObject(rows);
		}
		catch (Exception e) {
			Fail(e);
			return null;
		}
	}

	public static void cursorMoveToFirst(NPSQLiteCursor cursor)
	{
		cursor.position = 0;
	}

	public static void cursorClose(NPSQLiteCursor cursor)
	{
		cursor.rows.Clear();
	}

	public static int getType(NPSQLiteCursor cursor, int column)
	{
		object value = cursor.rows[cursor.position][column];
		if (value == null) return FIELD_TYPE_NULL;
		if (value is long) return FIELD_TYPE_INTEGER;
		if (value is double) return FIELD_TYPE_FLOAT;
		if (value is byte[]) return FIELD_TYPE_BLOB;
		return FIELD_TYPE_STRING;
	}

	// transactions nest; the outermost end commits when every level was marked successful
	public static void beginTransaction()
	{
		if (transactionDepth++ == 0) {
			transaction = db.BeginTransaction();
			transactionSuccessful = true;
		}
	}

	public static void submitTransaction()
	{
		pendingSuccess = true;
	}

	public static void endTransaction()
	{
		if (transactionDepth == 0) return;
		transactionSuccessful &= pendingSuccess;
		pendingSuccess = false;
		if (--transactionDepth > 0) return;
		if (transactionSuccessful) transaction.Commit();
		else transaction.Rollback();
		transaction.Dispose();
		transaction = null;
	}

	static SqliteCommand Command(string sql, IList args)
	{
		if (db == null) throw new InvalidOperationException("database is not open");
		SqliteCommand command = db.CreateCommand();
		command.CommandText = sql;
		command.Transaction = transaction;
		if (args != null) {
			foreach (object arg in args) command.Parameters.Add(new SqliteParameter { Value = arg ?? DBNull.Value });
		}
		return command;
	}

	// every row read at once: integers as long, reals as double, text as string, blobs as byte[], NULL as null
	static NPSQLiteCursor Query(string sql, IList args)
	{
		using (SqliteCommand command = Command(sql, args))
		using (SqliteDataReader reader = command.ExecuteReader()) {
			NPSQLiteCursor cursor = new NPSQLiteCursor();
			cursor.columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
			while (reader.Read()) {
				object[] values = new object[reader.FieldCount];
				for (int column = 0; column < values.Length; column++) {
					object value = reader.IsDBNull(column) ? null : reader.GetValue(column);
					if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is bool) value = Convert.ToInt64(value);
					else if (value is float || value is double || value is decimal) value = Convert.ToDouble(value);
					else if (value != null && !(value is byte[]) && !(value is string)) value = Convert.ToString(value, CultureInfo.InvariantCulture);
					values[column] = value;
				}
				cursor.rows.Add(values);
			}
			return cursor;
		}
	}

	static void Fail(Exception e)
	{
		Debug.LogWarning("NPSQLite: " + e.Message);
	}
}

/// <summary>The plug-in's cursor over the rows of one query, read as NpAndroidSQLite reads it.</summary>
public class NPSQLiteCursor
{
	internal string[] columns;
	internal List<object[]> rows = new List<object[]>();
	internal int position;

	public bool isAfterLast() { return position >= rows.Count; }
	public int getColumnCount() { return columns.Length; }
	public string getColumnName(int column) { return columns[column]; }
	public int getInt(int column) { return unchecked((int)Convert.ToInt64(rows[position][column], CultureInfo.InvariantCulture)); }
	public float getFloat(int column) { return Convert.ToSingle(rows[position][column], CultureInfo.InvariantCulture); }
	public string getString(int column) { return Convert.ToString(rows[position][column], CultureInfo.InvariantCulture); }
	public byte[] getBlob(int column) { return (byte[])rows[position][column]; }
}
