// The colosseum league as its screens run it (APIAccessForColosseum), on the fixture of ApiJobTests.cs:
// matching, the battle and its result on the league header, the history and the ranking; and a
// multi-play room shared by two players over the WebSocket.
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// 自動マッチングで3人の相手、1人目と対戦: 結果は BP とリーグポイントを動かし、次の情報と履歴に出る。
	// 同じマッチングでもう一度同じ相手に挑むのは、サーバーが断る (ダイアログを閉じると画面のエラー側に戻る)。
	[Fact]
	public void LeagueBattleMovesPointsAndShowsInHistoryAndRanking()
	{
		// The reference is taken once, so the asserts rely on each job updating this same
		// ColosseumQuestData object.
		ColosseumQuestData data = masterDataManager.Instance.colosseumQuestData;
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_GET_INFO));
		Assert.Equal(ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING, data.leagueHeader.OpenStatus);
		// Baselines for the BP and league-point deltas checked after the battle.
		int bp = data.leagueBp.Bp, point = data.leagueHeader.LeaguePoint;

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO));
		ColosseumLeagueUserHeader[] found = data.leagueSearchResult.Items;
		Assert.Equal(3, found.Length);

		// param is kept so that the same opponent in the same matching can be challenged again at
		// the end. The deck is left empty.
		var param = new APIAccessParameter { m_nColosseumLeagueUserId = found[0].UserId, m_naColosseumMonsterDeck = new ColosseumLeagueDisplayMonsterDeck() };
		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_START, param));
		ColosseumLeagueBattleResult result = data.leagueBattleResult;
		Assert.NotEmpty(result.DetailBattle.Turns);
		// One started battle costs exactly one BP.
		Assert.Equal(bp - 1, data.leagueBp.Bp);
		// For example, a header at 1000 before and 1030 after requires MovePoint to be 30.
		Assert.Equal(result.MovePoint, data.leagueHeader.LeaguePoint - point);	// won (+30) or lost (-15)
		// The game's header and the server's record of the player must agree after the battle.
		Assert.Equal(player.LeaguePoint, data.leagueHeader.LeaguePoint);

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY));
		// The single started battle leaves exactly one attack-history entry.
		Assert.Single(data.leagueSummaryHistory.AttackHistory.Items);

		Assert.Equal("ok", Access(APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST, new APIAccessParameter()));
		// Some entries of leagueRankings may be null. At least one list must have more than one
		// row and include this player.
		Assert.True(data.leagueRankings.Any(r => r != null && r.rankings.Length > 1 && r.rankings.Any(i => i.UserId == player.UserId)));

		// The callback presses the alert's button, so the error dialog closes and Access can
		// finish with "ng".
		Assert.Equal("ng", Access(APIAccessId.COLOSSEUM_LEAGUE_START, param, () => {
			if (CMDConnectAlert.instance != null) CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		}));
		Assert.Equal("E-CL02", client.errorCode);
		// The refused start costs no BP: the server still holds the count from after the first
		// battle.
		Assert.Equal(bp - 1, player.Bp);
	}
}

public partial class ApiJobTests
{
	// マルチ: 一人目 (このゲーム) が部屋を作り、二人目 (同じサーバーの別のプレイヤーの WebSocket) が入る。
	// 一人目のゲームは入室の知らせで二人の一覧を受け、開始で二人に同じ開始IDが配られる。
	[Fact]
	public void SecondPlayerJoinsTheRoomOverTheSocketAndBothGetTheStart()
	{
		APISocketCallbackMatchingCreateRoom created;
		APISocketMatching matching = HostRoom("ふたりで", out created);
		APISocketCallbackMatchingEnterRoom entered = null;
		// Eight in-room callbacks are registered; only the enter-room one is recorded, the others
		// are ignored.
		matching.SetInRoomCallback(e => entered = e, e => { }, e => { }, e => { }, e => { }, e => { }, e => { }, () => { });

		GameServer.Player second;
		var ws = SecondSocket("league-tests-second", out second);
		// The second player joins the room created by the host, using the host's room id.
		SendAs(ws, second, APISocketId.MATHING_ENTER_ROOM, "{\"roomId\":" + created.roomId + ",\"deckNumber\":0}");
		JObject enter = Receive(ws);
		// This is the server's reply to the second player on its own socket, separate from the
		// notice the host gets.
		Assert.Equal(1, (int)enter["isSuccess"]);
		// The host's callback arrives through the engine's frames, so Step pumps them until it
		// fires.
		Step(() => entered != null);
		// The host's notice lists both players, the second one by its user id.
		Assert.Equal(2, entered.userList.Count);
		Assert.Contains(entered.userList, u => u.userId == second.UserId);

		object started = null;
		matching.StartMulti(created.roomId, o => started = o, e => { });
		// The second player's socket receives the start that the host asked for.
		JObject start = Receive(ws);
		Step(() => started != null);
		Assert.Equal(APISocketId.MATHING_START_MULTI, (int)start["activityId"]);
		// Both clients must get the same start id, held in APISocketMultiCommon.startId.
		Assert.Equal(APISocketMultiCommon.startId, (int)start["startId"]);
		// The server's records show it gave both players the same StartId.
		Assert.Equal(player.StartId, second.StartId);
		matching.Close();
	}

