/*
 * Sends the outcome of a multiplayer dungeon and reads back the full result. The request carries
 * the common fields, the clear value, the collected monster ids and the chain count. The callback
 * turns worldResultInfo into a DungeonResultData through response_WORLD_END_DUNGEON. It turns
 * multiPlayInfo into reward groups for the MVP, first-clear and no-continue-clear cases, plus the
 * active user list, an optional level-up message and a continue count. Nested objects fall back to
 * empty defaults, so reward holders and user arrays are non-null.
 */
using UnityEngine;

public class APISocketParameterMultiResult : APISocketParameterBase
{
    private const string KEY_CLEAR = "clear";
    private const string KEY_COLLECT = "collectionMonsterList";

    public int clear;
    public int[] collectionMonsterList;
    public int chain;

	public APISocketParameterMultiResult()
    {
    }

	public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message); 
		message.AddMessageParam( KEY_CLEAR, clear );
        message.AddMessageParam(KEY_COLLECT, collectionMonsterList);
		message.AddMessageParam( "chain", chain );
    }
}

public class APISocketCallbackMultiResult : APISocketCallbackBase
{
	public APISocketMultiCommon.SYNC_STATUS status;

	public DungeonResultData result;

    public APISocketCallbackMultiResultMulti multi;


	public APISocketCallbackMultiResult()
    {
        result = new DungeonResultData();
        multi = new APISocketCallbackMultiResultMulti();
	}

	public void DumpLog()
	{
    }

	public override void GetResponse(JSONObject json)
    {
		status = (APISocketMultiCommon.SYNC_STATUS)json.GetInt("syncStatus");

        // 結果情報
        JSONObject jsonWorldResult = json.GetJSONObject("worldResultInfo");

        // The dungeon result is built only when worldResultInfo exists and the top-level message
        // has a clearType field; in any other case result becomes an empty DungeonResultData.
        if (jsonWorldResult != null && json.HasField( "clearType" ))
        {
            response_WORLD_END_DUNGEON resDungeonEnd = new response_WORLD_END_DUNGEON(jsonWorldResult);
            result = resDungeonEnd.CreateDungeonResultData();
        }
        else
        {
            result = new DungeonResultData();
        }

        // マルチ情報
        JSONObject multiPlayInfo = json.GetJSONObject("multiPlayInfo");

        // multi is replaced only when activeUserList is present; otherwise the holder from the
        // constructor or an earlier response stays.
        if (multiPlayInfo != null && multiPlayInfo.HasField("activeUserList"))
        {
            multi = new APISocketCallbackMultiResultMulti(multiPlayInfo);
        }

	}
}

public class APISocketCallbackMultiResultMulti
{
    public int mvpUserId;
    public APISocketCallbackMultiResultMultiReward mvp;

    public int firstClearUserId;
    public APISocketCallbackMultiResultMultiReward firstClear;

    public APISocketCallbackMultiResultMultiReward noContinueClear;

	public APISocketCallbackMultiResultMultiUser[] users;

	public string dungeonLevelUpMessage;
    public int continueCount;

	public APISocketCallbackMultiResultMulti()
    {
		mvp = new APISocketCallbackMultiResultMultiReward();
		firstClear = new APISocketCallbackMultiResultMultiReward();
        noContinueClear = new APISocketCallbackMultiResultMultiReward();
		users = new APISocketCallbackMultiResultMultiUser[0];
	}

	/// <summary>
	/// Each section is optional. A missing object, or one without rewardList, gives an empty reward
	/// holder and a user id of 0, so 0 stands for no MVP or no first-clear user.
	/// </summary>
	public APISocketCallbackMultiResultMulti(JSONObject json)
	{
		JSONObject jsonMvpUser = json.GetJSONObject( "mvpUser" );

        if (jsonMvpUser != null && jsonMvpUser.HasField("rewardList"))
        {
			mvp = new APISocketCallbackMultiResultMultiReward( jsonMvpUser.GetJSONObject( "rewardList" ) );
			mvpUserId = jsonMvpUser.GetInt( "userId" );
		}
		else
		{
			mvp = new APISocketCallbackMultiResultMultiReward();
			mvpUserId = 0;
		}


		JSONObject jsonFirstClearUser = json.GetJSONObject( "firstClearUser" );

		if (jsonFirstClearUser != null && jsonFirstClearUser.HasField( "rewardList" ))
		{
			firstClear = new APISocketCallbackMultiResultMultiReward( jsonFirstClearUser.GetJSONObject( "rewardList" ) );
			firstClearUserId = jsonFirstClearUser.GetInt( "userId" );
		}
		else
		{
			firstClear = new APISocketCallbackMultiResultMultiReward();
			firstClearUserId = 0;
		}

        // The no-continue-clear section has no user id, only rewards.
        JSONObject jsonNoContinueClearUser = json.GetJSONObject("noContinueClear");

        if (jsonNoContinueClearUser != null && jsonNoContinueClearUser.HasField("rewardList"))
        {
            noContinueClear = new APISocketCallbackMultiResultMultiReward( jsonNoContinueClearUser.GetJSONObject("rewardList"));
        }
        else
        {
            noContinueClear = new APISocketCallbackMultiResultMultiReward();
        }
		JSONObject jsonUsers = json.GetJSONObject( "activeUserList" );

		if (jsonUsers != null && jsonUsers.IsProperArray( "userId" ))
		{
			int count = jsonUsers.Count;

			users = new APISocketCallbackMultiResultMultiUser[count];

			for (int i = 0; i < count; ++i)
			{
				users[i] = new APISocketCallbackMultiResultMultiUser( jsonUsers[i] );
			}
		}
		else
		{
			users = new APISocketCallbackMultiResultMultiUser[0];
		}


		// A missing dungeonLevelUpMessage gives null rather than an empty string, so callers must
		// check for null; a missing continueCount gives 0.
		if (json.HasField( "dungeonLevelUpMessage" ))
		{
			dungeonLevelUpMessage = json.GetString( "dungeonLevelUpMessage" );
		}
		else 
		{
			dungeonLevelUpMessage = null;
		}
        if (json.HasField("continueCount")) 
        {
            continueCount = json.GetInt("continueCount");
        }
        else
        {
            continueCount = 0;
        }

	}

