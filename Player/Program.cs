// The start: does Unity's part as host. It tells the engine
// stand-in where Resources/ and the save data are, points the game's server addresses at the
// setting (Player/player.settings or GAME_SERVER, default 127.0.0.1:18080; the save folder: GAME_SAVE), loads the startup scene
// MEMain — its objects with their real classes, created by type name — and runs the frames until
// Application.Quit, `--frames N` or the end of the typed input (TypedInput.cs), whose commands
// stand in for the touch screen. Debug.Log goes to standard output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		int frames = -1;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);

		string repo = FindRepo();
		Dictionary<string, string> settings = ReadSettings(Path.Combine(repo, "Player", "player.settings"));
		string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? Setting(settings, "server", "127.0.0.1:18080");
		string save = Environment.GetEnvironmentVariable("GAME_SAVE") ?? Setting(settings, "save", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamePlayer"));

		// Unity loads the game's scripts before the scene; the scene's classes are found there by name.
		try { Assembly.Load("Assembly-CSharp"); }
		catch (Exception e) { Console.WriteLine("[player] the game's assembly did not load: " + e.Message); }

		EngineHost.Configure(Path.Combine(repo, "Resources"), save);
		EngineHost.ServerRedirect = server;
		EngineHost.LoadLevelHandler = name => {
			if (name == "MEMain") LoadStartupScene();
			else if (name == "GameBattle2") LoadBattleScene();
			else if (name == "BattleColosseumMain") ColosseumScene.Load();
			else Console.WriteLine("[player] scene " + name + ": its objects are authored in Unity and not here");
		};
		Console.WriteLine("[player] server " + server + ", save data in " + save);

		LoadStartupScene();
		var input = new TypedInput();
		var clock = Stopwatch.StartNew();
		int frame = 0;
		while (!EngineHost.QuitRequested && (frames < 0 || frame < frames) && !input.Done)
		{
			double start = clock.Elapsed.TotalSeconds;
			input.BeforeFrame();
			EngineHost.Step();
			frame++;
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			double wait = 1.0 / rate - (clock.Elapsed.TotalSeconds - start);
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
		EngineHost.Leave();
		Console.WriteLine("[player] stopped after " + frame + " frames" + (EngineHost.QuitRequested ? " (Application.Quit)" : input.Done ? " (end of input)" : ""));
		return 0;
	}

	// The scene MEMain ("起動時に読み込まれるシーン"): MEMain and the objects the code finds with
	// FindObjectOfType or Singleton<T>.Instance, with the tags their Awake looks for, and the cameras
	// and GUI root that GUIMain.Awake finds by name. Components are added by type name, so that the
	// Player builds whatever classes the game's build holds yet.
	static void LoadStartupScene()
	{
		Camera("Main Camera").tag = "MainCamera";
		Camera("GUI Camera");
		// the GUI root is held across scene loads (HoldObject), as the game's code keeps it: GUIMain.LoadScene
		// hides its face bars before a load, the Awakes of GUIMain and the face bars let a later copy go, and
		// the tutorial base that GUIMain.CreateTutorialObject puts under it is deleted after the battle. When
		// MEMain loads again, the held root stays and its copy is not built (HoldObject would destroy it).
		GameObject gui = GameObject.Find("GUI");
		GameObject indicator = null;
		if (gui == null) {
			// the GUI's orthographic camera shows the 640 x 960 design, one unit a point
			gui = Camera("GUI");
			gui.AddComponent("HoldObject");
			gui.camera.orthographic = true;
			gui.camera.orthographicSize = 480f;
			gui.AddComponent("GUIMain");
			gui.AddComponent("GUIManager");
			// the transfer code's requests and answers (GUITransfer, found by its static instance from the title's and the support's transfer dialogs)
			gui.AddComponent("GUITransfer");
			// the face bars over every screen: the GUIFace "FaceUI" with its two base backgrounds, and
			// the GUIFaceIndicator with its GUITitle, its top parts and its exp window
			GameObject face = Child(gui, "FaceUI");
			face.SetActive(false);
			Component guiFace = face.AddComponent("GUIFace");
			SetField(guiFace, "baseBG", Child(face, "BaseBG"));
			SetField(guiFace, "baseBG2", Child(face, "BaseBG2"));
			// and its face icons' entrance (FaceIconStartAnimation, its art blank), played on the stage select's return
			GameObject faceStart = Placeholder.Create("FaceIconStartAnimation", guiFace.GetType().Assembly.GetType("FaceIconStartAnimation"));
			faceStart.transform.parent = face.transform;
			SetField(guiFace, "faceIconStartAnime", faceStart.GetComponent("FaceIconStartAnimation"));
			face.SetActive(true);
			indicator = Child(gui, "FaceIndicatorUI");
			indicator.SetActive(false);
			Component guiFaceIndicator = indicator.AddComponent("GUIFaceIndicator");
			Component title = Child(indicator, "Title").AddComponent("GUITitle");
			SetField(guiFaceIndicator, "guiTitle", title);
			SetField(title, "gsfTitleText", Child(title.gameObject, "TitleText").AddComponent("GameStringsFont"));
			// the top bar and the exp window are the scene's art: blank
			SetField(guiFaceIndicator, "goPartsTop", Child(indicator, "PartsTop"));
			GameObject expWindow = Blank("ExpWindow");
			expWindow.transform.parent = indicator.transform;
			SetField(guiFaceIndicator, "expWindow", expWindow.GetComponent("GUIExpWindow"));
			// the top bar's coin counter (GoldAnimeControl) that the game finds by its instance, its art blank
			Placeholder.Create("GoldAnimeControl", guiFace.GetType().Assembly.GetType("GoldAnimeControl")).transform.parent = indicator.transform;
			indicator.SetActive(true);
		}

		new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent("APIAgent");
		// kept across scene loads, as the scene's HoldObject keeps it: the multi-play battle uses it after GameBattle2 loads;
		// made once, so that the kept one serves after MEMain loads again (a second's APISocketMatching.Awake took the instance,
		// then its HoldObject destroyed it, and the lobby's room requests ended with it)
		if (UnityEngine.Object.FindObjectOfType(Type.GetType("APISocket, Assembly-CSharp")) == null)
		{
			GameObject socket = new GameObject("APISocket");
			socket.AddComponent("APISocket");
			socket.AddComponent("APISocketMatching");
			socket.AddComponent("APISocketMultiBattle");
			socket.AddComponent("HoldObject");
		}
		new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent("masterDataManager");
		if (indicator != null) {
			// the face indicator's life gauge (GUILifeIndicator, its art blank), made after masterDataManager, which its Awake reads
			Placeholder.Create("LifeIndicator", Type.GetType("GUILifeIndicator, Assembly-CSharp")).transform.parent = indicator.transform;
			// and the colosseum's battle points (GUIEventFaceIndicator_Colosseum, its art blank): the league confirm's start at 0 BP presses its recovery button
			Placeholder.Create("ColosseumIndicator", Type.GetType("GUIEventFaceIndicator_Colosseum, Assembly-CSharp")).transform.parent = indicator.transform;
		}
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent("GameSoundManager");
		// its prefab fields are set before its Awake, as the scene's values are
		GameObject monsterManager = new GameObject("MonsterManager");
		monsterManager.SetActive(false);
		Component monsters = monsterManager.AddComponent("MonsterManager");
		// blank objects where the scene holds prefabs: the art is not here
		SetField(monsters, "monsterIcon", Blank("MonsterIconParts"));
		SetField(monsters, "removeIcon_", Blank("RemoveIcon"));
		monsterManager.SetActive(true);
		// the GUI's band, hidden over the battle scene and shown again after it (GUIBand): made once, kept
		if (UnityEngine.Object.FindObjectOfType(Type.GetType("GUIBand, Assembly-CSharp")) == null)
			UnityEngine.Object.DontDestroyOnLoad(new GameObject("GUIBand").AddComponent("GUIBand"));
		new GameObject("MEMain").AddComponent("MEMain");
	}

	// The scene GameBattle2 (the puzzle battle): its main camera (one unit a point of the 640 x 1136
	// screen, the origin at its centre), EasyTouch that turns touches into the board's gestures, and
	// GameBattle2 with its prefab fields blank, its board (eggPanel) at the centre. Its GUI root is
	// MEMain's, held across the load: its GUIManager hands touches to the tutorial's base that
	// GUIMain.CreateTutorialObject put under it (GUITutorialBase, which the tutorial battle finds at its start).
	static void LoadBattleScene()
	{
		GameObject cam = Camera("Main Camera");
		cam.tag = "MainCamera";
		cam.camera.orthographic = true;
		cam.camera.orthographicSize = 568f;
		new GameObject("EasyTouch").AddComponent("EasyTouch");
		GameObject battle = Placeholder.Create("GameBattle2", Type.GetType("GameBattle2, Assembly-CSharp"));
		battle.transform.Find("eggPanel").localPosition = Vector3.zero;
		// the mask over the battle that stops the board's input is hidden until the battle shows it
		battle.transform.Find("uiFrontMask").gameObject.SetActive(false);
		// so is a unit's skill window until a unit's tap opens it
		battle.transform.Find("skillWindowPrefabParent").gameObject.SetActive(false);
		// and the result's score button until the result's drops have been shown
		battle.transform.Find("resultScoreBtnObj").gameObject.SetActive(false);
		// the dungeon's opening animation plays once
		SetField(battle.transform.Find("dungeonStart/DungeonStartSpriteStudio").gameObject.GetComponent("SsSprite"), "PlayCount", 1);
		// and so does the endless dungeon's clear banner (GameBattle2.ClearPrefab)
		SetField(battle.transform.Find("ClearPrefab").gameObject.GetComponent("SsSprite"), "PlayCount", 1);
		Component tutorial = battle.transform.Find("guiTutorialQuestResult").GetComponent("GUITutorialQuestResult");
		SetField(tutorial, "gameBattle2", battle.GetComponent("GameBattle2"));
	}

	static GameObject Blank(string name)
	{
		var go = new GameObject(name);
		Placeholder.Mark(go);
		return go;
	}

	static GameObject Camera(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<Camera>();
		return go;
	}

	// A value the scene sets on a component's field (public or [SerializeField]).
	static void SetField(Component component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The checkout holding Game.sln: above the working directory, else above the program.
	static string FindRepo()
	{
		foreach (string from in new[] { Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
			for (string dir = Path.GetFullPath(from); dir != null; dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)))
				if (File.Exists(Path.Combine(dir, "Game.sln"))) return dir;
		return Directory.GetCurrentDirectory();
	}

	// "key = value" lines; # starts a comment.
	static Dictionary<string, string> ReadSettings(string file)
	{
		var d = new Dictionary<string, string>();
		if (!File.Exists(file)) return d;
		foreach (string raw in File.ReadAllLines(file))
		{
			string line = raw.Split('#')[0].Trim();
			int eq = line.IndexOf('=');
			if (eq > 0) d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
		return d;
	}

	static string Setting(Dictionary<string, string> settings, string key, string fallback)
	{
		string v;
		return settings.TryGetValue(key, out v) && v.Length > 0 ? v : fallback;
	}
}
