// Stand-in of the game's server: the world's requests — world and dungeon status, fellow list,
// starting a dungeon (stamina, deck, floors and enemies), its result (exp, coins, drops), continue,
// resume, rankings, the event/endless/advent/guerrilla variants (played on the world's dungeons; the
// endless one keeps each player's floors reached as a history) and the
// multi-play information that points APISocket at this server's WebSocket; and monsters (sell,
// power-up, evolution, fusion, album, favourite), gacha, friends, shop, profile, tutorial, PvP,
// panel missions, multi-play items and rooms (colosseum league: Handlers.League.cs; shake-monster:
// Handlers.Friend.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static void OtherHandlers()
		{
			// ---- world ---------------------------------------------------------------------------
			On("090001", (c, q) => J("worldWeekDungeon", (int)DateTime.Now.DayOfWeek, "worldEventId", 0,	// COMMON_WORLD_GET_STATUS
				"worldInfo", new JObject { [WORLD_ID.ToString()] = J("status", 1), ["7"] = J("status", 1) },	// 7: the colosseum
				"worldSummon", J("summonMonsterId", 0, "openRemainingTime", 0, "closeRemainingTime", 0)));
			On("090009", (c, q) => {												// COMMON_WORLD_GET_DUNGEON_INFO
				int stars = c.P.ClearedDungeons.Count;
				var info = new JObject();
				foreach (JObject d in WorldDungeonM)
				{
					int id = (int)d["worldDungeonId"];
					bool cleared = c.P.ClearedDungeons.Contains(id), open = (int)d["prerequisiteWorldDungeonId"] == 0 || c.P.ClearedDungeons.Contains((int)d["prerequisiteWorldDungeonId"]);
					// response_WORLD_GET_DUNGEON_INFO_ITEM: 1 まだ開かない, 2 新しく開いた, 4 クリア済み
					info[id.ToString()] = J("status", cleared ? 4 : open ? 2 : 1, "starNum", cleared ? 1 : 0, "ranking", J("all", 0));
				}
				return J("worldStarCollection", J("starNum", stars, "nextStarNum", stars + 1), "worldDungeonInfo", info, "specialDungionOpenFlg", 0);
			});
			On("090007", (c, q) => J("worldWeekDungeonInfo", J(					// COMMON_WORLD_GET_DAILY_DUNGEON_INFO (TEST shares the label)
				"worldWeekDungeon", (int)DateTime.Now.DayOfWeek, "worldWeekDungeonReal", (int)DateTime.Now.DayOfWeek,
				"remainingTime", (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds, "normalDungeon", new JArray(110101, 110102),	// 今日の曜日ダンジョン
				"dropEvolutionMaterial", new JArray(), "summonDungeon", J("status", 0, "worldDungeonId", 0, "summonMonsterId", 0))));
			On("090101", (c, q) => J("worldEventId", 1, "isMaintenanceFlg", 0,	// COMMON_WORLD_GET_EVENT_DUNGEON_INFO: イベントの浜のふたつのダンジョン
				"worldEventDungeonInfo", J("eventDungeon", new JArray(J("stageId", 4101, "intrusionFlg", 0, "rank", 0, "score", 0, "knockdownRank", 0,
					"knockdownTotalCount", 0, "dungeonList", new JArray(410101, 410102))), "dropMonster", new JArray())));
			On("090010", (c, q) => J("starNum", c.P.ClearedDungeons.Count, "worldStarCollectionReward", new JArray(	// COMMON_WORLD_GET_STAR_REWARD_LIST
				J("needStarNum", 1, "status", c.P.ClearedDungeons.Count >= 1 ? 1 : 0, "reward", new JArray(Asset(ASSET_STAR_PIECE, 0, 1))))));
			On("090011", (c, q) => {												// WORLD_RECIEVE_STAR_REWARD
				if (Int(q, "needStarNum") > c.P.ClearedDungeons.Count) throw new ApiError("E-WD20", "スターが足りません");
				c.S.Give(c.P, ASSET_STAR_PIECE, 0, 1);
				return new JObject();
			});
			On("090201", (c, q) => J("worldEndlessDungeonInfo", J(					// COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO: 2つの塔と、ともだちの到達階
				"endlessDungeon", new JArray(J("worldStageId", ENDLESS_STAGE_ID, "dungeonList", new JArray(J("worldDungeonId", ENDLESS_STAGE_ID * 100 + 1, "startFloor", 1, "endFloor", 10),
					J("worldDungeonId", ENDLESS_STAGE_ID * 100 + 2, "startFloor", 11, "endFloor", 20)))),
				"friendHistory", new JArray(c.P.Friends.Select(id => Other(c, id)).Concat(new[] { c.P }).Select(p => J("nickname", p.Nickname,
					"arrivalFloor", p.EndlessBestFloor.ToString(), "clearTime", "", "clearTimeSort", "0", "championFlg", 0, "monsterId", (int)Leader(p)["monsterId"]))),
				"rank", 1, "score", c.P.EndlessBestFloor)));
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
			On("090202", (c, q) => {												// WORLD_START_ENDLESS_DUNGEON: deck はエンドレス用パーティごと
				JObject r = StartDungeon(c, Int(q, "dungeonId"), 0, 0);
				r["deck"] = new JArray(c.P.EndlessDecks.Select((d, i) => J("deckNum", i, "monsterList",
					new JArray(d.Where(id => id != 0).Select(id => DeckMonster(c.P.Monsters.First(m => m.UserMonsterId == id), 0))))));
				return r;
			});
			On("090302", start);													// WORLD_START_ADVENT_DUNGEON
			On("090402", start);													// WORLD_START_GUERRILLA_DUNGEON
			On("090012", (c, q) => c.P.StartId == 0								// WORLD_RESUME_DUNGEON
				? J("startId", 0, "deck", new JArray(), "dungeonFloor", new JArray())
				: DungeonStart(c, c.P.StartDungeonId, c.P.StartDeckNum, c.P.StartFellowUserId, c.P.StartId));

			// 冒険終了
			Func<Call, JObject, JToken> end = (c, q) => EndDungeon(c, Int(q, "clear"), Int(q, "score"));
			On("090003", end);														// WORLD_END_DUNGEON
			On("910004", (c, q) => {												// TUTORIAL_WORLD_END_DUNGEON: no star reward pending, as the
				JObject r = (JObject)end(c, q);										// tutorial's score screen steps on only without the reward window
				r["starCollection"]["beforeNeedStarNum"] = 0;
				return r;
			});
			On("090103", end);														// WORLD_END_EVENT_DUNGEON
			On("090203", (c, q) => {												// WORLD_END_ENDLESS_DUNGEON: score は到達階、履歴に残る; 最後の階まで行けばクリア
				c.P.EndlessHistory.Insert(0, J("worldDungeonId", Int(q, "dungeonId"), "arrivalFloor", Int(q, "score"), "clearTime", Time(DateTime.Now),
					"deck", new JArray(c.P.EndlessDecks.Select((d, i) => J("deckNum", i, "hp", 0, "attack", 0, "magic", 0,
						"monsterId", new JArray(d.Where(id => id != 0).Select(id => c.P.Monsters.First(m => m.UserMonsterId == id).MonsterId)))))));
				c.P.EndlessBestFloor = Math.Max(c.P.EndlessBestFloor, Int(q, "score"));
				JObject end = EndDungeon(c, Int(q, "score") >= EndlessLastFloor(Int(q, "dungeonId")) ? 1 : 0, Int(q, "score"));
				end["reward"] = EndlessRewards(c, Int(q, "dungeonId"), Int(q, "score"));	// the floor rewards got in this run (Handlers.Endless.cs)
				return end;
			});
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
			On("090206", (c, q) => Ranking(c, true));								// WORLD_GET_ENDLESS_RANKING_LIST
			On("090207", (c, q) => J("worldEndlessDungeonHistory", new JArray(c.P.EndlessHistory),	// WORLD_GET_ENDLESS_HISTORY_LIST: 新しい順、いちばん深いのが最高記録
				"worldEndlessDungeonBestScore", c.P.EndlessHistory.OrderByDescending(h => (int)h["arrivalFloor"]).FirstOrDefault()
					?? J("worldDungeonId", 0, "arrivalFloor", 0, "clearTime", "", "deck", new JArray())));
			On("090006", (c, q) => J("ranking", new JObject { ["0"] = new JArray(MonsterM.Select((m, i) => J("monsterId", m["monsterId"], "rank", i + 1, "score", 0, "useRate", 0))) }));	// WORLD_GET_MONSTER_RANKING_LIST

			// マルチ: WebSocket の接続先はこのサーバー (クライアントの宛先の書き換えでここに来る)
			Func<Call, JObject, JToken> multiInfo = (c, q) => J(
				"urlInfo", J("wsRootUrl", "ws://api.game.example/", "wsOauthUrl", "http://api.game.example/socket/Index"),
				"dungeonList", new JArray(J("dungeonId", DUNGEON_ID, "status", 3, "lockMessage", ""),	// status: MultiDungeonInfo.STATUS (1 LOCK, 3 UNLOCK)
					J("dungeonId", DUNGEON_ID + 1, "status", c.P.ClearedDungeons.Contains(DUNGEON_ID) ? 3 : 1, "lockMessage", "「森の小道」をクリアすると遊べます")),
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

			// ---- monster --------------------------------------------------------------------------
			On("010001", (c, q) => { Own(c, Int(q, "userMonsterId")).Favorite = Int(q, "setFlg"); return new JObject(); });	// MONSTER_SET_FAVORITE
			On("010002", (c, q) => {												// MONSTER_SELL: 売値は自分のマスタから
				var list = (q["saleMonsterDataList"] as JArray) ?? new JArray();
				var sold = list.Select(x => Own(c, (int)x["userMonsterId"])).ToList();
				foreach (OwnedMonster m in sold)
				{
					if (InDeck(c.P, m.UserMonsterId)) throw new ApiError("E-MO02", "パーティのモンスターは売れません");
				}
				foreach (OwnedMonster m in sold)
				{
					c.P.Gamemoney += (int)Master(MonsterM, "monsterId", m.MonsterId)["price"] * m.Level;
					c.P.Monsters.Remove(m);
				}
				return new JObject();
			});
			Func<Call, JObject, JToken> powerUp = (c, q) => {						// MONSTER_POWER_UP / MONSTER_SKILL_POWER_UP
				OwnedMonster b = Own(c, Int(q, "baseMonster"));
				var mats = Ints(q, "materialMonster").Select(id => Own(c, id)).ToList();
				if (mats.Count == 0 || mats.Contains(b)) throw new ApiError("E-MO03", "素材が正しくありません");
				int cost = 100 * b.Level * mats.Count;
				if (c.P.Gamemoney < cost) throw new ApiError("E-MO04", "コインが足りません");
				c.P.Gamemoney -= cost;
				foreach (OwnedMonster m in mats) { b.Exp += (int)Master(MonsterM, "monsterId", m.MonsterId)["fusionExp"]; c.P.Monsters.Remove(m); }
				int max = (int)Master(MonsterM, "monsterId", b.MonsterId)["maxLevel"];
				while (b.Level < max && b.Exp >= (int)MonsterExperienceM[b.Level]["experienceNum"]) b.Level++;
				return J("fusionType", 1);
			};
			On("010201", powerUp);
			On("010202", powerUp);
			On("010301", (c, q) => {												// MONSTER_EVOLUTION: 進化表の素材とコイン
				OwnedMonster b = Own(c, Int(q, "baseMonster"));
				JObject evo = MonsterEvolutionM.FirstOrDefault(e => (int)e["monsterId"] == b.MonsterId);
				if (evo == null) throw new ApiError("E-MO05", "進化できません");
				var mats = new List<OwnedMonster>();
				for (int i = 1; i <= 5; i++)
				{
					int id = (int)(evo["materialId" + i] ?? 0);
					if (id == 0) continue;
					OwnedMonster m = c.P.Monsters.FirstOrDefault(x => x.MonsterId == id && x != b && !mats.Contains(x) && !InDeck(c.P, x.UserMonsterId));
					if (m == null) throw new ApiError("E-MO06", "素材が足りません");
					mats.Add(m);
				}
				if (c.P.Gamemoney < (int)evo["needMoney"]) throw new ApiError("E-MO04", "コインが足りません");
				c.P.Gamemoney -= (int)evo["needMoney"];
				foreach (OwnedMonster m in mats) c.P.Monsters.Remove(m);
				JObject before = MonsterM.First(x => (int)x["monsterId"] == b.MonsterId);	// 進化後: 同じカテゴリの一段上
				b.MonsterId = (int)MonsterM.First(x => (int)(x["monsterCategoryId"] ?? 0) == (int)(before["monsterCategoryId"] ?? 0) && (int)x["evolutionStep"] == (int)before["evolutionStep"] + 1)["monsterId"];
				b.Level = 1;
				b.Exp = 0;
				c.P.SeenMonsters.Add(b.MonsterId);
				return J("isDeckCostOverFlg", 0);
			});
			On("010302", (c, q) => {												// MONSTER_FUSION (究極進化): 究極進化表の二体が合わさり、相手は消える
				OwnedMonster b = Own(c, Int(q, "baseMonster")), partner = Own(c, Int(q, "partnerMonster"));
				JObject ult = MonsterEvolutionUltimateM.FirstOrDefault(u => new[] { (int)u["monsterId1"], (int)u["monsterId2"] }.OrderBy(x => x).SequenceEqual(new[] { b.MonsterId, partner.MonsterId }.OrderBy(x => x)));
				if (b == partner || ult == null) throw new ApiError("E-MO03", "素材が正しくありません");
				if (c.P.Gamemoney < (int)ult["needMoney"]) throw new ApiError("E-MO04", "コインが足りません");
				c.P.Gamemoney -= (int)ult["needMoney"];
				b.MonsterId = (int)ult["evolutionMonsterId"];
				c.P.SeenMonsters.Add(b.MonsterId);
				c.P.Monsters.Remove(partner);
				return J("isDeckCostOverFlg", 0);
			});
			On("010101", (c, q) => {												// MONSTER_GET_ALBUM (自分か、ほかの人)
				int target = Int(q, "targetUserId");
				Player who = target == 0 || target == c.P.UserId ? c.P : Other(c, target);
				var seen = who.Monsters.Select(m => m.MonsterId).Concat(who.SeenMonsters).Distinct();
				return J("userCollectionList", new JArray(seen.OrderBy(x => x).Select(id => J("monsterId", id, "collectionStatus", 2))));
			});
			On("010303", (c, q) => new JArray(MonsterM.Select(m => { var d = DropDungeons((int)m["monsterId"]);	// MONSTER_GET_DROP_INFO
				return J("monsterId", m["monsterId"], "worldDungeonList", new JArray(d), "worldStageId", new JArray(DropStages(d))); })));

			// ---- gacha ----------------------------------------------------------------------------
			On("050001", (c, q) => J("gachaData", new JArray(J("gachaThemeId", GACHA_THEME_ID, "gachaCategory", 1, "gachaName", "レアガチャ",	// GACHA_GET_LIST
					"gachaDetail", "モンスターが1体でてくる", "priceType", GACHA_PRICE_STAR, "price", GACHA_PRICE, "itemId", 0, "startDateTime", "2026-01-01 00:00:00",
					"endDateTime", "2099-12-31 23:59:59", "isOpen", 1, "hitMonsterNum", 1, "isFree", 0, "remainingCount", -1)),
				"gachaBanner", new JArray(), "gachaViewType", 0));
			On("050002", (c, q) => {												// GACHA_PLAY: スターピースを払ってモンスターを引く
				GachaTheme theme = GachaThemes.FirstOrDefault(t => t.Id == Int(q, "gachaThemeId"));
				if (theme == null) throw new ApiError("E-GA01", "このガチャはありません");
				int count = Math.Max(1, Int(q, "playCount"));
				if (c.P.Monsters.Count + count > c.P.UnitLimitMax) throw new ApiError("E-MO07", "モンスターBOXがいっぱいです");	// (E-MO: an E-GA code is for the support desk) the box first: a draw that cannot be kept is refused before its price counts
				if ((theme.PriceType == GACHA_PRICE_STAR ? c.P.StarPiece : c.P.FriendPoint) < theme.Price * count)
					throw new ApiError("E-SP01", theme.PriceType == GACHA_PRICE_STAR ? "スターピースが足りません" : "ガチャポイントが足りません");
				if (theme.PriceType == GACHA_PRICE_STAR) c.P.StarPiece -= theme.Price * count; else c.P.FriendPoint -= theme.Price * count;
				int playId = c.S.NewGachaPlayId();
				var hits = new JArray();
				for (int i = 0; i < count; i++)
				{
					OwnedMonster m = c.S.AddMonster(c.P, theme.Monsters[c.S.Roll(theme.Monsters.Length)]);
					hits.Add(new JArray(J("userMonsterId", m.UserMonsterId, "monsterId", m.MonsterId)));	// one list of monsters per draw
					(theme.Category == GACHA_CATEGORY_NORMAL ? c.P.GachaHistoryNormal : c.P.GachaHistory).Add(J("gachaUserHistoryId", c.P.GachaHistory.Count + c.P.GachaHistoryNormal.Count + 1,
						"gachaThemeId", theme.Id, "gachaCategory", theme.Category, "assetValue", m.MonsterId, "createTime", Time(DateTime.Now), "gachaPlayId", playId));
				}
				return J("hitMonster", hits, "gachaPlayId", playId);
			});
			On("050003", (c, q) => J("gachaHistoryRare", new JArray(c.P.GachaHistory), "gachaHistoryNomal", new JArray(c.P.GachaHistoryNormal)));	// GACHA_GET_HISTORY_LIST

			// ---- friend ---------------------------------------------------------------------------
			Func<IEnumerable<Player>, JObject> friendList = ps => J("friendList", new JArray(ps.Select(f =>
				J("isFavorite", 0, "userData", UserData(f), "monsterData", Leader(f)))));
			On("030001", (c, q) => friendList(c.P.Friends.Select(id => Other(c, id))));	// COMMON_FRIEND_GET_LIST
			On("030002", (c, q) => friendList(c.P.FriendRequestsSent.Select(id => Other(c, id))));	// COMMON_FRIEND_GET_LIST_REQUEST
			On("030003", (c, q) => friendList(c.S.Players.Values.Where(o => o.FriendRequestsSent.Contains(c.P.UserId))));	// COMMON_FRIEND_GET_LIST_REQUESTED
			On("030004", (c, q) => J("friendInfo", J("friendMaxCount", c.P.FriendLimitMax, "friendCount", c.P.Friends.Count,	// COMMON_FRIEND_GET_STATUS
				"friendApplicationCount", c.P.FriendRequestsSent.Count,
				"friendUnapprovedCount", c.S.Players.Values.Count(o => o.FriendRequestsSent.Contains(c.P.UserId)),
				"addFriendDeckCost", 5, "friendFreeCount", c.P.FriendLimitMax - c.P.Friends.Count, "isFriendInviteFlg", 0)));
			On("030101", (c, q) => {												// FRIEND_REQUEST: targetUserId は配列
				foreach (int id in q["targetUserId"] is JArray ? Ints(q, "targetUserId") : new[] { Int(q, "targetUserId") })
				{
					Other(c, id);
					if (id == c.P.UserId || c.P.Friends.Contains(id)) continue;
					if (c.P.Friends.Count >= c.P.FriendLimitMax) throw new ApiError("E-FR01", "ともだちがいっぱいです");
					if (!c.P.FriendRequestsSent.Contains(id)) c.P.FriendRequestsSent.Add(id);
				}
				return new JObject();
			});
			On("030102", (c, q) => {												// FRIEND_RESPONSE: decide 1 で承認
				Player o = Other(c, Int(q, "targetUserId"));
				if (!o.FriendRequestsSent.Remove(c.P.UserId)) throw new ApiError("E-FR02", "申請がありません");
				if (Int(q, "decide") == 1) { c.P.Friends.Add(o.UserId); o.Friends.Add(c.P.UserId); }
				return new JObject();
			});
			On("030103", (c, q) => { c.P.FriendRequestsSent.Remove(Int(q, "targetUserId")); return new JObject(); });	// FRIEND_CANCEL_REQUEST
			On("030104", (c, q) => {												// FRIEND_REMOVE
				int id = Int(q, "targetUserId");
				if (!c.P.Friends.Remove(id)) throw new ApiError("E-FR03", "ともだちではありません");
				Player o;
				if (c.S.Players.TryGetValue(id, out o)) o.Friends.Remove(c.P.UserId);
				return new JObject();
			});
			Func<IEnumerable<Player>, JObject> search = ps => J("friendList", new JArray(ps.Select(f => J("userData", UserData(f), "monsterData", Leader(f)))));
			On("030201", (c, q) => search(c.S.Players.Values.Concat(new[] { Friend }).Where(o => o.UserCode == (string)q["userCode"] && o != c.P)));	// FRIEND_SEARCH_BY_ID
			On("030202", (c, q) => search(new Player[0]));						// FRIEND_SEARCH_BY_SHAKE: 近くにだれもいない
			On("030203", (c, q) => search(c.S.Players.Values.Where(o => o != c.P && !c.P.Friends.Contains(o.UserId)).Take(10)));	// FRIEND_SEARCH_BY_AUTO
			On("030105", (c, q) => new JObject());								// FRIEND_SHAKE_SELECT_USER
			On("030106", (c, q) => new JObject());								// FRIEND_SHAKE_CANCEL
			On("030107", (c, q) => J("friendApplicationShakeResult", 0));		// FRIEND_SHAKE_WAIT_RESULT

			// ---- shop: スターピースの購入はストアを通る (ここでは売らない)、交換はサーバーで -------------------
			On("060001", (c, q) => J(												// SHOP_GET_LIST
				"purchase", new JArray(J("shopId", 1, "shopTitle", "スターピース", "saleProduct", J("shopPurchaseId", 10, "productTitle", "はじめての方限定 スターピース5個",	// the first-purchase offer
					"productId", "starpiece_first", "acquireList", new JArray { new JArray(Asset(ASSET_STAR_PIECE, 0, 5)) }),
					"productList", new JArray(ShopProducts.Select(x => J("shopPurchaseId", x.Item1, "productTitle", "スターピース" + x.Item3 + "個", "productId", x.Item2,
						"acquireList", new JArray { new JArray(Asset(ASSET_STAR_PIECE, 0, x.Item3)) }))))),	// asset lists two arrays deep
				"exchange", new JArray(J("shopId", 2, "shopTitle", "スターピース交換", "productList", new JArray(ShopExchanges.Select(x =>
					J("shopExchangeId", x.Item1, "productTitle", x.Item2, "description", x.Item2,
						"needList", new JArray { new JArray(Asset(ASSET_STAR_PIECE, 0, x.Item3)) }, "acquireList", new JArray { new JArray(Asset(x.Item4, 0, x.Item5)) })))))));
			On("060201", (c, q) => {												// SHOP_EXCHANGE
				var x = ShopExchanges.FirstOrDefault(e => e.Item1 == Int(q, "shopExchangeId"));
				if (x == null) throw new ApiError("E-SH01", "交換できません");
				if (c.P.StarPiece < x.Item3) throw new ApiError("E-SP01", "スターピースが足りません");
				c.P.StarPiece -= x.Item3;
				c.S.Give(c.P, x.Item4, 0, x.Item5);
				return new JObject();
			});
			On("060301", (c, q) => throw new ApiError("E-SH02", "購入できません"));	// SHOP_PURCHASE_FOR_DEBUG: 支払いは無い
			On("060103", (c, q) => J("status", "0"));								// 課金の確認 (NpAddrController.PURCHASE_API_ACTIVITYID): 正しいレシートは無いので未払い
			On("000201", (c, q) => new JObject());								// プッシュ通知の登録 (NpAddrController.PUSH_API_ACTIVITYID)
			On("060110", (c, q) => J("debugInfo", new JObject(), "limitationPrice", "5000", "priceThisMonth", "0", "purchaseEnabled", 0));	// SHOP_CHECK_AGE

			// ---- profile --------------------------------------------------------------------------
			On("020002", (c, q) => {												// PROFILE_GET_TOP
				int target = Int(q, "targetUserId");
				Player who = target == 0 || target == c.P.UserId ? c.P : Other(c, target);
				return J("userData", UserData(who), "leaderMonster", Leader(who), "isFriend", c.P.Friends.Contains(who.UserId) ? 1 : 0,
					"isFavorite", c.P.FavoriteUsers.Contains(who.UserId) ? 1 : 0, "commentList", new JArray(), "commentNum", who.Comments.Count);
			});
			On("020004", (c, q) => { c.P.Description = (string)q["description"] ?? ""; return new JObject(); });	// PROFILE_SET_MESSAGE
			// PROFILE_SEND_COMMENT: 相手のプロフィールにコメントを書く
			On("020005", (c, q) => {
				Player to = Other(c, Int(q, "targetUserId"));
				string text = (string)q["comment"];
				if (string.IsNullOrEmpty(text)) throw new ApiError("E-PR02", "コメントを入力してください");
				to.Comments.Add(new Comment { CommentId = c.S.NextCommentId++, FromUserId = c.P.UserId, Message = text, Time = DateTime.Now });
				return new JObject();
			});
			On("020006", (c, q) => {												// PROFILE_SET_FAVORITE_FRIEND (isDeleteFlg 1 removes) / PROFILE_SET_FAVORITE_MONSTER_LIST
				int id = Int(q, "targetUserId");
				if (id != 0) { Other(c, id); c.P.FavoriteUsers.Remove(id); if (Int(q, "isDeleteFlg") != 1) c.P.FavoriteUsers.Add(id); }
				return new JObject();
			});
			// PROFILE_REMOVE_COMMENT: 自分のプロフィールのコメントを消す
			On("020011", (c, q) => {
				int id = Int(q, "comment_id");
				if (c.P.Comments.RemoveAll(m => m.CommentId == id) == 0) throw new ApiError("E-PR03", "コメントが見つかりません");
				return new JObject();
			});
			On("020007", (c, q) => {												// PROFILE_SET_LEADER_MONSTER: 選択中のデッキの先頭
				OwnedMonster m = Own(c, Int(q, "userMonsterId"));
				int[] deck = c.P.Decks[c.P.SelectDeckNum];
				int at = Array.IndexOf(deck, m.UserMonsterId);
				if (at > 0) { deck[at] = deck[0]; }
				deck[0] = m.UserMonsterId;
				return new JObject();
			});
			On("020008", (c, q) => {												// PROFILE_GET_PLAY_DATA: 選択中のパーティの5体 (空きは 0)
				int target = Int(q, "targetUserId");
				Player who = target == 0 || target == c.P.UserId ? c.P : Other(c, target);
				var party = who.Decks[Math.Min(who.SelectDeckNum, who.Decks.Length - 1)].Select(id => who.Monsters.FirstOrDefault(m => m.UserMonsterId == id)).ToList();
				return J("playData", J("level", who.Level, "exp", who.Exp, "clearDungeonCount", who.ClearedDungeons.Count, "questStarNum", who.ClearedDungeons.Count, "puzzleTechnique", 1, "shakeNum", who.Shakes.Count(s => s.Got),
					"monsterMasterIds", new JArray(party.Select(m => m == null ? 0 : m.MonsterId)), "monsterLevels", new JArray(party.Select(m => m == null ? 0 : m.Level))));
			});
			On("020010", (c, q) => J("favoriteUserList", new JArray(c.P.FavoriteUsers.Select(id => Other(c, id)).Select(f => J("userData", UserData(f), "monsterData", Leader(f)))),	// PROFILE_GET_FAVORITE_LIST / _MONSTER_LIST
				"favoriteMonsterList", new JArray()));
			// PROFILE_GET_COMMENT_LIST: targetUserId のプロフィールに書かれたコメント
			On("020013", (c, q) => {
				int target = Int(q, "targetUserId");
				Player who = target == 0 || target == c.P.UserId ? c.P : Other(c, target);
				return J("commentList", new JArray(who.Comments.Select(m => {
					Player from = m.FromUserId == c.P.UserId ? c.P : Other(c, m.FromUserId);
					return J("commentId", m.CommentId, "userId", from.UserId, "nickname", from.Nickname, "comment", m.Message,
						"leaderMonsterId", (int)Leader(from)["monsterId"], "newFlg", 0, "recieveTime", Time(m.Time));
				})));
			});

			// ---- tutorial -------------------------------------------------------------------------
			On("910001", (c, q) => { c.P.TutorialStep = Int(q, "statusId"); return new JObject(); });	// TUTORIAL_SET_STEP
			On("910002", (c, q) => { c.P.TutorialStatus = 1; return new JObject(); });	// TUTORIAL_END

			// ---- colosseum league: Handlers.League.cs ---------------------------------------------------
			On("080002", (c, q) => new JObject());								// COMMON_PVP_GET_STATUS
			On("080003", (c, q) => new JObject());								// COMMON_PVP_GET_FLOOR

			// ---- mission --------------------------------------------------------------------------
			On("110101", (c, q) => PanelMissionInfo(c.P));						// MISSION_GET_PANEL_MISSION_INFO
			On("110102", (c, q) => { c.S.GiveMissionReward(c.P, Int(q, "sheetDetailId")); return new JObject(); });	// MISSION_GET_PANEL_MISSION_REWARD

			// ---- multi ----------------------------------------------------------------------------
			On("120110", (c, q) => new JObject());								// MULTI_CHECK_ROOM_COMMENT
			On("120301", (c, q) => J("exchangeInfo", new JArray()));				// MULTI_GET_ITEM_INFO
			On("120302", (c, q) => throw new ApiError("E-MU01", "交換できません"));	// MULTI_EXCHANGE_ITEM
			On("120399", (c, q) => new JObject());								// MULTI_DEBUG_ADD_ITEM
			On("120401", (c, q) => J("roomList", c.Server.Rooms.ListJson()));		// MULTI_GET_ROOM_LIST

			// ---- shake monster: Handlers.Friend.cs ----------------------------------------------------
			Func<Call, JObject, JToken> noPvp = (c, q) => { throw new ApiError("E-PV01", "対戦相手がいません"); };
			foreach (string l in new[] { "080202", "080203", "080301", "080302", "080401", "080402" }) On(l, noPvp);	// PVP_*
			On("080501", (c, q) => J("battleHistoryInfo", J("attackList", new JArray(), "defenseList", new JArray())));	// PVP_GET_HISTORY
			On("080601", (c, q) => J("seasonid", 0, "all", J("userRank", 0, "rankingList", new JArray())));	// PVP_GET_RANKING
		}

		static JObject Fellow(Player o)
		{
			return J("fellowUsed", 0, "fellowResetRemainingTime", 0, "userData", UserData(o), "monsterData", Leader(o));
		}

		// 全体 (このサーバーの登録プレイヤー) と、ともだちの中の順位: クリアしたダンジョンの数、エンドレスは最高到達階で
		static JObject Ranking(Call c, bool endless = false)
		{
			Func<Player, int> score = p => endless ? p.EndlessBestFloor : p.ClearedDungeons.Count;
			return J("all", RankingOf(c, c.S.Players.Values, score), "friend", RankingOf(c, c.P.Friends.Select(id => Other(c, id)).Concat(new[] { c.P }), score));
		}

		static JObject RankingOf(Call c, IEnumerable<Player> players, Func<Player, int> score)
		{
			var list = players.OrderByDescending(score).ThenBy(p => p.UserId).ToList();
			Func<Player, int, JObject> item = (p, i) => J("userId", p.UserId, "level", p.Level, "nickname", p.Nickname, "score", score(p),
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
			c.P.StartDeckNum = deckNum;
			c.P.StartFellowUserId = fellowUserId;
			return DungeonStart(c, dungeonId, deckNum, fellowUserId, c.P.StartId);
		}

		static JObject DungeonStart(Call c, int dungeonId, int deckNum, int fellowUserId, int startId)
		{
			JObject d = Master(WorldDungeonM, "worldDungeonId", dungeonId);
			var deck = new JArray();
			int[] ids = c.P.Decks[Math.Max(0, Math.Min(c.P.Decks.Length - 1, deckNum))];
			foreach (int id in ids.Where(x => x != 0)) deck.Add(DeckMonster(c.P.Monsters.First(m => m.UserMonsterId == id), 0));
			if (fellowUserId > 0)	// 冒険仲間なし: クライアントは -1 (GUIScreenStageCommon.lastFriendId のはじめ) を送る
			{
				Player f = Other(c, fellowUserId);
				deck.Add(DeckMonster(f.Monsters.First(), 1));
			}
			var floors = new JArray();
			int[][] floorEnemies = FloorEnemies(dungeonId);
			for (int i = 0; i < floorEnemies.Length; i++)
			{
				int[] e = floorEnemies[i];
				var enemies = new JArray();
				for (int k = 0; k + 1 < e.Length; k += 2)
					enemies.Add(Enemy(e[k], e[k + 1], i == floorEnemies.Length - 1));
				floors.Add(J("floorId", i + 1, "floorNum", i + 1, "floorType", i == floorEnemies.Length - 1 ? 2 : 1, "exp", 5, "enemy", enemies));
			}
			return J("fluke", d["fluke"], "panelDiffic", d["panelDiffic"], "lead1", d["lead1"], "lead2", d["lead2"], "lead3", d["lead3"],
				"leadDownRate", d["leadDownRate"], "leadStopChain", d["leadStopChain"], "bombRate", d["bombRate"], "clearBorderTurn", d["clearBorderTurn"],
				"addExp", d["maxExp"], "addMoney", d["maxMoney"], "addFriendDeckCost", fellowUserId > 0 ? 5 : 0, "startId", startId,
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
			JObject ranking = Ranking(c, c.P.StartDungeonId / 100 == ENDLESS_STAGE_ID);
			// scoreDetail: one score per DungeonStampData.SCORE_DETAIL (ten), the first carrying the score
			return J("worldRankingList", ranking["all"], "friendRankingList", ranking["friend"], "clearType", clear, "clearBonus", bonus, "clearBonusList", bonusList,
				"puzzleTechnique", J("beforePuzzleTechnique", 0, "afterPuzzleTechnique", 0),
				"starCollection", J("beforeNeedStarNum", 1, "afterNeedStarNum", 1, "beforeStarNumDetail", new JArray(stars - (firstClear ? 1 : 0)), "afterStarNumDetail", new JArray(stars), "reward", new JArray()),
				"score", score, "scoreDetail", new JArray(score, 0, 0, 0, 0, 0, 0, 0, 0, 0), "addGachaMonsterId", 0);
		}

		static bool InDeck(Player p, int userMonsterId)
		{
			return p.Decks.Concat(p.EndlessDecks).Any(d => d.Contains(userMonsterId));
		}
	}
}
