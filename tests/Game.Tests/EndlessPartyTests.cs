// The endless dungeon's dungeon list on the fixture of ApiJobTests.cs: a row of the tower is choosable (its floor
// name child stands), and choosing it opens the party dialog with the three parties of the server's endless decks;
// its battle start saves them and starts the endless run of that dungeon.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void AnEndlessDungeonRowOpensThePartyDialogWithTheEndlessParties()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, true);

		StageScene();
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		EngineHost.Step();

		GUIScreenStageCommon.worldId = 5;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelectEndless", false);
		for (int frame = 0; frame < 900 && (GUIScreenStageSelectEndless.instance == null || GUIScreenStageSelectEndless.instance.GetComponentsInChildren<GUIPartsEndless_MainMenu>().Length == 0); frame++)
		{ EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		for (int frame = 0; frame < 60; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }	// the menu's slide-in

		GUIScreenStageSelectEndless.instance.OnTouch(new GameObject("DungeonEnterButton").AddComponent<GUICollider>());
		for (int frame = 0; frame < 300; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		var rows = GUIScreenStageSelectEndless.instance.GetComponentsInChildren<GUIPartsEndless_DungeonList>(true).Where(r => r.name == "DungeonList").ToArray();
		Assert.Equal(2, rows.Length);
		Assert.All(rows, r => Assert.NotNull(r.CallBackClass));	// choosable: each row's floor name stands

		// the row as its touch sends it
		GUIPartsEndless_DungeonList row = rows.First(r => r.DungeonID == ServerState.ENDLESS_STAGE_ID * 100 + 2);
		row.CallBackClass.SendMessage(row.MethodToInvoke, row);
		Assert.Equal(row.DungeonID, GUIScreenStageSelectEndless.instance.DungeonID);
		GUIViewEndlessPartySet party = GUIScreenStageCommon.commonInst.PartySetDialog.GetComponent<GUIViewEndlessPartySet>();
		party.ShowGUI();	// the popup's prefab shows it
		for (int frame = 0; frame < 60; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		for (int i = 1; i <= 3; i++)
			Assert.Equal(3, party.transform.Find("set_party" + i).GetComponentsInChildren<Transform>(true).Count(t => t.name.StartsWith("MonsterIcon_")));

		// the battle from the dialog: the parties saved (090205), the endless start (090202) of the chosen dungeon, the battle scene asked for
		string scene = null;
		EngineHost.LoadLevelHandler = name => scene = name;
		party.StartBattle();
		for (int frame = 0; frame < 600 && scene == null; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		EngineHost.LoadLevelHandler = null;
		Assert.Equal("GameBattle2", scene);
		Assert.Equal(row.DungeonID, GameManager.instance.SelectDungeonId);
	}
}
