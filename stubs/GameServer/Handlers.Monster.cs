// Stand-in of the game's server: the monster and gacha jobs' additions to the handlers in
// HandlersOther.cs (and the my-page status's login bonus, handed out once a day).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static partial void MonsterHandlers()
		{
		}

		// the day's normal login bonus has now been handed out
		static JObject LoginBonusSeen(Player p, JObject reply)
		{
			p.LoginBonusDay = DateTime.Today;
			return reply;
		}
	}
}
