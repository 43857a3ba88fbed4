// The monsters' and gacha's jobs (the gacha draws as GUIGachaWeb makes them, power-up as
// GUIScreenMonsterCompositionConfirmation, sell as GUIScreenMonsterSell, the party as the party
// screens save it), through the game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// ガチャ (GUIGachaWeb の PlayGacha): ノーマルはガチャポイント、シリーズは一回で三体 (一回ごとに一つの結果)、
	// 引いたモンスターは BOX に入り、りれきに出る。スターピースが足りないレアはサーバーに行く前にゲームが止める
	[Fact]
	public void GachaDrawsTakeTheirPriceAddOneMonsterADrawAndTooFewStarPiecesStopAtTheCheck()
	{
		// Player and monster info is loaded first, so the baselines below are the server's values.
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int points = masterDataManager.Instance.userDataInfo.FriendPoint;
		int monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();

		// One normal draw at the friend price; Draw sets that price to 10.
		Assert.Equal("ok", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_NORMAL_THEME_ID, 1, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND)));
		Assert.Single(masterDataManager.Instance.gachaData.gachaResults);
		// A series draw of three returns three results, one monster per result.
		Assert.Equal("ok", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_SERIES_THEME_ID, 3, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND)));
		GachaResultData[] results = masterDataManager.Instance.gachaData.gachaResults;
		Assert.Equal(3, results.Length);
		// The results' monsters are the last three added on the server, in the same order.
		Assert.Equal(player.Monsters.Skip(player.Monsters.Count - 3).Select(m => m.UserMonsterId), results.Select(r => r.GachaResultItems.Single().UserMonsterId));
		// Four draws in all at 10 points each: for example 500 points before gives 460 after.
		Assert.Equal(points - 4 * 10, masterDataManager.Instance.userDataInfo.FriendPoint);
		Assert.Equal(monsters + 4, masterDataManager.Instance.userMonster.getMonsterDataNum());

		Assert.Equal("ok", Access(APIAccessId.GACHA_GET_HISTORY_LIST));
		Assert.Single(masterDataManager.Instance.gachaData.gachaHistoryListItemsForNormal);
		// The three series draws are counted in the rare history, not the normal one.
		Assert.Equal(3, masterDataManager.Instance.gachaData.gachaHistoryListItemsForRare.Length);

		// The server's star pieces are set to zero, and the info is reloaded so the game also sees
		// zero.
		player.StarPiece = 0;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		// The sequence id is recorded; if it is unchanged after the failed draw, no request
		// reached the server.
		int requests = player.LastSequenceId;
		Assert.Equal("ng", Access(APIAccessId.GACHA_PLAY, Draw(GameServer.ServerState.GACHA_THEME_ID, 1, GachaData.GACHA_PRICE.GACHA_PRICE_STAR), () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal(requests, player.LastSequenceId);
		// The refused draw adds no monster on the server.
		Assert.Equal(monsters + 4, player.Monsters.Count);
	}

	// 強化合成 (GUIScreenMonsterCompositionConfirmation.EatMonster): 素材は消え、ベースの経験値とレベルが上がり、ゴールドが減る
	[Fact]
	public void PowerUpEatsTheFoodRaisesTheBaseAndTakesGold()
	{
		// Two food monsters, with monster ids 1 and 3, are added straight into the server's state.
		GameServer.OwnedMonster food1 = server.State.AddMonster(player, 1), food2 = server.State.AddMonster(player, 3);
		GameServer.OwnedMonster baseMonster = player.Monsters[0];
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int gold = masterDataManager.Instance.userDataInfo.Gamemoney, monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();

		Assert.Equal("ok", Access(APIAccessId.MONSTER_POWER_UP, new APIAccessParameter {
			m_nMonsterTargetId = baseMonster.UserMonsterId, m_naMonsterIdsForConsume = new[] { food1.UserMonsterId, food2.UserMonsterId } }));
		// The test expects 200 gold fewer, written as 100 * 1 * 2.
		Assert.Equal(gold - 100 * 1 * 2, masterDataManager.Instance.userDataInfo.Gamemoney);
		// Both food monsters leave the box.
		Assert.Equal(monsters - 2, masterDataManager.Instance.userMonster.getMonsterDataNum());
		Assert.True(baseMonster.Exp > 0 && baseMonster.Level > 1);
	}

	// 売却 (GUIScreenMonsterSell.SellMonster): 売ったぶんゴールドが増える。パーティのモンスターはゲームの確認で止まり、残る
	[Fact]
	public void SellingGivesGoldAndAPartyMemberIsKept()
	{
		GameServer.OwnedMonster spare = server.State.AddMonster(player, 3);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int gold = masterDataManager.Instance.userDataInfo.Gamemoney;

		Assert.Equal("ok", Access(APIAccessId.MONSTER_SELL, new APIAccessParameter { m_naMonsterIdsForConsume = new[] { spare.UserMonsterId } }));
		// The gold rises by the price in the monster master row whose monsterId is 3, the kind of
		// the spare monster.
		Assert.Equal(gold + (int)GameServer.ServerState.MonsterM.First(m => (int)m["monsterId"] == 3)["price"], masterDataManager.Instance.userDataInfo.Gamemoney);
		Assert.DoesNotContain(spare, player.Monsters);

		// The first member of the first deck; selling it is stopped by the game's check.
		int partyMember = player.Decks[0][0];
		Assert.Equal("ng", Access(APIAccessId.MONSTER_SELL, new APIAccessParameter { m_naMonsterIdsForConsume = new[] { partyMember } }, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		// The party member is still on the server after the refused sale.
		Assert.Contains(player.Monsters, m => m.UserMonsterId == partyMember);
	}

	// パーティ編成 (UIMonsterParty): 入れ替えたメンバーがサーバーに保存され、次の返事に出る
	[Fact]
	public void APartyMemberChangedIsSavedAtTheServer()
	{
		GameServer.OwnedMonster newcomer = server.State.AddMonster(player, 2);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		// Clone keeps the server's own deck array unchanged until the job saves the new party.
		int[] party = (int[])player.Decks[0].Clone();
		// Slot index 1 is the second member, which is read back below as UserMonsterId2.
		party[1] = newcomer.UserMonsterId;

		// Party number 1 corresponds to Decks[0] on the server, and it is also set as the default
		// party.
		Assert.Equal("ok", Access(APIAccessId.MONSTER_SET_PARTY_ALL, new APIAccessParameter {
			m_naMonsterPartyNos = new[] { 1 }, m_naaMonsterIdsForPartys = new[] { party }, m_nMonsterPartyDefaultNo = 1 }));
		Assert.Equal(party, player.Decks[0]);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal(newcomer.UserMonsterId, masterDataManager.Instance.userMonster.getMonsterPartyData(1).UserMonsterId2);
	}

	/// <summary>
	/// A star-priced draw uses the server's GACHA_PRICE; every other price type uses 10.
	/// </summary>
	static APIAccessParameter Draw(int theme, int count, GachaData.GACHA_PRICE priceType)
	{
		return new APIAccessParameter { m_nGachaId = theme, m_nGachaPlayNum = count, m_nGachaPrice = priceType == GachaData.GACHA_PRICE.GACHA_PRICE_STAR ? GameServer.ServerState.GACHA_PRICE : 10, m_nGachaPriceType = (int)priceType };
	}
}
