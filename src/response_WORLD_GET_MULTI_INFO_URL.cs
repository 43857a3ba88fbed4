/*
 * Reads wsRootUrl and wsOauthUrl from a server JSON object and, as a side effect of construction,
 * writes both onto the APISocket singleton; the parameterless constructor leaves both unset.
 */
using JsonFx.Json;

/**
 *	@brief	ワールドInfoのレスポンスデータ
 */
public class response_WORLD_GET_MULTI_INFO_URL : responseBase
{
	public response_WORLD_GET_MULTI_INFO_URL()
	{ }

	public response_WORLD_GET_MULTI_INFO_URL(JSONObject json)
	{
		this.wsRootUrl		= json.GetString ("wsRootUrl");
		this.wsOauthUrl		= json.GetString ("wsOauthUrl");
		APISocket.Instance.wsRootUrl	= this.wsRootUrl;
		APISocket.Instance.wsOauthUrl	= this.wsOauthUrl;
	}

	// ---------------------------------------------------------------------------
	// server response implements

	string			wsRootUrl;
	string			wsOauthUrl;
}
