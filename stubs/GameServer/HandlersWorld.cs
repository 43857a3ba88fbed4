// Stand-in of the game's server: the world's requests — world and dungeon status, fellow list,
// starting a dungeon (stamina, deck, floors and enemies), its result (exp, coins, drops), continue,
// resume, rankings, the event/endless/advent/guerrilla variants (played on the one dungeon) and the
// multi-play information that points APISocket at this server's WebSocket.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static void WorldHandlers()
		{
			On("090001", (c, q) => J("worldWeekDungeon", (int)DateTime.Now.DayOfWeek, "worldEventId", 0,	// COMMON_WORLD_GET_STATUS
				"worldInfo", new JObject { [WORLD_ID.ToString()] = J("status", 1) },
				"worldSummon", J("summonMonsterId", 0, "openRemainingTime", 0, "closeRemainingTime", 0)));
			On("090009", (c, q) => {												// COMMON_WORLD_GET_DUNGEON_INFO
				int stars = c.P.ClearedDungeons.Count;
				var info = new JObject();
				foreach (JObject d in WorldDungeonM)
				{
					int id = (int)d["worldDungeonId"];
					bool cleared = c.P.ClearedDungeons.Contains(id);
					info[id.ToString()] = J("status", cleared ? 2 : 1, "starNum", cleared ? 1 : 0, "ranking", J("all", 0));
				}
				return J("worldStarCollection", J("starNum", stars, "nextStarNum", stars + 1), "worldDungeonInfo", info, "specialDungionOpenFlg", 0);
			});
			On("090007", (c, q) => J("worldWeekDungeonInfo", J(					// COMMON_WORLD_GET_DAILY_DUNGEON_INFO (TEST shares the label)
				"worldWeekDungeon", (int)DateTime.Now.DayOfWeek, "worldWeekDungeonReal", (int)DateTime.Now.DayOfWeek,
				"remainingTime", (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds, "normalDungeon", new JArray(),
				"dropEvolutionMaterial", new JArray(), "summonDungeon", J("status", 0, "worldDungeonId", 0, "summonMonsterId", 0))));
			On("090101", (c, q) => J("worldEventId", 0, "isMaintenanceFlg", 0,	// COMMON_WORLD_GET_EVENT_DUNGEON_INFO: イベントはない
				"worldEventDungeonInfo", J("eventDungeon", new JArray(), "dropMonster", new JArray())));
			On("090010", (c, q) => J("starNum", c.P.ClearedDungeons.Count, "worldStarCollectionReward", new JArray(	// COMMON_WORLD_GET_STAR_REWARD_LIST
				J("needStarNum", 1, "status", c.P.ClearedDungeons.Count >= 1 ? 1 : 0, "reward", new JArray(Asset(ASSET_STAR_PIECE, 0, 1))))));
			On("090011", (c, q) => {												// WORLD_RECIEVE_STAR_REWARD
				if (Int(q, "needStarNum") > c.P.ClearedDungeons.Count) throw new ApiError("E-WD20", "スターが足りません");
				c.S.Give(c.P, ASSET_STAR_PIECE, 0, 1);
				return new JObject();
			});
			On("090201", (c, q) => J("worldEndlessDungeonInfo", J("endlessDungeon", new JArray(), "friendHistory", new JArray())));	// COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO
			On("090401", (c, q) => J("guerrillaInfo", new JArray()));			// COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO

			// 冒険仲間: ともだちと、ともだちでない人 (他の登録プレイヤー)
			Func<Call, JObject, JToken> fellows = (c, q) => J("friendCount", c.P.Friends.Count, "fellow", J(
				"friend", new JArray(c.P.Friends.Select(id => Fellow(Other(c, id)))),
				"nofriend", new JArray(c.S.Players.Values.Where(o => o != c.P && !c.P.Friends.Contains(o.UserId)).Take(5).Select(Fellow))));
			On("090004", fellows);												// WORLD_GET_FELLOW_LIST
			On("910005", fellows);												// TUTORIAL_WORLD_GET_FELLOW_LIST

			// 冒険スタート
			Func<Call, JObject, JToken> start = (c, q) => StartDungeon(c, Int(q, "dungeonId"), Int(q, "deckNum"), Int(q, "fellowUserId"));
			On("090002", start);													// WORLD_START_DUNGEON
			On("910003", start);													// TUTORIAL_WORLD_START_DUNGEON
			On("090102", start);													// WORLD_START_EVENT_DUNGEON
			On("090202", start);													// WORLD_START_ENDLESS_DUNGEON
			On("090302", start);													// WORLD_START_ADVENT_DUNGEON
			On("090402", start);													// WORLD_START_GUERRILLA_DUNGEON
			On("090012", (c, q) => c.P.StartId == 0								// WORLD_RESUME_DUNGEON
				? J("startId", 0, "deck", new JArray(), "dungeonFloor", new JArray())
				: DungeonStart(c, c.P.StartDungeonId, c.P.SelectDeckNum, 0, c.P.StartId));

			// 冒険終了
			Func<Call, JObject, JToken> end = (c, q) => EndDungeon(c, Int(q, "clear"), Int(q, "score"));
			On("090003", end);														// WORLD_END_DUNGEON
			On("910004", end);														// TUTORIAL_WORLD_END_DUNGEON
			On("090103", end);														// WORLD_END_EVENT_DUNGEON
			On("090203", end);														// WORLD_END_ENDLESS_DUNGEON
			On("090303", end);														// WORLD_END_ADVENT_DUNGEON
			On("090403", end);														// WORLD_END_GUERRILLA_DUNGEON
			On("090008", (c, q) => {												// WORLD_CONTINUE_DUNGEON: スターピース1つ
				if (c.P.StartId == 0) throw new ApiError("E-WD30", "冒険中ではありません");
				if (c.P.StarPiece < 1) throw new ApiError("E-SP01", "スターピースが足りません");
				c.P.StarPiece -= 1;
				return new JObject();
			});

			// ランキング (このサーバーの登録プレイヤーだけ)
			On("090005", (c, q) => Ranking(c));									// WORLD_GET_RANKING_LIST
			On("090206", (c, q) => Ranking(c));									// WORLD_GET_ENDLESS_RANKING_LIST
			On("090207", (c, q) => J("worldEndlessDungeonHistory", new JArray(),	// WORLD_GET_ENDLESS_HISTORY_LIST: まだ遊んでいない
				"worldEndlessDungeonBestScore", J("worldDungeonId", 0, "arrivalFloor", 0, "clearTime", "", "deck", new JArray())));
			On("090006", (c, q) => J("ranking", new JObject { ["0"] = new JArray(MonsterM.Select((m, i) => J("monsterId", m["monsterId"], "rank", i + 1, "score", 0, "useRate", 0))) }));	// WORLD_GET_MONSTER_RANKING_LIST

			// マルチ: WebSocket の接続先はこのサーバー (クライアントの宛先の書き換えでここに来る)
			Func<Call, JObject, JToken> multiInfo = (c, q) => J(
				"urlInfo", J("wsRootUrl", "ws://api.game.example/", "wsOauthUrl", "http://api.game.example/socket/Index"),
				"dungeonList", new JArray(J("dungeonId", DUNGEON_ID, "status", 1, "lockMessage", "")),
				"openInfo", J("openTerm", "いつでも"),
				"settingInfo", J("puzzleMoveTime", 5, "battleLifeNum", 3, "continueMaxNum", 3, "roomUserMinNum", 2, "continueTimer", 10.0),
				"dropMonsterMaterialList", new JArray(), "userInfo", J("dungeonLevel", 1), "newExchangeIds", new JArray(), "itemInfo", new JArray());
			On("090601", multiInfo);												// WORLD_GET_MULTI_INFO
			On("090603", multiInfo);												// WORLD_GET_MULTI_INFO_FROM_RETRY
			On("090602", (c, q) => {												// WORLD_START_MULTI_DUNGEON: 部屋の仲間といっしょに
				Room room;
				lock (c.Server.Rooms.All) room = c.Server.Rooms.All.Values.FirstOrDefault(r => r.Members.Any(s => s.Player == c.P));
				var users = room == null ? new JArray() : new JArray(room.Members.Select(s => s.UserInfo()));
				return J("worldStartInfo", StartDungeon(c, room != null ? room.DungeonId : DUNGEON_ID, c.P.SelectDeckNum, 0), "multiPlayInfo", J("userList", users));
			});
		}

		static JObject Fellow(Player o)
		{
			return J("fellowUsed", 0, "fellowResetRemainingTime", 0, "userData", UserData(o), "monsterData", Leader(o));
		}

		// 全体 (このサーバーの登録プレイヤー) と、ともだちの中の順位
		static JObject Ranking(Call c)
		{
			return J("all", RankingOf(c, c.S.Players.Values), "friend", RankingOf(c, c.P.Friends.Select(id => Other(c, id)).Concat(new[] { c.P })));
		}

		static JObject RankingOf(Call c, IEnumerable<Player> players)
		{
			var list = players.OrderByDescending(p => p.ClearedDungeons.Count).ThenBy(p => p.UserId).ToList();
			Func<Player, int, JObject> item = (p, i) => J("userId", p.UserId, "level", p.Level, "nickname", p.Nickname, "score", p.ClearedDungeons.Count,
				"rank", i + 1, "leaderMonsterId", (int)Leader(p)["monsterId"]);
			return J("ranking", new JArray(list.Select((p, i) => item(p, i))), "myrank", item(c.P, list.IndexOf(c.P)));
		}

		static JObject StartDungeon(Call c, int dungeonId, int deckNum, int fellowUserId)
		{
			JObject d = Master(WorldDungeonM, "worldDungeonId", dungeonId);
			if (d == null) throw new ApiError("E-WD01", "ダンジョンが見つかりません");
			int need = (int)d["needStamina"];
			if (c.P.Stamina < need) throw new ApiError("E-WD02", "スタミナが足りません");
			c.P.Stamina -= need;
			c.P.StartId = c.S.NewStartId();
			c.P.StartDungeonId = dungeonId;
			return DungeonStart(c, dungeonId, deckNum, fellowUserId, c.P.StartId);
		}

		static JObject DungeonStart(Call c, int dungeonId, int deckNum, int fellowUserId, int startId)
		{
			JObject d = Master(WorldDungeonM, "worldDungeonId", dungeonId);
			var deck = new JArray();
			int[] ids = c.P.Decks[Math.Max(0, Math.Min(c.P.Decks.Length - 1, deckNum))];
			foreach (int id in ids.Where(x => x != 0)) deck.Add(DeckMonster(c.P.Monsters.First(m => m.UserMonsterId == id), 0));
			if (fellowUserId != 0)
			{
				Player f = Other(c, fellowUserId);
				deck.Add(DeckMonster(f.Monsters.First(), 1));
			}
			var floors = new JArray();
			for (int i = 0; i < DungeonFloorEnemies.Length; i++)
			{
				int[] e = DungeonFloorEnemies[i];
				var enemies = new JArray();
				for (int k = 0; k + 1 < e.Length; k += 2)
					enemies.Add(Enemy(e[k], e[k + 1], i == DungeonFloorEnemies.Length - 1));
				floors.Add(J("floorId", i + 1, "floorNum", i + 1, "floorType", i == DungeonFloorEnemies.Length - 1 ? 2 : 1, "exp", 5, "enemy", enemies));
			}
			return J("fluke", d["fluke"], "panelDiffic", d["panelDiffic"], "lead1", d["lead1"], "lead2", d["lead2"], "lead3", d["lead3"],
				"leadDownRate", d["leadDownRate"], "leadStopChain", d["leadStopChain"], "bombRate", d["bombRate"], "clearBorderTurn", d["clearBorderTurn"],
				"addExp", d["maxExp"], "addMoney", d["maxMoney"], "addFriendDeckCost", fellowUserId != 0 ? 5 : 0, "startId", startId,
				"recoveryPieceAppearRate", 0.1, "attackUpPieceAppearRate", 0.1, "recoveryPieceParameterRate", 1.0, "attackUpPieceParameterRate", 1.0,
				"deck", deck, "dungeonFloor", floors);
		}

		static int Stat(JObject m, string key, int level)
		{
			int lo = (int)m[key], hi = (int)(m[key + "Max"] ?? m[key]), max = Math.Max(2, (int)m["maxLevel"]);
			return lo + (hi - lo) * (Math.Min(level, max) - 1) / (max - 1);
		}

		static JObject DeckMonster(OwnedMonster om, int fellow)
		{
			JObject m = Master(MonsterM, "monsterId", om.MonsterId);
			return J("monsterId", om.MonsterId, "level", om.Level, "hp", Stat(m, "hp", om.Level), "attack", Stat(m, "attack", om.Level),
				"magic", Stat(m, "magic", om.Level), "autoSkillIds", new JArray((int)m["autoSkillId"]), "actionSkillId", om.ActionSkillId,
				"puzzleSkillId", 0, "fellowFlg", fellow);
		}

		static JObject Enemy(int monsterId, int level, bool boss)
		{
			JObject m = Master(MonsterM, "monsterId", monsterId);
			return J("monsterId", monsterId, "type", boss ? 2 : 1, "level", level, "hp", Stat(m, "hp", level) * (boss ? 3 : 1),
				"attack", Stat(m, "attack", level), "defense", 0, "initAttackInterval", 2, "attackInterval", 3, "size", m["size"],
				"drops", new JArray(Asset(ASSET_MONSTER, monsterId, 1)), "ai", J("pattern", new JArray(), "skill", new JArray()));
		}

		static JObject EndDungeon(Call c, int clear, int score)
		{
			if (c.P.StartId == 0) throw new ApiError("E-WD30", "冒険中ではありません");
			JObject d = Master(WorldDungeonM, "worldDungeonId", c.P.StartDungeonId);
			var bonus = new JArray();
			var bonusList = new JArray();
			bool firstClear = false;
			if (clear == 1)
			{
				c.P.Exp += (int)d["maxExp"];
				c.P.Gamemoney += (int)d["maxMoney"];
				while (c.P.Level < UserExperienceM.Length && c.P.Exp >= (int)UserExperienceM[c.P.Level]["experienceNum"])
				{
					c.P.Level++;
					c.P.StaminaMax += 1;
					c.P.Stamina = Math.Max(c.P.Stamina, c.P.StaminaMax);
				}
				// ボスのドロップ
				int[] last = DungeonFloorEnemies[DungeonFloorEnemies.Length - 1];
				bonus.Add(MonsterData(c.S.AddMonster(c.P, last[0])));
				bonusList.Add(Asset(ASSET_MONEY, 0, (int)d["maxMoney"]));
				firstClear = c.P.ClearedDungeons.Add(c.P.StartDungeonId);
				if (firstClear)
				{
					c.S.Give(c.P, ASSET_STAR_PIECE, 0, 1);
					bonusList.Add(Asset(ASSET_STAR_PIECE, 0, 1));
				}
			}
			c.P.StartId = 0;
			int stars = c.P.ClearedDungeons.Count;
			JObject ranking = Ranking(c);
			return J("worldRankingList", ranking["all"], "friendRankingList", ranking["friend"], "clearType", clear, "clearBonus", bonus, "clearBonusList", bonusList,
				"puzzleTechnique", J("beforePuzzleTechnique", 0, "afterPuzzleTechnique", 0),
				"starCollection", J("beforeNeedStarNum", 1, "afterNeedStarNum", 1, "beforeStarNumDetail", new JArray(stars - (firstClear ? 1 : 0)), "afterStarNumDetail", new JArray(stars), "reward", new JArray()),
				"score", score, "scoreDetail", new JArray(), "addGachaMonsterId", 0);
		}
	}
}
