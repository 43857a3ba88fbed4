/// <summary>
/// プロフィールコメント一覧: {"commentList": [{commentId, userId, nickname, comment,
/// leaderMonsterId, newFlg, recieveTime}]}.
/// </summary>
public class response_PROFILE_GET_COMMENT_LIST : responseBase
{
	/// <summary>
	/// Never null after construction: an absent list, or one IsProperArray rejects with the
	/// commentId key, gives an empty array.
	/// </summary>
	public ProfileCommentListItem[] commentList;

	public response_PROFILE_GET_COMMENT_LIST(JSONObject json)
	{
		JSONObject list = json.GetJSONObject("commentList");
		if (list != null && list.IsProperArray("commentId")) {
			this.commentList = new ProfileCommentListItem[list.Count];
			for (int i = 0; i < list.Count; i++) {
				JSONObject item = list[i];
				ProfileCommentListItem comment = new ProfileCommentListItem();
				comment.CommentId = item.GetInt("commentId");
				comment.UserId = item.GetInt("userId");
				comment.Name = item.GetString("nickname");
				comment.Comment = item.GetString("comment");
				// The server's leaderMonsterId fills LeaderMonsterMasterId here, while the same
				// key fills LeaderMonsterId in the login fellow list.
				comment.LeaderMonsterMasterId = item.GetInt("leaderMonsterId");
				comment.NewFlg = item.GetInt("newFlg");
				comment.RecieveTime = item.GetString("recieveTime");
				this.commentList[i] = comment;
			}
		} else {
			this.commentList = new ProfileCommentListItem[0];
		}
	}

	/// <summary>
	/// Returns the constructor's array itself, so a caller's changes affect this object too.
	/// </summary>
	public ProfileCommentListItem[] CreateProfileCommentListItems()
	{
		return this.commentList;
	}
}
