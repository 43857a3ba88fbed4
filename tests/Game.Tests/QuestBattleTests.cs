// The quest job's stamina check on the fixture of ApiJobTests.cs, through the stage select's own code: after a
// dungeon start has taken 5 of the player's 20 stamina, choosing the open dungeon that costs 18 opens the party
// panel with the no-energy start button, and its tap shows the game's LifeNaviDialog instead of the helper list.
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TooLittleStaminaForADungeonShowsTheLifeDialog()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter { m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = ServerState.WORLD_ID }));
		Assert.Equal(15, masterDataManager.Instance.userDataInfo.Stamina);

		StageScene();

		DungeonParty(ServerState.DUNGEON_ID + 2);
		GameObject button = GameObject.Find("StartBattleButtonNoEnergy");
		Assert.NotNull(button);
		Assert.Null(GameObject.Find("StartPickFriend"));
		button.GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		for (int frame = 0; frame < 30; frame++) EngineHost.Step();
		Assert.NotNull(GameObject.Find("LifeNaviDialog"));
	}
}
