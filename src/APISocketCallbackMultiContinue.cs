/*
 * Builds a multiplayer continue request and reads the continue decision back from the response.
 * The parameter class writes the shared common fields first, then its own values; the callback
 * runs the shared response handling before looking at requestParams.
 */
using UnityEngine;

public class APISocketParameterMultiContinue : APISocketParameterBase
{
    private const string KEY_START_ID = "startId";
    private const string KEY_STATUS = "continueStatus";

    public bool isContinue;
	public int continueCount;

	public APISocketParameterMultiContinue()
    {
    }

	/// <summary>
	/// The continue choice goes as 1 or 0 under continueStatus, along with the shared startId and
	/// the continue count.
	/// </summary>
	public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message);
        APISocketMultiCommon.SetRequestParams(message);
		// startId is read from APISocketMultiCommon, so it reflects whatever was stored there
		// last.
		message.AddMessageParam(KEY_START_ID, APISocketMultiCommon.startId);
        int status = isContinue ? 1 : 0;
		message.AddMessageParam(KEY_STATUS, status);
		message.AddMessageParam("continueCount", continueCount);
	}
}

public class APISocketCallbackMultiContinue : APISocketCallbackBase
{
    private const string KEY_STATUS = "continueStatus";

	public bool isContinue;

	public APISocketCallbackMultiContinue()
    {
		// Stays false unless a response with requestParams has been read.
		isContinue = false;
	}

	public void DumpLog()
	{
	}

	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

		JSONObject requestParams = json.GetJSONObject("requestParams");

		// Returning early leaves isContinue at its previous value rather than resetting it.
		if (requestParams == null)
		{
			Debug.LogWarning("no exist requestParams");
			return;
		}

		// Any status above zero means the player continued.
		isContinue = (requestParams.GetInt(KEY_STATUS) > 0) ? true : false;
	}
}
