// The stage select of the quest job on the fixture of ApiJobTests.cs: the world's map (a downloaded
// bundle that is not here, a placeholder) opened on the world chosen, its first area's stages built
// from the server's dungeon info as the stars that take a tap.
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TheStageSelectShowsTheOpenStagesOfTheWorld()
	{
		AskForTheStageSelect();
		GameObject stage = null;
		for (int frame = 0; frame < 600 && stage == null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			if (frame == 300) GUIScreenStageSelect.instance.AutoMoveToArea(0);	// the first area, as its tap picks it
			if (frame > 300) stage = GameObject.Find("area" + ServerState.STAGE_ID);
		}
		Assert.Equal("UIStageSelect", GUIMain.GetGUIScreenName());
		Assert.NotNull(stage);
		Assert.Equal(ServerState.STAGE_ID, stage.GetComponent<GUIStageCollider>().stageId);
	}

	// the weekly-event popup's tutorial (GUIScreenStageSelect waits for it to end) ends when its status request is refused
	[Fact]
	public void TheWeeklyEventTutorialEndsWhenItsStatusRequestFails()
	{
		AskForTheStageSelect();
		for (int frame = 0; frame < 300; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }

		server.State.Maintenance = true;
		GUITutorialWeeklyEvolve tutorial = GUIScreenStageSelect.instance.gameObject.AddComponent<GUITutorialWeeklyEvolve>();
		for (int frame = 0; frame < 600 && tutorial != null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			UnityEngine.Object.FindObjectOfType<CMDMaintenance1>()?.ClosePanel(false);
		}
		Assert.True(tutorial == null);
	}

	// the world's dungeon info read, then the stage select of the world asked for as the world select asks for it
	void AskForTheStageSelect()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = ServerState.WORLD_ID }));
		StageScene();
		GUIScreenStageCommon.worldId = ServerState.WORLD_ID;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelect", false);
	}

	// the world's masters and the player, as the start reads them, into the scene's MonsterManager
	void WorldMasters()
	{
		SceneMonsterManager();
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD, APIAccessId.MASTER_GET_WORLD_AREA,
			APIAccessId.MASTER_GET_WORLD_STAGE, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
	}

	// the scene's GUI (as GuiTests' scene) with the sound manager
	static void StageScene()
	{
		GuiTests.FreshGuiStatics();
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
		GUITitle.instance = null;
		GUIMain.self = null;
		GameObject gui = new GameObject("GUI");
		gui.AddComponent<Camera>().orthographic = true;
		gui.AddComponent<GUIManager>();
		GUIFace face = new GameObject("FaceUI").AddComponent<GUIFace>();
		face.baseBG = new GameObject("BaseBG");
		face.baseBG2 = new GameObject("BaseBG2");
		GameObject bar = new GameObject("FaceIndicatorUI");
		bar.SetActive(false);
		GUIFaceIndicator indicator = bar.AddComponent<GUIFaceIndicator>();
		indicator.guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
		typeof(GUIFaceIndicator).GetField("goPartsTop", field).SetValue(indicator, new GameObject("PartsTop"));
		typeof(GUIFaceIndicator).GetField("expWindow", field).SetValue(indicator, BlankPrefab.Create("ExpWindow", typeof(GUIExpWindow)).GetComponent<GUIExpWindow>());
		bar.SetActive(true);
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		EngineHost.Step();
	}

	// the stage select from the world, as its own code runs it: the first area, the dungeon list (the stage's star
	// tapped), then a dungeon's row and its party panel
	static void DungeonParty(int dungeonId)
	{
		GUIScreenStageCommon.worldId = ServerState.WORLD_ID;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelect", false);
		int chosen = -1;
		for (int frame = 0; frame < 900 && (chosen < 0 || frame < chosen + 60); frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			if (frame == 300) GUIScreenStageSelect.instance.AutoMoveToArea(0);
			if (frame == 460) GameObject.Find("area" + ServerState.STAGE_ID).GetComponent<GUIStageCollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
			if (frame > 460 && chosen < 0 && GUIScreenStageCommon.commonInst.state == StageSelectState.DUNGEON_LIST && !GUIScreenStageCommon.isInTransition)
			{
				chosen = frame;
				GUIScreenStageCommon.ListPartsSelected(masterDataManager.Instance.worldQuestData.GetUserDungeonData(dungeonId));
			}
		}
	}
}
