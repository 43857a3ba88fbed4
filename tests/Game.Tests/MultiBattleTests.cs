// Multi-play's battle as gb2MultiPlayMain starts it: after the room's start the battle scene connects
// again and comes back into the started room with MULTI_RETURN_ROOM (both members told), on the
// fixture of ApiJobTests.cs.
using System;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// 開始した部屋に、バトルの新しい接続で戻る: 自分には isReconnected、仲間には戻った人の userId。
	[Fact]
	public void BattleSocketComesBackIntoTheStartedRoom()
	{
		new GameObject("APISocket").AddComponent<APISocket>();
		APISocketMatching matching = new GameObject("APISocketMatching").AddComponent<APISocketMatching>();
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_MULTI_INFO, new APIAccessParameter()));
		APISocketCallbackMatchingCreateRoom created = null;
		matching.CreateRoom(GameServer.ServerState.DUNGEON_ID, 0, "バトルへ", MatchingRoomPolicyBit.ANYONE, MatchingRecruitmentPolicyBit.AUTO,
			o => created = (APISocketCallbackMatchingCreateRoom)o, e => { });
		Step(() => created != null);

		GameServer.Player second;
		lock (server.State.Lock) second = server.State.Players[server.State.SignIn("multi-battle-second").UserId];
		var ws = new System.Net.WebSockets.ClientWebSocket();
		ws.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Port + "/socket?me=" + second.UserId), CancellationToken.None).Wait();
		Func<JObject> receive = () => {
			var buf = new byte[65536];
			var got = ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
			Step(() => got.IsCompleted);
			return JObject.Parse(Encoding.UTF8.GetString(buf, 0, got.Result.Count));
		};
		byte[] enter = Encoding.UTF8.GetBytes("{\"content\":{\"me\":" + second.UserId + ",\"activityId\":120103,\"sequenceId\":1,\"params\":{\"roomId\":" + created.roomId + "}}}");
		ws.SendAsync(new ArraySegment<byte>(enter), System.Net.WebSockets.WebSocketMessageType.Text, true, CancellationToken.None).Wait();
		Assert.Equal(1, (int)receive()["isSuccess"]);

		object started = null;
		matching.StartMulti(created.roomId, o => started = o, e => { });
		Step(() => started != null);
		Assert.Equal(120109, (int)receive()["activityId"]);

		// the battle scene's new connection (gb2MultiPlayMain.Initialize), then MULTI_RETURN_ROOM
		APISocketMultiCommon.roomId = created.roomId;
		APISocket.Instance.DisConnect();
		APISocket.Instance.Connect();
		APISocketCallbackMultiReturnRoom back = null;
		APISocket.Instance.Entry(120211, o => back = (APISocketCallbackMultiReturnRoom)o, e => { });
		Step(() => APISocket.Instance.IsConnected);
		APISocket.Instance.Send(120211, new APISocketParameterMultiReturnRoom());
		Step(() => back != null);
		Assert.True(back.isReconnected);
		Assert.Equal(player.UserId, back.userId);
		JObject told = receive();
		Assert.Equal(120211, (int)told["activityId"]);
		Assert.Equal(player.UserId, (int)told["userId"]);
		APISocket.Instance.Exit(120211);
		matching.Close();
	}
}
