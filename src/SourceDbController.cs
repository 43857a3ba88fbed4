/*
 * Copies a bundled SQLite file out of the Android package into persistent storage, deletes that
 * copy, and runs single-row queries against it. initializeSourceDb writes the file, selectRowSQL
 * attaches it to the connection from NpLocalDbController, and disposeSourcDb removes it. All three
 * build the same path from DbFileName, so a query finds data only after an initialize that
 * succeeded and before a dispose.
 */
using System.Collections.Generic;

public class SourceDbController
{
	public static string DbFileName()
	{
		// With the field below this gives "live_source_data.db", the name both read from the
		// package and written locally.
		var fileName = "live_" + dbFileName;
		return fileName;
	}

	private static string dbFileName = "source_data.db";
	public const bool UseSourceDb = true;
	
	public static string createPath ()
	{
		var sqlitePath = string.Empty;

		sqlitePath = UnityEngine.Application.persistentDataPath + "/" + DbFileName();

		return sqlitePath;
	}
	
	// 端末にDBを保存する.
	public static void initializeSourceDb()
	{
		UnityEngine.Debug.Log("initializeSourceDb");
		// Android package URL form: files inside the APK are reached through a jar URL and WWW
		// rather than through System.IO.
		var path = "jar:file://" + UnityEngine.Application.dataPath + "!/assets/";
		var savePathPlusFileName = UnityEngine.Application.persistentDataPath + "/" + DbFileName();
		UnityEngine.Debug.Log(savePathPlusFileName);
		var loadDB = new UnityEngine.WWW(path + DbFileName());     //   読み出しに WWWを使います
		UnityEngine.Debug.Log("loadDB");
		// Spins until the request finishes, so the method returns only after the copy has been
		// written or has failed.
		while (!loadDB.isDone) {}
		UnityEngine.Debug.Log("isDone");
		// On error only a log line is written and no file is created, so selectRowSQL goes on
		// returning null.
		if (string.IsNullOrEmpty(loadDB.error)) {
			/* 呼び出し成功時*/
			System.IO.File.WriteAllBytes(savePathPlusFileName, loadDB.bytes);  //  DBファイルを書き込み
		} else {
			/* 呼び出しエラー時 */
			UnityEngine.Debug.Log("Open Error");
		}
	}
    
	// 端末の用いたDBを削除する
	public static void disposeSourcDb()
	{
		var cacheDbPath = UnityEngine.Application.persistentDataPath + "/" + DbFileName();
		if (System.IO.File.Exists(cacheDbPath))
		{
			System.IO.File.Delete(cacheDbPath);
		}
	}

	public static Dictionary <string,object> selectRowSQL(string query, List<object> bindParams = null, bool forceSelect = false)
	{
		var databasePath = SourceDbController.createPath();
		UnityEngine.Debug.Log(databasePath);

		if (!System.IO.File.Exists(databasePath))
		{
			UnityEngine.Debug.Log("SourceDbController.selectRowSQL() return");
			return null;
		}

		Dictionary <string,object> ret;
		
		NpAndroidSQLite sql = NpLocalDbController.getSQLiteConnection();
		if(sql == null){
			return null;	
		}
		
		// Attaching under the alias srcdb lets the query name the copied tables as srcdb.table on
		// the shared local connection.
		string attachSql  = "ATTACH DATABASE '" + databasePath + "' AS srcdb KEY ''";
		NpLocalDbController.executeSql(attachSql);
		
		ret = sql.selectRow(query, bindParams);


		// Detached after each query so the next call can attach the same alias again; SQLite
		// rejects attaching a name already in use.
		string detachSql = "DETACH DATABASE srcdb";
		NpLocalDbController.executeSql(detachSql);
		
		return ret;
	}	
}
