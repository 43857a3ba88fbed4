// The monster box's jobs beyond MonsterTests.cs: the favourite lock as the monster's information
// dialog (GUIScreenMonsterInfoDLG.OnFavoriteSelectAccept) sets it, through the game's own access
// classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// お気に入り (情報ダイアログのボタン): サーバーに保存され、次の返事のモンスター一覧に出る
	[Fact]
	public void AFavouriteLockIsKeptAtTheServerAndSeenInTheNextReply()
	{
		int userMonsterId = player.Monsters.Last().UserMonsterId;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal(0, MonsterManager.GetUserMonsterDataByUnique(userMonsterId).IsFavoriteFlag);

		Assert.Equal("ok", Access(APIAccessId.MONSTER_SET_FAVORITE, new APIAccessParameter { m_nMonsterTargetId = userMonsterId, m_nMonsterFavoriteFlag = 1 }));
		Assert.Equal(1, player.Monsters.Last().Favorite);
		Assert.Equal(1, MonsterManager.GetUserMonsterDataByUnique(userMonsterId).IsFavoriteFlag);
	}
}
