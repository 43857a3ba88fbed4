/// <summary>
/// お気に入りユーザー設定. The profile / favorite list is fetched again afterwards.
/// </summary>
public class response_PROFILE_SET_FAVORITE_FRIEND : responseBase
{
	public response_PROFILE_SET_FAVORITE_FRIEND(JSONObject json)
	{
		// 空
	}
}
