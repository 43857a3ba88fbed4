/*
 * Reports a dead player: the request carries only the common fields, and the response yields a
 * userId read from the top level of the message after the common step.
 */
using UnityEngine;

public class APISocketParameterDeadPlayer : APISocketParameterBase
{
	public APISocketParameterDeadPlayer()
    {
    }

	public override void SetRequest(APISocketMessage message)
	{
        APISocketMultiCommon.SetCommon(message);
	}
}

public class APISocketCallbackMultiDeadPlayer : APISocketCallbackBase
{
	public int userId;

	public APISocketCallbackMultiDeadPlayer()
    {
		userId = 0;
	}

	public void DumpLog()
	{
		Debug.Log( "## APISocketCallbackMultiDeadPlayer" );
		Debug.Log( "# userId = " + userId );
	}

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

		userId = json.GetInt("userId");
	}
}
