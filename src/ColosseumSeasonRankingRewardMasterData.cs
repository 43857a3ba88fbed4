/// <summary>
/// Holds one ranking reward detail that cannot change once built, made only by makeInstance. It
/// stores a detail id, a ranking reward id, an asset category, an asset value and an asset count,
/// all read with GetInt. isFromServer picks camelCase keys, such as assetNum, or snake_case keys,
/// such as asset_num.
/// </summary>
public class ColosseumSeasonRankingRewardMasterData
{
	private int colosseum_ranking_reward_detail_id;
	/// <summary>
	/// The keys for this field name a ranking reward id, not the colosseum season ranking id that
	/// ColosseumSeasonRankingMasterData reads.
	/// </summary>
	private int colosseum_ranking_reward_id;
	private int asset_category_id;
	private int asset_value;
	private int asset_num;

	private ColosseumSeasonRankingRewardMasterData(){}

	public int ColosseumRankingRewardDetailId{
		get{ return this.colosseum_ranking_reward_detail_id; }
	}

	public int ColosseumRankingRewardId{
		get{ return this.colosseum_ranking_reward_id; }
	}

	public int AssetCategoryId{
		get{ return this.asset_category_id; }
	}

	public int AssetValue{
		get{ return this.asset_value; }
	}

	public int AssetNum{
		get{ return this.asset_num; }
	}

	public static ColosseumSeasonRankingRewardMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumSeasonRankingRewardMasterData instance = new ColosseumSeasonRankingRewardMasterData();

		if( isFromServer == true )
		{
			instance.colosseum_ranking_reward_detail_id = json.GetInt( "colosseumRankingRewardDetailId" );
			instance.colosseum_ranking_reward_id = json.GetInt( "colosseumRankingRewardId" );
			instance.asset_category_id = json.GetInt( "assetCategoryId" );
			instance.asset_value = json.GetInt( "assetValue" );
			instance.asset_num = json.GetInt( "assetNum" );
		}
		else
		{
			instance.colosseum_ranking_reward_detail_id = json.GetInt( "colosseum_ranking_reward_detail_id" );
			instance.colosseum_ranking_reward_id = json.GetInt( "colosseum_ranking_reward_id" );
			instance.asset_category_id = json.GetInt( "asset_category_id" );
			instance.asset_value = json.GetInt( "asset_value" );
			instance.asset_num = json.GetInt( "asset_num" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
