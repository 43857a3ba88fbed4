/*
 * Reads the selected deck number and the deck list, and holds the static reader and builder that
 * the endless party response reuses. ReadDeckList fills two parallel arrays of equal length, deck
 * numbers and monster id arrays, which CreatePartyDataList walks together by index into party
 * data.
 */
using System.Collections.Generic;

/// <summary>
/// パーティ取得: {"selectDeckNum": 0始まり, "deckList": [{"deckNum": 0始まり, "userMonsterId": [5体, 0 = 空き]}]}.
/// Local party numbers (DeckId) start at 1.
/// </summary>
public class response_GET_USER_PARTY : responseBase
{
	public int selectDeckNum;
	public int[] deckNums;
	public int[][] deckMonsterIds;

	public response_GET_USER_PARTY(JSONObject json)
	{
		this.selectDeckNum = json.GetInt("selectDeckNum");
		ReadDeckList(json, out this.deckNums, out this.deckMonsterIds);
	}

	public static void ReadDeckList(JSONObject json, out int[] deckNums, out int[][] deckMonsterIds)
	{
		JSONObject list = json.GetJSONObject("deckList");
		// A missing or rejected deckList gives count 0, so both out arrays are still assigned,
		// empty, as C# requires of out parameters.
		int count = (list != null && list.IsProperArray("deckNum")) ? list.Count : 0;
		deckNums = new int[count];
		deckMonsterIds = new int[count][];
		for (int i = 0; i < count; i++) {
			deckNums[i] = list[i].GetInt("deckNum");
			deckMonsterIds[i] = list[i].GetIntArray("userMonsterId");
		}
	}

	public static List<userMonsterPartyData> CreatePartyDataList(int[] deckNums, int[][] deckMonsterIds)
	{
		List<userMonsterPartyData> list = new List<userMonsterPartyData>();
		for (int i = 0; i < deckNums.Length; i++) {
			userMonsterPartyData data = new userMonsterPartyData();
			// Server deck numbers start at 0 and local DeckId at 1: deckNum 2 becomes DeckId 3.
			data.DeckId = deckNums[i] + 1;
			data.SetParty(deckMonsterIds[i]);
			list.Add(data);
		}
		return list;
	}

	public List<userMonsterPartyData> CreateUserMonsterPartyDataList()
	{
		return CreatePartyDataList(this.deckNums, this.deckMonsterIds);
	}
}
