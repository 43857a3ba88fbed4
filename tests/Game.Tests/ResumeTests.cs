// The quest's resume on the fixture of ApiJobTests.cs: a dungeon left in the middle is resumed
// (ResumeQuestConfirmDialog's WORLD_DUNGEON_RESUME) with the same party and helper it started with, so that
// GameBattle2.FromResumeStruct finds as many units as the battle saved; a battle's snapshot of its last move,
// held in memory, is written to the resume row when the game is left (OnApplicationPause), as the engine
// leaves it when the Player ends.
using GameServer;
using UnityEngine;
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

	[Fact]
	public void ABattleLeftInTheMiddleWritesItsLastMoveForTheNextStart()
	{
		WorldMasters();
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_NORMAL;
		GBResume.InitTable();	// as the start's logo screen makes it
		GameObject root = Placeholder.Create("GameBattle2", typeof(GameBattle2));
		root.SetActive(false);
		// the snapshot that a move's ResumeSave(false) holds: the second floor, four turns
		typeof(GameBattle2).GetField("gbResumeData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(root.GetComponent<GameBattle2>(), new GameBattle2.ResumeStruct { stageNo = 1, turnCount = 4 });
		Assert.Null(GBResume.Load());

		EngineHost.Leave();
		GameBattle2.ResumeStruct saved = GBResume.Load().gbResumeStructs;
		Assert.Equal(1, saved.stageNo);
		Assert.Equal(4, saved.turnCount);
	}
}
