// The endless dungeon's screen on the fixture of ApiJobTests.cs: from the world's endless info, its main
// menu lists the friends' deepest floors, and its ranking button opens the ranking dialog with the
// server's ranking, a row a player.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TheEndlessDungeonListsTheFriendsFloorsAndTheRanking()
	{
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_WORLD, APIAccessId.MASTER_GET_WORLD_AREA,
			APIAccessId.MASTER_GET_WORLD_STAGE, APIAccessId.MASTER_GET_WORLD_DUNGEON })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, true);	// a later visit: no tutorial script

		// the scene's GUI (as StageSelectTests' scene)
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

		GUIScreenStageCommon.worldId = 5;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelectEndless", false);
		GUIPartsEndless_MainMenu[] friends = new GUIPartsEndless_MainMenu[0];
		for (int frame = 0; frame < 900 && friends.Length == 0; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			if (GUIScreenStageSelectEndless.instance != null)
				friends = GUIScreenStageSelectEndless.instance.GetComponentsInChildren<GUIPartsEndless_MainMenu>();
		}
		Assert.Equal("UIStageSelectEndless", GUIMain.GetGUIScreenName());
		Assert.True(friends.Length > 1);

		for (int frame = 0; frame < 60; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }	// the menu's slide-in

		// the ranking button (a prefab's button that the screen's OnTouch takes by its name)
		GameObject button = new GameObject("rbutton_rank");
		GUIScreenStageSelectEndless.instance.OnTouch(button.AddComponent<GUICollider>());
		GameObject view = null;
		for (int frame = 0; frame < 600 && view == null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			view = GameObject.Find("GUI/EndlessDialog/View");
		}
		Assert.NotNull(view);
		view.GetComponent<GUIVIewEndlesDungeonRanking>().ShowGUI();	// a popup that its prefab shows
		EngineHost.Step();
		var rows = view.GetComponentsInChildren<GUIListPartsEndlessDungeonRanking>(true);
		Assert.Equal(masterDataManager.Instance.worldQuestData.rankingEndlessListItemsForAll.Length, rows.Length);
		Assert.True(rows.Length > 1);
	}
}
