// Stand-in of the game's server: its whole state in one place — the accounts and their OAuth tokens,
// each player's data (stamina, coins, star pieces, monsters, parties, presents, tutorial step), and
// the master data every player shares (monsters, skills, one world with areas, stages and
// dungeons (each opened by clearing the one before) with floors and enemies, one gacha, a shop list, a friend). Requests change it through
// the handlers in Handlers*.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Keeps the server's whole state in memory: accounts found by device uuid and by OAuth token
	/// key, players by user id, and static master tables built as JObjects through J. SignIn makes
	/// an account and a new player for an unknown uuid, then gives the account a fresh token key
	/// and secret on every call. NewPlayer gives each player its starting monsters through
	/// AddMonster, sets every normal and endless party to userMonsterIds 1, 2 and 3, and adds a
	/// welcome present and friends; with PastTutorial it also marks the tutorial done, takes 5
	/// stamina and adds five more monsters. Give adds an asset to the player field its category
	/// picks and ignores other categories, and Master returns the first row whose integer key
	/// matches, or null.
	/// </summary>
	public class Account
	{
		public int UserId;
		public string TokenKey;
		public string TokenSecret;
		public bool Moved;									// its player went to another device with the transfer code
	}

	public class OwnedMonster
	{
		public int UserMonsterId, MonsterId, Level = 1, LevelLimitPlus, Exp, ActionSkillId, Favorite;
	}

	public class Present
	{
		public int PresentId, AssetCategoryId, AssetValue, AssetNum;
		public string Message;
	}

	public partial class Player
	{
		public int UserId;
		public string UserCode, Nickname = "プレイヤー", Description = "";
		public int Level = 1, Exp, StarPiece = 5, Stamina = 20, StaminaMax = 20, Gamemoney = 1000, FriendPoint = 50;
		public int UnitLimitMax = 50, FriendLimitMax = 20, DeckMaxCost = 30, LoginCount;
		public DateTime LastLogin = DateTime.Now, Login = DateTime.Now;
		public int TutorialStatus = 0, TutorialStep = 0;	// 0: まだ (TutorialData.STATUS.NOT_FINISH), 1: 終了
		public List<OwnedMonster> Monsters = new List<OwnedMonster>();
		public int NextUserMonsterId = 1;
		public int[][] Decks = Enumerable.Range(0, 5).Select(i => new int[5]).ToArray();	// userMonsterIds per deck
		public int SelectDeckNum;
		public int[][] EndlessDecks = Enumerable.Range(0, ServerState.ENDLESS_DECK_MAX).Select(i => new int[5]).ToArray();
		public List<Present> Presents = new List<Present>();
		public List<int> Friends = new List<int>();
		public List<int> FriendRequestsSent = new List<int>();
		public HashSet<int> ClearedDungeons = new HashSet<int>();
		public HashSet<int> SeenMonsters = new HashSet<int>();
		public int StartId;									// 冒険中のダンジョン開始ID (0: なし)
		public int StartDungeonId, StartDeckNum, StartFellowUserId;	// その冒険のダンジョン、パーティ、冒険仲間 (再開で同じ顔ぶれ)
		public List<JObject> GachaHistory = new List<JObject>();
		public int LastSequenceId;
		public string LastRequest, LastReply;
		public string TransferCode;							// the transfer code last issued (000102), used once
	}

	public partial class ServerState
	{
		public const int ENDLESS_DECK_MAX = 3;
		public const int OS_TYPE = 2;

		public int MasterVersion = 1, AssetVersion = 1;
		public bool Maintenance;							// メンテナンス中なら全リクエストにメンテナンスを返す
		public string AssetDirectory;						// /res/ 以下で配る資産のフォルダ (無ければ空のリスト)
		public bool PastTutorial;							// 新しいプレイヤーをチュートリアル終了済みで作る

		public Dictionary<string, Account> AccountsByUuid = new Dictionary<string, Account>();
		public Dictionary<string, Account> AccountsByToken = new Dictionary<string, Account>();
		public Dictionary<int, Player> Players = new Dictionary<int, Player>();
		int nextUserId = 10001;
		int nextStartId;
		int nextPresentId = 1;
		int nextGachaPlayId = 1;
		readonly Random random = new Random(1);

		public readonly object Lock = new object();

		// ---- master data -------------------------------------------------------------------------
		public static readonly JObject[] MonsterM = {
			J("monsterId", 1, "monsterName", "ヒヨコン", "rare", 1, "attribute", 1, "tribe", 1, "hp", 120, "hpMax", 600, "attack", 40, "attackMax", 200, "magic", 30, "magicMax", 150, "cost", 3, "maxLevel", 10, "price", 100, "fusionExp", 100, "autoSkillId", 1, "actionSkillId", 1, "experienceType", 1, "evolutionStep", 1, "size", 1),
			J("monsterId", 2, "monsterName", "ニワトリン", "rare", 2, "attribute", 1, "tribe", 1, "hp", 240, "hpMax", 1200, "attack", 80, "attackMax", 400, "magic", 60, "magicMax", 300, "cost", 6, "maxLevel", 20, "price", 300, "fusionExp", 300, "autoSkillId", 1, "actionSkillId", 1, "experienceType", 1, "evolutionStep", 2, "size", 2),
			J("monsterId", 3, "monsterName", "イシゴロン", "rare", 1, "attribute", 2, "tribe", 2, "hp", 150, "hpMax", 700, "attack", 30, "attackMax", 160, "magic", 20, "magicMax", 100, "cost", 2, "maxLevel", 10, "price", 80, "fusionExp", 120, "autoSkillId", 1, "actionSkillId", 1, "experienceType", 1, "evolutionStep", 1, "size", 1),
			// 進化の素材 (tribe 8: モンスター屋用) と、ニワトリンとイシゴロンの究極進化 (MonsterEvolutionUltimateM)
			J("monsterId", 5, "monsterName", "シンカダマ", "rare", 1, "attribute", 1, "tribe", 8, "hp", 10, "hpMax", 10, "attack", 1, "attackMax", 1, "magic", 1, "magicMax", 1, "cost", 1, "maxLevel", 1, "price", 50, "fusionExp", 50, "autoSkillId", 1, "actionSkillId", 1, "experienceType", 1, "evolutionStep", 1, "size", 1),
			J("monsterId", 6, "monsterName", "ホウオウン", "rare", 3, "attribute", 1, "tribe", 1, "hp", 400, "hpMax", 2000, "attack", 120, "attackMax", 600, "magic", 90, "magicMax", 450, "cost", 9, "maxLevel", 30, "price", 600, "fusionExp", 600, "autoSkillId", 1, "actionSkillId", 1, "experienceType", 1, "evolutionStep", 3, "size", 2),
		};
		public static readonly JObject[] MonsterAutoSkillM = {
			J("monsterAutoSkillId", 1, "name", "ちからアップ", "simpleDescription", "攻撃力が少し上がる", "description", "攻撃力が少し上がる", "type", 1, "effect", 1, "rate", 10, "point", 10, "second", 0.0),
		};
		public static readonly JObject[] MonsterActionSkillM = {
			J("monsterActionSkillId", 1, "name", "つつく", "simpleDescription", "敵1体に攻撃", "description", "敵1体に攻撃", "rank", 1, "type", 1, "effect", 1, "target", 1, "chargeTime", 5, "point", 100, "second", 0.0),
		};
		public static readonly JObject[] MonsterEvolutionM = {
			// monsterId: the monster that evolves (into the one of its category one step up); materialId1..5: what it eats
			J("monsterEvolutionId", 1, "monsterId", 1, "materialId1", 5, "materialNum1", 1, "needMoney", 500, "levelMaxNeedMoney", 300),
		};
		public static readonly JObject[] MonsterEvolutionUltimateM = {
			// monsterId1 と monsterId2 が合わさって evolutionMonsterId になる
			J("monsterEvolutionUltimateId", 1, "monsterId1", 2, "monsterId2", 3, "evolutionMonsterId", 6, "needMoney", 300, "levelMaxNeedMoney", 200),
		};
		public static readonly JObject[] MonsterExperienceM = Enumerable.Range(1, 20)
			.Select(l => J("monsterExperienceId", l, "experienceType", 1, "level", l, "experienceNum", (l - 1) * (l - 1) * 50)).ToArray();
		public static readonly JObject[] MonsterScaleM = MonsterM
			.Select(m => J("monsterScaleId", (int)m["monsterId"], "monsterId", (int)m["monsterId"], "type", 1, "sizeRate", 100)).ToArray();
		public static readonly JObject[] UserExperienceM = Enumerable.Range(1, 20)
			.Select(l => J("userExperienceId", l, "level", l, "experienceNum", (l - 1) * (l - 1) * 100)).ToArray();
		public static readonly JObject[] UserEnhanceM = Enumerable.Range(2, 19)
			.Select(l => J("userEnhanceId", l, "level", l, "assetCategoryId", ASSET_STAMINA_MAX, "assetValue", 0, "assetNum", 1)).ToArray();

		// ワールド: ワールド2 (クライアントのワールド選択では 1, 4, 5, 7, 9 が曜日・イベント・エンドレスなどの特別な入口) / エリア101 / ステージ10101 / ダンジョン1010101 (3フロア)
		public const int WORLD_ID = 2, AREA_ID = 101, STAGE_ID = 10101, DUNGEON_ID = 1010101, ENDLESS_STAGE_ID = 5101;
		public static readonly JObject[] WorldM = { J("worldId", WORLD_ID, "priority", 1, "name", "はじまりの島", "description", "", "type", 1),
			J("worldId", 7, "priority", 7, "name", "コロシアム", "description", "", "type", 5),	// 7: the colosseum (WorldSelectMain)
			J("worldId", 1, "priority", 8, "name", "曜日の塔", "description", "", "type", 2), J("worldId", 4, "priority", 9, "name", "イベントの島", "description", "", "type", 3),
			J("worldId", 5, "priority", 10, "name", "エンドレスの塔", "description", "", "type", 4) };	// 1: daily, 4: event, 5: endless dungeons
		public static readonly JObject[] WorldAreaM = { J("worldAreaId", AREA_ID, "worldId", WORLD_ID, "priority", 1, "name", "はじまりの森", "description", "", "type", 1, "prerequisiteWorldAreaId", 0, "openTime", "", "closeTime", ""),
			J("worldAreaId", AREA_ID + 1, "worldId", WORLD_ID, "priority", 2, "name", "みずうみ", "description", "", "type", 1, "prerequisiteWorldAreaId", AREA_ID, "openTime", "", "closeTime", ""),
			J("worldAreaId", 11, "worldId", 1, "priority", 1, "name", "曜日の塔", "description", "", "type", 2, "prerequisiteWorldAreaId", 0, "openTime", "", "closeTime", ""),
			J("worldAreaId", 41, "worldId", 4, "priority", 1, "name", "イベントの浜", "description", "", "type", 3, "prerequisiteWorldAreaId", 0, "openTime", "", "closeTime", ""),
			J("worldAreaId", 51, "worldId", 5, "priority", 1, "name", "エンドレスの塔", "description", "", "type", 4, "prerequisiteWorldAreaId", 0, "openTime", "", "closeTime", "") };
		public static readonly JObject[] WorldStageM = { J("worldStageId", STAGE_ID, "worldAreaId", AREA_ID, "priority", 1, "name", "森の入口", "description", "", "type", 1, "prerequisiteWorldStageId", 0, "openTime", "", "closeTime", ""),
			J("worldStageId", STAGE_ID + 1, "worldAreaId", AREA_ID, "priority", 2, "name", "森の奥", "description", "", "type", 1, "prerequisiteWorldStageId", STAGE_ID, "openTime", "", "closeTime", ""),
			J("worldStageId", 10201, "worldAreaId", AREA_ID + 1, "priority", 1, "name", "湖のほとり", "description", "", "type", 1, "prerequisiteWorldStageId", STAGE_ID + 1, "openTime", "", "closeTime", ""),
			J("worldStageId", DAILY_STAGE_ID, "worldAreaId", 11, "priority", 1, "name", "曜日の門", "description", "", "type", 3, "prerequisiteWorldStageId", 0, "openTime", "", "closeTime", ""),	// type 3: DAILY_MONDAY (090001's worldWeekDungeon 1)
			J("worldStageId", 4101, "worldAreaId", 41, "priority", 1, "name", "イベントの門", "description", "", "type", 3, "prerequisiteWorldStageId", 0, "openTime", "", "closeTime", ""),
			J("worldStageId", ENDLESS_STAGE_ID, "worldAreaId", 51, "priority", 1, "name", "塔の入口", "description", "", "type", 4, "prerequisiteWorldStageId", 0, "openTime", "", "closeTime", "") };
		// 最初のダンジョンと、それを写した先のダンジョン (ひとつ前をクリアすると開く; けもの道ははじめから開いていて、スタミナ 18。曜日とイベントの上級も 18)
		static readonly JObject FirstDungeon =
			J("worldDungeonId", DUNGEON_ID, "worldStageId", STAGE_ID, "priority", 1, "name", "森の小道", "description", "", "level", "初級", "type", 1,	// level: the class label (初級..究極級) the multi-play stage select matches
				"prerequisiteWorldDungeonId", 0, "needStamina", 5, "battleNum", 3, "attribute", "1", "tribe", "1", "minExp", 10, "maxExp", 20,
				"minMoney", 50, "maxMoney", 100, "scoreBronze", 1000, "scoreSilver", 3000, "scoreGold", 5000, "panelDiffic", 1, "lead1", 30,
				"lead2", 20, "lead3", 10, "leadDownRate", 10, "leadStopChain", 5, "fluke", 5, "flukeRise", 1, "bombRate", 5, "clearBorderTurn", 20,
				"fieldBase", 1, "fieldType", 1, "background", 1, "bgm", 1, "bossBgm", 2, "canContinue", 0, "puzzleRule", 0);	// canContinue 0: the client offers a continue on a game over (GameBattle2_resultMain.cs)
		public static readonly JObject[] WorldDungeonM = new[] { FirstDungeon }.Concat(new[] { new[] { DUNGEON_ID + 2, STAGE_ID, 0, 18 }, new[] { DUNGEON_ID + 1, STAGE_ID, DUNGEON_ID, 8 }, new[] { 1010201, STAGE_ID + 1, DUNGEON_ID + 1, 10 }, new[] { 1020101, 10201, 1010201, 15 },
				new[] { 110101, DAILY_STAGE_ID, 0, 5 }, new[] { 110102, DAILY_STAGE_ID, 0, 18 }, new[] { 410101, 4101, 0, 5 }, new[] { 410102, 4101, 0, 18 },
				new[] { ENDLESS_STAGE_ID * 100 + 1, ENDLESS_STAGE_ID, 0, 5 }, new[] { ENDLESS_STAGE_ID * 100 + 2, ENDLESS_STAGE_ID, 0, 5 } }	// 曜日、イベント、エンドレスのダンジョン
			.Select((d, i) => { var o = new JObject(FirstDungeon); o["worldDungeonId"] = d[0]; o["worldStageId"] = d[1]; o["prerequisiteWorldDungeonId"] = d[2];
				o["needStamina"] = d[3]; o["priority"] = d[1] == ENDLESS_STAGE_ID ? d[0] % 100 : i + 2; o["name"] = new[] { "けもの道", "森の小道 その2", "森の奥の泉", "湖の主", "曜日の洞窟", "曜日の洞窟 上級", "イベントの洞窟", "イベントの洞窟 上級", "塔の1階から", "塔の11階から" }[i]; return o; })).ToArray();
		// (エンドレスの塔のダンジョンは塔の中の順: クライアントは priority - 1 番の階名 FloorNameN の行だけを選べるようにする)
		// フロアごとの敵 (monsterId, level)
		public static readonly int[][] DungeonFloorEnemies = { new[] { 3, 1 }, new[] { 3, 2, 1, 2 }, new[] { 2, 3 } };
		public static readonly JObject[] WorldStarM = { J("worldStarId", 1, "name", "スター") };

		// 資産カテゴリ (報酬・プレゼント・ショップの "assetCategoryId"; クライアントの AssetData.CATEGORY の番号)
		public const int ASSET_MONSTER = 1, ASSET_STAR_PIECE = 2, ASSET_FRIEND_POINT = 3, ASSET_MONEY = 4, ASSET_UNIT_MAX = 7, ASSET_STAMINA_MAX = 10;
		public static readonly JObject[] AssetCategoryM = {
			J("assetCategoryId", ASSET_MONEY, "assetTitle", "コイン"), J("assetCategoryId", ASSET_STAR_PIECE, "assetTitle", "スターピース"),
			J("assetCategoryId", ASSET_FRIEND_POINT, "assetTitle", "ともだちポイント"), J("assetCategoryId", ASSET_MONSTER, "assetTitle", "モンスター"),
			J("assetCategoryId", ASSET_STAMINA_MAX, "assetTitle", "最大スタミナ"),
			J("assetCategoryId", ASSET_UNIT_MAX, "assetTitle", "モンスターBOX"),
		};
		public static readonly JObject[] LoginBonusM = { J("loginBonusId", 1, "name", "ログインボーナス", "type", 1, "openTime", "", "closeTime", "") };
		public static readonly JObject[] LoginBonusRewardM = Enumerable.Range(1, 7)
			.Select(d => J("loginBonusRewardId", d, "loginBonusId", 1, "loginCount", d, "assetCategoryId", d == 7 ? ASSET_STAR_PIECE : ASSET_MONEY, "assetValue", 0, "assetNum", d == 7 ? 1 : 500)).ToArray();
		public static readonly JObject[] MarqueeM = { J("marqueeId", 1, "message", "ようこそ！", "conditionsFlg", 0, "positionCategory", 1) };

		// ガチャ・ショップ・フレンド
		public const int GACHA_THEME_ID = 1, GACHA_PRICE = 5;
		public static readonly int[] GachaMonsters = { 1, 2, 3 };
		public const int SHOP_EXCHANGE_MONEY = 1, SHOP_EXCHANGE_UNIT_MAX = 7, SHOP_EXCHANGE_COST = 1, SHOP_EXCHANGE_MONEY_NUM = 10000;
		public const int FRIEND_USER_ID = 20001;
		public static readonly Player Friend = new Player {
			UserId = FRIEND_USER_ID, UserCode = "200010001", Nickname = "トモダチ", Description = "よろしく！", Level = 12,
			Monsters = { new OwnedMonster { UserMonsterId = 1, MonsterId = 2, Level = 10, ActionSkillId = 1 } },
		};

		// ---- accounts ----------------------------------------------------------------------------
		// 新しい uuid なら新規登録、知っている uuid ならサインイン。新しいトークンを出す。
		public Account SignIn(string uuid)
		{
			Account acc;
			if (!AccountsByUuid.TryGetValue(uuid, out acc))
			{
				acc = new Account { UserId = nextUserId++ };
				AccountsByUuid[uuid] = acc;
				Players[acc.UserId] = NewPlayer(acc.UserId);
			}
			acc.TokenKey = Guid.NewGuid().ToString("N");
			acc.TokenSecret = Guid.NewGuid().ToString("N");
			AccountsByToken[acc.TokenKey] = acc;
			return acc;
		}

		Player NewPlayer(int userId)
		{
			var p = new Player { UserId = userId, UserCode = userId.ToString() + "0001" };
			if (PastTutorial) p.TutorialStatus = 1;
			if (PastTutorial) p.Stamina -= 5;	// チュートリアルの冒険で使った分 (けもの道の 18 には足りない)
			foreach (int monsterId in new[] { 1, 1, 3 }) AddMonster(p, monsterId);
			if (PastTutorial) foreach (int monsterId in new[] { 1, 3, 3, 5, 5 }) AddMonster(p, monsterId);	// チュートリアルの先ではパーティの外にもいる
			for (int i = 0; i < p.Decks.Length; i++) p.Decks[i] = new[] { 1, 2, 3, 0, 0 };
			for (int i = 0; i < p.EndlessDecks.Length; i++) p.EndlessDecks[i] = new[] { 1, 2, 3, 0, 0 };
			p.Presents.Add(new Present { PresentId = nextPresentId++, AssetCategoryId = ASSET_STAR_PIECE, AssetNum = 3, Message = "ようこそプレゼント" });
			p.Friends.Add(FRIEND_USER_ID);
			FriendsOfNewPlayer(p);
			return p;
		}

		public OwnedMonster AddMonster(Player p, int monsterId)
		{
			var m = new OwnedMonster { UserMonsterId = p.NextUserMonsterId++, MonsterId = monsterId, ActionSkillId = (int)Master(MonsterM, "monsterId", monsterId)["actionSkillId"] };
			p.Monsters.Add(m);
			p.SeenMonsters.Add(monsterId);
			return m;
		}

		public int NewStartId() { return System.Threading.Interlocked.Increment(ref nextStartId); }
		public int NewGachaPlayId() { return nextGachaPlayId++; }
		public int Roll(int n) { return random.Next(n); }

		// 報酬などの資産を渡す
		public void Give(Player p, int category, int value, int num)
		{
			switch (category)
			{
				case ASSET_MONEY: p.Gamemoney += num; break;
				case ASSET_STAR_PIECE: p.StarPiece += num; break;
				case ASSET_FRIEND_POINT: p.FriendPoint += num; break;
				case ASSET_MONSTER: for (int i = 0; i < Math.Max(1, num); i++) AddMonster(p, value); break;
				case ASSET_STAMINA_MAX: p.StaminaMax += num; break;
				case ASSET_UNIT_MAX: p.UnitLimitMax += num; break;
			}
		}

		// ---- helpers -----------------------------------------------------------------------------
		public static JObject Master(JObject[] table, string key, int id)
		{
			return table.FirstOrDefault(r => (int)r[key] == id);
		}

		public static string Time(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss"); }

		public static JObject J(params object[] kv)
		{
			var o = new JObject();
			for (int i = 0; i + 1 < kv.Length; i += 2)
				o[(string)kv[i]] = kv[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(kv[i + 1]);
			return o;
		}
	}
}
