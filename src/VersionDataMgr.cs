using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// Holds one master table's name, version and content text. VersionDataMgr keys its dictionary by
/// TableName and compares Version against incoming values. Rows and MsgpackByte are only stored
/// here and are not read anywhere in this code.
/// </summary>
public class MasterDataVersionInfo
{
	private string m_oStrTableName;
	private int m_nVersion;
	private string m_oStrJSON;

	private List<Dictionary<string, object>> m_rows;
	private byte[] m_oMsgpackByte;

	/// <summary>
	/// Sets the name to empty, the version to 0 and the JSON to empty; Rows and MsgpackByte stay
	/// null.
	/// </summary>
	public MasterDataVersionInfo()
	{
		m_oStrTableName = string.Empty;
		m_nVersion = 0;
		m_oStrJSON = string.Empty;
	}
	
	/// <summary>
	/// StrJSON stays empty, so GetMasterDataJSONString on an entry built this way yields an empty
	/// string.
	/// </summary>
	public MasterDataVersionInfo( string strName, int ver )
	{
		m_oStrTableName = strName;
		m_nVersion = ver;
		m_oStrJSON = string.Empty;
	}

	public MasterDataVersionInfo( string strName, int ver, string json )
	{
		m_oStrTableName = strName;
		m_nVersion = ver;
		m_oStrJSON  = json;
	}

	public string TableName
	{
		get{ return m_oStrTableName; }
		set{ m_oStrTableName = value; }
	}

	public int Version
	{
		get{ return m_nVersion; }
		set{ m_nVersion = value; }
	}

	public string StrJSON
	{
		get{ return m_oStrJSON; }
		set{ m_oStrJSON = value; }
	}

	public List<Dictionary<string, object>> Rows
	{
		get { return m_rows; }
		set { m_rows = value; }
	}

	public byte[] MsgpackByte
	{
		get { return m_oMsgpackByte; }
		set { m_oMsgpackByte = value; }
	}

	/// <summary>
	/// True whenever the stored version differs from ver, in either direction. For example, stored
	/// 5 and ver 4 gives true, so a lower incoming version still counts as updated.
	/// </summary>
	public bool CheckVersionUpdated( int ver )
	{
		return ( m_nVersion != ver );
	}

	public void DumpLog()
	{
	}
}

/// <summary>
/// Static state for two version sets. Master data versions live in a local DB table with one row
/// per table plus a control row. Asset bundle versions live in three files under
/// AssetManager.SavPath(). The Load methods fill the dictionaries, and the Update methods write
/// through to storage as well as memory.
/// </summary>
public class VersionDataMgr
{
	/// <summary>
	/// Name of the local DB table. Its columns are the next three names, in the order
	/// IsTableInvalid checks them.
	/// </summary>
	private static string s_strMasterTableName = "master_data_version_t";
	private static string s_strMasterColumnName = "name";
	private static string s_strMasterColumnVersion = "version";
	private static string s_strMasterColumnContent = "content";
	/// <summary>
	/// Reserved row name whose version column holds the overall master data version. LoadAll reads
	/// it into s_nVerMasterData and keeps it out of s_oDictMasterDataInfo.
	/// </summary>
	private static string s_strMasterVersionName = "__version_for_control";

	/// <summary>
	/// The version file holds the overall asset bundle version as decimal text. The num file holds
	/// the entry count, and the data file holds the entries joined by SaveDataMgr.s_cSepObj.
	/// </summary>
	private static string s_strAssetFileForVersion = "ab_version.dat";
	private static string s_strAssetFileForNum = "ab_num.dat";
	private static string s_strAssetFileForData = "ab_data.dat";

	/// <summary>
	/// The Invalidate methods set these to -1, and the Is*VersionInfoValid checks accept only 0 and
	/// above.
	/// </summary>
	private static int s_nVerMasterData = 0;
	private static bool s_bMasterDataLoaded = false;
	private static int s_nVerAssetBundle = 0;

