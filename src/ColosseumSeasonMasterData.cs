/// <summary>
/// Holds one season record that cannot change once built, created through makeInstance because the
/// constructor is private. It stores an integer id and four strings. isFromServer picks camelCase
/// keys, such as seasonStartTime, or snake_case keys, such as season_start_time.
/// </summary>
public class ColosseumSeasonMasterData
{
	private int colosseum_season_id;
	private string season_title;
	/// <summary>
	/// The start and end times are kept as the raw strings from the JSON; this class does not parse
	/// or compare them.
	/// </summary>
	private string season_start_time;
	private string season_end_time;
	private string season_description;

	private ColosseumSeasonMasterData(){}

	public int ColosseumSeasonId{
		get{ return this.colosseum_season_id; }
	}

	public string SeasonTitle{
		get{ return this.season_title; }
	}

	public string SeasonStartTime{
		get{ return this.season_start_time; }
	}

	public string SeasonEndTime{
		get{ return this.season_end_time; }
	}

	public string SeasonDescription{
		get{ return this.season_description; }
	}

	public static ColosseumSeasonMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumSeasonMasterData instance = new ColosseumSeasonMasterData();
		if( isFromServer == true )
		{
			instance.colosseum_season_id = json.GetInt( "colosseumSeasonId" );
			instance.season_title = json.GetString( "seasonTitle" );
			instance.season_start_time = json.GetString( "seasonStartTime" );
			instance.season_end_time = json.GetString( "seasonEndTime" );
			instance.season_description = json.GetString( "seasonDescription" );
		}
		else
		{
			instance.colosseum_season_id = json.GetInt( "colosseum_season_id" );
			instance.season_title = json.GetString( "season_title" );
			instance.season_start_time = json.GetString( "season_start_time" );
			instance.season_end_time = json.GetString( "season_end_time" );
			instance.season_description = json.GetString( "season_description" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
