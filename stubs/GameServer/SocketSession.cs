// Stand-in of the game's server: the WebSocket side (APISocket). Each message
// {"content":{"me","activityId","sequenceId","params"}} — as JSON text, or as MessagePack when the
// client connected with transmethod=msgpack — is answered with {"activityId","status":1,...} in the
// same form. Matching keeps rooms (create, enter, exit, destroy, permits, start); multi-play relays
// each player's battle messages to the room, keeps the enemies' lives less each player's damage, and
// gathers READY, START_TURN, FINISH_PUZZLE and a clear's RESULT (Handlers.Multi.cs) from every member.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;
using static GameServer.Handlers;

namespace GameServer
{
	public class Room
	{
		public int Id, DungeonId, DungeonLevel = 1, RoomPolicy, RecruitmentPolicy, Status = 1, Timestamp;
		public string Message = "";
		public List<SocketSession> Members = new List<SocketSession>();
		public Dictionary<int, Dictionary<int, JToken>> Gathered = new Dictionary<int, Dictionary<int, JToken>>();
		public int BattleLife;											// 戦闘中のバトルライフ
		public int[] EnemyHp = new int[0];								// 全階の敵の体力 (enemyIndex の順)
		public Dictionary<int, int> Damage = new Dictionary<int, int>();	// 各自の与ダメージ
	}

	public class Rooms
	{
		public readonly Dictionary<int, Room> All = new Dictionary<int, Room>();
		public int NextId = 1;

		public JArray ListJson()
		{
			lock (All) return new JArray(All.Values.Where(r => r.Status == 1).Select(r => r.Summary()));
		}
	}

	public static class RoomJson
	{
		public static JObject Summary(this Room r)
		{
			return J("roomId", r.Id, "dungeonId", r.DungeonId, "roomMessage", r.Message, "userInfo", r.Members.Count > 0 ? r.Members[0].UserInfo() : new JObject(),
				"roomUserCount", r.Members.Count, "timestamp", r.Timestamp, "roomPolicy", r.RoomPolicy, "recruitmentPolicy", r.RecruitmentPolicy, "dungeonLevel", r.DungeonLevel);
		}
	}

	public class SocketSession
	{
		const int ROOM_MAX = 4;
		readonly Server server;
		readonly HttpRequest req;
		WsConnection ws;
		bool msgpack;
		public Player Player;
		Room room;
		int turnAttack;		// このパズルの MULTI_COMMAND の攻撃の合計

		public SocketSession(Server server, HttpRequest req)
		{
			this.server = server;
			this.req = req;
		}

		public void Run()
		{
			int me;
			int.TryParse(req.QueryValue("me"), out me);
			lock (server.State.Lock) server.State.Players.TryGetValue(me, out Player);
			if (Player == null)
			{
				server.Log("[socket] refused: unknown user " + me);
				HttpRequest.Respond(req.Stream, 401, "text/plain", new byte[0]);
				return;
			}
			msgpack = req.QueryValue("transmethod") == "msgpack";
			ws = new WsConnection(req);
			server.Log("[socket] user " + me + " connected" + (msgpack ? " (msgpack)" : ""));
			// the server's ping every 5 seconds, which keeps the client's idle timeout (APISocket, 10 s) from closing a waiting room:
			// an empty text frame, which the client's WebSocket stand-in raises as OnPingRecv (ClientWebSocket keeps real pings to itself)
			var ping = new System.Threading.Timer(_ => ws.Send(WsConnection.TEXT, new byte[0]), null, 5000, 5000);
			try
			{
				while (ws.Open)
				{
					byte[] data;
					int type = ws.Receive(out data);
					if (type == WsConnection.CLOSE) break;
					JToken msg = type == WsConnection.BINARY ? MsgPack.Unpack(data) : JToken.Parse(Encoding.UTF8.GetString(data));
					JObject content = (msg["content"] as JObject) ?? new JObject();
					int activity = (int)(content["activityId"] ?? 0);
					JObject p = (content["params"] as JObject) ?? new JObject();
					server.Log("[socket] " + Player.UserId + " " + activity.ToString("D6"));
					lock (server.State.Lock) lock (server.Rooms.All) Handle(activity, p);	// the HTTP handlers' order (090602 looks at the rooms)
				}
			}
			catch (Exception e) { server.Log("[socket] " + Player.UserId + " closed: " + e.GetBaseException().Message); }
			ping.Dispose();
			// a started room keeps its member: the battle scene connects again and comes back with MULTI_RETURN_ROOM
			lock (server.Rooms.All) if (room == null || room.Status != 5) Leave();
			ws.Close();
		}