	// Dictionary.
	private static Dictionary<string, MasterDataVersionInfo> s_oDictMasterDataInfo = new Dictionary<string, MasterDataVersionInfo>();
	private static Dictionary<string, AssetBundleVersionInfo> s_oDictAssetBundleInfo = new Dictionary<string, AssetBundleVersionInfo>();

	public enum DOWNLOAD_TYPE
	{
		ALL,
		FIRST,
		VOLATILE,
		SEPARETE,
	};

	public static bool DbInitialized = false;
	public static string timelog = string.Empty;

	/// <summary>
	/// Progress counters for the download screen. s_nNumTable counts the tables picked in the read
	/// loop and is capped at s_nMaxTable, which SetupReadMasterData sets.
	/// </summary>
	private static int s_nNumTable;
	private static int s_nMaxTable;

	public static int MasterDataVersion
	{
		get { return s_nVerMasterData; }
	}

	public static Dictionary<string, MasterDataVersionInfo> DictMasterDataInfo
	{
		get { return s_oDictMasterDataInfo; }
	}

	public static int AssetBundleVersion
	{
		get { return s_nVerAssetBundle; }
	}

	public static Dictionary<string, AssetBundleVersionInfo> DictAssetBundleInfo
	{
		get { return s_oDictAssetBundleInfo; }
	}

	// Init.
	public static void InitTable()
	{
		// A table with the wrong schema is dropped so the create below rebuilds it empty. With no
		// rows, LoadAll finds no cached tables, so CheckMasterDataVersionInfoUpdated reports every
		// table as updated.
		if ( IsTableInvalid() )
		{
			NpLocalDbController.dropTable( s_strMasterTableName );
		}

		if ( !NpLocalDbController.tableExists( s_strMasterTableName ) )
		{
			// name is the primary key, so the insertOrReplace calls in the Update methods keep one
			// row per table name.
			string sql = 
					"CREATE TABLE IF NOT EXISTS " + s_strMasterTableName + "( " +
						s_strMasterColumnName + " text primary key, " +
						s_strMasterColumnVersion + " int, " +
						s_strMasterColumnContent + " text" +
					" )"
					;
			
			NpLocalDbController.executeSql( sql );
		}
	}

	/// <summary>
	/// Returns false when the table is absent, so InitTable creates it without dropping anything.
	/// Column order counts: the right names in another order are treated as invalid.
	/// </summary>
	private static bool IsTableInvalid()
	{
		if ( NpLocalDbController.tableExists(s_strMasterTableName) )
		{
			NpLocalDbController.TableInfo tableInfo = NpLocalDbController.tableInfo(s_strMasterTableName);
			string[] fieldNames = tableInfo.fieldNames.ToArray();
			// 要素数 3.
			if ( fieldNames.Length != 3 )
			{
				return true;
			}
			// カラム名前.
			if ( !fieldNames[0].Equals(s_strMasterColumnName) )
			{
				return true;
			}
			// カラムバージョン.
			if ( !fieldNames[1].Equals(s_strMasterColumnVersion) )
			{
				return true;
			}
			// カラムデータ.
			if ( !fieldNames[2].Equals(s_strMasterColumnContent) )
			{
				return true;
			}
		}
		return false;
	}


