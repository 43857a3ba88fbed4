// The game's gacha and dungeon jobs, on the fixture of ApiJobTests.cs.
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void GachaPlayTakesStarPiecesAndAddsTheMonster()
	{
		// The star pieces and monster count read next come from masterDataManager, so they must be
		// loaded by this call before the draw.
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int starPiece = masterDataManager.Instance.userDataInfo.StarPiece;
		int monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();

		// One draw at the server's gacha theme and price, paid in star pieces (GACHA_PRICE_STAR).
		var param = new APIAccessParameter {
			m_nGachaId = GameServer.ServerState.GACHA_THEME_ID, m_nGachaPlayNum = 1,
			m_nGachaPrice = GameServer.ServerState.GACHA_PRICE, m_nGachaPriceType = (int)GachaData.GACHA_PRICE.GACHA_PRICE_STAR };
		Assert.Equal("ok", Access(APIAccessId.GACHA_PLAY, param));

		// A single draw costs the price exactly once, e.g. 100 star pieces at a price of 30 leave
		// 70.
		Assert.Equal(starPiece - GameServer.ServerState.GACHA_PRICE, masterDataManager.Instance.userDataInfo.StarPiece);
		Assert.Equal(monsters + 1, masterDataManager.Instance.userMonster.getMonsterDataNum());
		GachaResultData[] results = masterDataManager.Instance.gachaData.gachaResults;
		Assert.Single(results);
		// The drawn monster is expected last in the fixture's player.Monsters, and the single
		// result item must name both its user id and its master id.
		GameServer.OwnedMonster drawn = player.Monsters[player.Monsters.Count - 1];
		Assert.Equal(drawn.UserMonsterId, results[0].GachaResultItems[0].UserMonsterId);
		Assert.Equal(drawn.MonsterId, results[0].GachaResultItems[0].MonsterMasterId);
	}

	[Fact]
	public void DungeonStartTakesStaminaAndTheClearResultBringsTheRewards()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_MONSTER));
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_WORLD_DUNGEON));
		// The master monster and world dungeon calls above fill WorldDungeonM, which is read here.
		var dungeon = GameServer.ServerState.WorldDungeonM[0];
		int monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();
		// The expected values are taken before the start: stamina after paying needStamina (50
		// with a cost of 10 gives 40) and coins after maxMoney is added.
		int stamina = player.Stamina - (int)dungeon["needStamina"], coins = player.Gamemoney + (int)dungeon["maxMoney"];

		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = GameServer.ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		EngineHost.Step();
		// The stamina, the start id and the floors are checked only after one EngineHost.Step.
		Assert.Equal(stamina, masterDataManager.Instance.userDataInfo.Stamina);
		Assert.Equal(player.StartId, APIAgent.Instance.StartId);
		// One floor entry per entry of the server's DungeonFloorEnemies.
		Assert.Equal(GameServer.ServerState.DungeonFloorEnemies.Length, masterDataManager.Instance.worldQuestData.dungeonStartData.Floors.Length);

		// A cleared result (1) with a score of 2000 on floor 3, which must reset the start id to 0
		// and pay maxMoney.
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESULT, new APIAccessParameter {
			m_nWorldDungeonBattleResult = 1, m_nWorldDungeonBattleScore = 2000, m_nWorldDungeonBattleFloorReached = 3 }));
		Assert.Equal(0, APIAgent.Instance.StartId);
		Assert.Equal(coins, masterDataManager.Instance.userDataInfo.Gamemoney);
		Assert.Equal(monsters + 1, masterDataManager.Instance.userMonster.getMonsterDataNum());	// the boss's drop
	}
}
