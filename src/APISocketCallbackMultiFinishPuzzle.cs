/*
 * Signals the end of a puzzle phase and reads back a sync status with per-user attack values. The
 * request carries only the common fields. The callback stores syncStatus as a SYNC_STATUS and,
 * when attackInfo holds an attackList field, builds a list of userId and attack pairs from it.
 */
using UnityEngine;

public class APISocketParameterMultiFinishPuzzle : APISocketParameterBase
{
    private const string KEY_USER_ID = "userId";

    public int userId;

	public APISocketParameterMultiFinishPuzzle()
    {
    }

    public override void SetRequest(APISocketMessage message)
	{
        APISocketMultiCommon.SetCommon(message);
	}
}

public class APISocketCallbackMultiFinishPuzzle : APISocketCallbackBase
{ 
    private const string KEY_STATUS = "syncStatus";
    private const string KEY_INFO = "attackInfo";

    /// <summary>
    /// Starts as NOT_YET and stays so until a response sets it.
    /// </summary>
    public APISocketMultiCommon.SYNC_STATUS status;
    public APISocketCallbackMultiFinishPuzzleAttack attackInfo;

    public APISocketCallbackMultiFinishPuzzle()
    {
        status = APISocketMultiCommon.SYNC_STATUS.NOT_YET;
        attackInfo = new APISocketCallbackMultiFinishPuzzleAttack();
    }

	public void DumpLog()
	{
    }

	public override void GetResponse(JSONObject json)
    {
        APISocketMultiCommon.GetResponse(json);

        // The raw int is cast straight into the enum, so a value outside its members is kept as
        // is.
        status = (APISocketMultiCommon.SYNC_STATUS)json.GetInt(KEY_STATUS);

        JSONObject jsonAttackInfo = json.GetJSONObject(KEY_INFO);

        // Without an attackList field, the attackInfo from the constructor or an earlier response
        // is kept, not cleared.
        if (jsonAttackInfo != null && jsonAttackInfo.HasField("attackList"))
        {
            attackInfo = new APISocketCallbackMultiFinishPuzzleAttack(jsonAttackInfo);
        }
	}
}

public class APISocketCallbackMultiFinishPuzzleAttack
{
    public System.Collections.Generic.List<APISocketCallbackMultiFinishPuzzleAttackList> attackList;

    public APISocketCallbackMultiFinishPuzzleAttack()
    {
        attackList = new System.Collections.Generic.List<APISocketCallbackMultiFinishPuzzleAttackList>();
    }

    public APISocketCallbackMultiFinishPuzzleAttack(JSONObject json)
    {
        attackList = new System.Collections.Generic.List<APISocketCallbackMultiFinishPuzzleAttackList>();

        JSONObject jsonList = json.GetJSONObject("attackList");

        // Elements are added only when the list passes IsProperArray for userId; otherwise the
        // list stays empty.
        if (jsonList != null && jsonList.IsProperArray("userId"))
        {
            for (int i = 0; i < jsonList.Count; ++i)
            {
                attackList.Add(new APISocketCallbackMultiFinishPuzzleAttackList(jsonList[i]));
            }
        }
    }

    public void DumpLog()
    {
        Debug.Log("## APISocketCallbackMultiFinishPuzzleAttack");
        Debug.Log("# attackList num = " + attackList.Count);
        for (int i = 0; i < attackList.Count; ++i)
        {
            attackList[i].DumpLog(i);
        }
    }
}

public class APISocketCallbackMultiFinishPuzzleAttackList
{
    public int userId;
    public int attack;

    public APISocketCallbackMultiFinishPuzzleAttackList(JSONObject json)
    {
        userId = json.GetInt("userId");
        attack = json.GetInt("attack");
    }

    public void DumpLog(int id)
    {
        Debug.Log("## APISocketCallbackMultiFinishPuzzleAttackList[" + id + "]");
        Debug.Log("# userId = " + userId);
        Debug.Log("# attack = " + attack);
    }
}
