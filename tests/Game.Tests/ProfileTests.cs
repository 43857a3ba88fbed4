// The profile's jobs (UIProfile from GUIFace.requestProfileData, a comment written on a friend's
// UIProfileOther), through the game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// プロフィール (UIProfile): プレイ情報に選択中パーティの5体が入り、GUIScreenProfile.ShowIdiots が5つ読む
	[Fact]
	public void ProfilePageHoldsThePartysFiveMonsters()
	{
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_DETAIL, new APIAccessParameter { m_nProfileTargetUserId = player.UserId }));
		int[] party = masterDataManager.Instance.profileData.playData.MonsterMasterIds;
		Assert.Equal(5, party.Length);
		Assert.Equal(player.Monsters.First(m => m.UserMonsterId == player.Decks[player.SelectDeckNum][0]).MonsterId, party[0]);
	}

	// フレンドへのメッセージ (UICommentOther): 書いたコメントが相手のコメント一覧の次の返事に出る
	[Fact]
	public void ACommentWrittenOnAFriendsProfileIsInItsCommentList()
	{
		int friend = GameServer.ServerState.FRIEND2_USER_ID;
		Assert.Equal("ok", Access(APIAccessId.PROFILE_GET_DETAIL, new APIAccessParameter { m_nProfileTargetUserId = friend }));
		int before = masterDataManager.Instance.profileData.detailDataForOther.CommentNum;

		Assert.Equal("ok", Access(APIAccessId.PROFILE_SEND_COMMENT, new APIAccessParameter { m_nProfileTargetUserId = friend, m_oStrProfileComment = "またあそぼうね" }));
		ProfileCommentListItem[] comments = masterDataManager.Instance.profileData.commentListItemsForOther;
		Assert.Equal(before + 1, comments.Length);
		Assert.Contains(comments, m => m.Comment == "またあそぼうね" && m.UserId == player.UserId);
	}
}
