/// <summary>
/// リーダーモンスター設定. The profile top is fetched again afterwards.
/// </summary>
public class response_PROFILE_SET_LEADER_MONSTER : responseBase
{
	public response_PROFILE_SET_LEADER_MONSTER(JSONObject json)
	{
		// 空
	}
}
