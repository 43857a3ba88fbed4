using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GuiTests
{
	// The scene's GUI: the GUI camera object with GUIManager, the face bars that GUIMain shows
	// with each screen, the master data (tutorial state) and GUIMain itself. There are no
	// prefabs: the screens are made from their classes (UIHelpTop -> GUIScreenHelpTop).
	// GUIMain and GUIManager keep the screen state in statics, as in one run of the game: each test
	// starts them as a new process would (their static initializers run again).
	internal static void FreshGuiStatics()
	{
		typeof(GUIMain).TypeInitializer.Invoke(null, null);
		typeof(GUIManager).TypeInitializer.Invoke(null, null);
	}

	internal static GameObject Scene()
	{
		FreshGuiStatics();
		string dir = Path.Combine(Path.GetTempPath(), "gui-tests-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
		GUIMain.self = null;
		GameObject gui = new GameObject("GUI");
		Camera camera = gui.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 480f;
		gui.AddComponent<GUIManager>();
		GUIFace face = new GameObject("FaceUI").AddComponent<GUIFace>();
		face.baseBG = new GameObject("BaseBG");
		face.baseBG2 = new GameObject("BaseBG2");
		GUIFaceIndicator indicator = new GameObject("FaceIndicator").AddComponent<GUIFaceIndicator>();
		indicator.guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		new GameObject("masterDataManager").AddComponent<masterDataManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		EngineHost.Step();
		return gui;
	}

	[Fact]
	public void ReqScreenShowsScreenStacksPreviousAndBackScreenReturns()
	{
		Scene();
		GUIMain.ReqScreen("UIHelpTop", false);
		EngineHost.Step();
		GUIBase helpTop = GUIManager.GetGUI("UIHelpTop");
		Assert.IsType<GUIScreenHelpTop>(helpTop);
		Assert.True(helpTop.gameObject.activeSelf);
		Assert.Equal("UIHelpTop", GUIMain.GetGUIScreenName());

		GUIMain.ReqScreen("UIRegulation", false);
		EngineHost.Step();
		GUIBase regulation = GUIManager.GetGUI("UIRegulation");
		Assert.True(regulation.showFlag && regulation.gameObject.activeSelf);
		// The screen left is unloaded (the game's screens are made anew each time they open).
		Assert.False(helpTop.showFlag || GUIManager.IsLoadedGUI("UIHelpTop"));
		Assert.Equal("UIHelpTop", GUIMain.GetBeforeUIName());

		GUIMain.BackScreen(false);
		EngineHost.Step();
		Assert.Equal("UIHelpTop", GUIMain.GetGUIScreenName());
		GUIBase helpTopAgain = GUIManager.GetGUI("UIHelpTop");
		Assert.NotSame(helpTop, helpTopAgain);
		Assert.True(helpTopAgain.showFlag && helpTopAgain.gameObject.activeSelf);
		Assert.False(GUIManager.IsLoadedGUI("UIRegulation"));
		// Going back does not push the screen it leaves.
		Assert.Throws<InvalidOperationException>(() => GUIMain.GetBeforeUIName());
	}

	// A screen whose prefab is not here opens from its class: its InitChild binds the children it
	// looks for by name, and its ShowGUI runs on them (the title hides its buttons until they come in).
	[Fact]
	public void ScreenWithoutPrefabOpensOnTheChildrenItsCodeLooksFor()
	{
		Scene();
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		GUIManager.ShowGUI("UITopTitle");
		EngineHost.Step();
		GUIBase title = GUIManager.GetGUI("UITopTitle");
		Assert.IsType<GUIScreenTopTitle>(title);
		Assert.True(title.showFlag);
		Assert.Equal(Vector3.zero.x, title.transform.Find("BTN_START").localScale.x);
		Assert.NotNull(title.transform.Find("BTN_TRANSFER").GetComponent<BoxCollider>());
	}

	// A touch that begins and ends on a collider, through the engine's Input, reaches it by
	// GUIManager's hit test, as the Player's typed tap does.
	[Fact]
	public void TouchThroughInputEndsOnTheColliderUnderIt()
	{
		GameObject gui = Scene();
		GUICollider button = new GameObject("Button").AddComponent<GUICollider>();
		button.transform.parent = gui.transform;
		button.transform.localPosition = new Vector3(100f, -200f, 0f);
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 40f, 1f);
		bool tapped = false;
		button.onTouchEnded += (touch, pos, inside) => tapped = inside;
		Vector3 at = gui.GetComponent<Camera>().WorldToScreenPoint(button.transform.position);
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
		EngineHost.Step();
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		EngineHost.Step();
		Input.SetTouches();
		Assert.True(tapped);
	}

	// The friend list's tab bar (GUITripleTab, its prefab's tabs): a touch on the request tab switches the list to it,
	// and it stays there at the next frames (its tabs stood as goTabList0-2, which ActionTab reads as the approval tab)
	[Fact]
	public void ATouchOnTheFriendListsRequestTabSwitchesToItAndItStays()
	{
		GameObject gui = Scene();
		GUIMain.ReqScreen("UIFriendList", false);
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		ApiJobTests.Tap(gui.GetComponent<Camera>(), GUIManager.GetGUI("UIFriendList").transform.Find("tripleTab/request"));
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Assert.Equal("request", GUIScreenFriend.tabname);
	}
}
