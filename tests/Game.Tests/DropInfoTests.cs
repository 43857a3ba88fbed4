// The drop information of the monster information's evolution icons (GUIInfoEvolveMaterial) on the fixture of
// ApiJobTests.cs: where an evolution material drops, as the start reads it (MONSTER_GET_DROP_INFO) and as the
// panel's rows look it up (CheckData.CheckMonsterDrop / CheckEvolutionMaterialMonster) in the world's masters.
using GameServer;
using Xunit;

public partial class ApiJobTests
{
	// 進化素材 (シンカダマ) の入手先: ふたつの曜日の洞窟がサーバーから届き、行には月曜の曜日ダンジョン、その最初の洞窟と難易度が出る
	[Fact]
	public void AnEvolutionMaterialsDropInformationNamesTheFirstDailyDungeonOfItsList()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.MONSTER_GET_DROP_INFO));
		monsterDropInfo drop = System.Array.Find(masterDataManager.Instance.userMonster.dropInfos, d => d.MonsterId == 5);
		Assert.Equal(new[] { 110101, 110102 }, drop.DungeonIds);
		Assert.Equal(new[] { ServerState.DAILY_STAGE_ID }, drop.StageIds);

		Assert.Equal((int)WorldQuestData.DAILY_DUNGEON_TYPE.MONDAY, CheckData.CheckMonsterDrop(5).DailyDungeonType);
		CheckEvolutionMaterialMonsterInfo info = CheckData.CheckEvolutionMaterialMonster(5);
		Assert.Equal("曜日の門", info.StageName);
		Assert.Equal("曜日の洞窟", info.DungeonName);
		Assert.Equal("初級", info.Difficulty);
		// a monster that drops in no daily dungeon has none: its row shows the locked base
		Assert.Equal(0, CheckData.CheckMonsterDrop(1).DailyDungeonType);
	}
}
