/*
 * Wraps the panel mission reward response; the constructor reads no fields.
 */
using JsonFx.Json;


// パネルミッション報酬取得JSONクラス
public class response_MISSION_GET_PANEL_MISSION_REWARD : responseBase
{
	public response_MISSION_GET_PANEL_MISSION_REWARD( JSONObject json )
	{
	}
}
