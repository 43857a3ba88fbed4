// Stand-in of the game's server: the quest job's part of a player's state — the day the login
// bonus was last given (it comes on the first start of a day), and the endless dungeon's history
// (the floor reached, when, and the parties) with the deepest floor.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Player
	{
		public DateTime LoginBonusDay;
		public List<JObject> EndlessHistory = new List<JObject>();
		public int EndlessBestFloor;
	}
}
