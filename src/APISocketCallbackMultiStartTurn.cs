/*
 * Starts a multiplayer turn by sending player, damage and enemy state, and reads back the turn
 * state the server returns. On the request side, the outer parameter writes the common fields and
 * one turnStartInfo object. That object writes the user array, wraps each APISocketMultiDamage in
 * a damage parameter for damageList, and writes the enemyInfo array of index and turn pairs. On
 * the response side, the callback casts syncStatus, rebuilds turnStartInfo into players, enemies
 * and battleLife, and reads activeUserIds.
 */
using UnityEngine;

public class APISocketParameterMultiStartTurn : APISocketParameterBase
{
    private const string KEY_USER_ID = "userId";
    private const string KEY_TURN = "turnStartInfo";

    public int userId;
    public APISocketParameterMultiStartTurnInfo info;

	public APISocketParameterMultiStartTurn()
    {
    }

	public override void SetRequest(APISocketMessage message)
	{
        APISocketMultiCommon.SetCommon(message);
        // info must be set before this call; the constructor leaves it null.
        message.AddMessageParam(KEY_TURN, info);
	}
}

public class APISocketParameterMultiStartTurnInfo : APISocketParameterBase
{ 
    private const string KEY_PLAYER = "user";
    private const string KEY_DAMAGE = "damageList";
    private const string KEY_ENEMY = "enemyInfo";

    /// <summary>
    /// players, damages and enemys must all be set before SetRequest; players and enemys are passed
    /// as they are, while damages are wrapped first.
    /// </summary>
    public APISocketParameterMultiStartTurnInfoPlayer[] players;
	public APISocketMultiDamage[] damages;
    public APISocketParameterMultiStartTurnInfoEnemy[] enemys;

    public APISocketParameterMultiStartTurnInfo()
    {
    }

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam(KEY_PLAYER, players);
        // A new wrapper array of the same length is built so each damage is written through its
        // own SetRequest in the same order; damages must be non-null, and an empty array gives an
        // empty damageList.
        APISocketParameterMultiStartTurnInfoDamage[] param_types = new APISocketParameterMultiStartTurnInfoDamage[damages.Length];
        for (int i = 0; i < param_types.Length; i++)
        {
            param_types[i] = new APISocketParameterMultiStartTurnInfoDamage(damages[i]);
        }
        message.AddMessageParam(KEY_DAMAGE, param_types);
        message.AddMessageParam(KEY_ENEMY, enemys);
    }
}

public class APISocketParameterMultiStartTurnInfoPlayer : APISocketParameterBase
{
    private const string KEY_HP = "hp";

    //required 
    private const string KEY_USER_ID = "userId";

    //option
    private const string KEY_DEAD_FLAG = "deadFlg";

    public int hp;
    public int userId;
    public bool deadFlg;

    public APISocketParameterMultiStartTurnInfoPlayer()
    {
    }

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam(KEY_HP, hp);
        message.AddMessageParam(KEY_USER_ID, userId);

        // The flag goes out as 1 or 0; the response side treats only 1 as dead.
        message.AddMessageParam(KEY_DEAD_FLAG, deadFlg ? 1 : 0);
    }
}

public class APISocketParameterMultiStartTurnInfoDamage : APISocketParameterBase
{
	private APISocketMultiDamage damage;
	
	/// <summary>
	/// Delegates writing to the damage it was given.
	/// </summary>
	public APISocketParameterMultiStartTurnInfoDamage(APISocketMultiDamage _damage)
	{
		this.damage = _damage;
	}
    
	public override void SetRequest(APISocketMessage message)
	{
		damage.SetRequest(message);
	}
}

public class APISocketParameterMultiStartTurnInfoEnemy : APISocketParameterBase
{
    private const string KEY_INDEX = "enemyIndex";
    private const string KEY_TURN = "turn";

    public int index;
    public int turn;

    public APISocketParameterMultiStartTurnInfoEnemy()
    {
    }

	public override void SetRequest(APISocketMessage message)
	{
        message.AddMessageParam(KEY_INDEX, index);
        message.AddMessageParam(KEY_TURN, turn);
	}
}

public class APISocketCallbackMultiStartTurn : APISocketCallbackBase
{
    private const string KEY_STATUS = "syncStatus";
    private const string KEY_TURN= "turnStartInfo";
	
    public APISocketMultiCommon.SYNC_STATUS status;
    public APISocketCallbackMultiStartTurnInfo info;
	public int[] activeUserIds;

	public APISocketCallbackMultiStartTurn()
    {
        // status starts as NOT_YET and info as empty, so a reader before any response sees no
        // players or enemies.
        status = APISocketMultiCommon.SYNC_STATUS.NOT_YET;
        info = new APISocketCallbackMultiStartTurnInfo();
	}

