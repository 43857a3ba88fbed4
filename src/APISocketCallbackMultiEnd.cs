/*
 * Ends a multiplayer session; each direction only runs the shared common write or read, and
 * neither class holds state of its own.
 */
using UnityEngine;

public class APISocketParameterMultiEnd : APISocketParameterBase
{
	public APISocketParameterMultiEnd()
    {
	}

	public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message);
	}
}

public class APISocketCallbackMultiEnd : APISocketCallbackBase
{
	public APISocketCallbackMultiEnd()
    {
	}

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);
	}

	public void DumpLog()
	{
		Debug.Log( "# APISocketCallbackMultiEnd" );
    }
}
