/// <summary>
/// プロフィールコメント削除. The comment list is fetched again afterwards.
/// </summary>
public class response_PROFILE_REMOVE_COMMENT : responseBase
{
	public response_PROFILE_REMOVE_COMMENT(JSONObject json)
	{
		// 空
	}
}
