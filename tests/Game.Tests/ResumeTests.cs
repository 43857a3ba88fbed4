// The quest's resume on the fixture of ApiJobTests.cs: a dungeon left in the middle is resumed
// (ResumeQuestConfirmDialog's WORLD_DUNGEON_RESUME) with the same party and helper it started with, so that
// GameBattle2.FromResumeStruct finds as many units as the battle saved.
using GameServer;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void AResumedDungeonHasThePartyAndHelperItStartedWith()
	{
		WorldMasters();
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_NORMAL;	// a normal dungeon, as the stage select sets it
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter { m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID,
			m_nWorldDeckNoForStart = 1, m_nWorldFellowUserIdForStart = ServerState.FRIEND_USER_ID }));
		int units = masterDataManager.Instance.worldQuestData.dungeonStartData.DeckMonsters.Length;

		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESUME, new APIAccessParameter { m_nStartId = APIAgent.Instance.StartId }));
		System.Console.WriteLine("UNITS " + units + " " + masterDataManager.Instance.worldQuestData.dungeonStartData.DeckMonsters.Length + " " + GameManager.instance);
		Assert.Equal(units, masterDataManager.Instance.worldQuestData.dungeonStartData.DeckMonsters.Length);
	}
}
