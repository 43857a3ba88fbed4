// The album's and the box's jobs beyond MonsterTests.cs: an album reward received as
// GUIScreenMonsterAlbumReward.PartsCall asks for it, and a gacha draw for a box with no room as
// GUIGachaWeb's PlayGacha makes it, through the game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// 図鑑の報酬: 出会った数が足りた報酬を受け取ると、スターピースが入り、次の一覧で受け取り済み (2) になる。
	// もう一度受け取ろうとするとサーバーが断り、ゲームのダイアログが出る
	[Fact]
	public void AnAlbumRewardReceivedGivesItsStarPieceAndIsSeenAsReceivedInTheNextList()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_ALBUM_PRESENT_LIST));
		AlbumPresentListItem[] rewards = masterDataManager.Instance.userPresent.albumPresentListItems;
		Assert.Equal(new[] { 1, 0, 0 }, rewards.Select(r => r.Status));
		int starPieces = masterDataManager.Instance.userDataInfo.StarPiece;

		var reward = new APIAccessParameter { m_nAlbumPresentRewardId = rewards[0].RewardId };
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT, reward));
		Assert.Equal(new[] { 2, 0, 0 }, masterDataManager.Instance.userPresent.albumPresentListItems.Select(r => r.Status));
		Assert.Equal(starPieces + 1, masterDataManager.Instance.userDataInfo.StarPiece);

		Assert.Equal("ng", Access(APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT, reward, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-MO09", client.errorCode);
		Assert.Equal(starPieces + 1, player.StarPiece);
	}

	// BOX がいっぱい: 入りきらない数を引こうとするとサーバーが断り (ゲームのダイアログ)、ガチャポイントもモンスターもそのまま
	[Fact]
	public void ADrawForMoreMonstersThanTheBoxHoldsIsRefusedAndTakesNothing()
	{
		player.UnitLimitMax = player.Monsters.Count + 1;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int points = player.FriendPoint, monsters = player.Monsters.Count;

		Assert.Equal("ng", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_NORMAL_THEME_ID, 2, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND), () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-MO07", client.errorCode);
		Assert.Equal(points, player.FriendPoint);
		Assert.Equal(monsters, player.Monsters.Count);
		Assert.Equal(monsters, masterDataManager.Instance.userMonster.getMonsterDataNum());
	}
}
