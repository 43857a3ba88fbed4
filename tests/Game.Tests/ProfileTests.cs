// The profile's jobs (UIProfile and its leader page UIProfileMonster, the comment pages UIComment and
// UICommentOther, another player's page UIProfileOther), through the game's own access classes on the
// fixture of ApiJobTests.cs, as the screens start them.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	/// <summary>
	/// Every access below writes its reply into masterDataManager's profileData, so each read of
	/// Profile sees the answer of the latest access.
	/// </summary>
	ProfileData Profile { get { return masterDataManager.Instance.profileData; } }

	// 自分のプロフィール (GUIFace.requestProfileData) とリーダー変更 (GUIScreenProfileMonster のアイコン): パーティの五体が
	// 読まれ、選んだリーダーが次のプロフィールの返事に出る
	[Fact]
	public void ALeaderChosenOnTheMonsterPageIsSeenInTheNextProfile()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_TOP));
		// The selected deck holds user monster ids; its slot 0 is the leader, whose master id is
		// compared with the profile's leader.
		int[] party = player.Decks[player.SelectDeckNum];
		Assert.Equal(5, Profile.detailData.MonsterMasterIds.Length);
		Assert.Equal(player.Monsters.First(m => m.UserMonsterId == party[0]).MonsterId, Profile.detailData.LeaderMonsterMasterId);

		// Any monster with a different master id makes the change visible. First throws if every
		// monster shares the leader's master id.
		var other = player.Monsters.First(m => m.MonsterId != Profile.detailData.LeaderMonsterMasterId);
		Assert.Equal("ok", Access(APIAccessId.PROFILE_SET_LEADER_MONSTER, new APIAccessParameter { m_nProfileTargetMonsterId = other.UserMonsterId }));
		Assert.Equal(other.MonsterId, Profile.detailData.LeaderMonsterMasterId);
		// The leader change is also kept in the deck: the chosen monster now sits in slot 0 of the
		// selected deck.
		Assert.Equal(other.UserMonsterId, player.Decks[player.SelectDeckNum][0]);
	}

	// コメント (UIComment の一覧・書き込み・ゴミ箱から削除): 二件に一件足すと次の一覧に三件、消すと二件
	[Fact]
	public void ACommentWrittenAndRemovedIsSeenInTheNextList()
	{
		// With the agent's id set to the player, the target below is the player's own page.
		APIAgent.Instance.SetUserId(player.UserId);		// the game's own id, as the start sets it: its comments are the player's own
		var self = new APIAccessParameter { m_nProfileTargetUserId = player.UserId };
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_TOP));
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_COMMENT_LIST, self));
		// The fixture starts the player's own page with two comments.
		Assert.Equal(2, Profile.commentListItems.Length);

		Assert.Equal("ok", Access(APIAccessId.PROFILE_SEND_COMMENT, new APIAccessParameter { m_nProfileTargetUserId = player.UserId, m_oStrProfileComment = "よろしくね" }));
		// The send's reply refreshes the list itself, so no further list access is needed to see
		// three.
		Assert.Equal(3, Profile.commentListItems.Length);
		// Single fails if the text appears twice, so this comment's text must be unique in the
		// fixture.
		ProfileCommentListItem mine = Profile.commentListItems.Single(c => c.Comment == "よろしくね");

		Assert.Equal("ok", Access(APIAccessId.PROFILE_REMOVE_COMMENT, new APIAccessParameter { m_nProfileTargetUserId = player.UserId, m_nProfileCommentId = mine.CommentId }));
		Assert.Equal(2, Profile.commentListItems.Length);
		Assert.DoesNotContain(Profile.commentListItems, c => c.CommentId == mine.CommentId);
	}

	// 他人のプロフィール (UIProfileOther: お気に入りの行から) とそのコメント (UICommentOther): 書いたものが相手の次の一覧に、
	// お気に入りを外すと次のプロフィールの返事で外れている
	[Fact]
	public void AnotherPlayersPageShowsTheCommentWrittenThereAndTheFavouriteTakenOff()
	{
		int friend = GameServer.ServerState.FRIEND_USER_ID;
		var target = new APIAccessParameter { m_nProfileTargetUserId = friend };
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_DETAIL, target));
		Assert.Equal(friend, Profile.detailDataForOther.UserId);
		Assert.True(Profile.detailDataForOther.IsFavorite);

		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_COMMENT_LIST, target));
		// The count is taken first so the check does not depend on how many comments the friend's
		// page starts with.
		int before = Profile.commentListItemsForOther.Length;
		Assert.Equal("ok", Access(APIAccessId.PROFILE_SEND_COMMENT, new APIAccessParameter { m_nProfileTargetUserId = friend, m_oStrProfileComment = "またね" }));
		Assert.Equal(before + 1, Profile.commentListItemsForOther.Length);
		// The new comment comes last and carries the writing player's id.
		Assert.Equal(player.UserId, Profile.commentListItemsForOther.Last().UserId);

		// With the DETAIL update type, the reply refreshes detailDataForOther, which is read on
		// the next line.
		Assert.Equal("ok", Access(APIAccessId.PROFILE_SET_FAVORITE_FRIEND, new APIAccessParameter { m_nProfileTargetUserId = friend,
			m_nProfileFavoriteSetType = (int)APIAccessParameter.PUT_PROFILE_FAVORITE_SET_TYPE.OFF, m_nProfileFavoriteSetUpdateType = APIAccessParameter.PROFILE_FAVORITE_SET_UPDATE_ID.DETAIL }));
		Assert.False(Profile.detailDataForOther.IsFavorite);
	}
}
