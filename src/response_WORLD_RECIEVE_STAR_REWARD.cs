using JsonFx.Json;

/**
 * @brief   WORLD_RECIEVE_STAR_REWARD のレスポンスデータ.
 */
public class response_WORLD_RECIEVE_STAR_REWARD : responseBase
{
	/**
	 * @brief	コンストラクタ.
	 */
	public response_WORLD_RECIEVE_STAR_REWARD( JSONObject json )
	{}
}