	// the host's room (this game's socket) on the server's multi-play dungeon
	APISocketMatching HostRoom(string name, out APISocketCallbackMatchingCreateRoom created)
	{
		// Adds the socket component before the matching component that creates the room.
		new GameObject("APISocket").AddComponent<APISocket>();
		APISocketMatching matching = new GameObject("APISocketMatching").AddComponent<APISocketMatching>();
		// The multi info is loaded before the room is created.
		Assert.Equal("ok", Access(APIAccessId.WORLD_GET_MULTI_INFO, new APIAccessParameter()));
		APISocketCallbackMatchingCreateRoom made = null;
		matching.CreateRoom(GameServer.ServerState.DUNGEON_ID, 0, name, MatchingRoomPolicyBit.ANYONE, MatchingRecruitmentPolicyBit.AUTO,
			o => made = (APISocketCallbackMatchingCreateRoom)o, e => { });
		// Waits through engine frames until the create-room callback has given the room.
		Step(() => made != null);
		created = made;
		return matching;
	}

	// a second player of the same server on its own WebSocket
	System.Net.WebSockets.ClientWebSocket SecondSocket(string name, out GameServer.Player second)
	{
		// The server state is read under its lock, because the server's threads also use it. The
		// player signs in, and its record is looked up by the returned user id.
		lock (server.State.Lock) second = server.State.Players[server.State.SignIn(name).UserId];
		var ws = new System.Net.WebSockets.ClientWebSocket();
		// The socket identifies its player through the me query parameter; Wait blocks until the
		// connection is open.
		ws.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Port + "/socket?me=" + second.UserId), CancellationToken.None).Wait();
		return ws;
	}

	// a message of the second player's, as its client sends it
	void SendAs(System.Net.WebSockets.ClientWebSocket ws, GameServer.Player who, int activity, string args)
	{
		// Builds the same envelope APISocket reads from a text frame: content with me, activityId,
		// a fixed sequenceId of 1, and the raw params JSON.
		byte[] msg = Encoding.UTF8.GetBytes("{\"content\":{\"me\":" + who.UserId + ",\"activityId\":" + activity + ",\"sequenceId\":1,\"params\":" + args + "}}");
		// Sent as a single text frame, with end-of-message set.
		ws.SendAsync(new ArraySegment<byte>(msg), System.Net.WebSockets.WebSocketMessageType.Text, true, CancellationToken.None).Wait();
	}

	// the next message the second player's socket gets
	JObject Receive(System.Net.WebSockets.ClientWebSocket ws)
	{
		// A message must fit in one 64 KiB receive, because only one ReceiveAsync is read.
		var buf = new byte[65536];
		var got = ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
		// The wait goes through Step, so the engine keeps running frames while the reply is
		// pending, and the test fails if no reply arrives.
		Step(() => got.IsCompleted);
		// Only the Count bytes actually received are decoded and parsed.
		return JObject.Parse(Encoding.UTF8.GetString(buf, 0, got.Result.Count));
	}

	/// <summary>
	/// Runs engine frames until the condition holds: at most 500 frames, each followed by a 2 ms
	/// sleep. The closing assert fails the test if the condition never came true.
	/// </summary>
	void Step(Func<bool> until)
	{
		for (int frame = 0; frame < 500 && !until(); frame++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.True(until());
	}
}
