/// <summary>
/// プレゼント受け取り. The present list is fetched again afterwards, so nothing is read here.
/// </summary>
public class response_RECIEVE_PRESENT : responseBase
{
	public response_RECIEVE_PRESENT(JSONObject json)
	{
		// 空
	}
}
