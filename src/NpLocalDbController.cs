/*
 * Gives the game one static entry point to a single shared, key-protected SQLite database, held in
 * an NpAndroidSQLite instance. Every query, insert, update, delete and transaction method reaches
 * it through getSQLiteConnection. On first use, that method builds the file path under
 * Application.persistentDataPath and the key from a fixed prefix plus a per-user key, then opens
 * the connection. The per-user key comes from an argument, from setPerUserKey, or from an
 * encrypted value in PlayerPrefs, and one is generated when none is stored. The file name and key
 * must be set before that first call, and closeConnection drops an open connection so the next
 * call opens a fresh one.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

// androidじゃないと使えない。
public class NpLocalDbController {

    /// <summary>
    /// These are passed through to the plugin's insertWithOnConflict as the conflict mode.
    /// </summary>
    public const int INSERT_ABORT = 1;
    public const int INSERT_IGNORE = 2;
    public const int INSERT_REPLACE = 3;

    public const int ORDER_BY_ASC = 1;
    public const int ORDER_BY_DESC = 2;

    public struct TableInfo {
        public string tableName;
        public string primaryKeyName;
        public List<string> fieldNames;

        public TableInfo(string tableName, string primaryKeyName, List<string>fieldNames) {
            this.tableName = tableName;
            this.primaryKeyName = primaryKeyName;
            this.fieldNames = fieldNames;
        }
    }

    /// <summary>
    /// This is one connection shared across the process. It is created on first use and cleared by
    /// closeConnection.
    /// </summary>
    static NpAndroidSQLite m_db;

    /// <summary>
    /// Joined to the persistent data folder by createPath. Changing it after the connection is open
    /// has no effect until closeConnection runs and a new connection is made.
    /// </summary>
    private static string dbFileName = "neptune.db";
    private static string allUserKey = "neptune_";
    private static string perUserKey = null;

    private static Dictionary<string, TableInfo> tableInfoCache = new Dictionary<string, TableInfo>();

    public static void setDbFileName(string dbFileName) {
        NpLocalDbController.dbFileName = dbFileName;
    }

    private static string createPath() {
        string path = string.Empty;
        // For example, a persistent data folder of /data/files with the default name gives
        // /data/files/neptune.db.
        path = Application.persistentDataPath + "/" + dbFileName;

        return path;
    }
    
    /// <summary>
    /// Takes effect only for a connection opened after this call, because createKey is read only
    /// inside getSQLiteConnection.
    /// </summary>
    public static void setPerUserKey(string perUserKey) {
        NpLocalDbController.perUserKey = perUserKey;
    }

    /// <summary>
    /// The key is allUserKey plus the per-user key. For example, the per-user key "ab12cd34" gives
    /// "neptune_ab12cd34".
    /// </summary>
    private static string createKey() {
        string key = allUserKey;
        if (perUserKey != null) {
            key += perUserKey;
        }

        return key;
    }

    /// <summary>
    /// Wraps a name in double quotes and doubles any quote inside it. For example, my"t becomes
    /// "my""t".
    /// </summary>
    private static string quoteIdentifier(string name) {
        // A null name is treated as empty, which gives a pair of quotes with nothing between them.
        return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
    }

    // dbFileName : 起動時ごとに、Connection変えることないだろうから、アプリケーションの起動時につくってそのまま
    public static NpAndroidSQLite getSQLiteConnection(string dbFileName = null, string perUserKey = null) {

        // The file name and key arguments only take effect on the first call, because later calls
        // return the existing connection and ignore them.
        if (m_db == null) {
            if (dbFileName != null) {
                setDbFileName (dbFileName);
            }

            if (perUserKey != null) {
                setPerUserKey(perUserKey);
            }
            else if (NpLocalDbController.perUserKey == null) {
                // Without an explicit key, a stored key is reused, so the same device keeps
                // opening the same encrypted file.
                setPerUserKey(generatePerUserKey());
            }

            // m_db is assigned before open runs, so if open throws, the unopened instance stays
            // stored and later calls return it without trying again.
            m_db =  new NpAndroidSQLite();
            m_db.open(createPath(), createKey());
        }
        return m_db;
    }
    
    private static string generatePerUserKey() {
        //AESの暗号化で使うキー作成・保存し、保存済みだったら使う
        string generatePerUserKey = NpAesController.DecryptRJ256 (PlayerPrefs.GetString ("PerUserKey", string.Empty) );
        // An empty stored value means no key exists yet. A new 8-character key is then made and
        // stored in encrypted form.
        if (generatePerUserKey == string.Empty) {
            generatePerUserKey = NpUUIDController.randomStr(8);
            PlayerPrefs.SetString ("PerUserKey", NpAesController.EncryptRJ256 (generatePerUserKey));
            PlayerPrefs.Save ();
        }
        return generatePerUserKey;
    }

    // こいつよびとけば、今走ってる全部で飲みざくしょんのConnection切れる
    public static void closeConnection() {
        // The static reference is only cleared when the connection is open, so a connection that
        // failed to open keeps being reused.
        if (m_db != null && m_db.IsOpen) {
            m_db.close();
            m_db = null;
        }
    }

    // 該当テーブルが存在するか
    public static bool tableExists(string tableName) {
        // The table name is bound as a parameter, so it never becomes part of the SQL text. The
        // query always gives one row, whose cnt is 0 when no such table exists.
        string sql = "SELECT COUNT(*) AS cnt FROM sqlite_master WHERE type = 'table' AND name = ?";
        List<System.Object> whereArgs = new List<System.Object>();
        whereArgs.Add(tableName);
        Dictionary<string, System.Object> row = selectRowSQL(sql, whereArgs);
        // The count is read back as text or a number depending on the plugin, so it is parsed from
        // its string form.
        if (row != null && row.ContainsKey("cnt") && int.Parse(row["cnt"].ToString()) > 0) {
            return true;
        }

        return false;
    }

    private static List<Dictionary<string, System.Object>> _tableInfo(string tableName) {
        string sql = "PRAGMA TABLE_INFO(" + quoteIdentifier(tableName) + ")";
        List<Dictionary<string, System.Object>> rows = selectRowsSQL(sql);

        return rows;
    }
    
    // テーブルの情報取得
    public static TableInfo tableInfo(string tableName) {
        TableInfo cachedTableInfo;
        if (tableInfoCache.TryGetValue(tableName, out cachedTableInfo)) {
            return cachedTableInfo;
        }

        List<Dictionary<string, System.Object>> rows = _tableInfo(tableName);
        string primaryKeyName = null;
        List<string> fieldNames = new List<string>();
        foreach (Dictionary<string, System.Object> row in rows) {
            // The pk field is 0 for ordinary columns and 1, 2, ... for each column of the primary
            // key. With a key over several columns, only the column with pk 1 is kept.
            if (int.Parse(row["pk"].ToString()) == 1) {
                primaryKeyName = (string)row["name"];
            }

            fieldNames.Add((string)row["name"]);
        }

        return new TableInfo(tableName, primaryKeyName, fieldNames);
    }

    public static string getPrimaryKeyName(string tableName) {
        TableInfo tableInfo = NpLocalDbController.tableInfo(tableName);
        string retVal = tableInfo.primaryKeyName;
        return retVal;
    }

    public static int insertOrReplace(string tableName, Dictionary<string, System.Object> rowData) {
        // Uses the REPLACE conflict mode, so a row that clashes on a unique key is swapped for the
        // new one and not rejected.
        return insert(tableName, rowData, INSERT_REPLACE);
    }

    public static void deleteAllRows(string tableName ) {

        // Removes every row but keeps the table. execute throws SQLiteException when the plugin
        // reports failure.
        string query = "DELETE FROM " + quoteIdentifier(tableName);
        NpDebugLogController.Log(query);

        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.execute(query);
    }

    public static void dropTable(string tableName) {

        // IF EXISTS lets this run on a missing table without raising an error.
        string query = "DROP TABLE IF EXISTS " + quoteIdentifier(tableName);

        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.execute(query);
    }

    //連想配列から、updateするためのメソッド
    public static int update(string tableName, Dictionary<string, System.Object>setData, Dictionary<string, System.Object>conditionData=null){
        int retVal = 0;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        retVal = dbConnection.update(tableName, setData, conditionData);
        return retVal;
    }

    /// <summary>
    /// setData must contain the primary key column. It is also written back as part of the SET.
    /// </summary>
    public static int update(string tableName, string primaryKeyName, Dictionary<string, System.Object> setData) {
        Dictionary<string, System.Object> conditionData = new Dictionary<string, System.Object>();
        // The indexer throws KeyNotFoundException when setData lacks the key. For example, key
        // "id" and setData {id:5, name:"a"} set both columns WHERE id=? with the bound value "5".
        conditionData[primaryKeyName] = setData[primaryKeyName];

        return update(tableName, setData, conditionData);
    }

    
    public static int insert(string tableName, string[] fields, object[] values) {
        // This equality check is stricter than the connection overload, which reads values only up
        // to fields.Length.
        if (fields.Length != values.Length) {
            throw new System.Exception("SQLite.insert unmatch number fields and values");
        }

        int retVal = -1;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        retVal = dbConnection.insert(tableName, fields, values);

        return retVal;
    }

    /// <summary>
    /// With the default INSERT_ABORT, a row that breaks a constraint is not inserted. The returned
    /// row id is the plugin's long cut down to int.
    /// </summary>
    public static int insert(string tableName, Dictionary<string,System.Object>data, int conflictResolutionMode = INSERT_ABORT ){
        int retVal = -1;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        retVal = dbConnection.insert(tableName, data, conflictResolutionMode);
        
        return retVal;
    }

    public static int delete(string tableName, Dictionary<string, System.Object>conditionData = null) {
        int retVal = -1;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        retVal = dbConnection.delete(tableName, conditionData);
        
        return retVal;
    }

    /// <summary>
    /// select
    /// </summary>
    /// 
    
    //連想配列で戻す名緑
    public static List<Dictionary<string,System.Object>> selectRowsSQL(string query, List<System.Object> bindParams = null){
        List<Dictionary<string, System.Object>> list = new List<Dictionary<string, System.Object>>();
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        list = dbConnection.selectRows(query, bindParams);
        
        return list;
    }

    /// <summary>
    /// 連想配列で戻す名緑
    /// select把握
    /// tablename,カラム||get all
    /// </summary>
    /// <returns>The rows.</returns>
    /// <param name="tableName">Table name.</param>
    /// <param name="searchParams">Search params.</param>
    /// <param name="conditionData">Condition data.</param>
    public static List<Dictionary<string,System.Object>> selectRows(string tableName, List<string> searchParams, Dictionary<string, System.Object> conditionData = null, int orderby = ORDER_BY_ASC){
        List<Dictionary<string, System.Object>> list = new List<Dictionary<string, System.Object>>();
        List<System.Object> whereArgs = new List<System.Object>();
        StringBuilder query = new StringBuilder();
        query.Append("SELECT ");
        bool isFirst = true;
        // Column names are joined with commas exactly as given, with no quoting. For example,
        // ["id","name"] on table item with {type:2} and key id gives SELECT id,name FROM item
        // WHERE type=? ORDER BY id ASC.
        foreach (string searchParam in searchParams) {
            if (isFirst) {
                isFirst = false;
            }
            else {
                query.Append(",");
            }
            
            query.Append(searchParam);
        }
        query.Append(" FROM ");
        // The table name is appended unquoted here, unlike in deleteAllRows and dropTable.
        query.Append(tableName);
        if (conditionData != null && conditionData.Count > 0) {
            query.Append(" WHERE ");
            
            isFirst = true;
            foreach(KeyValuePair<string, System.Object> kvp in conditionData) {
                if (isFirst) {
                    isFirst = false;
                }
                else {
                    query.Append(" AND ");
                }
                
                query.Append(kvp.Key);
                query.Append("=?");
                whereArgs.Add(kvp.Value);
            }
        }

        string primaryKeyName = getPrimaryKeyName(tableName);
        if (primaryKeyName != null && orderby == ORDER_BY_ASC) {
            query.Append(" ORDER BY ");
            query.Append(primaryKeyName);
            query.Append(" ASC ");
        }
        else if (primaryKeyName != null && orderby == ORDER_BY_DESC) {
            query.Append(" ORDER BY ");
            query.Append(primaryKeyName);
            query.Append(" DESC ");
        }
        
        string sql = query.ToString();

        NpAndroidSQLite dbConnection = getSQLiteConnection();
        // The condition values are sent to the plugin as strings made with Convert.ToString, so 2
        // is bound as "2".
        list = dbConnection.selectRows(sql, whereArgs);

        return list;
    }

    //行のみの取得
    public static Dictionary<string, System.Object> selectRowSQL(string query, List<System.Object> bindParams = null){
        Dictionary<string, System.Object> data = null;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        // Returns null when the query yields no row. Otherwise it returns a dictionary keyed by
        // column name.
        data = dbConnection.selectRow(query, bindParams);

        return data;
    }

    //行のみの取得
    //指定したテーブルやWHERE条件で最初の行を取得する
    public static Dictionary<string, System.Object> selectRow(string tableName, List<string> searchParams, Dictionary<string, System.Object> conditionData = null){

        // The empty dictionary is replaced by the query result, so the caller gets null when no
        // row matches, not an empty dictionary. With no ORDER BY, "first" means the first row
        // SQLite returns.
        Dictionary<string, System.Object>data = new Dictionary<string, System.Object>();
        List<System.Object> whereArgs = new List<System.Object>();
        StringBuilder query = new StringBuilder();
        query.Append("SELECT ");
        bool isFirst = true;
        foreach (string searchParam in searchParams) {
            if (isFirst) {
                isFirst = false;
            }
            else {
                query.Append(",");
            }
            
            query.Append(searchParam);
        }
        query.Append(" FROM ");
        query.Append(tableName);
        if (conditionData != null && conditionData.Count > 0) {
            query.Append(" WHERE ");

            isFirst = true;
            foreach(KeyValuePair<string, System.Object> kvp in conditionData) {
                if (isFirst) {
                    isFirst = false;
                }
                else {
                    query.Append(" AND ");
                }

                query.Append(kvp.Key);
                query.Append("=?");
                whereArgs.Add(kvp.Value);
            }
        }

        string sql = query.ToString();

        NpAndroidSQLite dbConnection = getSQLiteConnection();
        data = dbConnection.selectRow(sql, whereArgs);

        return data;
    }

    //sql実行
    public static void executeSql(string sql)
    {
        // The statement is run as given with no bound values, so every value must already be
        // written into the text.
        NpDebugLogController.Log(sql);

        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.execute(sql);
    }

    /// <summary>
    /// transaction
    /// </summary>
    public static void beginTransaction() {
        // Like every method here, this opens the shared connection if none exists, and the flag it
        // sets belongs to that connection object.
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.begin();
    }

    /// <summary>
    /// Marks the transaction successful and ends it on the plugin side, which keeps the work done
    /// since beginTransaction.
    /// </summary>
    public static void commitTransaction() {
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.commit();
    }

    /// <summary>
    /// Ends the transaction without marking it successful, so the work done since beginTransaction
    /// is discarded.
    /// </summary>
    public static void rollbackTransaction() {
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        dbConnection.rollback();
    }

    public static bool isTransaction() {
        bool retVal = false;
        NpAndroidSQLite dbConnection = getSQLiteConnection();
        // After closeConnection, a new connection starts with the flag false, even if a
        // transaction was begun on the old one.
        retVal = dbConnection.isTransaction();

        return retVal;
    }

}
