// The monsters' and gacha's jobs (the gacha draws as the gacha screen makes them, ...), through the
// game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// ガチャ (GUIGachaWeb の PlayGacha): ノーマルはガチャポイント、シリーズは一回で三体 (一回ごとに一つの結果)、
	// 引いたモンスターは BOX に入り、りれきに出る。スターピースが足りないレアはサーバーに行く前にゲームが止める
	[Fact]
	public void GachaDrawsTakeTheirPriceAddOneMonsterADrawAndTooFewStarPiecesStopAtTheCheck()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int points = masterDataManager.Instance.userDataInfo.FriendPoint;
		int monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();

		Assert.Equal("ok", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_NORMAL_THEME_ID, 1, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND)));
		Assert.Single(masterDataManager.Instance.gachaData.gachaResults);
		Assert.Equal("ok", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_SERIES_THEME_ID, 3, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND)));
		GachaResultData[] results = masterDataManager.Instance.gachaData.gachaResults;
		Assert.Equal(3, results.Length);
		Assert.Equal(player.Monsters.Skip(player.Monsters.Count - 3).Select(m => m.UserMonsterId), results.Select(r => r.GachaResultItems.Single().UserMonsterId));
		Assert.Equal(points - 4 * 10, masterDataManager.Instance.userDataInfo.FriendPoint);
		Assert.Equal(monsters + 4, masterDataManager.Instance.userMonster.getMonsterDataNum());

		Assert.Equal("ok", Access(APIAccessId.GACHA_GET_HISTORY_LIST));
		Assert.Single(masterDataManager.Instance.gachaData.gachaHistoryListItemsForNormal);
		Assert.Equal(3, masterDataManager.Instance.gachaData.gachaHistoryListItemsForRare.Length);

		player.StarPiece = 0;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int requests = player.LastSequenceId;
		Assert.Equal("ng", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_THEME_ID, 1, GachaData.GACHA_PRICE.GACHA_PRICE_STAR), () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal(requests, player.LastSequenceId);
		Assert.Equal(monsters + 4, player.Monsters.Count);
	}

	static APIAccessParameter Draw(int theme, int count, GachaData.GACHA_PRICE priceType)
	{
		return new APIAccessParameter { m_nGachaId = theme, m_nGachaPlayNum = count, m_nGachaPrice = priceType == GachaData.GACHA_PRICE.GACHA_PRICE_STAR ? GameServer.ServerState.GACHA_PRICE : 10, m_nGachaPriceType = (int)priceType };
	}
}