	/// <summary>
	/// Expects the reward holders and the users array to be non-null, which both constructors
	/// ensure.
	/// </summary>
	public void DumpLog()
	{
		Debug.Log( "## APISocketCallbackMultiResultMulti" );
		Debug.Log( "mvp user id = " + mvpUserId );
		Debug.Log( "mvp" );
		mvp.DumpLog( 0 );

		Debug.Log( "first clear user id = " + firstClearUserId );
		firstClear.DumpLog( 0 );

        Debug.Log("no continue clear");
        noContinueClear.DumpLog(0);

        Debug.Log("dungeon level up message = " + dungeonLevelUpMessage);
        Debug.Log("continue count = " + continueCount);

		Debug.Log( "users num = " + users.Length );
		for (int i = 0; i < users.Length; ++i)
		{
			users[i].DumpLog( i );
		}
	}
}

public class APISocketCallbackMultiResultMultiReward
{
	public AssetData[] rewards;

	public APISocketCallbackMultiResultMultiReward()
    {
		rewards = new AssetData[0];
    }

	/// <summary>
	/// Builds one AssetData per array element. The constructor takes category, then value, then
	/// count, while the JSON fields are read as count then value. For example {assetCategoryId:3,
	/// assetNum:5, assetValue:100} becomes AssetData((CATEGORY)3, 100, 5). A null or improper array
	/// gives an empty rewards array.
	/// </summary>
	public APISocketCallbackMultiResultMultiReward( JSONObject json )
    {
		if ( json != null && json.IsProperArray( "assetCategoryId" ) )
        {
			int length = json.Count;

			rewards = new AssetData[length];
			for ( int i = 0; i < length; ++i ){
			
			int categoryId = json [i].GetInt ( "assetCategoryId" );
			int num = json [i].GetInt ( "assetNum" );
			int value = json [i].GetInt ( "assetValue" );

			rewards[i] = new AssetData( (AssetData.CATEGORY)categoryId, value, num );
			}
		}
        else
        {
			rewards = new AssetData[0];
		}
	}

	public void DumpLog( int id )
    {
        Debug.Log("## APISocketCallbackMultiResultMultiReward[" + id + "]");
		Debug.Log( "# rewards num = " + rewards.Length );
		for (int i = 0; i < rewards.Length; ++i)
		{
			rewards[i].DumpLog();
		}
	}
}

public class APISocketCallbackMultiResultMultiUser
{
    /// <summary>
    /// Cast from the friendStatus integer: 0 is NONE, 1 is SEND_EXISTING and 2 is FRIEND; other
    /// values pass through the cast unchecked.
    /// </summary>
    public enum FRIEND_STATUS
    {
		NONE = 0,
		SEND_EXISTING,
		FRIEND
	}

	public int userId;
	public int dungeonLevel;
	public FRIEND_STATUS friendStatus;
	public string profileMessage;
	public int level;
	public int totalDamage;

	/// <summary>
	/// Reads one element of activeUserList field by field, with friendStatus cast from its integer.
	/// </summary>
	public APISocketCallbackMultiResultMultiUser( JSONObject json )
    {
		userId = json.GetInt( "userId" );
		dungeonLevel = json.GetInt( "dungeonLevel" );
		friendStatus = (FRIEND_STATUS)json.GetInt( "friendStatus" );
		profileMessage = json.GetString( "profileMessage" );
		level = json.GetInt( "level" );
		totalDamage = json.GetInt( "totalDamage" );
	}

	public void DumpLog( int id )
	{
        Debug.Log("## APISocketCallbackMultiResultMultiUser[" + id + "]");

		Debug.Log( "# userId = " + userId );
		Debug.Log( "# dungeonLevel = " + dungeonLevel );
		Debug.Log( "# friendStatus = " + friendStatus );
		Debug.Log( "# level = " + level );
		Debug.Log( "# totalDamage = " + totalDamage );
	}
}
