// Stand-in of the game's server: multi-play's battle as the socket (SocketSession) works it out — the
// enemies' lives of the room's dungeon (the same enemies DungeonStart gives, numbered through all floors), and the
// result (MULTI_RESULT) of each member: the dungeon's end as WORLD_END_DUNGEON answers it, with the
// room's members, their damage, the MVP's and the no-continue clear's rewards given.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		const int MULTI_NO_CONTINUE_MONEY = 100;	// コンティニューなしのクリア報酬 (全員)

		// 部屋の冒険の敵の体力: DungeonStart の階の敵を順に並べたもの (クライアントの enemyIndex は全階の敵の通し番号)
		internal static int[] DungeonEnemyHp()
		{
			return DungeonFloorEnemies.SelectMany((e, floor) => Enumerable.Range(0, e.Length / 2)
				.Select(k => (int)Enemy(e[2 * k], e[2 * k + 1], floor == DungeonFloorEnemies.Length - 1)["hp"])).ToArray();
		}

		// 部屋の人の冒険の終わり (冒険中でなければ結果の種類だけ)
		internal static JObject MultiEnd(Server server, Player p, int clear)
		{
			return p.StartId == 0 ? J("clearType", clear) : EndDungeon(new Call { S = server.State, P = p, Server = server }, clear, 0);
		}

		// MULTI_RESULT: 全員のクリア (clear 1) の結果を各自へ。与ダメージのいちばん多い人が MVP
		internal static void MultiResult(Server server, Room room, int clear)
		{
			int mvp = room.Members.OrderByDescending(s => room.Damage.ContainsKey(s.Player.UserId) ? room.Damage[s.Player.UserId] : 0).First().Player.UserId;
			var results = new Dictionary<SocketSession, JObject>();
			int firstClearUser = 0;
			foreach (SocketSession s in room.Members)
			{
				bool first = clear == 1 && !s.Player.ClearedDungeons.Contains(room.DungeonId);
				results[s] = MultiEnd(server, s.Player, clear);
				if (first && firstClearUser == 0) firstClearUser = s.Player.UserId;
				if (clear != 1) continue;
				server.State.Give(s.Player, ASSET_MONEY, 0, MULTI_NO_CONTINUE_MONEY);
				if (s.Player.UserId == mvp) server.State.Give(s.Player, ASSET_STAR_PIECE, 0, 1);
			}
			var users = new JArray(room.Members.Select(s => J("userId", s.Player.UserId, "dungeonLevel", 1, "profileMessage", s.Player.Description, "level", s.Player.Level,
				"totalDamage", room.Damage.ContainsKey(s.Player.UserId) ? room.Damage[s.Player.UserId] : 0, "friendStatus", 0)));
			foreach (SocketSession s in room.Members)
			{
				JObject info = J("activeUserList", users, "mvpUser", J("userId", mvp, "rewardList", new JArray(Asset(ASSET_STAR_PIECE, 0, 1))),
					"noContinueClear", J("rewardList", new JArray(Asset(ASSET_MONEY, 0, MULTI_NO_CONTINUE_MONEY))), "continueCount", 0);
				if (firstClearUser != 0) info["firstClearUser"] = J("userId", firstClearUser, "rewardList", new JArray(Asset(ASSET_STAR_PIECE, 0, 1)));
				// the client reads clearType beside worldResultInfo (APISocketCallbackMultiResult)
				s.Send(120212, J("syncStatus", 1, "clearType", clear, "worldResultInfo", results[s], "multiPlayInfo", info));
			}
		}
	}
}
