/// <summary>
/// ユーザー名設定. The reply carries nothing the client reads.
/// </summary>
public class response_SET_USER_NAME : responseBase
{
	public response_SET_USER_NAME(JSONObject json)
	{
		// 空
	}
}
