// The endless dungeon on the fixture of ApiJobTests.cs: from the world's endless info, its main menu lists the
// friends' deepest floors, and its ranking button opens the ranking dialog with the server's ranking, a row a
// player; a row of the tower is choosable (its floor name child stands), and choosing it opens the party dialog
// with the three parties of the server's endless decks, whose battle start saves them and starts the endless run
// of that dungeon; the end of a run (090203) brings the rewards of the floors reached for the first time, read
// from the reward master into the result, given once (star pieces in the next user info), and the reward dialog
// that the battle's end opens (CMDEndlessDungeonReward) lists the dungeon's floor rewards; the result dialog
// (CMDEndlessDungeonResult) shows the best score that the battle's end gives it after opening it; a run that ends before
// its dungeon's last floor is lost (no clear bonus) and the endless ranking shows its floor. A first visit runs the
// tutorial script shipped under Resources/ to its end, which opens the help window (closed, it opens the main menu).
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
		EngineHost.Step();
		var rows = view.GetComponentsInChildren<GUIListPartsEndlessDungeonRanking>(true);
		Assert.Equal(masterDataManager.Instance.worldQuestData.rankingEndlessListItemsForAll.Length, rows.Length);
		Assert.True(rows.Length > 1);
	}

	[Fact]
	public void TheEndlessDungeonsFirstVisitRunsItsScriptToTheHelpWindow()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, false);
		// the shipped script in the fixture's Resources folder
		string repo = System.AppDomain.CurrentDomain.BaseDirectory;
		while (!System.IO.File.Exists(System.IO.Path.Combine(repo, "Game.sln"))) repo = System.IO.Path.GetDirectoryName(repo.TrimEnd('/'));
		System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, "EndlessDungeon"));
		System.IO.File.Copy(System.IO.Path.Combine(repo, "Resources/EndlessDungeon/EndlessDScript.txt"), System.IO.Path.Combine(dir, "EndlessDungeon/EndlessDScript.txt"));
		StageScene();

		GUIScreenStageCommon.worldId = 5;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelectEndless", false);
		GameObject help = null;
		for (int frame = 0; frame < 900 && help == null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			help = GameObject.Find("GUI/CMDWebWindow/Button0");
		}
		Assert.NotNull(help);	// the script's end (OnFinished) opened the help
		Assert.True(ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON));
		Assert.Null(GUITutorialEvent.instance);
	}

	// the endless world's stage select with its dungeon list opened by the enter button (after the menu's slide-in): the list's rows
	GUIPartsEndless_DungeonList[] OpenEndlessDungeonList(System.Action afterWorldInfo = null)
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, true);
		if (afterWorldInfo != null) afterWorldInfo();
		StageScene();
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		EngineHost.Step();
		GUIScreenStageCommon.worldId = 5;
		GUIScreenStageCommon.isFromWorld = true;
		GUIMain.ReqScreen("UIStageSelectEndless", false);
		for (int frame = 0; frame < 900 && (GUIScreenStageSelectEndless.instance == null || GUIScreenStageSelectEndless.instance.GetComponentsInChildren<GUIPartsEndless_MainMenu>().Length == 0); frame++)
		{ EngineHost.Step(); System.Threading.Thread.Sleep(2); }
		for (int frame = 0; frame < 60; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		GUIScreenStageSelectEndless.instance.OnTouch(new GameObject("DungeonEnterButton").AddComponent<GUICollider>());
		for (int frame = 0; frame < 300; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		return GUIScreenStageSelectEndless.instance.GetComponentsInChildren<GUIPartsEndless_DungeonList>(true).Where(r => r.name == "DungeonList").ToArray();
	}

	[Fact]
	public void AnEndlessDungeonRowOpensThePartyDialogWithTheEndlessParties()
	{
		var rows = OpenEndlessDungeonList();
		Assert.Equal(2, rows.Length);
		Assert.All(rows, r => Assert.NotNull(r.CallBackClass));	// choosable: each row's floor name stands

		// the row as its touch sends it
		GUIPartsEndless_DungeonList row = rows.First(r => r.DungeonID == ServerState.ENDLESS_STAGE_ID * 100 + 2);
		row.CallBackClass.SendMessage(row.MethodToInvoke, row);
		Assert.Equal(row.DungeonID, GUIScreenStageSelectEndless.instance.DungeonID);
		GUIViewEndlessPartySet party = GUIScreenStageCommon.commonInst.PartySetDialog.GetComponent<GUIViewEndlessPartySet>();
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

	// a battle start that the server refuses (too little stamina): the error dialog closed, the dungeon list takes touches again
	[Fact]
	public void AnEndlessBattleStartTheServerRefusesGoesBackToTheDungeonList()
	{
		GUIPartsEndless_DungeonList row = OpenEndlessDungeonList().First(r => r.DungeonID == ServerState.ENDLESS_STAGE_ID * 100 + 2);
		row.CallBackClass.SendMessage(row.MethodToInvoke, row);
		for (int frame = 0; frame < 60; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }

		player.Stamina = 0;
		string scene = null;
		EngineHost.LoadLevelHandler = name => scene = name;
		GUIScreenStageCommon.commonInst.PartySetDialog.GetComponent<GUIViewEndlessPartySet>().StartBattle();
		for (int frame = 0; frame < 600 && CMDConnectAlert.instance == null; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		Assert.NotNull(CMDConnectAlert.instance);	// E-WD02
		CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		for (int frame = 0; frame < 300 && GUIScreenStageCommon.isDialogOpen; frame++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
		EngineHost.LoadLevelHandler = null;
		Assert.Null(scene);
		Assert.False(GUIScreenStageCommon.isDialogOpen);
		Assert.Null(FakeDialog.s_Instance);
	}

	[Fact]
	public void AnEndlessDungeonListBuildsTheOpenFloorAfterALockedOne()
	{
		// the tower's first dungeon not open
		var rows = OpenEndlessDungeonList(() => masterDataManager.Instance.worldQuestData.GetUserDungeonData(ServerState.ENDLESS_STAGE_ID * 100 + 1).IsLocked = true);
		Assert.Equal(new[] { ServerState.ENDLESS_STAGE_ID * 100 + 2 }, rows.Select(r => r.DungeonID));
	}

	[Fact]
	public void AnEndlessRunsFloorRewardsComeOnceAndTheRewardDialogListsThem()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		player.Stamina = player.StaminaMax;
		int starPieces = masterDataManager.Instance.userDataInfo.StarPiece;
		WorldQuestData world = masterDataManager.Instance.worldQuestData;

		// a run of the tower's first dungeon to its third floor, as the battle's end sends it
		GameManager.instance.SelectDungeonId = ServerState.ENDLESS_STAGE_ID * 100 + 1;
		var run = new APIAccessParameter { m_nWorldDungeonIdForStart = GameManager.instance.SelectDungeonId, m_nWorldDungeonBattleFloorReached = 3 };
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal(3, world.endlessDungeonRewards.Length);		// the dungeon's rewards: floors 2, 3 and 5
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		Assert.Equal(new[] { 2, 3 }, world.dungeonResultData.EndlessRewards.Select(r => r.NeedFloorNum));
		Assert.Equal(starPieces + 1 + 1, masterDataManager.Instance.userDataInfo.StarPiece);	// the floor 2 reward and the first clear's

		// the reward dialog as the battle's end shows it, with the view it loads
		StageScene();
		GUIManager.ShowCommonDialog(idx => { }, false, "CMDEndlessDungeonReward");
		EngineHost.Step();
		EngineHost.Step();
		GameObject view = GameObject.Find("GUI/CMDEndlessDungeonReward/View");
		Assert.Equal(3, view.GetComponentsInChildren<GUIPartsEndless_Reward>(true).Count(p => p.name.StartsWith("RewardList_")));

		// the same floors again: nothing more
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		Assert.Empty(world.dungeonResultData.EndlessRewards);
		Assert.Equal(starPieces + 2, masterDataManager.Instance.userDataInfo.StarPiece);
	}

	[Fact]
	public void AnEndlessRunLostOnItsSecondFloorEndsAsLostAndTheRankingShowsItsFloor()
	{
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD));
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, new APIAccessParameter { m_nWorldId = 5 }));
		int starPieces = masterDataManager.Instance.userDataInfo.StarPiece, gold = masterDataManager.Instance.userDataInfo.Gamemoney;

		// the parties fell on the tower's second floor: the first one reached, as the battle's end sends it
		GameManager.instance.SelectDungeonId = ServerState.ENDLESS_STAGE_ID * 100 + 1;
		var run = new APIAccessParameter { m_nWorldDungeonIdForStart = GameManager.instance.SelectDungeonId, m_nWorldDungeonBattleFloorReached = 1 };
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, run));
		Assert.Equal("ok", Access(APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT, run));
		Assert.Equal(DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE, masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType);
		Assert.Equal(starPieces, masterDataManager.Instance.userDataInfo.StarPiece);
		Assert.Equal(gold, masterDataManager.Instance.userDataInfo.Gamemoney);

		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_ENDLESS_RANKING_LIST));
		Assert.Equal(1, masterDataManager.Instance.worldQuestData.playerEndlessRankForAll.Score);
	}

	[Fact]
	public void TheEndlessResultShowsTheBestScoreGivenAfterItOpens()
	{
		StageScene();
		GUIManager.ShowCommonDialog(idx => { }, false, "CMDEndlessDungeonResult");
		CMDEndlessDungeonResult.instance.oldMaxScore = 12;	// as GameBattle2_resultMain.cs gives it, after the dialog opens
		EngineHost.Step();
		EngineHost.Step();
		var best = (GameStringsFont)typeof(CMDEndlessDungeonResult).GetField("TEXT_MAX", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(CMDEndlessDungeonResult.instance);
		Assert.Equal("12", best.text);
	}
}
