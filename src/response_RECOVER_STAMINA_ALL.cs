/// <summary>
/// スタミナ全回復. The reply carries nothing the client reads.
/// </summary>
public class response_RECOVER_STAMINA_ALL : responseBase
{
	public response_RECOVER_STAMINA_ALL(JSONObject json)
	{
		// 空
	}
}
