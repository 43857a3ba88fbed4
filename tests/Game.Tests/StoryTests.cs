// Sound, the web view and the movie as the game's own code reaches them: GameSoundManager's BGM and
// SE loads (sounds not here are blank clips) reaching the audio stand-in; the web view bridge
// (NpWebViewController) loading a page from the server stand-in and reading its answer; the movie
// bridge (NpMovieController) playing and reporting the end from its own thread; the URL bridge
// (NpURLController) opening the support address that the server gives; the help list and a topic read; the news.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class StoryTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "story-tests-" + Guid.NewGuid().ToString("N"));

	public StoryTests()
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

	// the server stand-in, the game's API agent and master data, and a player signed in there
	static GameServer.Server SignedIn()
	{
		var server = new GameServer.Server { Log = s => { } };
		server.Start(0);
		EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
		NpLocalDbController.closeConnection();
		new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
		new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent<masterDataManager>();
		EngineHost.Step();
		NpOAuthController.clearInitialized();
		Assert.True(NpOAuthController.oauthInitialize("story-tests-" + Guid.NewGuid().ToString("N")));
		return server;
	}

	static void SignOut(GameServer.Server server)
	{
		server.Stop();
		NpOAuthController.clearInitialized();
		NpLocalDbController.closeConnection();
	}

	[Fact]
	public void ScreenBgmAndSeReachTheAudioSources()
	{
		new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
		GameObject go = new GameObject("GameSoundManager") { tag = "SoundManager" };
		go.AddComponent<GameSoundManager>();
		EngineHost.Step();
		GameSoundManager sound = GameSoundManager.Instance;

		// the home screen's BGM (a downloaded bundle that is not here) and the OK sound of a button
		sound.loadSeAll();
		sound.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
		Func<AudioSource> bgm = () => go.GetComponents<AudioSource>().FirstOrDefault(a => a.clip != null && a.clip.name == "bgm_004" && a.isPlaying);
		Frames(() => bgm() != null);
		Assert.NotNull(bgm());
		Assert.True(bgm().loop);

		sound.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
		Frames(() => go.GetComponents<AudioSource>().Any(a => a.clip != null && a.clip.name == "SE001"));
		Assert.Contains(go.GetComponents<AudioSource>(), a => a.clip != null && a.clip.name == "SE001");
	}

	[Fact]
	public void WebViewLoadsTheServersPageAndTheGameReadsItsAnswer()
	{
		var server = new GameServer.Server { Log = s => { } };
		server.Start(0);
		try
		{
			EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
			string answer = null;
			// as CMDWebWindow opens the terms or help page
			NpWebViewController.WebViewInit();
			NpWebViewController.OpenWebView("http://api-server.example/agreement/AgreementView", "", null, s => answer = s);
			Frames(() => answer != null);
			Assert.Equal("success", answer);
			Assert.Contains("agreement/AgreementView", NPWebView.page);

			// a page that is not there: the error event, read as JSON by the game's callback
			answer = null;
			server.Stop();
			NpWebViewController.OpenWebView("http://api-server.example/help/HelpView", "", null, s => answer = s);
			Frames(() => answer != null);
			Assert.StartsWith("{\"Tag\":\"Error\"", answer);
		}
		finally { server.Stop(); }
	}

	// a web window's page opened again while one is open (OpenWeb): the open page is closed before the new one loads
	[Fact]
	public void WebWindowOpenedAgainClosesTheOpenPage()
	{
		var server = SignedIn();
		try
		{
			NpWebViewController.WebViewInit();
			var window = new GameObject("CMDWebWindow").AddComponent<CMDWebWindow>();
			window.OpenWeb("http://api-server.example/information/InformationView?userInfoIds=1");
			Frames(() => NPWebView.page != null);
			Assert.Contains("information/InformationView", NPWebView.page);

			window.OpenWeb("http://api-server.example/help/HelpView?helpId=1");
			Assert.Null(NPWebView.page);
			Frames(() => NPWebView.page != null);
			Assert.Contains("help/HelpView", NPWebView.page);
			Frames(() => false, 2);	// (its answer delivered)
		}
		finally { SignOut(server); }
	}

	// the support dialog's FAQ button: the server's support address is read, then opened in the browser
	[Fact]
	public void SupportFaqOpensTheAddressTheServerGives()
	{
		var server = SignedIn();
		try
		{
			NPEtcetera.openedUrl = null;
			UISupportDialog support = new GameObject("UISupportDialog").AddComponent<UISupportDialog>();
			support.Button_FAQ();
			Frames(() => NPEtcetera.openedUrl != null, 500);
			Assert.Equal(masterDataManager.Instance.userTemporary.m_oStrCompassSupoortUrl, NPEtcetera.openedUrl);
			Assert.StartsWith("http://", NPEtcetera.openedUrl);
		}
		finally { SignOut(server); }
	}

	[Fact]
	public void MoviePlaysAndItsEndComesBackFromTheBridgesThread()
	{
		bool finished = false;
		NpMovieController.Play("Movie/movieOp1.mp4", true, true, () => finished = true);
		Assert.EndsWith("Movie/movieOp1.mp4", NPVideoView.path);
		for (int i = 0; i < 300 && !finished; i++) Thread.Sleep(10);
		Assert.True(finished);
	}

	// the options' help list: the server's help list read into GUIViewHelpList's topics, the option top's
	// help button opening the view, its categories and topics built, and a topic read in the web window
	[Fact]
	public void HelpListShowsTheServersTopicsAndATopicOpensItsPage()
	{
		var server = SignedIn();
		try
		{
			new GameObject("GUI").AddComponent<GUIManager>();

			bool done = false;
			var receiver = new GameObject("receiver").AddComponent<Receiver>();
			receiver.done = () => done = true;
			APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_HELP_LIST, receiver, "Ok", "Ok");
			Frames(() => done, 500);
			Assert.Equal(2, masterDataManager.Instance.userEtcData.helpCategorys.Length);

			// the option top's help button: the view loaded is shown at the next frame
			GUIManager.LoadGUI("UIOptionTop");
			var top = (GUIScreenOptionTop)GUIManager.GetGUI("UIOptionTop");
			top.gameObject.SetActive(true);
			top.btnEventPushOption4();
			EngineHost.Step();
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
		finally { SignOut(server); }
	}

	// the options' news: the server's news list read, the option top's news button opening GUIViewNews (no help list
	// on it), a row per item with its title, and a row's button opening its page in the web window
	[Fact]
	public void NewsListShowsTheServersItemsAndAnItemOpensItsPage()
	{
		var server = SignedIn();
		try
		{
			new GameObject("GUI").AddComponent<GUIManager>();
			GUIManager.LoadGUI("UIOptionTop");
			var top = (GUIScreenOptionTop)GUIManager.GetGUI("UIOptionTop");
			top.gameObject.SetActive(true);
			// (the news button's access answered, then its success callback as the API agent sends it)
			bool done = false;
			var receiver = new GameObject("receiver").AddComponent<Receiver>();
			receiver.done = () => done = true;
			APIAgent.Instance.Access(509, receiver, "Ok", "Ok");
			Frames(() => done, 500);
			top.SendMessage("GetInformationListSuccess");
			EngineHost.Step();	// the news view, loaded, is shown at the next frame
			Assert.Null(GUIViewNews.instance.GetComponent<GUIViewHelpList>());

			var rows = GUIViewNews.instance.GetComponentsInChildren<GUIListPartsNewsDialog>().Where(r => r.messageData != null).ToArray();
			Assert.Equal(new[] { "サービス開始のお知らせ", "フレンド機能のご案内" }, rows.Select(r => r.GetComponentsInChildren<GameStringsFont>().Single(f => f.name == "OptionMessageFontTitle").text));
			rows[1].pushInfoBtn();
			Assert.Equal("フレンド機能のご案内", CMDWebWindow.title);
			Assert.EndsWith("InformationView?userInfoIds=2", CMDWebWindow.url);
		}
		finally { SignOut(server); }
	}

	class Receiver : MonoBehaviour
	{
		public Action done;
		void Ok() { done(); }
	}
}
