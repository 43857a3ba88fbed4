// Stand-in of the game's server: the quest job's part of a player's state — the day the login
// bonus was last given (it comes on the first start of a day).
using System;

namespace GameServer
{
	public partial class Player
	{
		public DateTime LoginBonusDay;
	}
}
