/*
 * Collects the user monster ids of favorite monsters into an int array, then wraps each id in a
 * ProfileFavoriteMonsterListItem holding only that id.
 */
using System.Collections.Generic;

/// <summary>
/// お気に入りモンスター一覧: {"favoriteMonsterList": [{"userMonsterId"}]}.
/// </summary>
public class response_PROFILE_GET_FAVORITE_MONSTER_LIST : responseBase
{
	public int[] userMonsterIds;

	public response_PROFILE_GET_FAVORITE_MONSTER_LIST(JSONObject json)
	{
		JSONObject list = json.GetJSONObject("favoriteMonsterList");
		// A missing or rejected list gives count 0, so both the id array and the item list come
		// out empty rather than null.
		int count = (list != null && list.IsProperArray("userMonsterId")) ? list.Count : 0;
		this.userMonsterIds = new int[count];
		for (int i = 0; i < count; i++) {
			this.userMonsterIds[i] = list[i].GetInt("userMonsterId");
		}
	}

	/// <summary>
	/// Each call builds a new list in the order of the server's entries.
	/// </summary>
	public List<ProfileFavoriteMonsterListItem> CreateProfileFavoriteMonsterListItems()
	{
		List<ProfileFavoriteMonsterListItem> items = new List<ProfileFavoriteMonsterListItem>();
		foreach (int id in this.userMonsterIds) {
			ProfileFavoriteMonsterListItem item = new ProfileFavoriteMonsterListItem();
			item.MonsterUserId = id;
			items.Add(item);
		}
		return items;
	}
}
