/// <summary>
/// Holds one season point record that cannot change once built, made only by makeInstance. It
/// stores two ids and a point total read with GetInt, and a reward title and description read with
/// GetString. The key style depends on isFromServer.
/// </summary>
public class ColosseumSeasonPointMasterData
{
	private int colosseum_season_point_id;
	private int colosseum_season_id;
	private int sum_point;
	private string reward_title;
	private string reward_description;

	private ColosseumSeasonPointMasterData(){}

	public int ColosseumSeasonPointId{
		get{ return this.colosseum_season_point_id; }
	}

	public int ColosseumSeasonId{
		get{ return this.colosseum_season_id; }
	}

	public int SumPoint{
		get{ return this.sum_point; }
	}

	public string RewardTitle{
		get{ return this.reward_title; }
	}

	public string RewardDescription{
		get{ return this.reward_description; }
	}

	public static ColosseumSeasonPointMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumSeasonPointMasterData instance = new ColosseumSeasonPointMasterData();

		if( isFromServer == true )
		{
			instance.colosseum_season_point_id = json.GetInt( "colosseumSeason_pointId" );
			// The season id is read under the same keys that ColosseumSeasonMasterData uses for
			// its own id: colosseumSeasonId from the server and colosseum_season_id otherwise.
			instance.colosseum_season_id = json.GetInt( "colosseumSeasonId" );
			instance.sum_point = json.GetInt( "sumPoint" );
			instance.reward_title = json.GetString( "rewardTitle" );
			instance.reward_description = json.GetString( "rewardDescription" );
		}
		else
		{
			instance.colosseum_season_point_id = json.GetInt( "colosseum_season_point_id" );
			instance.colosseum_season_id = json.GetInt( "colosseum_season_id" );
			// sum_point is stored as read, with no range check.
			instance.sum_point = json.GetInt( "sum_point" );
			instance.reward_title = json.GetString( "reward_title" );
			instance.reward_description = json.GetString( "reward_description" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
