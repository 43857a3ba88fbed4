// Multi-play's result as gb2MultiPlayMain reads it: after the room's start both members' damage goes to
// the room's enemies, and the clear's MULTI_RESULT, sent by both, comes back to each with its dungeon
// end, the members with their damage, the MVP and the rewards given, on the fixture of ApiJobTests.cs.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public partial class ApiJobTests
{
	// ふたりでクリア: 与ダメージの多い仲間が MVP、結果は全員がそろってから両方へ。
	[Fact]
	public void BothMembersClearAndEachGetsTheRoomsResult()
	{
		APISocketCallbackMatchingCreateRoom created;
		APISocketMatching matching = HostRoom("けっか", out created);
		GameServer.Player second;
		var ws = SecondSocket("multi-result-second", out second);
		Func<int, string, JObject> send = (activity, args) => {
			SendAs(ws, second, activity, args);
			return activity == APISocketId.MULTI_RESULT ? null : Receive(ws);
		};
		Assert.Equal(1, (int)send(APISocketId.MATHING_ENTER_ROOM, "{\"roomId\":" + created.roomId + "}")["isSuccess"]);
		object started = null;
		matching.StartMulti(created.roomId, o => started = o, e => { });
		Step(() => started != null);
		Assert.Equal(APISocketId.MATHING_START_MULTI, (int)Receive(ws)["activityId"]);

		// the second member's attack on the first floor's enemy, before the enemies' turn
		JObject enemies = send(APISocketId.MULTI_START_ENEMY, "{\"damageList\":[{\"enemyIndex\":0,\"damage\":100}],\"enemyAttackInfo\":[]}");
		Assert.Equal(50, (int)enemies["enemyList"][0]["hp"]);

		// both send the clear; the host through the game's socket as gb2MultiPlayMain.Send_MULTI_RESULT does
		int money = second.Gamemoney;
		APISocketCallbackMultiResult result = null;
		APISocket.Instance.Entry(APISocketId.MULTI_RESULT, o => result = (APISocketCallbackMultiResult)o, e => { });
		APISocket.Instance.Send(APISocketId.MULTI_RESULT, new APISocketParameterMultiResult { clear = 1, collectionMonsterList = new[] { 1 }, chain = 2 });
		send(APISocketId.MULTI_RESULT, "{\"clear\":1,\"collectionMonsterList\":[1],\"chain\":3}");
		JObject mine = Receive(ws);
		Step(() => result != null);

		Assert.Equal(APISocketMultiCommon.SYNC_STATUS.COMPLETE, result.status);
		Assert.Equal(DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_DUNGEON, result.result.ClearType);
		Assert.Equal(new[] { player.UserId, second.UserId }, result.multi.users.Select(u => u.userId).ToArray());
		Assert.Equal(100, result.multi.users.Single(u => u.userId == second.UserId).totalDamage);
		Assert.Equal(second.UserId, result.multi.mvpUserId);
		Assert.Equal(player.UserId, result.multi.firstClearUserId);
		Assert.Equal(AssetData.CATEGORY.GAME_MONEY, result.multi.noContinueClear.rewards[0].AssetCategoryId);
		// the second member's own result, and its money: the dungeon's and the no-continue reward
		Assert.Equal(1, (int)mine["worldResultInfo"]["clearType"]);
		Assert.Equal(money + (int)mine["worldResultInfo"]["clearBonusList"][0]["assetNum"] + 100, second.Gamemoney);
		Assert.Equal(0, second.StartId);
		APISocket.Instance.Exit(APISocketId.MULTI_RESULT);
		matching.Close();
	}
}
