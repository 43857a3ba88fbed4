/*
 * Reads the owned monster list into response_MONSTER_DATA entries, then converts them into
 * userMonsterData in a dictionary keyed by user monster id.
 */
using System.Collections.Generic;

/// <summary>
/// 所持モンスター取得: {"userMonsterList": [response_MONSTER_DATA, ...]}.
/// </summary>
public class response_GET_USER_MONSTER : responseBase
{
	public response_MONSTER_DATA[] userMonsterList;

	public response_GET_USER_MONSTER(JSONObject json)
	{
		JSONObject list = json.GetJSONObject("userMonsterList");
		// An absent list, or one IsProperArray rejects, yields an empty array, so the dictionary
		// built later is empty rather than failing.
		if (list != null && list.IsProperArray("userMonsterId")) {
			this.userMonsterList = new response_MONSTER_DATA[list.Count];
			for (int i = 0; i < list.Count; i++) {
				this.userMonsterList[i] = new response_MONSTER_DATA(list[i]);
			}
		} else {
			this.userMonsterList = new response_MONSTER_DATA[0];
		}
	}

	/// <summary>
	/// Keyed by the user monster id, as MonsterManager looks them up.
	/// </summary>
	public Dictionary<int, userMonsterData> CreateUserMonsterDataList()
	{
		Dictionary<int, userMonsterData> dict = new Dictionary<int, userMonsterData>();
		foreach (response_MONSTER_DATA data in this.userMonsterList) {
			// Indexer assignment, not Add: if two entries share an id, the later one replaces the
			// earlier instead of throwing.
			dict[data.user_monster_id] = data.CreateUserMonsterData();
		}
		return dict;
	}
}
