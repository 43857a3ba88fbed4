/*
 * Returns a player to the room: the request carries only the common fields, and the callback reads
 * the userId and whether this was a reconnection.
 */
using UnityEngine;

public class APISocketParameterMultiReturnRoom : APISocketParameterBase
{
    public APISocketParameterMultiReturnRoom()
    {
    }

    public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message);
    }
}

public class APISocketCallbackMultiReturnRoom : APISocketCallbackBase
{
    private const string KEY_USER_ID = "userId";

	public int userId;
	public bool isReconnected;

	public APISocketCallbackMultiReturnRoom()
    {
		userId = 0;
		isReconnected = false;
	}

	public void DumpLog()
	{
    }

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

		userId = json.GetInt(KEY_USER_ID);
		// Any positive value counts as reconnected, so 2 gives true; 0 or a negative gives false.
		isReconnected = (json.GetInt( "isReconnected" ) > 0) ? true : false;
	}
}
