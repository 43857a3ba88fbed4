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

		GUIScreenStageCommon.worldId = ServerState.WORLD_ID;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelect", false);
		int chosen = -1;
		for (int frame = 0; frame < 900 && (chosen < 0 || frame < chosen + 60); frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			if (frame == 300) GUIScreenStageSelect.instance.AutoMoveToArea(0);
			// the dungeon list (its view shown as the missing prefab would, the stage's star tapped), then the dungeon's row
			if (frame == 450) GUIScreenStageCommon.commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>().ShowGUI();
			if (frame == 460) GameObject.Find("area" + ServerState.STAGE_ID).GetComponent<GUIStageCollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
			if (frame > 460 && chosen < 0 && GUIScreenStageCommon.commonInst.state == StageSelectState.DUNGEON_LIST && !GUIScreenStageCommon.isInTransition)
			{
				chosen = frame;
				GUIScreenStageCommon.ListPartsSelected(masterDataManager.Instance.worldQuestData.GetUserDungeonData(ServerState.DUNGEON_ID + 2));
				GUIScreenStageCommon.commonInst.viewDic["Party"].SendMessage("ShowGUI");
				GUIScreenStageCommon.commonInst.viewDic["Party"].SendMessage("ShowParty");
			}
		}
		GameObject button = GameObject.Find("StartBattleButtonNoEnergy");
		Assert.NotNull(button);
		Assert.Null(GameObject.Find("StartPickFriend"));
		button.GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		for (int frame = 0; frame < 30; frame++) EngineHost.Step();
		Assert.NotNull(GameObject.Find("LifeNaviDialog"));
	}
}
