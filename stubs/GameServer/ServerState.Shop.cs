// Stand-in of the game's server: the state of the shop, present, login-bonus and mission jobs — the
// day of each player's last login bonus (its reward goes to the present box) and the progress and
// received rewards of the panel missions.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		public DateTime LoginBonusDay;						// the day the last login bonus was given
		public int LoginBonusCount;							// login-bonus days so far (1..7 around)
		public bool LoginBonusPending;						// given at this day's first login, shown by the next my-page status
		public HashSet<int> MissionRewardsReceived = new HashSet<int>();
	}

	public partial class ServerState
	{
		// the shop: star pieces sold through the store (shopPurchaseId, the store's product id, star pieces; the store
		// stand-in, stubs/Plugins/Store, has the same ids and the first-purchase offer's on sale), and
		// the exchanges for star pieces (shopExchangeId, title, star pieces needed, category and number given)
		public static readonly Tuple<int, string, int>[] ShopProducts = {
			Tuple.Create(1, "starpiece_001", 1), Tuple.Create(2, "starpiece_005", 5), Tuple.Create(3, "starpiece_012", 12),
		};
		public static readonly Tuple<int, string, int, int, int>[] ShopExchanges = {
			Tuple.Create(SHOP_EXCHANGE_MONEY, "コイン10000枚", SHOP_EXCHANGE_COST, ASSET_MONEY, SHOP_EXCHANGE_MONEY_NUM),
			Tuple.Create(2, "コイン35000枚", 3, ASSET_MONEY, 35000),
			Tuple.Create(SHOP_EXCHANGE_UNIT_MAX, "モンスターBOXを5増やす", SHOP_EXCHANGE_COST, ASSET_UNIT_MAX, 5),
		};

		// the panel missions, a sheet of 3 x 3 as the game lays it out (sheetDetailId, name, star pieces given, whether the player has done it),
		// those a player can do from the home screen first (a blank prefab lays all panels on one place: a tap takes the first);
		// a reward received goes to the present box
		public static readonly Tuple<int, string, int, Func<Player, bool>>[] PanelMissions = {
			Tuple.Create<int, string, int, Func<Player, bool>>(1, "ログインする", 1, p => p.LoginCount >= 1),
			Tuple.Create<int, string, int, Func<Player, bool>>(3, "ガチャを1回まわす", 2, p => p.GachaHistory.Count >= 1),
			Tuple.Create<int, string, int, Func<Player, bool>>(2, "クエストを1回クリアする", 2, p => p.ClearedDungeons.Count >= 1),
			Tuple.Create<int, string, int, Func<Player, bool>>(4, "ともだちを2人にする", 3, p => p.Friends.Count >= 2),
			Tuple.Create<int, string, int, Func<Player, bool>>(5, "モンスターを5体あつめる", 2, p => p.Monsters.Count >= 5),
			Tuple.Create<int, string, int, Func<Player, bool>>(6, "クエストを3回クリアする", 3, p => p.ClearedDungeons.Count >= 3),
			Tuple.Create<int, string, int, Func<Player, bool>>(7, "ガチャを3回まわす", 3, p => p.GachaHistory.Count >= 3),
			Tuple.Create<int, string, int, Func<Player, bool>>(8, "ランク2になる", 3, p => p.Level >= 2),
			Tuple.Create<int, string, int, Func<Player, bool>>(9, "ともだちを5人にする", 5, p => p.Friends.Count >= 5),
		};

		// 0: not done, 1: done (reward waiting), 2: reward received (PanelMission.STATUS)
		public static int MissionStatus(Player p, Tuple<int, string, int, Func<Player, bool>> m)
		{
			return p.MissionRewardsReceived.Contains(m.Item1) ? 2 : m.Item4(p) ? 1 : 0;
		}

		public void GiveMissionReward(Player p, int sheetDetailId)
		{
			var m = Array.Find(PanelMissions, x => x.Item1 == sheetDetailId);
			if (m == null) throw new ApiError("E-MI02", "ミッションが見つかりません");
			int status = MissionStatus(p, m);
			if (status == 0) throw new ApiError("E-MI01", "まだミッションを達成していません");
			if (status == 2) throw new ApiError("E-MI03", "報酬は受け取り済みです");
			p.MissionRewardsReceived.Add(m.Item1);
			p.Presents.Add(new Present { PresentId = nextPresentId++, AssetCategoryId = ASSET_STAR_PIECE, AssetNum = m.Item3, Message = "ミッション「" + m.Item2 + "」の報酬" });
		}

		// the first login of a day: the day's login-bonus reward goes to the present box
		public bool GiveLoginBonus(Player p)
		{
			if (p.LoginBonusDay == DateTime.Today) return false;
			p.LoginBonusDay = DateTime.Today;
			p.LoginBonusCount = p.LoginBonusCount % 7 + 1;
			var reward = LoginBonusRewardM[p.LoginBonusCount - 1];
			p.Presents.Add(new Present { PresentId = nextPresentId++, AssetCategoryId = (int)reward["assetCategoryId"], AssetValue = (int)reward["assetValue"],
				AssetNum = (int)reward["assetNum"], Message = "ログインボーナス " + p.LoginBonusCount + "日目" });
			return true;
		}
	}
}