	// Loading.
	public static bool LoadAll()
	{
		// Sets both versions to -1 and empties both dictionaries. If the control row or the
		// version file is missing, the matching version stays -1 and its validity check reports
		// false. Clearing also keeps the Add calls below from meeting keys left over from an
		// earlier load.
		ResetAll();

		SqlMgr.CheckMasterMngRecords();
		SqlMgr.CopyMasterFromSourceDb();
			
		// master 情報取得．
		List<string> selectFileds=new List<string>();
		selectFileds.Add(s_strMasterColumnName);
		selectFileds.Add(s_strMasterColumnVersion);
		selectFileds.Add(s_strMasterColumnContent);
		
		Dictionary<string, object> versionInfo=new Dictionary<string, object>();
		versionInfo.Add( s_strMasterColumnName, s_strMasterVersionName);
		// Looks up the control row by name; its version column becomes the overall master data
		// version.
		Dictionary<string, object> record = NpLocalDbController.selectRow( s_strMasterTableName, selectFileds, versionInfo );
		if ( record != null && record[s_strMasterColumnName] != null )
		{
			// The unboxing cast requires the DB layer to return the int column as a boxed Int32.
			s_nVerMasterData = (Int32)record[s_strMasterColumnVersion];
		}

		// The null filter selects every row, the control row included; that row is skipped by name
		// below.
		List<Dictionary<string, object>> recordlist = NpLocalDbController.selectRows( s_strMasterTableName ,selectFileds, null, NpLocalDbController.ORDER_BY_ASC );
		if( recordlist != null)
		{
			foreach ( Dictionary<string, object> _record in recordlist )
			{
				string strVal = (string)_record[s_strMasterColumnName];
				int ver = (Int32)_record[s_strMasterColumnVersion];
				string msgpack = (string)_record[s_strMasterColumnContent];

				if ( !strVal.Equals( s_strMasterVersionName ) )
				{
					// The content column becomes StrJSON, which the read loops later hand back as
					// a locally produced response.
					MasterDataVersionInfo info = new MasterDataVersionInfo( strVal, ver, msgpack);
					s_oDictMasterDataInfo.Add(info.TableName, info);
				}
			}
		}
		
		// version データ読み込み．
		string verFile = LoadFromAssetManager( s_strAssetFileForVersion );
		if ( verFile != null )
		{
			// Int32.Parse throws on non-numeric content, and nothing in this method catches it.
			s_nVerAssetBundle = Int32.Parse( verFile );
		}

		// 情報データ読み込み．
		string numFile = LoadFromAssetManager( s_strAssetFileForNum );
		string dataFile = LoadFromAssetManager( s_strAssetFileForData );

		if ( numFile != null && dataFile != null )
		{
			// The count file, not the split result, decides how many entries are read. For
			// example, a count of 2 with data split into three pieces loads only the first two. A
			// duplicate FileName makes Add throw.
			int number = Int32.Parse( numFile );
			string[] data = dataFile.Split( SaveDataMgr.s_cSepObj.ToCharArray() );
			for ( int i = 0; i < number; ++i )
			{
				AssetBundleVersionInfo info = new AssetBundleVersionInfo();
				info.LoadDataString( data[i] );
				s_oDictAssetBundleInfo.Add( info.FileName, info );
			}
		}
		return true;
	}
	
	/// <summary>
	/// Repeats the asset bundle half of LoadAll without touching the DB. ResetAll still clears the
	/// master state too, so afterwards the master version is -1 and the loaded flag is false.
	/// </summary>
	public static bool LoadAssetBundle()
	{
		ResetAll();
		
		// version データ読み込み．
		string verFile = LoadFromAssetManager( s_strAssetFileForVersion );
		if ( verFile != null )
		{
			s_nVerAssetBundle = Int32.Parse( verFile );
		}

		// 情報データ読み込み．
		string numFile = LoadFromAssetManager( s_strAssetFileForNum );
		string dataFile = LoadFromAssetManager( s_strAssetFileForData );

		if ( numFile != null && dataFile != null )
		{
			int number = Int32.Parse( numFile );
			string[] data = dataFile.Split( SaveDataMgr.s_cSepObj.ToCharArray() );
			for ( int i = 0; i < number; ++i )
			{
				AssetBundleVersionInfo info = new AssetBundleVersionInfo();
				info.LoadDataString( data[i] );
				s_oDictAssetBundleInfo.Add( info.FileName, info );
			}
		}
		return true;
	}
	
	// マスターデータ関連.

	public static void ResetAll()
	{
		SetMasterDataLoaded(false);
		InvalidateMasterDataVersion();
		s_oDictMasterDataInfo.Clear();

		InvalidateAssetBundleVersion();
		s_oDictAssetBundleInfo.Clear();
	}
	
	public static bool IsMasterDataLoaded()
	{
		return s_bMasterDataLoaded;
	}

	public static void SetMasterDataLoaded( bool flag )
	{
		s_bMasterDataLoaded = flag;
	}

