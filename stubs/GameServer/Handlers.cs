// Stand-in of the game's server: the table of handlers by request label (APIRequest's labels), and
// the handlers of the start-up, user, master-data and system requests. Each handler reads the
// request's parameters, changes the state where the request does, and returns the reply member
// with the fields the client's response_* classes read.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public class Call
	{
		public ServerState S;
		public Player P;
		public Server Server;
	}

	public static partial class Handlers
	{
		public static readonly Dictionary<string, Func<Call, JObject, JToken>> Table = new Dictionary<string, Func<Call, JObject, JToken>>();

		static void On(string label, Func<Call, JObject, JToken> handler) { Table[label] = handler; }

		static Handlers()
		{
			SystemHandlers();
			OtherHandlers();
			FriendHandlers();
			LeagueHandlers();
		}

		// each job's handlers, in a file of its own (Handlers.<Job>.cs)
		static partial void FriendHandlers();
		static partial void LeagueHandlers();

		// ---- shared reply parts ------------------------------------------------------------------
		public static JObject UserData(Player p)
		{
			return J("userId", p.UserId, "userCode", p.UserCode, "level", p.Level, "nickname", p.Nickname, "description", p.Description,
				"lastLoginTime", Time(p.LastLogin), "loginTime", Time(p.Login), "loginTimeSort", (int)(DateTime.Now - p.Login).TotalSeconds,
				"starPiece", p.StarPiece, "stamina", p.Stamina, "staminaMax", p.StaminaMax, "recovery", Math.Max(0, p.StaminaMax - p.Stamina) * 300, "exp", p.Exp,	// recovery: seconds until stamina is full
				"gamemoney", p.Gamemoney, "friendPoint", p.FriendPoint, "unitLimitMax", p.UnitLimitMax, "friendLimitMax", p.FriendLimitMax,
				"deckMaxCost", p.DeckMaxCost, "gemePlayTime", 0, "loginCount", p.LoginCount);
		}

		public static JObject MonsterData(OwnedMonster m)
		{
			return J("userMonsterId", m.UserMonsterId, "monsterId", m.MonsterId, "level", m.Level, "levelLimitPlus", m.LevelLimitPlus,
				"ex", m.Exp, "actionSkillId", m.ActionSkillId, "isFavoriteFlg", m.Favorite);
		}

		public static JObject Asset(int category, int value, int num)
		{
			return J("assetCategoryId", category, "assetValue", value, "assetNum", num);
		}

		static JObject Leader(Player p)
		{
			int[] deck = p.Decks[p.SelectDeckNum];
			OwnedMonster m = p.Monsters.FirstOrDefault(x => x.UserMonsterId == deck[0]) ?? p.Monsters.First();
			return MonsterData(m);
		}

		static Player Other(Call c, int userId)
		{
			if (userId == FRIEND_USER_ID) return Friend;
			Player p;
			if (c.S.Players.TryGetValue(userId, out p)) return p;
			throw new ApiError("E-FR10", "ユーザーが見つかりません");
		}

		internal static int Int(JObject o, string key) { JToken t = o[key]; return t == null || t.Type == JTokenType.Null || (string)t == "" ? 0 : (int)t; }
		static int[] Ints(JObject o, string key) { var a = o[key] as JArray; return a == null ? new int[0] : a.Select(x => (int)x).ToArray(); }

		static OwnedMonster Own(Call c, int userMonsterId)
		{
			OwnedMonster m = c.P.Monsters.FirstOrDefault(x => x.UserMonsterId == userMonsterId);
			if (m == null) throw new ApiError("E-MO01", "モンスターが見つかりません");
			return m;
		}

		static JArray Decks(int[][] decks)
		{
			return new JArray(decks.Select((d, i) => J("deckNum", i, "userMonsterId", d)));
		}

		static JObject Masters(string key, JObject[] rows) { return new JObject { [key] = new JArray(rows) }; }

		// ---- system, user, master -----------------------------------------------------------------
		static void SystemHandlers()
		{
			On("020009", (c, q) => new JObject());								// ADD_PLAY_TIME

			// LOGIN: チュートリアル状況, 冒険仲間の履歴, プッシュ設定 (response_LOGIN)
			On("000001", (c, q) => {
				c.P.LastLogin = c.P.Login;
				c.P.Login = DateTime.Now;
				c.P.LoginCount++;
				c.P.LoginBonusPending |= c.S.GiveLoginBonus(c.P);
				return J("tutorialStatus", c.P.TutorialStatus, "tutorialStep", c.P.TutorialStep, "tutorialGachaThemeId", c.P.TutorialStatus == 0 ? GACHA_THEME_ID : 0,
					"worldFellowHistory", new JArray(), "appBranchName", null,
					"pushFlag1", c.P.PushFlags[0], "pushFlag2", c.P.PushFlags[1], "pushFlag3", c.P.PushFlags[2], "pushFlag4", c.P.PushFlags[3], "collectionViewFlag", c.P.CollectionView);
			});

			On("020001", (c, q) => new JObject { ["userData"] = UserData(c.P) });	// COMMON_GET_USER_INFO
			On("020101", (c, q) => new JObject { ["userMonsterList"] = new JArray(c.P.Monsters.Select(MonsterData)) });	// COMMON_GET_USER_MONSTER
			On("010401", (c, q) => J("selectDeckNum", c.P.SelectDeckNum, "deckList", Decks(c.P.Decks)));	// COMMON_GET_USER_PARTY
			On("090204", (c, q) => J("deckList", Decks(c.P.EndlessDecks)));		// COMMON_GET_USER_ENDLESS_PARTY
			On("040001", (c, q) => new JObject());								// COMMON_GET_USER_ITEM

			// SET_USER_PARTY: deckData (デッキごとの userMonsterId の並び), selectDeckNum
			On("010402", (c, q) => {
				SetDecks(c, c.P.Decks, q["deckData"]);
				c.P.SelectDeckNum = Math.Max(0, Math.Min(c.P.Decks.Length - 1, Int(q, "selectDeckNum")));
				return new JObject();
			});
			On("090205", (c, q) => { SetDecks(c, c.P.EndlessDecks, q["deckData"]); return new JObject(); });	// SET_USER_ENDLESS_PARTY

			On("020003", (c, q) => {												// SET_USER_NAME
				string name = (string)q["nickname"];
				if (string.IsNullOrEmpty(name)) throw new ApiError("E-US01", "名前を入力してください");
				c.P.Nickname = name;
				return new JObject();
			});
			On("040002", (c, q) => new JObject());								// CONSUME_USER_ITEM (道具は持っていない)

			// GET_ASSET_BUNDLE_INFO: 資産フォルダにあるファイルの一覧
			On("000005", (c, q) => J("versionManagerAsset", Version(3, c.S.AssetVersion), "assetBundleVersionList", AssetList(c)));
			On("900001", (c, q) => J("infoList", new JArray(Information())));	// GET_INFORMATION_LIST

			On("070001", (c, q) => PresentList(c.P));								// GET_PRESENT_LIST
			On("070002", (c, q) => {												// RECIEVE_PRESENT: receiveType 2 は receiveIds だけ、それ以外は全部
				int[] ids = Int(q, "receiveType") == 2 ? Ints(q, "receiveIds") : c.P.Presents.Select(x => x.PresentId).ToArray();
				var got = c.P.Presents.Where(x => ids.Contains(x.PresentId)).ToList();
				foreach (Present pr in got) { c.S.Give(c.P, pr.AssetCategoryId, pr.AssetValue, pr.AssetNum); c.P.Presents.Remove(pr); }
				return new JObject();
			});
			On("010102", (c, q) => J("completeRewardList", new JArray(AlbumRewards.Select(r => J("rewardId", r.RewardId, "completeNum", r.CompleteNum,	// GET_ALBUM_PRESENT_LIST: 2 受け取り済み, 1 受け取れる, 0 まだ
				"status", c.P.AlbumRewardsReceived.Contains(r.RewardId) ? 2 : c.P.SeenMonsters.Count >= r.CompleteNum ? 1 : 0, "detail", new JArray(Asset(r.AssetCategoryId, 0, r.AssetNum)))))));
			On("010103", (c, q) => {												// RECIEVE_ALBUM_PRESENT (E-AL and E-GA codes stand for the support desk in the game: E-MO here)
				AlbumReward r = AlbumRewards.FirstOrDefault(x => x.RewardId == Int(q, "rewardId"));
				if (r == null || c.P.SeenMonsters.Count < r.CompleteNum) throw new ApiError("E-MO08", "まだ受け取れません");
				if (!c.P.AlbumRewardsReceived.Add(r.RewardId)) throw new ApiError("E-MO09", "受け取り済みです");
				c.S.Give(c.P, r.AssetCategoryId, 0, r.AssetNum);
				return new JObject();
			});

			// GET_MASTER_DATA_INFO: 各マスタの版
			On("000004", (c, q) => J("versionManagerMaster", Version(2, c.S.MasterVersion),
				"dataVersionList", new JArray(MasterTables.Select(t => J("tableName", t, "version", c.S.MasterVersion)))));

			// SET_OPTION: optionList {"1".."4": プッシュ通知, "5": ドロップ表示}; 次の LOGIN で返す
			On("020301", (c, q) => {
				JObject list = (JObject)q["optionList"];
				for (int i = 0; i < c.P.PushFlags.Length; i++) c.P.PushFlags[i] = Int(list, (i + 1).ToString());
				c.P.CollectionView = Int(list, "5");
				return new JObject();
			});
			On("020012", (c, q) => {												// RECOVER_STAMINA_ALL: スターピース1つ
				if (c.P.StarPiece < 1) throw new ApiError("E-SP01", "スターピースが足りません");
				c.P.StarPiece -= 1;
				c.P.Stamina = Math.Max(c.P.Stamina, c.P.StaminaMax);
				return new JObject();
			});
			On("000102", (c, q) => {												// GET_TRANSFER_CODE: a new code for this player
				c.P.TransferCode = (10000000 + c.S.Roll(90000000)).ToString();
				return J("transferCode", c.P.TransferCode, "limitTime", Time(DateTime.Now.AddDays(7)));
			});
			// SEND_TRANSFER_CODE: the player of that user code, with the code issued to it, moves to this device's uuid;
			// the device that had it is told so (E-AL99) at its next request
			On("000103", (c, q) => {
				Player from = c.S.Players.Values.FirstOrDefault(x => x.UserCode == (string)q["transferUserId"]);
				if (from == null || from.TransferCode == null || from.TransferCode != (string)q["transferCode"])
					throw new ApiError("E-TF01", "引き継ぎIDかコードが正しくありません");	// (E-TR is the client's party error, sent to support)
				foreach (var old in c.S.AccountsByUuid.Where(a => a.Value.UserId == from.UserId).ToList()) { old.Value.Moved = true; c.S.AccountsByUuid.Remove(old.Key); }
				c.S.AccountsByUuid[(string)q["uuid"]] = new Account { UserId = from.UserId };
				from.TransferCode = null;
				return new JObject();
			});
			On("020302", (c, q) => throw new ApiError("E-PR01", "事前登録コードが正しくありません"));	// SEND_PRE_REGISTER_CODE
			// GET_HELP_LIST: 二つのカテゴリと、その項目
			On("130001", (c, q) => J(
				"helpCategory", new JArray(J("helpCategoryId", 1, "helpCategoryName", "あそびかた", "helpCategoryPriority", 1),
					J("helpCategoryId", 2, "helpCategoryName", "フレンド", "helpCategoryPriority", 2)),
				"helpList", new JArray(J("helpId", 1, "helpCategoryId", 1, "helpTitle", "はじめに", "afterPath", "help/HelpView?helpId=1", "helpPriority", 1),
					J("helpId", 2, "helpCategoryId", 1, "helpTitle", "パズルのルール", "afterPath", "help/HelpView?helpId=2", "helpPriority", 2),
					J("helpId", 3, "helpCategoryId", 2, "helpTitle", "フレンド申請", "afterPath", "help/HelpView?helpId=3", "helpPriority", 1))));
			On("000301", (c, q) => J("commpassUrl", "http://api.game.example/support/"));	// GET_COMPASS_SUPPORT_URL
			On("130002", (c, q) => J("starPieceInfo", new JArray()));				// GET_STAR_PIECE_INFO
			On("000006", (c, q) => J("marqueeMessage", (string)MarqueeM[0]["message"], "isForce", 0));	// GET_MARQUEE

			// GET_MY_PAGE_STATUS: 未読件数・ログインボーナス・お知らせ
			On("000002", (c, q) => { var bonus = LoginBonusNormal(c.P); return J("releaseStatus", "100000",					// MyPageStatus.GAME_FLAG from the right: the colosseum open
				"infoDetailPathAfter", "information/InformationView", "infoViewPath", new JArray(),
				"comebackTarget", 0,
				"userNewsCountList", J("prize", c.P.Presents.Count, "friendApplication", 0, "info", 1, "profileComment", 0, "collectionReceiveCount", 0,
					"newFriend", 0, "addCost", 0, "endlessDungeon", 0, "defenseHistoryCount", 0, "panelMissionRewardCount", MissionRewardCount(c.P)),
				"loginBonus", J("normal", bonus, "special", new JArray(), "campaign", new JArray()),
				"infoList", new JArray(Information().Select(i => J("linkCategoryType", i["linkCategoryType"], "infoViewPath", i["infoViewPath"], "title", i["title"], "openTime", i["openTime"]))),
				"gachaInfo", J("gachaControlId", GACHA_THEME_ID, "timestamp", 0),
				"panelMissionStatus", 0, "resumeDisabled", c.P.StartId == 0 ? 1 : 0,
				"continuationLoginBonus", ContinuationLoginBonus(bonus), "multiPlayInfo", J("status", 1)); });

			// マスタ (管理マスタは resData の下の名前つき配列で、ローカルDBに入る)
			On("990001", (c, q) => Masters("loginBonusM", LoginBonusM));
			On("990002", (c, q) => Masters("loginBonusRewardM", LoginBonusRewardM));
			On("990003", (c, q) => Masters("assetCategoryM", AssetCategoryM));
			On("990004", (c, q) => Masters("marqueeAll", MarqueeM));
			On("990101", (c, q) => Masters("monsterM", MonsterM.Concat(TutorialMonsterM)	// the album's number (monsterCollectionId) is the monster's id
				.Select(m => { var r = (JObject)m.DeepClone(); r["monsterCollectionId"] = m["monsterId"]; return r; }).ToArray()));
			On("990102", (c, q) => Masters("monsterAutoSkillM", MonsterAutoSkillM));
			On("990103", (c, q) => Masters("monsterActionSkillM", MonsterActionSkillM));
			On("990104", (c, q) => Masters("monsterEvolutionM", MonsterEvolutionM));
			On("990105", (c, q) => Masters("monsterEvolutionUltimateM", MonsterEvolutionUltimateM));
			On("990106", (c, q) => Masters("monsterExperienceM", MonsterExperienceM));
			On("990107", (c, q) => Masters("monsterScaleM", MonsterScaleM));
			On("990108", (c, q) => Masters("monsterPuzzleSkillM", new JObject[0]));
			On("990117", (c, q) => Masters("shakeQuest", new[] {	// the reward list's quests (010511 gives their ids 1 and 2)
				J("shakeQuestId", 1, "shakeQuestPriority", 1, "shakeQuestName", "1回シェイクする", "shakeQuestReleaseName", "はじめてのシェイク",
					"shakeQuestReward", new JArray(J("assetCategoryId", ASSET_MONSTER, "assetValue", 4, "assetNum", 1), J("assetCategoryId", ASSET_STAR_PIECE, "assetValue", 0, "assetNum", 1))),
				J("shakeQuestId", 2, "shakeQuestPriority", 2, "shakeQuestName", "3回シェイクする", "shakeQuestReleaseName", "1回シェイクする",
					"shakeQuestReward", new JArray(J("assetCategoryId", ASSET_STAR_PIECE, "assetValue", 0, "assetNum", 3))) }));
			On("990201", (c, q) => Masters("userEnhanceM", UserEnhanceM));
			On("990202", (c, q) => Masters("userExperienceM", UserExperienceM));
			On("990901", (c, q) => Masters("worldStarM", WorldStarM));
			On("990902", (c, q) => Masters("worldM", WorldM));
			On("990903", (c, q) => Masters("worldAreaM", WorldAreaM));
			On("990904", (c, q) => Masters("worldStageM", WorldStageM));
			On("990905", (c, q) => Masters("worldDungeonM", WorldDungeonM));
			On("990906", (c, q) => Masters("worldDungeonFloorMessageM", new JObject[0]));
			On("990907", (c, q) => Masters("worldEndlessDungeonRewardM", WorldEndlessDungeonRewardM));
			On("990908", (c, q) => Masters("multiPlayItemM", new JObject[0]));

			On("009901", (c, q) => J("sequence", c.P.LastSequenceId));			// DEBUG_SYNC
		}

		static readonly string[] MasterTables = {
			"monster_m", "monster_auto_skill_m", "monster_action_skill_m", "monster_evolution_m", "monster_experience_m", "world_dungeon_m",
			"user_enhance_m", "user_experience_m", "monster_scale_m", "login_bonus_m", "login_bonus_reward_m", "asset_category_m", "marquee_m",
			"monster_evolution_ultimate_m", "monster_shake_quest", "world_star_m", "world_m", "world_area_m", "world_stage_m",
			"world_dungeon_floor_message_m", "world_endless_dungeon_reward_m", "multi_play_item_m", "monster_puzzle_skill_m",
		};

		static JObject Version(int type, int version)
		{
			return J("versionManagerId", type, "versionManagerType", type, "osType", OS_TYPE, "version", version);
		}

		static JArray AssetList(Call c)
		{
			var list = new JArray();
			string dir = c.S.AssetDirectory;
			if (dir == null || !System.IO.Directory.Exists(dir)) return list;
			foreach (string f in System.IO.Directory.GetFiles(dir, "*", System.IO.SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
			{
				string rel = f.Substring(dir.Length).TrimStart('/', '\\').Replace('\\', '/');
				list.Add(J("assetbundlePath", rel, "assetbundleGroup", "Asset", "osType", OS_TYPE, "version", c.S.AssetVersion,
					"accessPath", "http://api.game.example/res/" + rel));
			}
			return list;
		}

		static IEnumerable<JObject> Information()
		{
			yield return J("userInfoId", 1, "title", "サービス開始のお知らせ", "categoryType", 1, "linkCategoryType", 0, "confirmationFlg", 0,
				"infoViewPath", "information/InformationView?userInfoIds=1", "openTime", "2026-12-01 12:00:00", "groupType", 1);
			yield return J("userInfoId", 2, "title", "フレンド機能のご案内", "categoryType", 1, "linkCategoryType", 0, "confirmationFlg", 0,
				"infoViewPath", "information/InformationView?userInfoIds=2", "openTime", "2026-12-10 12:00:00", "groupType", 1);
		}

		static JObject PresentList(Player p)
		{
			return J("presentList", new JArray(p.Presents.Select(pr => J("presentId", pr.PresentId, "title", pr.Message, "message", pr.Message, "senderType", 1, "status", 1, "updateTime", Time(DateTime.Now),
				"assetCategoryId", pr.AssetCategoryId, "assetValue", pr.AssetValue, "assetNum", pr.AssetNum, "limitTime", Time(DateTime.Now.AddDays(30))))));
		}

		static void SetDecks(Call c, int[][] decks, JToken deckData)
		{
			var arr = deckData as JArray;
			if (arr == null) throw new ApiError("E-DK01", "パーティが正しくありません");
			for (int i = 0; i < arr.Count && i < decks.Length; i++)
			{
				int[] ids = arr[i].Select(x => (int)x).ToArray();
				foreach (int id in ids) if (id != 0) Own(c, id);
				decks[i] = ids;
			}
		}
	}
}
