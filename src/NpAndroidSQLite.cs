/*
 * Wraps an SQLite database reached through a Java plugin class on Android, calling its static
 * methods over JNI from Unity. The constructor stores the current activity and the plugin class in
 * static fields, so every instance shares them. open must succeed before execute, selectRow or
 * selectRows, which throw otherwise. Each query method builds Java collections inside a JNI local
 * frame, an ArrayList for bind values and a HashMap for column values, then passes them to a
 * plugin method and pops the frame after the plugin returns. Values cross as strings, except that
 * the dictionary insert sends byte arrays as blobs.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class NpAndroidSQLite {
    
    /// <summary>
    /// Column type codes, compared with the value the plugin's getType returns when one row is
    /// converted to a dictionary.
    /// </summary>
    private const int SQLITE_ANDROID_NULL = 0;
    private const int SQLITE_ANDROID_INTEGER = 1;
    private const int SQLITE_ANDROID_FLOAT = 2;
    private const int SQLITE_ANDROID_TEXT = 3;
    private const int SQLITE_ANDROID_BLOB = 4;

    /// <summary>
    /// Set only after the plugin reports a successful open, and cleared by close.
    /// </summary>
    private bool _open = false;
    private bool _inTransaction = false;

    private static System.Object lockObj = new System.Object();

    /// <summary>
    /// Static, and reassigned by every constructor call, so the newest instance's lookups serve all
    /// instances.
    /// </summary>
    static AndroidJavaObject currentActivity;
    static AndroidJavaClass player;
    static AndroidJavaClass plugin;

    // Constructor for configuration
    public NpAndroidSQLite() {
        NpDebugLogController.Log("constructor");
        // UnityPlayer.currentActivity is the running activity, which open passes to the plugin.
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");

        plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.sqlite.NPSQLite");
    }

    // getter
    public bool IsOpen {
        get { return _open; }
    }

    public void open(string path, string key = null )
    {
        NpDebugLogController.Log("SQLite.oepn path=" + path);
        // The key is passed through unchanged and is null when omitted; the plugin returns false
        // on failure.
        bool boolVal = plugin.CallStatic<bool>("open", path, key, currentActivity);
        if (boolVal == false)
        {
            throw new SQLiteException("Could not open database file: " + path);
        }

        NpDebugLogController.Log("open result=" + _open);
        // Set after the check, so a failed open leaves the flag as it was.
        _open = true;
    }

    public void close() {
        if (_open) {
            // The plugin call takes no handle, so the plugin is asked to close only while the flag
            // says open; a second close makes no call.
            plugin.CallStatic("close");
        }
        _open = false;
    }

    public void execute(string query, List<System.Object> bindParams = null) {
        NpDebugLogController.Log("execute query = " + query);
        
        if (!_open) {
            throw new SQLiteException("SQLite database is not open.");
        }
        bool result = false;
        // Java local references made from here on, the ArrayList and each String, are freed by
        // PopLocalFrame below, so execSQL must run before the pop.
        AndroidJNI.PushLocalFrame(0);
        if (bindParams != null) {
            AndroidJavaObject jObj = new AndroidJavaObject("java.util.ArrayList",new object[] { });
            IntPtr method_add = AndroidJNIHelper.GetMethodID(jObj.GetRawClass(), "add", "(Ljava/lang/Object;)Z");

            object[] args2 = new object[1];
            foreach (System.Object obj in bindParams)
            {
                // Every bind value becomes its Convert.ToString form, so 42 is sent as "42" and
                // null as an empty string.
                AndroidJavaObject bind1 = new AndroidJavaObject("java.lang.String", new object[]{ System.Convert.ToString(obj) });
                args2[0] = bind1;
                AndroidJNI.CallObjectMethod(jObj.GetRawObject(), method_add, AndroidJNIHelper.CreateJNIArgArray(args2));
            }

            result = plugin.CallStatic<bool>("execSQL", query, jObj);
        }
        else
        {
            // With no bind values the plugin gets a null list instead of an empty one.
            result = plugin.CallStatic<bool>("execSQL", query, null);
        }
        AndroidJNI.PopLocalFrame(IntPtr.Zero);

        // The check comes after PopLocalFrame, so throwing here leaves the frame balanced.
        if (!result) {
            throw new SQLiteException("Could not execute SQL statement. sql=" + query);
        }
        NpDebugLogController.Log("execute end = " + result );
    }

    /// <summary>
    /// Inserts one row from column/value pairs and returns the row id from the plugin's
    /// insertWithOnConflict, narrowed to int. conflictResolutionMode is passed through as an int
    /// whose meaning is set by the plugin.
    /// </summary>
    public int insert(string table, Dictionary<string, System.Object> data, int conflictResolutionMode)
    {
        NpDebugLogController.Log("insert table = " + table);

        long insertRowId = -1;
        AndroidJNI.PushLocalFrame(0);
        AndroidJavaObject jo2 = new AndroidJavaObject("java.util.HashMap", new object[] { });
        // The method id of HashMap.put is looked up once and reused for every pair.
        IntPtr method_put = AndroidJNIHelper.GetMethodID(jo2.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

        object[] args2 = new object[2];
        foreach (KeyValuePair<string, System.Object> kvp in data)
        {
            NpDebugLogController.Log("kvp = " + kvp.Key + "," + kvp.Value);

            // Raw JNI strings are used so that a jvalue array can carry either a string or a Java
            // byte array. These local references are freed when the frame is popped after the
            // plugin call.
            IntPtr k = AndroidJNI.NewStringUTF(System.Convert.ToString(kvp.Key));
            NpDebugLogController.Log("k = " + k);

            
            jvalue[] args = new jvalue[2];
            jvalue k_value = new jvalue();
            jvalue v_value = new jvalue();
            k_value.l = k;

            // Only an exact byte[] is sent as a blob, and every other value is sent as its string
            // form. A null value is sent as an empty string.
            if (!(kvp.Value is byte[]))
            {
                IntPtr v = AndroidJNI.NewStringUTF(System.Convert.ToString(kvp.Value));
                v_value.l = v;
            }
            else
            {
                // ToByteArray makes a Java byte[] holding the same bytes, which the plugin
                // receives as the map value.
                IntPtr v2 = AndroidJNI.ToByteArray((byte[])kvp.Value);
                NpDebugLogController.Log("v2 = " + v2);
                
                v_value.l = v2;
            }

            args[0] = k_value;
            args[1] = v_value;

            // put is called directly with the jvalue array, and its return value is ignored.
            AndroidJNI.CallObjectMethod(jo2.GetRawObject(), method_put, args);
        }

        insertRowId = plugin.CallStatic<long>("insertWithOnConflict", table, jo2, conflictResolutionMode);
        NpDebugLogController.Log("insert insertRowId = " + insertRowId);
        AndroidJNI.PopLocalFrame(IntPtr.Zero);

        return (int)insertRowId;
    }

    /// <summary>
    /// Pairs fields[i] with values[i] and sends every value as a string to the plugin's insert,
    /// which takes no conflict mode. values must have at least fields.Length entries or indexing
    /// throws, and extra values are ignored.
    /// </summary>
    public int insert(string table, string[] fields, object[] values)
    {
        NpDebugLogController.Log("insert table = " + table);
        AndroidJNI.PushLocalFrame(0);
        AndroidJavaObject jo2 = new AndroidJavaObject("java.util.HashMap", new object[] { });
        IntPtr method_put = AndroidJNIHelper.GetMethodID(jo2.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

        object[] args2 = new object[2];
        for (int i = 0; i < fields.Length; i++) {
            AndroidJavaObject k = new AndroidJavaObject("java.lang.String", new object[] { System.Convert.ToString(fields[i]) });
            AndroidJavaObject v = new AndroidJavaObject("java.lang.String", new object[] { System.Convert.ToString(values[i]) });
            
            args2[0] = k;
            args2[1] = v;
            
            AndroidJNI.CallObjectMethod(jo2.GetRawObject(), method_put, AndroidJNIHelper.CreateJNIArgArray(args2));
        }

        long insertRowId = plugin.CallStatic<long>("insert", table, jo2);
        NpDebugLogController.Log("insert insertRowId = " + insertRowId);

        AndroidJNI.PopLocalFrame(IntPtr.Zero);
        return (int)insertRowId;
    }

    /// <summary>
    /// Returns the first row of the query as a dictionary, a NULL column as a null entry. It
    /// returns null when there is no row or when the cursor is null.
    /// </summary>
    public Dictionary<string, System.Object> selectRow(string query, List<System.Object> bindParams = null)
    {
        // This sets Unity's global JNI helper debug flag, and it stays set after this call.
        AndroidJNIHelper.debug = true;

        NpDebugLogController.Log("selectRow sql = " + query);
        if (!_open) {
            throw new SQLiteException("SQLite database is not open.");
        }
        string result = string.Empty;
        
        AndroidJavaObject cursor = null;
        Dictionary<string, System.Object> data = null;
        AndroidJNI.PushLocalFrame(0);
        if (bindParams != null) {
            AndroidJavaObject jObj = new AndroidJavaObject("java.util.ArrayList",new object[] { });
            IntPtr method_add = AndroidJNIHelper.GetMethodID(jObj.GetRawClass(), "add", "(Ljava/lang/Object;)Z");

            object[] args2 = new object[1];
            foreach (System.Object obj in bindParams)
            {
                AndroidJavaObject bind1 = new AndroidJavaObject("java.lang.String", new object[]{ System.Convert.ToString(obj) });
                args2[0] = bind1;
                AndroidJNI.CallObjectMethod(jObj.GetRawObject(), method_add, AndroidJNIHelper.CreateJNIArgArray(args2));
            }

            // Here the plugin returns a cursor object, unlike selectRows, which gets JSON text.
            cursor = plugin.CallStatic<AndroidJavaObject>("selectRow", query, jObj, "json");
        }
        else
        {
            cursor = plugin.CallStatic<AndroidJavaObject>("selectRow", query, null, "json");
        }
        
        // An early return here pops the pushed local frame first.
        if (cursor == null) {
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
            return null;
        }

        // For an empty result isAfterLast is true right after moving to the first row, so the loop
        // body never runs and null is returned.
        plugin.CallStatic("cursorMoveToFirst", cursor);
        while( cursor.Call<bool>("isAfterLast") == false)
        {
            data = conventOneRecordToDictionary(cursor);
            // The break makes the loop read at most the first row.
            break;
        }
        // The cursor is closed before the frame is popped, while its reference is still valid.
        plugin.CallStatic("cursorClose", cursor);

        AndroidJNI.PopLocalFrame(IntPtr.Zero);
        
        NpDebugLogController.Log("end selectRow row!!!");
        return data;

    }

    /// <summary>
    /// Reads the cursor's current row. Columns with a null name are skipped. A column whose read
    /// throws is left out because the exception is swallowed, and so is a column with an unknown
    /// type code. INTEGER is read as a 32-bit int and FLOAT as a float. A repeated column name
    /// keeps the later column's value.
    /// </summary>
    private static Dictionary<string, System.Object> conventOneRecordToDictionary(AndroidJavaObject record)
    {
        int totalColumn = record.Call<int>("getColumnCount");
        NpDebugLogController.Log("totalColumn =" + totalColumn);
        Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
        for (int column = 0; column < totalColumn; column++)
        {
            if (record.Call<string>("getColumnName", column) != null)
            {
                try
                {
                    int type = plugin.CallStatic<int>("getType", record, column);

                    if (type == SQLITE_ANDROID_INTEGER)
                    {
                        data[record.Call<string>("getColumnName", column)] = record.Call<int>("getInt", column);
                    }

                    else if (type == SQLITE_ANDROID_FLOAT)
                    {
                        data[record.Call<string>("getColumnName", column)] = record.Call<float>("getFloat", column);
                    }

                    else if (type == SQLITE_ANDROID_TEXT)
                    {
                        data[record.Call<string>("getColumnName", column)] = record.Call<string>("getString", column);
                    }

                    else if (type == SQLITE_ANDROID_BLOB)
                    {
                        data[record.Call<string>("getColumnName", column)] = record.Call<byte[]>("getBlob", column);
                    }

                    else if (type == SQLITE_ANDROID_NULL)
                    {
                        // A NULL column is stored as a key with a null value, so ContainsKey is
                        // still true for it.
                        data[record.Call<string>("getColumnName", column)] = null;
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        return data;
    }

    /// <summary>
    /// Fetches all rows as JSON text from the plugin and deserializes it with JsonFx into an array
    /// of dictionaries, copied into a list. Value types therefore follow the JSON, not the column
    /// type codes used by selectRow.
    /// </summary>
    public List<Dictionary<string, System.Object>> selectRows(string query, List<System.Object> bindParams = null) {

        NpDebugLogController.Log("selectRows sql = " + query);
        if (!_open) {
            throw new SQLiteException("SQLite database is not open.");
        }

        string result = string.Empty;
        
        AndroidJNI.PushLocalFrame(0);
        if (bindParams != null) {
            AndroidJavaObject jObj = new AndroidJavaObject("java.util.ArrayList",new object[] { });
            IntPtr method_add = AndroidJNIHelper.GetMethodID(jObj.GetRawClass(), "add", "(Ljava/lang/Object;)Z");

            object[] args2 = new object[1];
            foreach (System.Object obj in bindParams)
            {
                AndroidJavaObject bind1 = new AndroidJavaObject("java.lang.String", new object[]{ System.Convert.ToString(obj) });
                args2[0] = bind1;
                AndroidJNI.CallObjectMethod(jObj.GetRawObject(), method_add, AndroidJNIHelper.CreateJNIArgArray(args2));
            }

            result = plugin.CallStatic<string>("selectRows", query, jObj, "json");
        }
        else
        {
            result = plugin.CallStatic<string>("selectRows", query, null, "json");
        }
        // The frame can be popped before parsing because the result is already a C# string.
        AndroidJNI.PopLocalFrame(IntPtr.Zero);

        NpDebugLogController.Log("selectRows result = " + result);

        Dictionary<string, System.Object>[] row = JsonReader.Deserialize<Dictionary<string, System.Object>[]>(result);
        List<Dictionary<string, System.Object>> list = new List<Dictionary<string, System.Object>>();
        for (int i = 0; i < row.Length; i++) {
            list.Add(row[i]);
        }
        return list;
    }

    /// <summary>
    /// Sets columns from setData, with every value sent as a string, on the rows matching
    /// conditionData, and returns the count reported by the plugin.
    /// </summary>
    public int update(string table, Dictionary<string,System.Object> setData, Dictionary<string,System.Object> conditionData = null) {

        NpDebugLogController.Log("update table = " + table);

        AndroidJNI.PushLocalFrame(0);
        AndroidJavaObject jo2 = new AndroidJavaObject("java.util.HashMap", new object[] { });
        IntPtr method_put = AndroidJNIHelper.GetMethodID(jo2.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

        object[] args2 = new object[2];
        foreach (KeyValuePair<string, System.Object> kvp in setData) {
            AndroidJavaObject k = new AndroidJavaObject("java.lang.String", new object[] { System.Convert.ToString(kvp.Key) });
            AndroidJavaObject v = new AndroidJavaObject("java.lang.String", new object[] { System.Convert.ToString(kvp.Value) });

            args2[0] = k;
            args2[1] = v;

            AndroidJNI.CallObjectMethod(jo2.GetRawObject(), method_put, AndroidJNIHelper.CreateJNIArgArray(args2));
        }

        // conditionData
        List<System.Object> whereArgs = new List<System.Object>();
        StringBuilder whereClause = new StringBuilder();

        // Keys are joined as equality tests in dictionary order, so {"id": 3, "name": "a"} gives
        // "id=?" + " AND " + "name=?" with arguments "3" and "a". The clause and the argument list
        // are built in the same loop, so their orders match.
        if (conditionData != null && conditionData.Count > 0) {
            bool isFirst = true;

            foreach(KeyValuePair<string, System.Object> kvp in conditionData) {
                if (isFirst) {
                    isFirst = false;
                }
                else {
                    whereClause.Append(" AND ");
                }

                // Keys go into the SQL text as written; only the values are bound.
                whereClause.Append(kvp.Key);
                whereClause.Append("=?");

                whereArgs.Add(kvp.Value);
            }
        }
        NpDebugLogController.Log(whereClause.ToString());

        // The list is built even when there are no conditions, so the plugin always gets an empty
        // clause string and a list that may be empty.
        AndroidJavaObject jObj2 = new AndroidJavaObject("java.util.ArrayList",new object[] { });
        IntPtr method_add = AndroidJNIHelper.GetMethodID(jObj2.GetRawClass(), "add", "(Ljava/lang/Object;)Z");
        object[] args = new object[1];
        foreach (System.Object whereArg in whereArgs)
        {
            AndroidJavaObject bind1 = new AndroidJavaObject("java.lang.String", new object[]{ System.Convert.ToString(whereArg) });
            args[0] = bind1;
            AndroidJNI.CallObjectMethod(jObj2.GetRawObject(), method_add, AndroidJNIHelper.CreateJNIArgArray(args));
        }

        int updateCount = plugin.CallStatic<int>("update", table, jo2, whereClause.ToString(), jObj2);

        AndroidJNI.PopLocalFrame(IntPtr.Zero);
        NpDebugLogController.Log("update result = " + updateCount);
        return updateCount;
    }

    /// <summary>
    /// Deletes the rows matching conditionData, built the same way as in update, and returns the
    /// count from the plugin's delete.
    /// </summary>
    public int delete(string table, Dictionary<string, System.Object> conditionData = null) {

        NpDebugLogController.Log("delete table = " + table);

        // conditionData
        List<System.Object> whereArgs = new List<System.Object>();
        StringBuilder whereClause = new StringBuilder();

        // The frame wraps the Java objects made below; the where clause itself is plain C# data.
        AndroidJNI.PushLocalFrame(0);
        if (conditionData != null && conditionData.Count > 0) {
            bool isFirst = true;

            foreach(KeyValuePair<string, System.Object> kvp in conditionData) {
                if (isFirst) {
                    isFirst = false;
                }
                else {
                    whereClause.Append(" AND ");
                }
                
                whereClause.Append(kvp.Key);
                whereClause.Append("=?");
                
                whereArgs.Add(kvp.Value);
            }
        }
        NpDebugLogController.Log("delete where = " + whereClause.ToString());
                
        AndroidJavaObject jObj2 = new AndroidJavaObject("java.util.ArrayList",new object[] { });
        IntPtr method_add = AndroidJNIHelper.GetMethodID(jObj2.GetRawClass(), "add", "(Ljava/lang/Object;)Z");
        object[] args = new object[1];
        foreach (System.Object whereArg in whereArgs)
        {
            AndroidJavaObject bind1 = new AndroidJavaObject("java.lang.String", new object[]{ System.Convert.ToString(whereArg) });
            args[0] = bind1;
            AndroidJNI.CallObjectMethod(jObj2.GetRawObject(), method_add, AndroidJNIHelper.CreateJNIArgArray(args));
        }


        int updateCount = plugin.CallStatic<int>("delete", table, whereClause.ToString(), jObj2);
 
        AndroidJNI.PopLocalFrame(IntPtr.Zero);
        NpDebugLogController.Log("delete result = " + updateCount);

        return updateCount;
    }

    // transaction
    public void begin() {
        _inTransaction = true;
        plugin.CallStatic("beginTransaction");
    }

    /// <summary>
    /// submitTransaction must come before endTransaction; the flag is cleared before either call,
    /// so it is already false if one of them throws.
    /// </summary>
    public void commit() {
        _inTransaction = false;
        plugin.CallStatic("submitTransaction");
        plugin.CallStatic("endTransaction");
    }

    /// <summary>
    /// Differs from commit only in calling endTransaction without submitTransaction first.
    /// </summary>
    public void rollback() {
        _inTransaction = false;
        plugin.CallStatic("endTransaction");
    }

    /// <summary>
    /// Reports the C# flag only, not state held by the plugin.
    /// </summary>
    public bool isTransaction() {
        return _inTransaction;
    }
}
