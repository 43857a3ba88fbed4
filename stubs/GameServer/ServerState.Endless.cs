// Stand-in of the game's server: the endless dungeon's rewards — the reward master (a reward at a floor of
// the tower, counted from the tower's first floor, for each of its two dungeons) and the rewards a player
// has got, each once.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Player
	{
		public HashSet<int> EndlessRewardsGot = new HashSet<int>();
	}

	public partial class ServerState
	{
		public static readonly JObject[] WorldEndlessDungeonRewardM = {
			J("worldEndlessDungeonRewardId", 1, "worldDungeonId", ENDLESS_STAGE_ID * 100 + 1, "floorNum", 2, "assetCategoryId", ASSET_STAR_PIECE, "assetValue", 0, "assetNum", 1),
			J("worldEndlessDungeonRewardId", 2, "worldDungeonId", ENDLESS_STAGE_ID * 100 + 1, "floorNum", 3, "assetCategoryId", ASSET_MONEY, "assetValue", 0, "assetNum", 500),
			J("worldEndlessDungeonRewardId", 3, "worldDungeonId", ENDLESS_STAGE_ID * 100 + 1, "floorNum", 5, "assetCategoryId", ASSET_STAR_PIECE, "assetValue", 0, "assetNum", 2),
			J("worldEndlessDungeonRewardId", 4, "worldDungeonId", ENDLESS_STAGE_ID * 100 + 2, "floorNum", 12, "assetCategoryId", ASSET_STAR_PIECE, "assetValue", 0, "assetNum", 1),
			J("worldEndlessDungeonRewardId", 5, "worldDungeonId", ENDLESS_STAGE_ID * 100 + 2, "floorNum", 13, "assetCategoryId", ASSET_MONEY, "assetValue", 0, "assetNum", 1000) };
	}
}
