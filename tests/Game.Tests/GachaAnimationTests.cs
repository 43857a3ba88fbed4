// A gacha draw's animation (GUIScreenAnimation with CSAnimation_Gatcha, the screen UIGatchaRareAnimation) as
// GUIGachaWeb's PlayGacha starts it, on the fixture of ApiJobTests.cs with the scene's GUI: the pot waits
// for a touch, the eggs break one by one, and after the last card the animation ends by itself
// (EndGatcha): a series of three shows the web view's result page of that draw, with the three monsters
// that the box now holds.
using System.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void ASeriesDrawsAnimationEndsByItselfOnTheResultPageWithTheDrawnMonsters()
	{
		GuiTests.FreshGuiStatics();
		Camera camera = new GameObject("GUI").AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 480f;
		camera.gameObject.AddComponent<GUIManager>();
		GUIFace.instance = null;
		GUIFaceIndicator.instance = null;
		GUIFace face = new GameObject("FaceUI").AddComponent<GUIFace>();
		face.baseBG = new GameObject("BaseBG");
		face.baseBG2 = new GameObject("BaseBG2");
		new GameObject("FaceIndicator").AddComponent<GUIFaceIndicator>().guiTitle = new GameObject("Title").AddComponent<GUITitle>();
		new GameObject("GameSoundManager") { tag = "SoundManager" }.AddComponent<GameSoundManager>();
		new GameObject("GUIMain").AddComponent<GUIMain>();
		SceneMonsterManager();
		foreach (int master in new[] { APIAccessId.MASTER_GET_MONSTER, APIAccessId.MASTER_GET_MONSTER_SCALE })
			Assert.Equal("ok", Access(master));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		GUIMain.ReqScreenGacha(false);
		EngineHost.Step();
		var web = (GUIGachaWeb)GUIManager.GetGUI("UIGachaWeb_New");

		web.WebEventCallback("{\"Tag\":\"PlayGacha\",\"Id\":\"3\",\"Num\":\"3\",\"Category\":\"4\",\"Price\":\"10\",\"PriceType\":\"2\"}");
		bool animated = false;
		for (int frame = 0; frame < 3000 && !(animated && GUIMain.GetGUIScreenName() == "UIGachaWeb_New"); frame++)
		{
			// a touch every second (the pot waits for one; after the last card one ends the draw)
			Input.SetTouches(frame % 20 == 19 ? new[] { new Touch { fingerId = 0, position = new Vector2(320, 480), phase = TouchPhase.Began } } : new Touch[0]);
			EngineHost.Step(0.05f);
			System.Threading.Thread.Sleep(1);
			animated |= GUIMain.GetGUIScreenName() == "UIGatchaRareAnimation";
		}
		Input.SetTouches();
		Assert.True(animated);
		Assert.Equal("UIGachaWeb_New", GUIMain.GetGUIScreenName());
		Assert.True(GUIGachaWeb.IsResult);
		Assert.EndsWith("gachaPlayId=" + masterDataManager.Instance.gachaData.gachaPlayId, GUIGachaWeb.GachaUrl);
		Assert.Equal(player.Monsters.Skip(player.Monsters.Count - 3).Select(m => m.UserMonsterId), GUIGachaMain.GachaMonsterDatas.Select(m => m.uniqueID));
		GuiTests.FreshGuiStatics();
	}
}
