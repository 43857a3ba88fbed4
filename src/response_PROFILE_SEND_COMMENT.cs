/// <summary>
/// プロフィールコメント送信. The comment list is fetched again afterwards.
/// </summary>
public class response_PROFILE_SEND_COMMENT : responseBase
{
	public response_PROFILE_SEND_COMMENT(JSONObject json)
	{
		// 空
	}
}
