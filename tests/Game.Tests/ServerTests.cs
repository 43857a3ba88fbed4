using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// The game's own sign-in (NpOAuthController.oauthInitialize) registers with the game server
	// stand-in and keeps the user id it answers; a request signed with the token it got is accepted
	// and answers that player's status.
	[Fact]
	public void SignInThenASignedRequestIsAnswered()
	{
		var server = new GameServer.Server { Log = s => { } };
		server.Start(0);
		try
		{
			EngineHost.ServerRedirect = "127.0.0.1:" + server.Port;
			NpOAuthController.clearInitialized();

			Assert.True(NpOAuthController.oauthInitialize("server-tests-uuid"));
			GameServer.Account account = server.State.AccountsByUuid["server-tests-uuid"];
			Assert.Equal(account.UserId, NpOAuthController.getUserId());

			var post = new Dictionary<string, object> { { "json", "1" }, { "activityList", "{\"020001\":{}}" }, { "disabledVC", "1" } };
			WWW www = NpOAuthController.WWWthroughOAuth(NpAddrController.PURCHASE_API_URL, post);
			while (!www.isDone) Thread.Sleep(10);
			var reply = new JSONObject(www.text);
			Assert.Equal(1, reply.GetInt("venus_status"));
			JSONObject user = reply.GetField("resData").GetField("020001").GetField("userData");
			Assert.Equal(account.UserId, user.GetInt("userId"));
			Assert.Equal(server.State.Players[account.UserId].StarPiece, user.GetInt("starPiece"));
		}
		finally
		{
			server.Stop();
			EngineHost.ServerRedirect = null;
			NpOAuthController.clearInitialized();
		}
	}
}