	/// <summary>
	/// True for 0 and above, so only a negative value such as the -1 from
	/// InvalidateMasterDataVersion counts as invalid.
	/// </summary>
	public static bool IsMasterDataVersionInfoValid()
	{
		return ( s_nVerMasterData >= 0 );
	}
	
	public static bool CheckMasterDataVersionUpdated( int ver )
	{
		return ( s_nVerMasterData != ver );
	}

	public static void InvalidateMasterDataVersion()
	{
		s_nVerMasterData = -1;
	}

	/// <summary>
	/// Moves only forward. With the current version at 12, ver 10 or 12 returns true and writes
	/// nothing. A higher ver is kept in memory and written to the control row with empty content.
	/// After an invalidate (-1), even ver 0 is written. Returns true on every path.
	/// </summary>
	public static bool UpdateMasterDataVersion( int ver )
	{
		if ( ver <= s_nVerMasterData )
		{
			return true;
		}
		s_nVerMasterData = ver;

		Dictionary<string, object> data=new Dictionary<string, object>();
		data.Add( s_strMasterColumnName, s_strMasterVersionName );
		data.Add( s_strMasterColumnVersion, s_nVerMasterData );
		data.Add( s_strMasterColumnContent, string.Empty );

		NpLocalDbController.insertOrReplace( s_strMasterTableName, data );

		return true;
	}

	/// <summary>
	/// Looks the entry up by info.TableName in the cache, not through info's own StrJSON. Returns
	/// empty for a table that isn't cached.
	/// </summary>
	public static string GetMasterDataJSONString( MasterDataVersionInfo info )
	{
		if ( !s_oDictMasterDataInfo.ContainsKey( info.TableName ) )
		{
			return string.Empty;
		}
		return s_oDictMasterDataInfo[info.TableName].StrJSON;
	}

	/// <summary>
	/// A table missing from the cache counts as updated, so the read loop fetches it from the
	/// server.
	/// </summary>
	public static bool CheckMasterDataVersionInfoUpdated( MasterDataVersionInfo info )
	{
		if ( !s_oDictMasterDataInfo.ContainsKey( info.TableName ) )
		{
			return true;
		}
		return s_oDictMasterDataInfo[info.TableName].CheckVersionUpdated( info.Version );
	}

	/// <summary>
	/// Returns 0 for an unknown table. The read loop sends this value as m_version for managed
	/// master requests.
	/// </summary>
	public static int GetMasterDataVersion( MasterDataVersionInfo info )
	{
		if ( !s_oDictMasterDataInfo.ContainsKey( info.TableName ) )
		{
			return 0;
		}
		return s_oDictMasterDataInfo[info.TableName].Version;
	}
	
	/// <summary>
	/// Writes the DB first. If insertOrReplace reports 0 or fewer rows, it returns false and leaves
	/// the dictionary untouched. On success, the info object itself replaces any earlier cache
	/// entry.
	/// </summary>
	public static bool UpdateMasterDataInfoVersion( MasterDataVersionInfo info )
	{

		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add( s_strMasterColumnName, info.TableName );
		data.Add( s_strMasterColumnVersion, info.Version );
		data.Add( s_strMasterColumnContent, info.StrJSON );
		if( NpLocalDbController.insertOrReplace( s_strMasterTableName, data ) <= 0 )
		{
			return false;
		}

		if ( s_oDictMasterDataInfo.ContainsKey( info.TableName ) )
		{
			s_oDictMasterDataInfo.Remove( info.TableName );
		}
		s_oDictMasterDataInfo.Add( info.TableName, info );

		return true;
	}

	public static bool IsMasterDataUpdateNeeded()
	{
		// 全ロードが終わっていないなら、アップデートは必要.
		if(!IsMasterDataLoaded())
		{
			return true;
		}
		// バージョン情報に不正なのがあるならアップデートは必要.
		if (masterDataManager.Instance.userTemporary.CheckMasterDataVersionError())
		{
			return true;
		}
		return false;
	}


	public static int GetMasterDataTableMax()
	{
		return s_nMaxTable;
	}

