/// <summary>
/// Holds one reward line that cannot change once built, made only by makeInstance. It stores five
/// integers: its own id, a season point id, an asset category, an asset value and an asset count.
/// Every field is read with GetInt, using camelCase keys when isFromServer is true and snake_case
/// keys otherwise.
/// </summary>
public class ColosseumSeasonPointRewardMasterData
{
	private int colosseum_season_point_reward_id;
	private int colosseum_season_point_id;
	private int asset_category_id;
	private int asset_value;
	private int asset_num;

	private ColosseumSeasonPointRewardMasterData(){}

	public int ColosseumSeasonPointRewardId{
		get{ return this.colosseum_season_point_reward_id; }
	}

	public int ColosseumSeasonPointId{
		get{ return this.colosseum_season_point_id; }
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

	public static ColosseumSeasonPointRewardMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumSeasonPointRewardMasterData instance = new ColosseumSeasonPointRewardMasterData();

		if( isFromServer == true )
		{
			instance.colosseum_season_point_reward_id = json.GetInt( "colosseumSeasonPointRewardId" );
			instance.colosseum_season_point_id = json.GetInt( "colosseumSeasonPointId" );
			instance.asset_category_id = json.GetInt( "assetCategoryId" );
			instance.asset_value = json.GetInt( "assetValue" );
			instance.asset_num = json.GetInt( "assetNum" );
		}
		else
		{
			instance.colosseum_season_point_reward_id = json.GetInt( "colosseum_season_point_reward_id" );
			// The snake_case key colosseum_season_point_id is the same key that
			// ColosseumSeasonPointMasterData reads for its own id.
			instance.colosseum_season_point_id = json.GetInt( "colosseum_season_point_id" );
			// The asset category, value and count are stored as raw integers; this class does not
			// interpret them.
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
