using JsonFx.Json;

/**
 * @brief   WORLD_OPEN_BONUS_DAILY_DUNGEON のレスポンスデータ.
 */
public class response_WORLD_OPEN_BONUS_DAILY_DUNGEON : responseBase
{
	/**
	 * @brief	コンストラクタ.
	 */
	public response_WORLD_OPEN_BONUS_DAILY_DUNGEON( JSONObject json )
	{}
}
