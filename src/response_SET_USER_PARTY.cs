/// <summary>
/// パーティ設定. The local parties are written from the request that was sent, not from this reply.
/// </summary>
public class response_SET_USER_PARTY : responseBase
{
	public response_SET_USER_PARTY(JSONObject json)
	{
		// 空
	}
}
