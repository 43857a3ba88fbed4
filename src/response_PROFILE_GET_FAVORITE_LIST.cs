/// <summary>
/// お気に入りユーザー一覧: {"favoriteUserList": [{"userData": {response_USER_DATA},
/// "monsterData": {response_MONSTER_DATA}}]}, like the friend list entries.
/// </summary>
public class response_PROFILE_GET_FAVORITE_LIST : responseBase
{
	public ProfileFavoriteUserListItem[] favoriteUserList;

	public response_PROFILE_GET_FAVORITE_LIST(JSONObject json)
	{
		JSONObject list = json.GetJSONObject("favoriteUserList");
		// The list check uses the userData key; each entry's userData and monsterData objects are
		// passed straight to the nested parsers with no null check here.
		if (list != null && list.IsProperArray("userData")) {
			this.favoriteUserList = new ProfileFavoriteUserListItem[list.Count];
			for (int i = 0; i < list.Count; i++) {
				response_USER_DATA user = new response_USER_DATA(list[i].GetJSONObject("userData"));
				response_MONSTER_DATA leader = new response_MONSTER_DATA(list[i].GetJSONObject("monsterData"));
				ProfileFavoriteUserListItem item = new ProfileFavoriteUserListItem();
				// Only profile fields are copied out of response_USER_DATA, and the leader monster
				// is converted to userMonsterData rather than kept as raw response data.
				item.UserId = user.userId;
				item.UserName = user.nickname;
				item.Description = user.description;
				item.Level = user.level;
				item.LoginTime = user.loginTime;
				item.LoginTimeSort = user.loginTimeSort;
				item.LeaderMonster = leader.CreateUserMonsterData();
				this.favoriteUserList[i] = item;
			}
		} else {
			this.favoriteUserList = new ProfileFavoriteUserListItem[0];
		}
	}

	/// <summary>
	/// Returns the stored array itself, not a copy.
	/// </summary>
	public ProfileFavoriteUserListItem[] CreateProfileFavoriteUserListItems()
	{
		return this.favoriteUserList;
	}
}
