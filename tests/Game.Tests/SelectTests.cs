// The helper choice's check on the fixture of ApiJobTests.cs, through the stage select's own code: the party
// panel's start opens the helper list (090004), starting with no helper chosen asks the game's NoFriendDialog
// (the prefab "NoFriendConfirmDialog"), and its yes starts the dungeon with the chosen party and no helper:
// the server keeps the run (its dungeon, the second party, no helper) and takes the dungeon's stamina.
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void StartingWithNoHelperAsksTheNoFriendDialogAndYesStartsWithThePartyAlone()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = ServerState.WORLD_ID }));
		int stamina = player.Stamina;

		StageScene();

		DungeonParty(ServerState.DUNGEON_ID);
		Assert.False(GUIScreenStageCommon.isTutorial);
		// the second party, as the panel's right arrow sends it
		for (int frame = 0; frame < 120; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		GUIScreenStageCommon.commonInst.viewDic["Party"].transform.Find("MonsterPartySelectListPanel2").SendMessage("OnTouchMoveRight");
		for (int frame = 0; frame < 120; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		GameObject.Find("StartPickFriend").GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		for (int frame = 0; frame < 300 && GUIViewStageFriend.instance == null; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		for (int frame = 0; frame < 60; frame++) EngineHost.Step();

		GUIViewStageFriend.instance.StartBattle();
		for (int frame = 0; frame < 30; frame++) EngineHost.Step();
		GameObject dialog = GameObject.Find("NoFriendConfirmDialog");
		Assert.NotNull(dialog.GetComponent<NoFriendDialog>());
		dialog.SendMessage("OnBtnYes");
		for (int frame = 0; frame < 600 && player.StartId == 0; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }

		Assert.Equal(ServerState.DUNGEON_ID, player.StartDungeonId);
		Assert.Equal(1, player.StartDeckNum);
		Assert.True(player.StartFellowUserId <= 0);
		Assert.Equal(stamina - 5, player.Stamina);
	}
}
