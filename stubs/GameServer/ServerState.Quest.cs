// Stand-in of the game's server: the quest job's part of a player's state — the endless dungeon's
// history (the floor reached, when, and the parties) with the deepest floor.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Player
	{
		public List<JObject> EndlessHistory = new List<JObject>();
		public int EndlessBestFloor;
	}
}