	/// <summary>
	/// Call this before ReadMasterDataStartForClient so progress starts at zero of the access table
	/// count.
	/// </summary>
	public static void SetupReadMasterData()
	{
		s_nNumTable = 0;
		s_nMaxTable = APIAccessId.GetNumMasterTableForAccess();
	}
	
	/// <summary>
	/// Shows the current progress, then issues the master info request. The success and error
	/// callbacks are method names on client, passed as strings.
	/// </summary>
	public static bool ReadMasterDataStartForClient( Component client, string strSuccessCB, string strErrorCB )
	{
		if ( GUIScreenDownload.instance != null )
		{
			GUIScreenDownload.instance.SetDeception( s_nNumTable, s_nMaxTable );
		}
		APIAgent.Instance.Access( APIAccessId.SYSTEM_GET_MASTER_DATA_INFO, client, strSuccessCB, strErrorCB, null, false, false );
		return true;
	}

	// キャッシュの更新.
	public static bool ReadMasterDataLoopForClient( UnityEngine.Object obj, Component client, string strSuccessCB, string strErrorCB )
	{
		// Each call drains queued entries from userTemporary. Entries without a positive access ID
		// are popped and dropped. Unchanged tables are answered locally (only while not loaded)
		// and the loop moves on. The first changed table starts one network request and returns
		// false, so this method must be called again to go on with the queue. It returns true once
		// the queue is empty.
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		MasterDataVersionInfo verInfo = null;
		while(true)
		{
			int accessId = -1;
			// アクセスIDが有効なデータを拾うまでループ.
			while ( ( verInfo = userTemporary.PopMasterDataVersionInfo() ) != null )
			{
				int _accessId = APIAccessId.GetAccessIdForMaster( verInfo.TableName );
				// Entries with an access ID of 0 or less are discarded, since they have already
				// been popped.
				if ( _accessId > 0 )
				{
					accessId = _accessId;
					// プログレスバー用のカウントを増やす.
					if ( s_nNumTable < s_nMaxTable )
					{
						s_nNumTable++;
						if ( GUIScreenDownload.instance != null )
						{
							GUIScreenDownload.instance.SetDeception( s_nNumTable, s_nMaxTable );
						}
					}
					break;
				}
			}

			// バージョン情報が無くなったら終了.
			if ( accessId < 0 )
			{
				// The queue is empty. Store the overall version, kept only if higher, clear the
				// error flag and mark loading done. With the flag cleared,
				// IsMasterDataUpdateNeeded returns false until a new error is flagged.
				UpdateMasterDataVersion( userTemporary.GetMasterDataVersion() );
				userTemporary.ClearMasterDataVersionError();
				masterDataManager.Instance.userTemporary.ClearMasterDataVersionError();//クリア

				SetMasterDataLoaded( true );

				return true;
			}

			// バージョンチェック.
			if ( !CheckMasterDataVersionInfoUpdated( verInfo ) )
			{
				// リクエストやレスポンスを本サーバーと同様に生成して疑似的に処理する
				if ( !IsMasterDataLoaded() ) // マスター読み込みが未完了の場合に限ります
				{
					// version 一致しているのでローカルDataから通信開始(成功通知)
					APIRequest.REQUEST_ID requestId = APIAccessId.GetRequestIdForMaster( verInfo.TableName );
					string jsonstr = GetMasterDataJSONString( verInfo );
					APIRequestResult requestResult = new APIRequestResult();
					requestResult.SetSuccessForLocal();
					requestResult.SetResponseForLocal( requestId, jsonstr );
					// Feeds a success result carrying the cached JSON to this access ID, as if the
					// server had answered. The outer loop then takes the next entry.
					APIAccessOnline.UpdateResult( accessId, requestResult );
				}
				else 
				{
					// 何もせずに終了します.
				}
			}
			else
			{
				// Get通信開始.
				APIAccessParameter param = null;
				APIRequest.REQUEST_ID requestId = APIAccessId.GetRequestIdForMaster( verInfo.TableName );
				if ( APIRequest.IsManagedMasterRequest( requestId ) )
				{
					// 管理型マスターはバージョンをパラメータに付与.
					param = new APIAccessParameter();
					// Sends the locally cached version of this table, or 0 if it isn't cached.
					param.m_version = GetMasterDataVersion( verInfo );
				}

				APIAgent.Instance.Access( accessId, client, strSuccessCB, strErrorCB, param, false, false );
				// Leaves both loops and returns false while one request is outstanding.
				break;
			}
		}
	
		return false;
	}

