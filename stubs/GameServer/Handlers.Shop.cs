// Stand-in of the game's server: the shop, present, login-bonus and mission requests that
// HandlersOther.cs does not answer, and the parts of replies they share.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static partial void ShopHandlers()
		{
		}

		// the my-page status's login bonus: the day given at this day's first login, once
		static JArray LoginBonusNormal(Player p)
		{
			if (!p.LoginBonusPending) return new JArray();
			p.LoginBonusPending = false;
			return new JArray(J("loginBonusId", 1, "loginCount", p.LoginBonusCount));
		}
	}
}