	public void DumpLog()
    {
	}

	public override void GetResponse(JSONObject json)
    {
        APISocketMultiCommon.GetResponse(json);

        status = (APISocketMultiCommon.SYNC_STATUS)json.GetInt(KEY_STATUS);

        JSONObject jsonTurn = json.GetJSONObject(KEY_TURN);

        // turnStartInfo is parsed only when it has an enemyInfo field; otherwise info is reset to
        // the empty default with battleLife 0.
        if (jsonTurn != null && jsonTurn.HasField( "enemyInfo" ))
        {
            info = new APISocketCallbackMultiStartTurnInfo(jsonTurn);
        }
        else
        {
            info = new APISocketCallbackMultiStartTurnInfo();
        }

		// activeUserIds is taken straight from GetIntArray and is null before the first response,
		// since the constructor does not set it.
		activeUserIds = json.GetIntArray( "activeUserIds" );
	}
}

public class APISocketCallbackMultiStartTurnInfo
{
	public const string KEY_PLAYER = "user";
	public const string KEY_ENEMY = "enemyInfo";
	
	public APISocketCallbackMultiStartTurnInfoPlayer[] players;
    public APISocketCallbackMultiStartTurnInfoEnemy[] enemys;

    public int battleLife;

    public APISocketCallbackMultiStartTurnInfo()
    {
        players = new APISocketCallbackMultiStartTurnInfoPlayer[0];
        enemys = new APISocketCallbackMultiStartTurnInfoEnemy[0];
        battleLife = 0;
	}

	/// <summary>
	/// Players need an array that passes IsProperArray for userId, and enemies one that passes it
	/// for hp; a failure on either side gives an empty array for that side only. battleLife is read
	/// without a presence check.
	/// </summary>
	public APISocketCallbackMultiStartTurnInfo(JSONObject json)
	{
		JSONObject jsonPlayer = json.GetJSONObject( KEY_PLAYER );

		if (jsonPlayer != null && jsonPlayer.IsProperArray( "userId" ))
		{
			int length = jsonPlayer.Count;

			players = new APISocketCallbackMultiStartTurnInfoPlayer[length];

			for (int i = 0; i < length; ++i)
			{
				players[i] = new APISocketCallbackMultiStartTurnInfoPlayer( jsonPlayer[i] );
			}
		}
		else
		{
			players = new APISocketCallbackMultiStartTurnInfoPlayer[0];
		}

		JSONObject jsonEnemy = json.GetJSONObject( KEY_ENEMY );

		if (jsonEnemy != null && jsonEnemy.IsProperArray( "hp" ))
		{
			int length = jsonEnemy.Count;

            enemys = new APISocketCallbackMultiStartTurnInfoEnemy[length];

			for (int i = 0; i < length; ++i)
			{
                enemys[i] = new APISocketCallbackMultiStartTurnInfoEnemy(jsonEnemy[i]);
            }
		}
		else
		{
            enemys = new APISocketCallbackMultiStartTurnInfoEnemy[0];
        }

        battleLife = json.GetInt("battleLife");
    }

    public void DumpLog()
    {
        Debug.Log("## APISocketCallbackMultiStartTurnInfo");
        Debug.Log("# players num = " + players.Length);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].DumpLog(i);
        }
        Debug.Log("# enemys num = " + enemys.Length);
        for (int i = 0; i < enemys.Length; ++i)
        {
            enemys[i].DumpLog(i);
        }
        Debug.Log("# battleLife = " + battleLife);
    }
}

public class APISocketCallbackMultiStartTurnInfoPlayer
{
    public const string KEY_USER_ID = "userId";
    public const string KEY_HP = "hp";

    //option
    private const string KEY_DEAD_FLAG = "deadFlg";

    public int userId;
    public int hp;
    public bool deadFlg;

    public APISocketCallbackMultiStartTurnInfoPlayer()
    {
        userId = 0;
        hp = 0;
        deadFlg = false;
    }

    public APISocketCallbackMultiStartTurnInfoPlayer(JSONObject json)
    {
        userId = json.GetInt(KEY_USER_ID);
        hp = json.GetInt(KEY_HP);
        // Only exactly 1 sets deadFlg, so 0 or 2 both give false; this matches the 1 or 0 the
        // request side sends.
        deadFlg = json.GetInt(KEY_DEAD_FLAG) == 1 ? true : false;
    }

    public void DumpLog(int id)
    {
        Debug.Log("## APISocketCallbackMultiStartTurnInfoPlayer[" + id + "]");
        Debug.Log("# userId = " + userId);
        Debug.Log("# hp = " + hp);
        Debug.Log("# deadFlg = " + deadFlg);
    }
}
