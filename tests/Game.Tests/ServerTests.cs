/*
 * Runs the game's sign-in and request path end to end against a local server, with port 0 so any
 * free port is used, and sends the engine's requests there through ServerRedirect. After
 * oauthInitialize signs in, one request is started, polled until done, finished, and its text is
 * parsed. The parsed result is then applied by APIAccessOnline.UpdateResult. The finally block
 * stops the server, resets the engine and deletes the folder, even when an assert fails.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// The game's own sign-in (NpOAuthController) and request code (APIRequest, APIRequestResult,
	// APIAccessOnline) against the game server stand-in: the player's status after login lands in
	// masterDataManager.Instance.userDataInfo with the server's values.
	[Fact]
	public void PlayerStatusAfterLoginIsReadIntoTheGamesData()
	{
		var server = new GameServer.Server { Log = s => { } };
		server.Start(0);
		// The folder path is only chosen here; the cleanup deletes it only if it exists.
		string dir = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid().ToString("N"));
		try
		{
			EngineHost.Reset();
			EngineHost.Configure(dir, dir);
			// Sends the game's requests to the local server's port.
			EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
			new GameObject("APIAgent") { tag = "APIAgent" }.AddComponent<APIAgent>();
			new GameObject("masterDataManager") { tag = "MasterDataManager" }.AddComponent<masterDataManager>();

			// Signs in with a fixed UUID; the user id used afterwards comes from this sign-in.
			Assert.True(NpOAuthController.oauthInitialize("server-tests-uuid"));
			int userId = NpOAuthController.getUserId();

			var request = new APIRequest();
			// Fills the request for the player-info job; null means no parameters.
			APIAccessOnline.SetAccessRequest(request, APIAccessId.SYSTEM_GET_PLAYER_INFO, null);
			WWW www = request.CheckThenStartRequest(true);
			while (!www.isDone) Thread.Sleep(10);
			// The request is finished before its response text is read.
			request.FinishRequest();
			var result = new APIRequestResult();
			result.SetData(request.GetResponseText());
			Assert.True(result.IsSuccess());
			// Writes the parsed result into masterDataManager's data, which the asserts then
			// compare with the server's player record.
			APIAccessOnline.UpdateResult(APIAccessId.SYSTEM_GET_PLAYER_INFO, result);

			userData user = masterDataManager.Instance.userDataInfo;
			GameServer.Player player = server.State.Players[userId];
			Assert.Equal(userId, user.UserId);
			Assert.Equal(player.Stamina, user.Stamina);
			Assert.Equal(player.StarPiece, user.StarPiece);
			Assert.Equal(player.Gamemoney, user.Gamemoney);
		}
		finally
		{
			server.Stop();
			EngineHost.Reset();
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}
}