	/// <summary>
	/// Drains the same queue without any network access or progress updates, and without storing
	/// the overall version. Each call handles one usable entry and returns false, or returns true
	/// once the queue is empty.
	/// </summary>
	public static bool ReadMasterDataSingle()
	{
		UserTemporary userTemporary = masterDataManager.Instance.userTemporary;
		MasterDataVersionInfo verInfo = null;
		while(true)
		{
			int accessId = -1;

			// アクセスIDが有効なデータを拾うまでループ.
			while ( ( verInfo = userTemporary.PopMasterDataVersionInfo() ) != null )
			{
				int _accessId = APIAccessId.GetAccessIdForMaster( verInfo.TableName );
				if ( _accessId > 0 )
				{
					accessId = _accessId;
					break;
				}
			}

			if ( accessId < 0 )
			{
				userTemporary.ClearMasterDataVersionError();
				masterDataManager.Instance.userTemporary.ClearMasterDataVersionError();//クリア
				
				SetMasterDataLoaded( true );
				return true;
			}

			// リクエストやレスポンスを本サーバーと同様に生成して疑似的に処理する
			if ( !IsMasterDataLoaded() ) // マスター読み込みが未完了の場合に限ります
			{
				// version 一致しているのでローカルDataから通信開始(成功通知)
				APIRequest.REQUEST_ID requestId = APIAccessId.GetRequestIdForMaster( verInfo.TableName );
				string jsonstr = GetMasterDataJSONString( verInfo );
				APIRequestResult requestResult = new APIRequestResult();
				requestResult.SetSuccessForLocal();
				requestResult.SetResponseForLocal( requestId, jsonstr );
				APIAccessOnline.UpdateResult( accessId, requestResult );
			}
			else 
			{
				// 何もせずに終了します.
			}
			// Stops after a single entry, so the caller repeats the call to work through the
			// queue.
			break;

		}//end while

		return false;
	}

	

	// アセットバンドル関係.

	public static bool IsAssetBundleVersionInfoValid()
	{
		return ( s_nVerAssetBundle >= 0 );
	}

	public static bool CheckAssetBundleVersionUpdated( int ver )
	{
		return ( s_nVerAssetBundle != ver );
	}

	public static void InvalidateAssetBundleVersion()
	{
		s_nVerAssetBundle = -1;
	}

	/// <summary>
	/// Unlike UpdateMasterDataVersion, there is no forward-only check: any ver, lower ones
	/// included, is stored and saved.
	/// </summary>
	public static bool UpdateAssetBundleVersion( int ver )
	{
		s_nVerAssetBundle = ver;
		SaveToAssetManager( s_strAssetFileForVersion, s_nVerAssetBundle.ToString() );

		return true;
	}

	/// <summary>
	/// Mirrors CheckMasterDataVersionInfoUpdated: an unknown file counts as updated, otherwise the
	/// stored VersionNo is compared by the entry itself.
	/// </summary>
	public static bool CheckAssetBundleVersionInfoUpdated( AssetBundleVersionInfo info )
	{
		if ( !s_oDictAssetBundleInfo.ContainsKey( info.FileName ) )
		{
			return true;
		}
		AssetBundleVersionInfo data = s_oDictAssetBundleInfo[info.FileName];
		return data.CheckVersionUpdated( info.VersionNo );
	}

