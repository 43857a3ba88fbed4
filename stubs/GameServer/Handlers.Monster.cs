// Stand-in of the game's server: the monster and gacha jobs' additions to the handlers in
// HandlersOther.cs.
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
	}
}
