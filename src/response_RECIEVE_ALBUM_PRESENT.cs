/// <summary>
/// 図鑑報酬受け取り. The album present list is fetched again afterwards, so nothing is read here.
/// </summary>
public class response_RECIEVE_ALBUM_PRESENT : responseBase
{
	public response_RECIEVE_ALBUM_PRESENT(JSONObject json)
	{
		// 空
	}
}
