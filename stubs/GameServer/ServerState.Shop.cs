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
