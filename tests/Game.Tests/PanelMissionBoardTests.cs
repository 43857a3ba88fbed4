// The panel mission board (GUIScreenPanelMission, the dialog UIPanelMission) on the fixture of
// ApiJobTests.cs with the scene's GUI: a cleared panel tapped through the engine's Input asks for its
// reward (2101), and closing the reward window (CMDPanelReward) updates the world top's badges
// (UIWorldTop, which the board finds by name, with its navigation ring) without an exception and
// takes the panel off the board.
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	internal static void Tap(Camera camera, Transform target)
	{
		Vector3 at = camera.WorldToScreenPoint(target.position);
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
		EngineHost.Step();
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		EngineHost.Step();
		Input.SetTouches();
	}

	[Fact]
	public void ClosingAMissionRewardWindowTakesThePanelOffTheBoard()
	{
		GuiTests.FreshGuiStatics();
		Camera camera = new GameObject("GUI").AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 480f;
		camera.gameObject.AddComponent<GUIManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		Assert.Equal("ok", Access(APIAccessId.MASTER_GET_ASSET_CATEGORY));
		player.LoginCount = 1;	// the login mission done
		Assert.Equal("ok", Access(APIAccessId.MISSION_GET_PANEL_MISSION_INFO));
		GameObject board = GUIMain.ShowCommonDialog(x => { }, "UIPanelMission", true);
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);

		// the first panel, "ログインする", cleared: its reward
		Transform panel = board.transform.Find("m_MissionPanelObj_0");
		Tap(camera, panel);
		GameObject reward = null;
		for (int frame = 0; frame < 500 && reward == null; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(2);
			reward = GameObject.Find("CMDPanelReward");
		}
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Assert.NotNull(reward);

		var thrown = new System.Collections.Generic.List<string>();
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) thrown.Add(text); });
		Tap(camera, reward.transform.Find("Button0"));
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Application.RegisterLogCallback(null);
		Assert.Empty(thrown);
		Assert.True(panel == null);	// destroyed
		GuiTests.FreshGuiStatics();
	}
}
