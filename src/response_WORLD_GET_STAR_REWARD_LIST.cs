/*
 * Reads the player's star count and a list of star-collection reward tiers from a server JSON
 * object; CreateStarRewardListItems converts each tier, in order, into a StarRewardListItem. The
 * tier array is empty, never null, when the list fails IsProperArray with the needStarNum key, so
 * the converter then returns a zero-length array.
 */
using JsonFx.Json;

/**
 *	@brief	スター報酬一覧のレスポンスデータ
 */
public class response_WORLD_GET_STAR_REWARD_LIST : responseBase
{
	public response_WORLD_GET_STAR_REWARD_LIST( JSONObject json )
	{
		this.starNum = json.GetInt( "starNum" );

		JSONObject jsonReward = json.GetJSONObject( "worldStarCollectionReward" );
		if( jsonReward.IsProperArray( "needStarNum" )) {
			this.worldStarCollectionReward = new response_WORLD_GET_STAR_REWARD_LIST_REWARD[ jsonReward.Count ];
			for( int i = 0; i < this.worldStarCollectionReward.Length; i++ ) {
				this.worldStarCollectionReward[ i ] = new response_WORLD_GET_STAR_REWARD_LIST_REWARD( jsonReward[ i ] );
			}
		} else {
			this.worldStarCollectionReward	= new response_WORLD_GET_STAR_REWARD_LIST_REWARD[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// external interface

	public StarRewardListItem[] CreateStarRewardListItems()
	{
		// The output order and length match the parsed tiers one for one.
		var items = new StarRewardListItem[ this.worldStarCollectionReward.Length ];
		for( int i = 0; i < items.Length; i++ ) {
			items[ i ] = this.worldStarCollectionReward[i].CreateStarRewardListItem();
		}
		return items;
	}

	// ---------------------------------------------------------------------------
	// server response implement

	public int								starNum;
	public response_WORLD_GET_STAR_REWARD_LIST_REWARD[]		worldStarCollectionReward;
}
