// Stand-in of the game's server: where a monster drops (MONSTER_GET_DROP_INFO, read by the drop information
// of the monster information's evolution icons): the dungeons whose floors it stands on and, for an evolution
// material (MonsterEvolutionM's materialIdN), the daily dungeons of 曜日の門; each with its stage.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class ServerState
	{
		public const int DAILY_STAGE_ID = 1101;

		public static List<int> DropDungeons(int monsterId)
		{
			var list = new List<int>();
			if (DungeonFloorEnemies.Any(f => f.Where((x, i) => i % 2 == 0).Contains(monsterId))) list.Add(DUNGEON_ID);
			if (MonsterEvolutionM.Any(e => Enumerable.Range(1, 5).Any(n => (int?)e["materialId" + n] == monsterId)))
				list.AddRange(WorldDungeonM.Where(d => (int)d["worldStageId"] == DAILY_STAGE_ID).Select(d => (int)d["worldDungeonId"]));
			return list;
		}

		public static IEnumerable<int> DropStages(IEnumerable<int> dungeonIds)
		{
			return dungeonIds.Select(id => (int)Master(WorldDungeonM, "worldDungeonId", id)["worldStageId"]).Distinct();
		}
	}
}
