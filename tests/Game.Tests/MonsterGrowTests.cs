// The monsters' growing jobs beyond MonsterTests.cs: evolution as GUIScreenMonsterEvolutionConfirmation.Evolve
// sends it (MONSTER_EVOLUTION, or MONSTER_FUSION with the partner for an ultimate evolution), through the
// game's own access classes on the fixture of ApiJobTests.cs.
using System.Linq;
using Xunit;

public partial class ApiJobTests
{
	// 進化: 素材 (シンカダマ) とゴールドを払い、同じモンスターが一段上になって次の返事に出る
	[Fact]
	public void EvolutionEatsItsMaterialTakesGoldAndTheEvolvedMonsterIsInTheNextReply()
	{
		GameServer.OwnedMonster baseMonster = server.State.AddMonster(player, 1), material = server.State.AddMonster(player, 5);
		// the client's check of the materials reads the monster and evolution masters, as the download stores them
		foreach (var row in GameServer.ServerState.MonsterM) masterDataManager.Instance.addMonsterMasterList(monsterMasterData.makeInstance(new JSONObject(row.ToString()), true, 0));
		foreach (var row in GameServer.ServerState.MonsterEvolutionM) masterDataManager.Instance.addEvolutionMasterList(evolutionMasterData.makeInstance(new JSONObject(row.ToString()), true));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int gold = masterDataManager.Instance.userDataInfo.Gamemoney;

		Assert.Equal("ok", Access(APIAccessId.MONSTER_EVOLUTION, new APIAccessParameter { m_nMonsterTargetId = baseMonster.UserMonsterId }));
		Assert.Equal(baseMonster.UserMonsterId, masterDataManager.Instance.userTemporary.m_nUserMonsterIdAfterEvolution);
		Assert.Equal(gold - 500, masterDataManager.Instance.userDataInfo.Gamemoney);
		Assert.DoesNotContain(material, player.Monsters);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal(2, MonsterManager.GetUserMonsterDataByUnique(baseMonster.UserMonsterId).MonsterId);
	}

	// 究極進化: ニワトリンとイシゴロンが合わさってホウオウンになり、相手は消える
	[Fact]
	public void UltimateEvolutionJoinsThePairIntoTheResultAndThePartnerGoes()
	{
		GameServer.OwnedMonster baseMonster = server.State.AddMonster(player, 2), partner = server.State.AddMonster(player, 3);
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int gold = masterDataManager.Instance.userDataInfo.Gamemoney, monsters = masterDataManager.Instance.userMonster.getMonsterDataNum();

		Assert.Equal("ok", Access(APIAccessId.MONSTER_FUSION, new APIAccessParameter {
			m_nMonsterTargetId = baseMonster.UserMonsterId, m_nMonsterIdForFusionPartner = partner.UserMonsterId }));
		Assert.Equal(gold - 300, masterDataManager.Instance.userDataInfo.Gamemoney);
		Assert.Equal(monsters - 1, masterDataManager.Instance.userMonster.getMonsterDataNum());
		Assert.Equal(6, MonsterManager.GetUserMonsterDataByUnique(masterDataManager.Instance.userTemporary.m_nUserMonsterIdAfterFusion).MonsterId);
	}
}
