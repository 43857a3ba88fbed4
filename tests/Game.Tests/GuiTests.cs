using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GuiTests
{
	[Fact]
	public void ReqScreenShowsScreenStacksPreviousAndBackScreenReturns()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gui-tests-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
		GUIMain.self = null;

		// The scene's GUI: the GUI camera object with GUIManager, the face bars that GUIMain shows
		// with each screen, the master data (tutorial state) and GUIMain itself. There are no
		// prefabs: the screens are made from their classes (UIHelpTop -> GUIScreenHelpTop).
		GameObject gui = new GameObject("GUI");
		gui.AddComponent<Camera>();
		gui.AddComponent<GUIManager>();
		GUIFace face = new GameObject("FaceUI").AddComponent<GUIFace>();
		face.baseBG = new GameObject("BaseBG");
		face.baseBG2 = new GameObject("BaseBG2");
		GUIFaceIndicator indicator = new GameObject("FaceIndicator").AddComponent<GUIFaceIndicator>();
		indicator.guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		new GameObject("masterDataManager").AddComponent<masterDataManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		EngineHost.Step();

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
		Assert.False(helpTop.showFlag || helpTop.gameObject.activeSelf);
		Assert.Equal("UIHelpTop", GUIMain.GetBeforeUIName());

		GUIMain.BackScreen(false);
		EngineHost.Step();
		Assert.Equal("UIHelpTop", GUIMain.GetGUIScreenName());
		Assert.True(helpTop.showFlag && helpTop.gameObject.activeSelf);
		Assert.False(regulation.gameObject.activeSelf);
		// Going back does not push the screen it leaves.
		Assert.Throws<InvalidOperationException>(() => GUIMain.GetBeforeUIName());
	}
}
