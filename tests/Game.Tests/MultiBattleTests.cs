// Multi-play's battle as gb2MultiPlayMain starts it: after the room's start the battle scene connects
// again and comes back into the started room with MULTI_RETURN_ROOM (both members told), on the
// fixture of ApiJobTests.cs.
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// 開始した部屋に、バトルの新しい接続で戻る: 自分には isReconnected、仲間には戻った人の userId。
	[Fact]
	public void BattleSocketComesBackIntoTheStartedRoom()
	{
		APISocketCallbackMatchingCreateRoom created;
		APISocketMatching matching = HostRoom("バトルへ", out created);
		GameServer.Player second;
		var ws = SecondSocket("multi-battle-second", out second);
		Func<JObject> receive = () => Receive(ws);
		SendAs(ws, second, 120103, "{\"roomId\":" + created.roomId + "}");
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
