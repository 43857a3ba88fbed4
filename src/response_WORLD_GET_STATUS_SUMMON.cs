using JsonFx.Json;

/**
 * @brief   WORLD_GET_STATUSのレスポンスデータ.
 */
public class response_WORLD_GET_STATUS_SUMMON : responseBase
{
	/**
	 * @brief	コンストラクタ.
	 */
	public response_WORLD_GET_STATUS_SUMMON()
	{
		this.summonMonsterId	= 0;
		this.openRemainingTime	= 0;
		this.closeRemainingTime	= 0;
	}

	/**
	 * @brief	コンストラクタ.
	 */
	public response_WORLD_GET_STATUS_SUMMON( JSONObject json )
	{
		this.summonMonsterId	= json.GetInt( "summonMonsterId" );
		this.openRemainingTime	= json.GetInt( "openRemainingTime" );
		this.closeRemainingTime	= json.GetInt( "closeRemainingTime" );
	}

	// ---------------------------------------------------------------------------
	// server response implement

	public int		summonMonsterId;	/** @brief	召喚対象のモンスターId.			召喚していない場合 0. */
	public int		openRemainingTime;	/** @brief	ボス召喚開始までの残り時間（秒）.	召喚していない場合 0. */
	public int		closeRemainingTime;	/** @brief	ボス召喚終了までの残り時間（秒）.	召喚していない場合 0. */
}
