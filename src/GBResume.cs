/*
 * Saves and restores resume data for a quest. Save gathers the next game mode, a new GameManager
 * built from the current one, the user temporary data, APIAgent's start id and an optional battle
 * struct. It serializes them with BinaryFormatter and stores the bytes in one row, resumeId 1, of
 * a local table. Load deserializes that row and deletes it if deserialization fails.
 * ExistsResumeData adds a start-id check, and Clear deletes the row. InitTable must create the
 * table before the other methods run.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class GBResume
{
    public const bool RESUME_ENABLE = true;

    #region Inner Class
	/// <summary>
	/// BinaryFormatter requires this attribute. Every field type must also be serializable, or
	/// Serialize throws.
	/// </summary>
	[System.Serializable]
    public class ResumeData
    {
        public GameManager._GAME_MODE  nextGameMode;
        public GameManager             gameManager;
        public UserTemporary           userTemporary;
        public int                     startId;
        public GameBattle2.ResumeStruct     gbResumeStructs;
    }
    #endregion
    
    #region テーブル管理
    private const string TABLE_NAME = "quest_resume_data_t";
    // （初期化）テーブルを初期化する
    public static void InitTable()
    {
        SqlMgr.CreateTable(TABLE_NAME, SqlMgr.TableDefine(TABLE_NAME));
    }

    // テーブルをIDと共にインサートする
    static private void InsertResumeRow( byte[] serialiedObj)
    {
        var data = new System.Collections.Generic.Dictionary<string, object>();

        // The key is always 1 and the insert replaces, so only one resume record ever exists and
        // each Save overwrites it.
        data["resumeId"]    = 1;
        data["resumeData"]  = serialiedObj;

        NpLocalDbController.insert(TABLE_NAME, data, NpLocalDbController.INSERT_REPLACE );
    }

    // テーブルからデータを取得する
    static private byte[] SelectResumeRow()
    {
        System.Collections.Generic.Dictionary<string, object> saveData = NpLocalDbController.selectRow(TABLE_NAME, new System.Collections.Generic.List<string>{"*"});
        if(saveData == null)
        {
            return null;
        }
        
        if( saveData.ContainsKey("resumeData") == false ){
            return null;
        }

        // The stored value's type name is compared as a string. Any type other than a byte array
        // returns null.
        if( saveData["resumeData"].GetType().ToString() != "System.Byte[]" ){
            return null;
        }
        
        return (byte[])saveData["resumeData"];
    }

    // テーブルから削除する
    static private void DeleteResumeRow()
    {
        var data = new System.Collections.Generic.Dictionary<string, object>();
        data["resumeId"]    = 1;

        // Deletes by the same fixed key, 1.
        NpLocalDbController.delete(TABLE_NAME, data);
    }
    #endregion
    
    
    #region 関数
    /**
        @brief  再開用のデータを保存する
        @param  gameMode    次に遷移すべきゲームモード
    
        保存する情報はGameManager, UserTemporary, GameBattle2（必要時）のインスタンス
    */
    public static void Save( GameManager._GAME_MODE gameMode = GameManager._GAME_MODE._GAME_MODE_NONE )
    {
        // This overload stores no battle struct.
        Save( null, gameMode );
    }
    public static void Save( GameBattle2.ResumeStruct gbResumeData = null, GameManager._GAME_MODE gameMode = GameManager._GAME_MODE._GAME_MODE_NONE )
    {
        _save( new ResumeData()
        {
            nextGameMode = gameMode,
            gameManager = new GameManager( GameManager.instance ),
            userTemporary = masterDataManager.Instance.userTemporary,
            startId = APIAgent.Instance.StartId,
            gbResumeStructs = gbResumeData
        });
    }
    
    static private void _save( ResumeData data)
    {
        byte[] outResult = null;
        using (MemoryStream memStream = new MemoryStream ())
        {
        BinaryFormatter binFormatter = new BinaryFormatter ();
            binFormatter.Serialize (memStream, data);
            outResult = memStream.ToArray ();
        }

        if( outResult != null )
        {
            // データをテーブルにインサートする
            GBResume.InsertResumeRow( outResult );
            
        }
    }

    /**
        @brief  再開用のデータを読み込む
        @return 再開用データ
    */
    public static ResumeData Load()
    {
    	byte[] inputData = null;


		inputData = GBResume.SelectResumeRow();


        if( inputData == null )
        {
            return null;
        }
        
        ResumeData retResumeData = null;
        using (MemoryStream memStream2 = new MemoryStream(inputData))
        {
            try
            {
                BinaryFormatter  binFormatter2 = new BinaryFormatter ();
                // A wrong type or corrupt bytes throw here, and the catch handles both.
                retResumeData  = (ResumeData)binFormatter2.Deserialize (memStream2);
            }
            catch(System.Exception e)
            {
                Debug.LogError(e);
                // Deleting the row means the next Load returns null instead of failing again.
                Clear();//こういうデータがあるのはおかしいので消しておく
                return null;
            }

        }
        return retResumeData;
    }

    /**
        @brief  存在するかのチェック( サインアウトでエラーダイアログが消えた場合の検知に使用 )
        @return 存在するかどうか
    */
    public static bool ExistsResumeData()
    {
        // Load can delete a row it cannot read, so this check can change the table.
        ResumeData resumeData = Load();
        if( resumeData == null )
            return false;
        
        // Requires a positive current start id. The stored id is compared only when it is
        // positive. Example: stored 0 with current 5 returns true; stored 3 with current 5 returns
        // false.
        if( APIAgent.Instance.StartId <= 0 )
            return false;
        
        if( resumeData.startId > 0 && resumeData.startId != APIAgent.Instance.StartId )
            return false;
        
        return true;
    }
    
    /**
        @brief  再開用のデータを削除する
    */
    public static void Clear()
    {
    	GBResume.DeleteResumeRow();
    }
    #endregion
}
