// The new player's tutorial from the world (step 5) to its end, on the fixture of ApiJobTests.cs, as GUIMain
// and the world select's script (Resources/Tutorial/Prologue) lead it: the name window's name sent
// (SYSTEM_SET_USER_NAME) and read back with 020001, the tutorial gacha and the party's pages, the world
// chosen (its globe), the stage select's tutorial; then the tutorial dungeon's return (UIStart in TUTORIAL2
// mode) ends the tutorial (TUTORIAL_END) and opens the stage select.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void TheTutorialFromTheWorldNamesThePlayerAndEndsAtTheStageSelect()
	{
		string repo = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(repo, "Game.sln"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
		Directory.CreateDirectory(Path.Combine(dir, "Tutorial"));
		File.Copy(Path.Combine(repo, "Resources", "Tutorial", "Prologue.txt"), Path.Combine(dir, "Tutorial", "Prologue.txt"));
		WorldMasters();
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_LOGIN));
		Singleton<MonsterManager>.Instance.setMonsterManagerData();
		StageScene();
		GUIMain.CreateTutorialObject();
		TutorialData tutorial = masterDataManager.Instance.tutorialData;
		tutorial.Step = 5;
		GUIMain.NextTutorialScreen();
		Run(() => GUITutorialBase.instance.transform.Find("NameWindow").gameObject.activeSelf);

		// the name typed on the keyboard that the name's field opens, then OK
		Transform window = GUITutorialBase.instance.transform.Find("NameWindow");
		window.Find("NameField").GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		TouchScreenKeyboard.current.text = "ユウシャ";
		TouchScreenKeyboard.current.done = true;
		EngineHost.Step();
		window.Find("BtnOK").GetComponent<GUICollider>().OnTouchEnded(new Touch(), Vector2.zero, true);
		Run(() => GUIMain.GetGUIScreenName() == "UIGatchaAnimation");
		Assert.Equal("ユウシャ", player.Nickname);
		Assert.Equal("ユウシャ", masterDataManager.Instance.userDataInfo.Name);

		// the gacha's end shows the party one by one, then the world, whose script opens the monster pages
		EngineHost.Step();
		GUIManager.GetCurrentGUI().SendMessage("EndGatcha");
		int frames = 0;
		Run(() => {
			// closed once it is seen: GUIScreenMonsterInfoDLG stays at zero scale until its base Show, which gives the close its callback
			GameObject dialog = GameObject.Find("UIMonsterInformationDLG");
			if (++frames % 60 == 0 && dialog != null && dialog.transform.localScale.x > 0f) dialog.SendMessage("OnClose");
			return GUIMain.GetGUIScreenName() == "UIMonsterInformation";
		});
		Run(() => {
			if (++frames % 60 == 0) GUITutorialMonsterInfoPage.instance.TouchAction();
			return GUIMain.GetGUIScreenName() == "UIWorldSelect";
		});
		// the script's last step lets the world be chosen once the globe has turned
		Run(() => {
			if (++frames % 60 == 0 && GUITutorialWorldSelect.scriptCounterWorld == 4) GameObject.Find("WorldSelectMain")?.SendMessage("selectWorld", "2");
			return GUIMain.GetGUIScreenName() == "UIStageSelect";
		});
		Assert.NotNull(GUIManager.GetCurrentGUI().GetComponent<GUITutorialStageSelect>());

		// back from the tutorial dungeon
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_TUTORIAL2;
		GUIMain.ReqScreen("UIStart", true);
		Run(() => !tutorial.IsTutorial && GUIMain.GetGUIScreenName() == "UIStageSelect");
		Assert.Equal(1, player.TutorialStatus);
	}

	static void Run(Func<bool> done)
	{
		for (int frame = 0; frame < 3000 && !done(); frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
		}
		Assert.True(done());
	}
}
