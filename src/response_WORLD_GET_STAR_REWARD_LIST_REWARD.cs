/*
 * Holds one star reward tier: the stars it needs, its integer status and the reward assets parsed
 * as response_ASSET_DATA. CreateStarRewardListItem converts each asset to AssetData and casts
 * status directly to StarRewardListItem.STATUS, so server values must match that enum.
 */
using JsonFx.Json;

/**
 *	@brief	スター報酬一覧のレスポンスデータ
 */
public class response_WORLD_GET_STAR_REWARD_LIST_REWARD : responseBase
{
	public response_WORLD_GET_STAR_REWARD_LIST_REWARD( JSONObject json )
	{
		this.needStarNum	= json.GetInt( "needStarNum" );
		this.status			= json.GetInt( "status" );

		JSONObject jsonReward = json.GetJSONObject( "reward" );
		// A reward list that fails IsProperArray with assetCategoryId gives an empty asset array,
		// and the tier is still created with no assets.
		if( jsonReward.IsProperArray( "assetCategoryId" )) {
			this.reward= new response_ASSET_DATA[ jsonReward.Count ];
			for( int i = 0; i < this.reward.Length; i++ ) {
				this.reward[ i ] = new response_ASSET_DATA( jsonReward[ i ] );
			}
		} else {
			this.reward	= new response_ASSET_DATA[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// external interface

	public StarRewardListItem CreateStarRewardListItem()
	{
		var assets = new AssetData[this.reward.Length];
		for( int i = 0; i < this.reward.Length; i++ ) {
			assets[i] = this.reward[i].CreateAssetData();
		}
		return new StarRewardListItem {
			NeedNum	= this.needStarNum,
			Status	= (StarRewardListItem.STATUS)this.status,
			Assets	= assets
		};
	}

	// ---------------------------------------------------------------------------
	// server response implement

	public int								needStarNum;
	public int								status;
	public response_ASSET_DATA[]			reward;
}
