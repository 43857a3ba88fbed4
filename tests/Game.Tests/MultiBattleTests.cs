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
		SendAs(ws, second, APISocketId.MATHING_ENTER_ROOM, "{\"roomId\":" + created.roomId + "}");
		Assert.Equal(1, (int)receive()["isSuccess"]);

		object started = null;
		matching.StartMulti(created.roomId, o => started = o, e => { });
		Step(() => started != null);
		Assert.Equal(APISocketId.MATHING_START_MULTI, (int)receive()["activityId"]);

		// the battle scene's new connection (gb2MultiPlayMain.Initialize), then MULTI_RETURN_ROOM
		APISocketMultiCommon.roomId = created.roomId;
		APISocket.Instance.DisConnect();
		APISocket.Instance.Connect();
		APISocketCallbackMultiReturnRoom back = null;
		APISocket.Instance.Entry(APISocketId.MULTI_RETURN_ROOM, o => back = (APISocketCallbackMultiReturnRoom)o, e => { });
		Step(() => APISocket.Instance.IsConnected);
		APISocket.Instance.Send(APISocketId.MULTI_RETURN_ROOM, new APISocketParameterMultiReturnRoom());
		Step(() => back != null);
		Assert.True(back.isReconnected);
		Assert.Equal(player.UserId, back.userId);
		JObject told = receive();
		Assert.Equal(APISocketId.MULTI_RETURN_ROOM, (int)told["activityId"]);
		Assert.Equal(player.UserId, (int)told["userId"]);
		APISocket.Instance.Exit(APISocketId.MULTI_RETURN_ROOM);
		matching.Close();
	}

	// ターン開始で仲間の溜めた攻撃力を 0 に戻す (SetMultiPlayerAttack に 0 と add false): 前のターンの攻撃力は残らない。
	[Fact]
	public void TurnStartEmptiesAMembersAttackPool()
	{
		var root = new GameObject("gb2MultiPlayMain");
		root.SetActive(false);
		var main = root.AddComponent<gb2MultiPlayMain>();
		var member = root.AddComponent<gb2MultiPlayer>();
		member.UserId = player.UserId + 1;
		member.UnitData = (gb2PlayerUnit)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(gb2PlayerUnit));
		member.UnitData.attackLabel = new gb2PlayerUnit.AttackLabel(null);
		typeof(gb2MultiPlayMain).GetField("m_MultiPlayMemberList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(main, new System.Collections.Generic.List<gb2MultiPlayer> { member });

		main.SetMultiPlayerAttack(member.UserId, 500);
		main.SetMultiPlayerAttack(member.UserId, 0, false);
		Assert.Equal(0, member.GetAttackPool());
	}
}
