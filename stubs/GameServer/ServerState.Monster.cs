// Stand-in of the game's server: the per-player state that the monster and gacha jobs add
// (the day the normal login bonus was last handed out: once a day, at the first my-page status).
using System;

namespace GameServer
{
	public partial class Player
	{
		public DateTime LoginBonusDay = DateTime.MinValue;
	}
}
