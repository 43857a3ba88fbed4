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
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD, APIAccessId.MASTER_GET_WORLD_AREA,
			APIAccessId.MASTER_GET_WORLD_STAGE, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_DUNGEON_START, new APIAccessParameter { m_nWorldDungeonIdForStart = ServerState.DUNGEON_ID, m_nWorldDeckNoForStart = 1 }));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = ServerState.WORLD_ID }));
		Assert.Equal(15, masterDataManager.Instance.userDataInfo.Stamina);

		// the scene's GUI as in TheStageSelectShowsTheOpenStagesOfTheWorld
		GuiTests.FreshGuiStatics();
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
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
		SceneMonsterManager();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		EngineHost.Step();

		GUIScreenStageCommon.worldId = ServerState.WORLD_ID;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelect", false);
		for (int frame = 0; frame < 700; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			if (frame == 300) GUIScreenStageSelect.instance.AutoMoveToArea(0);
			// the dungeon list (its view shown as the missing prefab would), then the dungeon's row tapped
			if (frame == 450) GUIScreenStageCommon.commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>().ShowGUI();
			if (frame == 550) GUIScreenStageCommon.ListPartsSelected(masterDataManager.Instance.worldQuestData.GetUserDungeonData(ServerState.DUNGEON_ID + 2));
			if (frame == 551) { GUIScreenStageCommon.commonInst.viewDic["Party"].SendMessage("ShowGUI"); GUIScreenStageCommon.commonInst.viewDic["Party"].SendMessage("ShowParty"); }
		}
		GameObject button = GameObject.Find("StartBattleButtonNoEnergy");
		Assert.NotNull(button);
		Assert.Null(GameObject.Find("StartPickFriend"));
		button.GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		for (int frame = 0; frame < 30; frame++) EngineHost.Step();
		Assert.NotNull(GameObject.Find("LifeNaviDialog"));
	}
}