		public void Send(int activity, JObject body)
		{
			body["activityId"] = activity;
			body["status"] = 1;
			Write(body);
		}

		void Write(JObject body)
		{
			try
			{
				if (msgpack) ws.Send(WsConnection.BINARY, MsgPack.Pack(body));
				else ws.Send(WsConnection.TEXT, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)));
			}
			catch (Exception e) { server.Log("[socket] send to " + Player.UserId + " failed: " + e.GetBaseException().Message); }
		}

		void Error(int activity, string code, string message)
		{
			Write(J("activityId", activity, "status", 0, "errorCode", code, "errorMessage", message));
		}

		void ToRoom(int activity, Func<SocketSession, JObject> body)
		{
			foreach (SocketSession s in room.Members.ToList()) s.Send(activity, body(s));
		}

		public JObject UserInfo()
		{
			Player p = Player;
			int[] deck = p.Decks[p.SelectDeckNum];
			var monsters = deck.Where(id => id != 0).Select(id => p.Monsters.FirstOrDefault(m => m.UserMonsterId == id)).Where(m => m != null).ToList();
			JObject leader = Master(MonsterM, "monsterId", monsters.Count > 0 ? monsters[0].MonsterId : 1);
			return J("userId", p.UserId, "level", p.Level, "nickname", p.Nickname, "profileMessage", p.Description,
				"hp", (int)leader["hp"], "attack", (int)leader["attack"], "magic", (int)leader["magic"], "isFriend", 0, "isFirstMultiPlay", 0, "dungeonLevel", 1,
				"leaderMonster", J("monsterId", leader["monsterId"], "level", monsters.Count > 0 ? monsters[0].Level : 1, "limitPlus", 0, "actionSkillId", leader["actionSkillId"]),
				"userDeckMonsterList", new JArray(monsters.Select(m => J("monsterId", m.MonsterId, "level", m.Level, "levelLimitPlus", m.LevelLimitPlus, "actionSkillId", m.ActionSkillId))),
				"leaderMonsterId", leader["monsterId"], "autoSkillId", leader["autoSkillId"],
				"deckList", new JArray(monsters.Select(m => { JObject mm = Master(MonsterM, "monsterId", m.MonsterId);
					return J("monsterId", m.MonsterId, "level", m.Level, "hp", mm["hp"], "attack", mm["attack"], "magic", mm["magic"],
						"autoSkillId", new JArray(mm["autoSkillId"]), "actionSkillId", m.ActionSkillId, "puzzleSkillId", 0); })));
		}

		JArray UserList() { return new JArray(room.Members.Select(s => s.UserInfo())); }

		void Handle(int id, JObject p)
		{
			Rooms rooms = server.Rooms;
			Room r;
			switch (id)
			{
				case 120101:		// MATHING_GET_ROOM_LIST
					Send(id, J("roomList", rooms.ListJson()));
					return;
				case 120102:		// MATHING_CREATE_ROOM
					Leave();
					room = new Room { Id = rooms.NextId++, DungeonId = Int(p, "dungeonId"), Message = (string)p["roomMessage"] ?? "",
						RoomPolicy = Int(p, "roomPolicy"), RecruitmentPolicy = Int(p, "recruitmentPolicy"), Timestamp = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds };
					room.Members.Add(this);
					rooms.All[room.Id] = room;
					Send(id, J("roomId", room.Id, "roomStatus", room.Status, "roomNumber", 1, "userInfo", UserInfo()));
					return;
				case 120103:		// MATHING_ENTER_ROOM
					if (!rooms.All.TryGetValue(Int(p, "roomId"), out r) || r.Status != 1) { Send(id, J("isSuccess", 0, "roomId", Int(p, "roomId"), "roomStatus", 9)); return; }
					Leave();
					room = r;
					r.Members.Add(this);
					if (r.Members.Count >= ROOM_MAX) r.Status = 2;
					Send(id, J("isSuccess", 1, "roomId", r.Id, "roomStatus", r.Status, "roomNumber", r.Members.Count, "userList", UserList()));
					foreach (SocketSession s in r.Members.Where(s => s != this))
						s.Send(120104, J("isSuccess", 1, "roomId", r.Id, "roomStatus", r.Status, "roomNumber", r.Members.Count, "userList", UserList()));
					return;
				case 120105:		// MATHING_EXIT_ROOM
					int roomId = room != null ? room.Id : Int(p, "roomId");
					Send(id, J("isSuccess", 1, "roomId", roomId, "userId", Player.UserId, "roomStatus", room != null ? room.Status : 9));
					Leave();
					return;
				case 120107:		// MATHING_DESTROY_ROOM
					if (room == null) { Error(id, "E-330", "ルームがありません"); return; }
					room.Status = 9;
					rooms.All.Remove(room.Id);
					foreach (SocketSession s in room.Members.ToList()) { s.Send(s == this ? id : 120108, J("roomId", room.Id, "roomStatus", 9)); if (s != this) s.room = null; }
					room = null;
					return;
				case 120109:		// MATHING_START_MULTI: 部屋の全員に開始ID
					if (room == null) { Error(id, "E-330", "ルームがありません"); return; }
					room.Status = 5;
					room.EnemyHp = DungeonEnemyHp();
					room.BattleLife = 3;	// 090601 settingInfo battleLifeNum
					room.Damage.Clear();
					int startId = server.State.NewStartId();
					foreach (SocketSession s in room.Members) { s.Player.StartId = startId; s.Player.StartDungeonId = room.DungeonId; }
					ToRoom(id, s => J("startId", startId));
					return;
				case 120111:		// MATHING_RETURN_ROOM_FOR_HOST
					if (room == null) { Error(id, "E-330", "ルームがありません"); return; }
					room.Status = room.Members.Count >= ROOM_MAX ? 2 : 1;
					ToRoom(id, s => J("roomStatus", room.Status));
					return;
				case 120112:		// MATHING_GET_TIMER
					Send(id, J("roomStatus", room != null ? room.Status : 9, "time", 60));
					return;
				case 120113:		// MATHING_REQUEST_PERMIT: 部屋の主に知らせる
					if (!rooms.All.TryGetValue(Int(p, "roomId"), out r)) { Error(id, "E-330", "ルームがありません"); return; }
					r.Members[0].Send(id, J("requestType", Int(p, "requestType"), "userInfo", UserInfo()));
					return;
				case 120114:		// MATHING_RESPOND_PERMIT
					Send(id, J("permitStatus", Int(p, "permitStatus"), "userList", room != null ? UserList() : new JArray()));
					return;
				case 120115:		// MATHING_UPDATE_ROOM_INFO
					if (room == null) { Error(id, "E-330", "ルームがありません"); return; }
					room.Message = (string)p["roomMessage"] ?? room.Message;
					room.RoomPolicy = Int(p, "roomPolicy");
					room.RecruitmentPolicy = Int(p, "recruitmentPolicy");
					ToRoom(id, s => J("requestParams", p));
					return;
				case 120116:		// MATHING_GET_ROOM_DETAIL: 一覧の部屋 (roomId)、または入力された番号 (roomNumber) の部屋
					if (!rooms.All.TryGetValue(Int(p, "roomId") != 0 ? Int(p, "roomId") : Int(p, "roomNumber"), out r)) { Error(id, "E-330", "ルームがありません"); return; }
					JObject info = r.Summary();		// the client reads the members inside roomInfo
					info["userList"] = new JArray(r.Members.Select(s => s.UserInfo()));
					Send(id, J("roomInfo", info));
					return;

				// ---- multi-play: 部屋の全員へ中継 ----------------------------------------------------------
				case 120201:		// MULTI_READY: 全員そろったら全員の体力 (パーティの体力の合計、各自のバトルの体力と同じ)
					Gather(id, p, all => J("syncStatus", 1, "userList", new JArray(room.Members.Select(s => J("userId", s.Player.UserId, "hp", s.UserInfo()["deckList"].Sum(m => (int)m["hp"]))))));
					return;
				case 120206:		// MULTI_FINISH_PUZZLE: 全員の攻撃 (各自がこのパズルで中継した MULTI_COMMAND の攻撃の合計)
					p["attack"] = turnAttack;
					turnAttack = 0;
					Gather(id, p, all => J("syncStatus", 1, "attackInfo", J("attackList", new JArray(all.Select(kv => J("userId", kv.Key, "attack", Int(kv.Value as JObject ?? new JObject(), "attack")))))));
					return;
				case 120209:		// MULTI_START_TURN: 全員そろったら、各自の体力、その階の敵の体力 (与ダメージを引いて)、バトルライフ
					JObject turn = (p["turnStartInfo"] as JObject) ?? new JObject();
					TakeDamage(turn["damageList"]);
					foreach (JToken u in (turn["user"] as JArray ?? new JArray()).Where(u => Int(u as JObject ?? new JObject(), "userId") == Player.UserId && Int((JObject)u, "deadFlg") == 1))
						if (room != null) room.BattleLife = Math.Max(0, room.BattleLife - 1);
					Gather(id, p, all => {
						var users = room.Members.Select(s => ((all[s.Player.UserId]["turnStartInfo"] as JObject)?["user"] as JArray ?? new JArray())
							.FirstOrDefault(u => Int(u as JObject ?? new JObject(), "userId") == s.Player.UserId)).Where(u => u != null);
						var enemies = ((all[room.Members[0].Player.UserId]["turnStartInfo"] as JObject)?["enemyInfo"] as JArray ?? new JArray()).OfType<JObject>()
							.Where(e => Int(e, "enemyIndex") < room.EnemyHp.Length).Select(e => J("enemyIndex", Int(e, "enemyIndex"), "hp", room.EnemyHp[Int(e, "enemyIndex")], "turn", Int(e, "turn")));
						JObject body = J("syncStatus", 1, "activeUserIds", new JArray(room.Members.Select(s => s.Player.UserId).ToArray()),
							"turnStartInfo", J("user", new JArray(users), "enemyInfo", new JArray(enemies), "battleLife", room.BattleLife));
						server.Log("[socket] room " + room.Id + " enemies " + string.Join(",", room.EnemyHp) + " battle life " + room.BattleLife);
						return body;
					});
					return;
				case 120215:		// MULTI_START_ENEMY: 送り手の与ダメージを引いた敵の体力と、送り手の敵の行動
					TakeDamage(p["damageList"]);
					Send(id, J("syncStatus", 1, "enemyList", new JArray((p["damageList"] as JArray ?? new JArray()).OfType<JObject>().Where(d => room != null && Int(d, "enemyIndex") < room.EnemyHp.Length)
						.Select(d => J("enemyIndex", Int(d, "enemyIndex"), "hp", room.EnemyHp[Int(d, "enemyIndex")]))),
						"enemyAttackInfo", p["enemyAttackInfo"] ?? new JArray()));
					return;
				case 120204:		// MULTI_COMMAND
					turnAttack += (p["commandList"] as JArray ?? new JArray()).OfType<JObject>().Sum(c => Int(c, "attack"));
					goto case 120210;
				case 120210:		// MULTI_CONTINUE
				case 120213:		// MULTI_DAMAGED
					Relay(id, J("syncStatus", 1, "requestParams", p));
					return;
				case 120214:		// MULTI_DEAD_PLAYER
					Relay(id, J("userId", Player.UserId));
					return;
				case 120211:		// MULTI_RETURN_ROOM: 開始した部屋の古い接続と入れ替わり、全員に知らせる
					if (!rooms.All.TryGetValue(Int(p, "roomId"), out r) || r.Status != 5 || !r.Members.Any(s => s.Player == Player)) { Send(id, J("userId", Player.UserId, "isReconnected", 0)); return; }
					r.Members[r.Members.FindIndex(s => s.Player == Player)] = this;
					room = r;
					ToRoom(id, s => J("userId", Player.UserId, "isReconnected", 1));
					return;
				case 120212:		// MULTI_RESULT: クリアは全員そろってから全員の結果、リタイア・失敗はその人だけ
					if (room == null || Int(p, "clear") != 1)
					{
						Send(id, J("syncStatus", 1, "clearType", 0, "worldResultInfo", MultiEnd(server, Player, 0), "multiPlayInfo", new JObject()));
						return;
					}
					Dictionary<int, JToken> done;
					if (!room.Gathered.TryGetValue(id, out done)) room.Gathered[id] = done = new Dictionary<int, JToken>();
					done[Player.UserId] = p;
					if (room.Members.All(s => done.ContainsKey(s.Player.UserId))) { room.Gathered.Remove(id); MultiResult(server, room, 1); }
					return;
				case 120216:		// MULTI_END
					Relay(id, new JObject());
					return;
				case 999801:		// DEBUG_SEND_CHAT_AS_STRING
				case 999802:		// DEBUG_SEND_CHAT_AS_INT
					Relay(id, new JObject(p));
					return;
			}
			Error(id, "E-399", "不明なメッセージ " + id);
		}

		// 送り手の与ダメージ (enemyIndex, damage) を部屋の敵の体力から引く
		void TakeDamage(JToken list)
		{
			if (room == null) return;
			foreach (JObject d in (list as JArray ?? new JArray()).OfType<JObject>())
			{
				int i = Int(d, "enemyIndex"), damage = Int(d, "damage");
				if (i < 0 || i >= room.EnemyHp.Length || damage <= 0) continue;
				room.EnemyHp[i] = Math.Max(0, room.EnemyHp[i] - damage);
				room.Damage[Player.UserId] = (room.Damage.ContainsKey(Player.UserId) ? room.Damage[Player.UserId] : 0) + damage;
			}
		}


		void Relay(int id, JObject body)
		{
			if (room == null) { Send(id, body); return; }
			ToRoom(id, s => (JObject)body.DeepClone());
		}

		void Gather(int id, JObject p, Func<Dictionary<int, JToken>, JObject> reply)
		{
			if (room == null) { Error(id, "E-330", "ルームがありません"); return; }
			Dictionary<int, JToken> got;
			if (!room.Gathered.TryGetValue(id, out got)) room.Gathered[id] = got = new Dictionary<int, JToken>();
			got[Player.UserId] = p;
			if (room.Members.All(s => got.ContainsKey(s.Player.UserId)))
			{
				room.Gathered.Remove(id);
				JObject body = reply(got);
				ToRoom(id, s => (JObject)body.DeepClone());
			}
		}

		// 部屋を出て、残りの仲間に MATHING_EXIT_ROOM_INFO で知らせる
		void Leave()
		{
			if (room == null) return;
			Room r = room;
			room = null;
			r.Members.Remove(this);
			if (r.Members.Count == 0) { server.Rooms.All.Remove(r.Id); return; }
			if (r.Status == 2) r.Status = 1;
			foreach (SocketSession s in r.Members) s.Send(120106, J("isSuccess", 1, "roomId", r.Id, "userId", Player.UserId, "roomStatus", r.Status));
		}
	}
}
