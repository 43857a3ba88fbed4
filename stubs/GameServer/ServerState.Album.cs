// Stand-in of the game's server: the state that the album and box jobs add: the album's rewards (one for
// each count of monsters met) and the ones a player has received.
using System.Collections.Generic;

namespace GameServer
{
	public class AlbumReward
	{
		public int RewardId, CompleteNum, AssetCategoryId, AssetNum;
	}

	public partial class Player
	{
		public HashSet<int> AlbumRewardsReceived = new HashSet<int>();
	}

	public partial class ServerState
	{
		public static readonly AlbumReward[] AlbumRewards = {
			new AlbumReward { RewardId = 1, CompleteNum = 2, AssetCategoryId = ASSET_STAR_PIECE, AssetNum = 1 },
			new AlbumReward { RewardId = 2, CompleteNum = 3, AssetCategoryId = ASSET_MONEY, AssetNum = 500 },
			new AlbumReward { RewardId = 3, CompleteNum = 10, AssetCategoryId = ASSET_STAR_PIECE, AssetNum = 5 },
		};
	}
}
