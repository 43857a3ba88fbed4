// The battle's end on the fixture of ApiJobTests.cs: the dungeon-clear request as GameBattle2's
// resultAccess sends it, and the battle's result (resultConnectSuccess's setResultScore) reading the
// server's score, its per-item scores and the drops from the reply.
using System.Reflection;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TheBattleResultReadsTheScoresAndDropsOfTheClear()
	{
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = GameServer.ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESULT, new APIAccessParameter {
			m_nWorldDungeonBattleResult = 1, m_nWorldDungeonBattleScore = 1500, m_nWorldDungeonBattleFloorReached = 3 }));

		// the battle object stays inactive (no battle set-up); its result code reads the reply
		var root = new GameObject("GameBattle2");
		root.SetActive(false);
		var battle = root.AddComponent<GameBattle2>();
		const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		typeof(GameBattle2).GetMethod("setResultScore", any).Invoke(battle, null);
		Assert.Equal(1500, (int)typeof(GameBattle2).GetField("totalScore", any).GetValue(battle));
		Assert.Equal(1500, (int)typeof(GameBattle2).GetField("attackDamageScore", any).GetValue(battle));
		Assert.NotEmpty(masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonsterIds);
	}
}
