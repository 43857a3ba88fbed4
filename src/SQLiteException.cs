using System;

/// <summary>
/// SQLite の操作(オープン・SQL実行)に失敗したときに NpAndroidSQLite が投げる例外
/// </summary>
public class SQLiteException : Exception
{
	public SQLiteException(string message) : base(message)
	{
	}
}
