// The new player's tutorial as GUIMain leads it: LOGIN says the player has not finished it, the title's
// start asks for step 2, GUIMain.NextTutorialScreen reports the step (TUTORIAL_SET_STEP) and opens the
// opening movie (UIMovie), the movie's files are asked for, the movie plays to its end (the video
// plug-in's stand-in), and the next step is reported and leads to the tutorial battle's scene.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
	readonly GameServer.Server server = new GameServer.Server { Log = s => { } };
	readonly string dir = Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Guid.NewGuid().ToString("N"));

	public TutorialTests()
	{
		server.Start(0);
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
		NpLocalDbController.closeConnection();
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
		GUIMain.self = null;
		GuiTests.FreshGuiStatics();
	}

	public void Dispose()
	{
		server.Stop();
		NpOAuthController.clearInitialized();
		NpLocalDbController.closeConnection();
		EngineHost.ServerRedirect = null;
		EngineHost.LoadLevelHandler = null;
		GuiTests.FreshGuiStatics();
		EngineHost.Reset();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	static void RunUntil(Func<bool> done)
	{
		for (int frame = 0; frame < 1500 && !done(); frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	public class Logo : MonoBehaviour
	{
		public bool loggedIn;
		void OnLogin() { loggedIn = true; }
	}

	string scene;

	// the start that both tests share
	GameServer.Player StartAsANewPlayer()
	{
		// the startup scene's GUI and managers, as the Player makes them
		GameObject gui = new GameObject("GUI");
		gui.AddComponent<Camera>();
		gui.AddComponent<GUIManager>();
		GUIFace face = new GameObject("FaceUI").AddComponent<GUIFace>();
		face.baseBG = new GameObject("BaseBG");
		face.baseBG2 = new GameObject("BaseBG2");
		GUIFaceIndicator indicator = new GameObject("FaceIndicator").AddComponent<GUIFaceIndicator>();
		indicator.guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
		new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent<masterDataManager>();
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		EngineHost.LoadLevelHandler = name => scene = name;
		EngineHost.Step();
		NpOAuthController.clearInitialized();
		Assert.True(NpOAuthController.oauthInitialize("tutorial-tests-" + Guid.NewGuid().ToString("N")));
		GameServer.Player player = server.State.Players[NpOAuthController.getUserId()];

		// LOGIN, as the logo screen sends it: a new player is in the tutorial, at its first step
		Logo logo = new GameObject("Logo").AddComponent<Logo>();
		Assert.True(APIAgent.Instance.Access(APIAccessId.SYSTEM_LOGIN, logo, "OnLogin", "OnLogin", null, false, false));
		RunUntil(() => logo.loggedIn);
		Assert.True(masterDataManager.Instance.tutorialData.IsTutorial);
		Assert.Equal(0, masterDataManager.Instance.tutorialData.Step);
		return player;
	}

	[Fact]
	public void TheOpeningMovieReportsItsStepsAndLeadsToTheTutorialBattle()
	{
		GameServer.Player player = StartAsANewPlayer();
		TutorialData tutorial = masterDataManager.Instance.tutorialData;

		// the title's start (GUIScreenTopTitle.NextScreen at step 1): step 2, the opening movie
		tutorial.Step = 2;
		GUIMain.NextTutorialScreen();
		RunUntil(() => GUIMain.GetGUIScreenName() == "UIMovie");
		Assert.Equal(2, player.TutorialStep);
		Assert.Equal("Movie/movieOp1.mp4", GUIScreenMovie.PlayMovie);

		// the movie ends: step 3 is reported and the battle scene is asked for in the tutorial's mode
		RunUntil(() => scene != null);
		Assert.Equal("GameBattle2", scene);
		Assert.Equal(3, player.TutorialStep);
		Assert.Equal(4, tutorial.Step);
		Assert.Equal(GameManager._GAME_MODE._GAME_MODE_TUTORIAL1, GameManager.instance.GameMode);
	}

	[Fact]
	public void AfterTheTutorialBattleTheSecondMovieLeadsToTheWorld()
	{
		GameServer.Player player = StartAsANewPlayer();
		// the battle won, MEMain loads again and opens UIStart, which goes on with the tutorial's next step
		Placeholder.Create("MonsterManager", typeof(MonsterManager));	// with its prefab fields, as the scene holds it
		masterDataManager.Instance.tutorialData.Step = 4;
		GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_TUTORIAL1;
		GUIMain.ReqScreen("UIStart", true);
		RunUntil(() => GUIMain.GetGUIScreenName() == "UIMovie");
		Assert.Equal(4, player.TutorialStep);
		Assert.Equal("Movie/movieOp2.mp4", GUIScreenMovie.PlayMovie);

		// the movie ends: step 5 is reported and the world (the home screen) opens with the tutorial's part
		RunUntil(() => GUIMain.GetGUIScreenName() == "UIWorldSelect");
		Assert.Equal(5, player.TutorialStep);
		Assert.NotNull(GUIManager.GetCurrentGUI().GetComponent<GUITutorialWorldSelect>());
	}
}
