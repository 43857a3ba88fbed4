/*
 * Wraps one enemy-damage event. The parameter writes the damage payload, then the common fields
 * and request parameters. The callback rebuilds the payload from the echoed requestParams after
 * the common response step.
 */
using UnityEngine;

public class APISocketParameterMultiDamaged : APISocketParameterBase
{
    public APISocketMultiDamagedByEnemy damaged;
    
	public APISocketParameterMultiDamaged()
    {
    }

	public override void SetRequest(APISocketMessage message)
	{
		// The constructor leaves damaged null, so it must be assigned before this call.
		damaged.SetRequest(message);
		APISocketMultiCommon.SetCommon(message);
        APISocketMultiCommon.SetRequestParams(message);
	}
}

public class APISocketCallbackMultiDamaged : APISocketCallbackBase
{

	public APISocketMultiDamagedByEnemy damaged;

	public APISocketCallbackMultiDamaged()
    {
		damaged = new APISocketMultiDamagedByEnemy();
	}

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

		JSONObject requestParams = json.GetJSONObject("requestParams");

		damaged = new APISocketMultiDamagedByEnemy(requestParams);
	}
	
	public void DumpLog()
	{
		Debug.Log ("# APISocketCallbackMultiDamaged" );
		damaged.DumpLog ();
	}
}
