// The options' help list as the game's own code reaches it: the server stand-in's help list
// (GET_HELP_LIST) read into GUIViewHelpList's topics, the option top's help button opening the help view,
// its categories and topics built, and a topic read: its touch opens the web window on that topic's page.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class HelpTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "help-tests-" + Guid.NewGuid().ToString("N"));

	public HelpTests()
	{
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
	}

	public void Dispose()
	{
		EngineHost.ServerRedirect = null;
		EngineHost.Reset();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	static void Frames(Func<bool> until, int frames = 300)
	{
		for (int i = 0; i < frames && !until(); i++)
		{
			EngineHost.Step();
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void HelpListShowsTheServersTopicsAndATopicOpensItsPage()
	{
		var server = new GameServer.Server { Log = s => { } };
		server.Start(0);
		try
		{
			EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
			NpLocalDbController.closeConnection();
			new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
			new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent<masterDataManager>();
			new GameObject("GUI").AddComponent<GUIManager>();
			EngineHost.Step();
			NpOAuthController.clearInitialized();
			Assert.True(NpOAuthController.oauthInitialize("help-tests-" + Guid.NewGuid().ToString("N")));

			bool done = false;
			var receiver = new GameObject("receiver").AddComponent<Receiver>();
			receiver.done = () => done = true;
			APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_HELP_LIST, receiver, "Ok", "Ok");
			Frames(() => done, 500);
			Assert.Equal(2, masterDataManager.Instance.userEtcData.helpCategorys.Length);

			// the option top's help button, then the view's ShowGUI (the prefab's part)
			GUIManager.LoadGUI("UIOptionTop");
			var top = (GUIScreenOptionTop)GUIManager.GetGUI("UIOptionTop");
			top.gameObject.SetActive(true);
			top.btnEventPushOption4();
			EngineHost.Step();
			GUIViewHelpList.instance.ShowGUI();
			// the rows the list made from its template, one a category
			var categories = GUIViewHelpList.instance.GetComponentsInChildren<GUIHelpBaseListPart>(true).Where(c => c.name.EndsWith("(Clone)")).ToArray();
			Assert.Equal(2, categories.Length);
			var topics = categories.SelectMany(c => c.transform.Cast<Transform>()).Where(t => t.name.StartsWith("helpTopicPart")).ToArray();
			Assert.Equal(3, topics.Length);

			// a topic touched: the web window opens on its page, titled with its title
			topics.Select(t => t.GetComponent<GUICollider>()).First(c => c.onTouchEnded != null).onTouchEnded(new Touch(), Vector2.zero, true);
			Assert.Equal("はじめに", CMDWebWindow.title);
			Assert.EndsWith("help/HelpView?helpId=1", CMDWebWindow.url);
		}
		finally
		{
			server.Stop();
			NpOAuthController.clearInitialized();
			NpLocalDbController.closeConnection();
		}
	}

	class Receiver : MonoBehaviour
	{
		public Action done;
		void Ok() { done(); }
	}
}
