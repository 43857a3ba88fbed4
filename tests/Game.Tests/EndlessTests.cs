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
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, true);	// a later visit: no tutorial script

		StageScene();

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
