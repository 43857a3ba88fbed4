/// <summary>
/// 引き継ぎコード送信. The reply carries nothing the client reads.
/// </summary>
public class response_SEND_TRANSFER_CODE : responseBase
{
	public response_SEND_TRANSFER_CODE(JSONObject json)
	{
		// 空
	}
}
