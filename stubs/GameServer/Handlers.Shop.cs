// Stand-in of the game's server: the parts of the shop, present, login-bonus and mission replies that
// the handlers in Handlers.cs and HandlersOther.cs share.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		// the sheet of panel missions with each one's state for this player
		static JObject PanelMissionInfo(Player p)
		{
			bool all = PanelMissions.All(m => MissionStatus(p, m) == 2);
			return J("sheetInfo", J("missionSheetId", 1, "sheetName", "はじめてのミッション", "rewardList", new JArray(Asset(ASSET_STAR_PIECE, 0, 5)),
				"sheetStatus", all ? 1 : 0, "detailList", new JArray(PanelMissions.Select(m => J("sheetDetailId", m.Item1, "missionName", m.Item2,
					"rewardList", new JArray(Asset(ASSET_STAR_PIECE, 0, m.Item3)), "panelStatus", MissionStatus(p, m), "transitionType", 0)))));
		}

		static int MissionRewardCount(Player p) { return PanelMissions.Count(m => MissionStatus(p, m) == 1); }

		// the my-page status's login bonus: the day given at this day's first login, once
		static JArray LoginBonusNormal(Player p)
		{
			if (!p.LoginBonusPending) return new JArray();
			p.LoginBonusPending = false;
			return new JArray(J("loginBonusId", 1, "loginCount", p.LoginBonusCount));
		}

		// the returning player's dialog (WorldSelectMain): the same day's bonus as its reward row says
		static JArray ContinuationLoginBonus(JArray normal)
		{
			return new JArray(normal.Select(b => LoginBonusRewardM[(int)b["loginCount"] - 1]).Select(r => J("day", r["loginCount"],
				"assetCategoryId", r["assetCategoryId"], "assetValue", r["assetValue"], "assetNum", r["assetNum"])));
		}
	}
}
