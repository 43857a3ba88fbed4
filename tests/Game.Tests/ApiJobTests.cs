// The game's server jobs as its screens start them: APIAgent.Instance.Access(id, client, success,
// error, param), run by APIAgent's Update (APIAccess: precheck, APIAccessOnline's request, the
// signed POST, APIRequestResult, APIAccessOnline.UpdateResult, the client's callback), against the
// in-process game server stand-in.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public partial class ApiJobTests : IDisposable
{
	// The screen that started the access: gets SendMessage(success or error callback, argument),
	// and reads the result then (the access resets it after the call).
	public class Client : MonoBehaviour
	{
		public string answer, errorCode;
		public APIRequestResult.STATUS status;
		void OnOk(APIAccessCallbackArgument arg) { Read("ok", arg); }
		void OnNg(APIAccessCallbackArgument arg) { Read("ng", arg); }
		void Read(string name, APIAccessCallbackArgument arg)
		{
			answer = name;
			status = arg.m_oResult.GetState();
			errorCode = arg.m_oResult.GetErrorCode();
		}
	}

	readonly GameServer.Server server = new GameServer.Server { Log = s => { } };
	readonly string dir = Path.Combine(Path.GetTempPath(), "api-job-tests-" + Guid.NewGuid().ToString("N"));
	readonly Client client;
	readonly GameServer.Player player;

	public ApiJobTests()
	{
		server.Start(0);
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
		NpLocalDbController.closeConnection();
		new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
		new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent<masterDataManager>();
		client = new GameObject("Screen").AddComponent<Client>();
		EngineHost.Step();
		NpOAuthController.clearInitialized();
		Assert.True(NpOAuthController.oauthInitialize("api-job-tests-" + Guid.NewGuid().ToString("N")));
		player = server.State.Players[NpOAuthController.getUserId()];
	}

	public void Dispose()
	{
		server.Stop();
		NpOAuthController.clearInitialized();
		NpLocalDbController.closeConnection();
		EngineHost.ServerRedirect = null;
		EngineHost.Reset();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	// the scene's MonsterManager, with blank objects where the scene holds its icon prefabs (as the Player makes it)
	internal static void SceneMonsterManager()
	{
		var manager = new GameObject("MonsterManager");
		manager.SetActive(false);
		var monsters = manager.AddComponent<MonsterManager>();
		foreach (string field in new[] { "monsterIcon", "removeIcon_" })
		{
			var blank = new GameObject(field);
			Placeholder.Mark(blank);
			typeof(MonsterManager).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(monsters, blank);
		}
		manager.SetActive(true);
	}

	// One access, as a screen makes it; frames run until the client is called back. tap: what the
	// player does on a frame (closes the error dialog).
	string Access(int id, APIAccessParameter param = null, Action tap = null)
	{
		client.answer = null;
		Assert.True(APIAgent.Instance.Access(id, client, "OnOk", "OnNg", param));
		for (int frame = 0; frame < 500 && client.answer == null; frame++)
		{
			EngineHost.Step();
			if (tap != null) tap();
			Thread.Sleep(2);
		}
		return client.answer;
	}

	[Fact]
	public void ReceivingAllPresentsEmptiesTheBoxAndGivesTheirStarPieces()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PRESENT_LIST));
		PlayerPresentData presents = masterDataManager.Instance.userPresent;
		Assert.Single(presents.presentListItems);
		int starPiece = masterDataManager.Instance.userDataInfo.StarPiece, given = player.Presents[0].AssetNum;

		// 一括受け取り (GUIScreenPresentBox.GetAll)
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_RECIEVE_PRESENT, new APIAccessParameter { m_nPresentRecieveType = 1 }));

		Assert.Empty(presents.presentListItems);
		Assert.Equal(starPiece + given, masterDataManager.Instance.userDataInfo.StarPiece);
	}

	// The server's refusals go to the player as a dialog; closing it calls the screen back on its
	// error callback with the result, and the access is free again.
	[Fact]
	public void RefusalsReachTheScreenThroughTheirDialogs()
	{
		// メンテナンス: CMDMaintenance1 with the server's page, under the game's own server path
		server.State.Maintenance = true;
		Assert.Equal("ng", Access(APIAccessId.SYSTEM_GET_PLAYER_INFO, null, () => {
			var dialog = UnityEngine.Object.FindObjectOfType<CMDMaintenance1>();
			if (dialog != null) dialog.ClosePanel(false);
		}));
		Assert.Equal(APIRequestResult.STATUS.MAINTENANCE, client.status);
		Assert.Equal(APIAgent.Instance.ServerPath + "maintenance/maintenanceView", CMDMaintenance1.MaintenanceUrl);
		Assert.Equal(0, APIAgent.Instance.GetActiveAccessNum());

		// the server no longer knows the sign-in token: the error dialog (CMDConnectAlert); the screen
		// gets the server's code
		server.State.Maintenance = false;
		lock (server.State.Lock) server.State.AccountsByToken.Clear();
		Assert.Equal("ng", Access(APIAccessId.SYSTEM_GET_PLAYER_INFO, null, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal(APIRequestResult.STATUS.ERROR, client.status);
		Assert.Equal("E-AU02", client.errorCode);
		Assert.Equal(0, APIAgent.Instance.GetActiveAccessNum());
	}

	// A sign-in the server refuses (no uuid) leaves the game signed out with a connect error.
	[Fact]
	public void RefusedSignInLeavesTheGameSignedOut()
	{
		NpOAuthController.clearInitialized();
		Assert.False(NpOAuthController.oauthInitialize(string.Empty));
		Assert.True(NpOAuthController.isInitializedErr());
		Assert.Equal((int)NpOAuthController.OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_CONNECT, NpOAuthController.getInitializedErrCode());
	}
}
