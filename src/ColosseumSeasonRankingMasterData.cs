/// <summary>
/// Holds one season ranking band that cannot change once built, made only by makeInstance. It
/// stores its id, a season id, a ranking type and a from_rank to to_rank pair, all read with
/// GetInt. The keys are camelCase when isFromServer is true and snake_case otherwise.
/// </summary>
public class ColosseumSeasonRankingMasterData
{
	private int colosseum_season_ranking_id;
	private int colosseum_season_id;
	private int ranking_type;
	/// <summary>
	/// from_rank and to_rank are stored exactly as read; nothing checks that from_rank is not
	/// greater than to_rank.
	/// </summary>
	private int from_rank;
	private int to_rank;

	private ColosseumSeasonRankingMasterData(){}

	public int ColosseumSeasonRankingId{
		get{ return this.colosseum_season_ranking_id; }
	}

	public int ColosseumSeasonId{
		get{ return this.colosseum_season_id; }
	}

	public int RankingType{
		get{ return this.ranking_type; }
	}

	public int FromRank{
		get{ return this.from_rank; }
	}

	public int ToRank{
		get{ return this.to_rank; }
	}

	public static ColosseumSeasonRankingMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumSeasonRankingMasterData instance = new ColosseumSeasonRankingMasterData();

		if( isFromServer == true )
		{
			instance.colosseum_season_ranking_id = json.GetInt( "colosseumSeasonRankingId" );
			instance.colosseum_season_id = json.GetInt( "colosseumSeasonId" );
			instance.ranking_type = json.GetInt( "rankingType" );
			instance.from_rank = json.GetInt( "fromRank" );
			instance.to_rank = json.GetInt( "toRank" );
		}
		else
		{
			instance.colosseum_season_ranking_id = json.GetInt( "colosseum_season_ranking_id" );
			instance.colosseum_season_id = json.GetInt( "colosseum_season_id" );
			instance.ranking_type = json.GetInt( "ranking_type" );
			instance.from_rank = json.GetInt( "from_rank" );
			instance.to_rank = json.GetInt( "to_rank" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
