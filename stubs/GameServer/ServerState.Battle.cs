// Stand-in of the game's server: the battle job's part of the world — the floors of けもの道, whose
// beasts hit harder than a party fresh from the tutorial can take, so that a battle there can be lost
// (GameBattle2's game over, its continue with star pieces and its give-up).
namespace GameServer
{
	public partial class ServerState
	{
		// けもの道 (DUNGEON_ID + 2): ニワトリン at level 20 (attack 400 each), three to a floor, the boss alone (monsterId, level)
		public static readonly int[][] BeastPathFloorEnemies = { new[] { 2, 20, 2, 20, 2, 20 }, new[] { 2, 20, 2, 20, 2, 20 }, new[] { 2, 20 } };

		// the enemies of a dungeon's floors
		public static int[][] FloorEnemies(int dungeonId)
		{
			return dungeonId == DUNGEON_ID + 2 ? BeastPathFloorEnemies : DungeonFloorEnemies;
		}
	}
}
