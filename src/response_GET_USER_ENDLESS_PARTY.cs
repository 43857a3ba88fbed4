/*
 * Parses the endless-mode deck list with response_GET_USER_PARTY's shared static reader, then
 * turns it into party data with that class's shared builder, so both responses map server deck
 * numbers to local DeckId the same way.
 */
using System.Collections.Generic;

/// <summary>
/// エンドレス用パーティ取得: {"deckList": [...]}, the same deck entries as response_GET_USER_PARTY.
/// </summary>
public class response_GET_USER_ENDLESS_PARTY : responseBase
{
	public int[] deckNums;
	public int[][] deckMonsterIds;

	public response_GET_USER_ENDLESS_PARTY(JSONObject json)
	{
		response_GET_USER_PARTY.ReadDeckList(json, out this.deckNums, out this.deckMonsterIds);
	}

	public List<userMonsterPartyData> CreateUserMonsterEndlessPartyDataList()
	{
		return response_GET_USER_PARTY.CreatePartyDataList(this.deckNums, this.deckMonsterIds);
	}
}
