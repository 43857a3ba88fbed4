// Stand-in of the game's server: the endless dungeon's floor rewards at the end of a run (090203's "reward",
// the ids of the reward master WorldEndlessDungeonRewardM that the client shows in CMDEndlessDungeonReward), and
// the floor whose reach clears a run.
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		// the rewards of the dungeon's floors up to the floor reached (counted from the tower's first floor) that the
		// player has not got yet: given now, each once
		static JArray EndlessRewards(Call c, int dungeonId, int floorReached)
		{
			var got = WorldEndlessDungeonRewardM.Where(r => (int)r["worldDungeonId"] == dungeonId && (int)r["floorNum"] <= floorReached
				&& c.P.EndlessRewardsGot.Add((int)r["worldEndlessDungeonRewardId"])).ToList();
			foreach (JObject r in got) c.S.Give(c.P, (int)r["assetCategoryId"], (int)r["assetValue"], (int)r["assetNum"]);
			return new JArray(got.Select(r => r["worldEndlessDungeonRewardId"]));
		}

		// the tower's floor that a dungeon's run clears last: its start floor as 090201 lists it (1, 11), then its battle's floors
		static int EndlessLastFloor(int dungeonId)
		{
			return (dungeonId % 100 - 1) * 10 + FloorEnemies(dungeonId).Length;
		}
	}
}