	/// <summary>
	/// Replaces the entry, then rewrites both the count and data files from the whole dictionary,
	/// so every call costs a full rewrite. Entries are written in dictionary enumeration order.
	/// </summary>
	public static bool UpdateAssetBundleInfoVersion( AssetBundleVersionInfo info )
	{
		if ( s_oDictAssetBundleInfo.ContainsKey( info.FileName ) )
		{
			s_oDictAssetBundleInfo.Remove( info.FileName );
		}
		s_oDictAssetBundleInfo.Add( info.FileName, info );

		string strDataString = string.Empty;
		int number = s_oDictAssetBundleInfo.Count;
		foreach( KeyValuePair<string, AssetBundleVersionInfo> pair in s_oDictAssetBundleInfo )
		{
			strDataString += pair.Value.GetDataString() + SaveDataMgr.s_cSepObj;
		}
		if ( strDataString.Length > 0 )
		{
			// Removes exactly one trailing character, which matches a one-character separator.
			strDataString = strDataString.Substring( 0, strDataString.Length - 1 );
		}

		SaveToAssetManager( s_strAssetFileForNum, number.ToString() );
		SaveToAssetManager( s_strAssetFileForData, strDataString );

		return true;
	}

	/// <summary>
	/// Returns null when the file is missing, the read yields null, or an IsolatedStorage or IO
	/// exception occurs; callers treat null as nothing loaded. Other exceptions propagate, and the
	/// finally block closes the stream in both cases.
	/// </summary>
	private static string LoadFromAssetManager( string fileName )
	{
		string path = AssetManager.SavPath() + "/" + fileName;

		string val = null;
		FileStream file = null;
		try
		{
			// 存在を確認.
			if ( File.Exists( path ) )
			{
				file = new FileStream( path, FileMode.Open );
				byte[] bin = AssetManager.LoadAllBytes( file );
				if ( bin != null )
				{
					val = Encoding.UTF8.GetString( bin );
				}
			}
		}
		catch ( System.IO.IsolatedStorage.IsolatedStorageException )
		{
			// キャッチはしたけれども何もしない
		}
		catch ( System.IO.IOException )
		{
			// キャッチはしたけれども何もしない
		}
		finally
		{
			if ( file != null )
			{
				file.Close();
			}
		}
		return val;
	}

	private static void SaveToAssetManager( string fileName, string strVal )
	{
		string path = AssetManager.SavPath() + "/" + fileName;
		byte[] bin = Encoding.UTF8.GetBytes( strVal );
		// Nothing here catches write errors, so any exception from SaveWrite reaches the Update
		// method that called this.
		AssetManager.SaveWrite( path, bin );
	}




}

/// <summary>
/// Holds at most one pending string and one pending byte array. Stash overwrites the held value.
/// Pop and PopByte return it and clear it, so a second Pop returns null.
/// </summary>
public class APISocketSendStash {
	private string send;
	private byte[] sendByte;

	public APISocketSendStash() {}
	public void Stash( string _send ) {
		send = _send;
	}
	public void Stash( byte[] _sendByte ) {
		sendByte = _sendByte;
	}
	public string Pop() {
		string p = send;
		send = null;
		return p;
	}
	public byte[] PopByte() {
		byte[] p = sendByte;
		sendByte = null;
		return p;
	}
}//END class APISocketSendStash

public class APISocketCallBack {
	private APISocket.APISocketCallbackComplete m_callback;
	private APISocket.APISocketCallbackClose m_callback_close;
	private APISocket.APISocketCallbackError m_callback_error;

	/// <summary>
	/// Each constructor sets only one of the close and error callbacks. The other stays null, so
	/// its Call method does nothing.
	/// </summary>
	public APISocketCallBack( APISocket.APISocketCallbackComplete callback, APISocket.APISocketCallbackClose callback_close ) {
		m_callback = callback;
		m_callback_close = callback_close;
	}
	public APISocketCallBack( APISocket.APISocketCallbackComplete callback, APISocket.APISocketCallbackError callback_error ) {
		m_callback = callback;
		m_callback_error = callback_error;
	}
	/// <summary>
	/// obj defaults to null when the completion callback is invoked without a result.
	/// </summary>
	public void CallBack( object obj = null ) {
		m_callback( obj );
	}
	public void CallBackClose() {
		if ( m_callback_close != null ) {
			m_callback_close();
		}
	}
	public void CallBackError( APISocketError error ) {
		if ( m_callback_error != null ) {
			m_callback_error( error );
		}
	}
}//END class APISocketCallBack
