/// <summary>
/// プロフィールトップ: {"userData": {response_USER_DATA}, "leaderMonster": {response_MONSTER_DATA},
/// "isFriend", "isFavorite", "commentNum", "notificationComment", "commentList": [...]}.
/// commentNum falls back to the length of commentList.
/// </summary>
public class response_PROFILE_GET_TOP : responseBase
{
	public response_USER_DATA userData;
	public response_MONSTER_DATA leaderMonster;
	public int isFriend;
	public int isFavorite;
	public int commentNum;
	public int notificationComment;		// 未読コメント数

	public response_PROFILE_GET_TOP(JSONObject json)
	{
		// Both nested objects go to their parsers with no null check here; what a missing one
		// gives rests on response_USER_DATA and response_MONSTER_DATA.
		this.userData = new response_USER_DATA(json.GetJSONObject("userData"));
		this.leaderMonster = new response_MONSTER_DATA(json.GetJSONObject("leaderMonster"));
		this.isFriend = json.GetInt("isFriend");
		this.isFavorite = json.GetInt("isFavorite");
		JSONObject comments = json.GetJSONObject("commentList");
		// Only the list's length is used; the comment entries themselves are not parsed by this
		// class.
		int listed = (comments != null && comments.IsArray) ? comments.Count : 0;
		// With no commentNum key and 4 commentList entries, commentNum becomes 4; a non-array
		// commentList counts as 0.
		this.commentNum = json.GetInt("commentNum", listed);
		this.notificationComment = json.GetInt("notificationComment");
	}

	public int GetNotificationComment()
	{
		return this.notificationComment;
	}

	public ProfileDetailData CreateProfileDetailData()
	{
		ProfileDetailData data = new ProfileDetailData();
		data.UserId = this.userData.userId;
		// UserIdForDisp comes from userCode, not userId, so the shown id and the internal id are
		// separate values.
		data.UserIdForDisp = this.userData.userCode;
		data.Name = this.userData.nickname;
		data.Level = this.userData.level;
		data.Exp = this.userData.exp;
		data.Message = this.userData.description;
		data.LoginTime = this.userData.loginTime;
		data.LoginTimeSort = this.userData.loginTimeSort;
		data.LeaderMonsterData = this.leaderMonster.CreateUserMonsterData();
		// Besides the full monster data, the master id and level are copied out on their own.
		data.LeaderMonsterMasterId = this.leaderMonster.monster_id;
		data.LeaderMonsterLevel = this.leaderMonster.level;
		// The int flags become booleans: any non-zero value counts as true.
		data.IsFriend = (this.isFriend != 0);
		data.IsFavorite = (this.isFavorite != 0);
		data.CommentNum = this.commentNum;
		return data;
	}
}
