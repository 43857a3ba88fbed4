/*
 * Marks a player ready with its current hp and reads back the sync status and each ready user's id
 * and hp. The request writes the common fields plus hp. The callback casts syncStatus into
 * SYNC_STATUS and rebuilds userList on every response.
 */
using UnityEngine;

public class APISocketParameterMultiReady : APISocketParameterBase
{
    private const string KEY_USER_ID = "useId";
    public int userId;
    public int hp;

	public APISocketParameterMultiReady()
    {
    }

    public override void SetRequest(APISocketMessage message)
	{
        APISocketMultiCommon.SetCommon(message);
		message.AddMessageParam( "hp", hp );
	}
}

public class APISocketCallbackMultiReady : APISocketCallbackBase
{
 
	private const string KEY_STATUS = "syncStatus";

	public APISocketMultiCommon.SYNC_STATUS status;
    public System.Collections.Generic.List<APISocketCallbackMultiReadyUserList> userList;

    public APISocketCallbackMultiReady()
    {
        status = APISocketMultiCommon.SYNC_STATUS.NOT_YET;
        userList = new System.Collections.Generic.List<APISocketCallbackMultiReadyUserList>();
    }


	public void DumpLog()
	{

    }

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

        status = (APISocketMultiCommon.SYNC_STATUS)json.GetInt(KEY_STATUS);
        // userList is replaced, not appended to, so entries never carry over from a previous
        // response; a missing or improper userList array leaves it empty.
        userList = new System.Collections.Generic.List<APISocketCallbackMultiReadyUserList>();

        JSONObject jsonUserList = json.GetJSONObject("userList");

        if (jsonUserList != null && jsonUserList.IsProperArray("userId"))
        {
            for (int i = 0; i < jsonUserList.Count; ++i)
            {
                userList.Add(new APISocketCallbackMultiReadyUserList(jsonUserList[i]));
            }
        }
	}
}

public class APISocketCallbackMultiReadyUserList : APISocketCallbackBase
{
    public int userId;
    public int hp;

    public APISocketCallbackMultiReadyUserList()
    {
        userId = 0;
        hp = 0;
	}

    /// <summary>
    /// Reads one array element; the parameterless constructor gives zeros for an entry made without
    /// JSON.
    /// </summary>
    public APISocketCallbackMultiReadyUserList(JSONObject json)
    {
        userId = json.GetInt("userId");
        hp = json.GetInt("hp");
    }

    public void DumpLog( int id )
	{
        Debug.Log("## APISocketCallbackMultiReadyUserList[" + id + "]");
        Debug.Log("# userId = " + userId);
        Debug.Log("# hp = " + hp);
	}
}
