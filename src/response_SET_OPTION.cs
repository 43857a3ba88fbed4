/// <summary>
/// オプション設定. The reply carries nothing the client reads; the options are saved from the request.
/// </summary>
public class response_SET_OPTION : responseBase
{
	public response_SET_OPTION(JSONObject json)
	{
		// 空
	}
}
