// Stand-in of the game's server: the friends' and profile's requests that the other handlers leave
// to this job — profile comments written and read, option (push) settings kept.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static partial void FriendHandlers()
		{
		}
	}
}
