// The game's multi-play matching over the WebSocket, on the fixture of ApiJobTests.cs.
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// マルチ: the room list screen gets the socket address from the multi info, then
	// APISocketMatching connects APISocket (JSON, as it sends by default) and creates a room; a
	// socket the server refuses (it no longer knows the player) ends in the connect error dialog.
	[Fact]
	public void RoomIsCreatedOverTheSocketAndARefusedSocketShowsTheConnectError()
	{
		new GameObject("APISocket").AddComponent<APISocket>();
		APISocketMatching matching = new GameObject("APISocketMatching").AddComponent<APISocketMatching>();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_MULTI_INFO, new APIAccessParameter()));

		APISocketCallbackMatchingCreateRoom created = null;
		bool failed = false;
		matching.CreateRoom(GameServer.ServerState.DUNGEON_ID, 1, "いっしょに", MatchingRoomPolicyBit.ANYONE, MatchingRecruitmentPolicyBit.AUTO,
			o => created = (APISocketCallbackMatchingCreateRoom)o, e => failed = true);
		for (int frame = 0; frame < 500 && created == null && !failed; frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.False(failed);
		Assert.NotNull(created);
		Assert.Equal("いっしょに", server.Rooms.All[created.roomId].Message);
		Assert.Equal(MatchingRoomStatus.AVAILABLE, created.roomStatus);
		Assert.Equal(player.UserId, created.userInfo.userId);

		matching.Close();
		lock (server.State.Lock) server.State.Players.Remove(player.UserId);
		bool called = false;
		matching.CreateRoom(GameServer.ServerState.DUNGEON_ID, 1, "もう一度", MatchingRoomPolicyBit.ANYONE, MatchingRecruitmentPolicyBit.AUTO,
			o => called = true, e => called = true);
		WSErrorDialog dialog = null;
		for (int frame = 0; frame < 500 && dialog == null; frame++)
		{
			EngineHost.Step();
			dialog = UnityEngine.Object.FindObjectOfType<WSErrorDialog>();
			Thread.Sleep(2);
		}
		Assert.NotNull(dialog);
		var text = (UILabel)typeof(WSErrorDialog).GetField("dialogText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		Assert.Equal(WSErrorDialog.MSG_CONNECT_ERR, text.text);
		Assert.False(APISocket.Instance.IsConnected);
		Assert.False(called);
		Assert.DoesNotContain(server.Rooms.All.Values, r => r.Message == "もう一度");
	}

	// A room search (UIMultiPlayTopDialog.ButtonRoomSearch): the select dialog's OnShown connects the socket and asks for
	// the room list; the connecting indicator over it does not show it again, so the list is asked for once.
	[Fact]
	public void ARoomSearchAsksForTheRoomListOnce()
	{
		new GameObject("APISocket").AddComponent<APISocket>();
		new GameObject("APISocketMatching").AddComponent<APISocketMatching>();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_MULTI_INFO, new APIAccessParameter()));
		int asked = 0;
		server.Log = s => { if (s.Contains("120401")) Interlocked.Increment(ref asked); };
		RsGUIManager.ReqDialog<UIMultiPlayRoomSelectDialog>("UIMultiPlayRoomSelectDialog");
		for (int frame = 0; frame < 300; frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.Equal(1, asked);
	}
}
