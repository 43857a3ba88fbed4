// The quest job on the fixture of ApiJobTests.cs: a world's dungeons as the stage screens read them,
// and the next one opened by a clear; the endless dungeon's floors kept in its history.
using GameServer;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void ClearingADungeonOpensTheNextOne()
	{
		// The monster and world masters are loaded before the dungeon info that refers to them.
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD, APIAccessId.MASTER_GET_WORLD_AREA,
			APIAccessId.MASTER_GET_WORLD_STAGE, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		// Reads the user's dungeon states for the fixture's world.
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = ServerState.WORLD_ID }));
		WorldQuestData world = masterDataManager.Instance.worldQuestData;
		// At the start, the first dungeon is new and the next id is locked.
		Assert.True(world.GetUserDungeonData(ServerState.DUNGEON_ID).IsNew);
		Assert.True(world.GetUserDungeonData(ServerState.DUNGEON_ID + 1).IsLocked);

		// Starts the dungeon with party 1; the result job below refers to this run.
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter {
			m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		// The result reports a score of 2000 and floor 3 reached.
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_RESULT, new APIAccessParameter {
			m_nWorldDungeonBattleResult = 1, m_nWorldDungeonBattleScore = 2000, m_nWorldDungeonBattleFloorReached = 3 }));

		Assert.True(world.GetUserDungeonData(ServerState.DUNGEON_ID).IsClear);
		// Clearing the first dungeon moves the next one from locked to new.
		Assert.True(world.GetUserDungeonData(ServerState.DUNGEON_ID + 1).IsNew);
	}
}

public partial class ApiJobTests
{
	[Fact]
	public void AnEndlessRunIsKeptInTheHistoryAndTheDeepestFloor()
	{
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD, APIAccessId.MASTER_GET_WORLD_AREA,
			APIAccessId.MASTER_GET_WORLD_STAGE, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		// Before any run there are two endless dungeons and a deepest floor of 0.
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO));
		WorldQuestData world = masterDataManager.Instance.worldQuestData;
		Assert.Equal(2, world.endlessDungeonInfo.Length);
		Assert.Equal(0, world.endlessDungeonMaxFloor);

		// The same parameter serves both start and result; the result job reads the floor reached,
		// 3.
		var run = new APIAccessParameter { m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1, m_nWorldDungeonBattleFloorReached = 3 };
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		// Info and history are read again after the run, so the asserts see the server's new
		// state.
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_HISTORY_LIST));

		// The single run of 3 floors becomes the deepest floor and the only history row.
		Assert.Equal(3, world.endlessDungeonMaxFloor);
		Assert.Single(world.historyListItems);
		Assert.Equal(3, world.historyListItems[0].ArrivalFloor);
		Assert.Equal(ServerState.DUNGEON_ID, world.historyListItems[0].WorldDungeonId);
	}
}
