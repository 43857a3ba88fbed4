/// <summary>
/// プロフィールメッセージ設定. The profile top is fetched again afterwards.
/// </summary>
public class response_PROFILE_SET_MESSAGE : responseBase
{
	public response_PROFILE_SET_MESSAGE(JSONObject json)
	{
		// 空
	}
}
