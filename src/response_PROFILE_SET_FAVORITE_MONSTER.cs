/// <summary>
/// お気に入りモンスター設定. The reply carries nothing the client reads.
/// </summary>
public class response_PROFILE_SET_FAVORITE_MONSTER : responseBase
{
	public response_PROFILE_SET_FAVORITE_MONSTER(JSONObject json)
	{
		// 空
	}
}
