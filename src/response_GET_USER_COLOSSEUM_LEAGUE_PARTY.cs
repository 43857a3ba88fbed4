/// <summary>
/// 順位戦の攻撃 / 防衛パーティのどちらか一方: {"userMonsterId": [5体, 0 = 空き]}.
/// </summary>
public class response_GET_USER_COLOSSEUM_LEAGUE_PARTY : responseBase
{
	public int[] userMonsterIds;

	public response_GET_USER_COLOSSEUM_LEAGUE_PARTY(JSONObject json)
	{
		this.userMonsterIds = json.GetIntArray("userMonsterId");
	}

	public userMonsterPartyData CreateUserMonsterColosseumLeaguePartyData()
	{
		userMonsterPartyData data = new userMonsterPartyData();
		// The league party always becomes local party 1, since this response carries one party
		// with no deck number; SetParty gets the id array unchanged.
		data.DeckId = 1;
		data.SetParty(this.userMonsterIds);
		return data;
	}
}
