/// <summary>
/// Holds one league's settings: an id, a name and a description, a maximum floor, a maximum rarity,
/// and a minimum and maximum league point. All are settable and can be built empty or from seven
/// values.
/// </summary>
public class PvpLeagueMasterData
{
	private int leagueId;
	private string leagueName;
	private string leagueDescription;
	
	private int floorMax;
	private int rareMax;
	private int leaguePointMax;
	private int leaguePointMin;

	/// <summary>
	/// Does not assign leagueDescription, so LeagueDescription returns null on an instance made
	/// this way, while LeagueName is string.Empty.
	/// </summary>
	public PvpLeagueMasterData(){
		leagueId = 0;
		leagueName = string.Empty;
		floorMax = 0;
		rareMax = 0;
		leaguePointMax = 0;
		leaguePointMin = 0;
	}

	/// <summary>
	/// The point parameters come minimum first, then maximum. For example, passing 100 and 500
	/// gives LeaguePointMin 100 and LeaguePointMax 500.
	/// </summary>
	public PvpLeagueMasterData(int _id, string _name, string _desc, int _maxF, int _maxR, int _minBP, int _maxBP){
		leagueId = _id;
		leagueName = _name;
		leagueDescription = _desc;
		floorMax = _maxF;
		rareMax = _maxR;
		leaguePointMax = _maxBP;
		leaguePointMin = _minBP;
	}

	public int LeagueId{
		get{ return this.leagueId; }
		set{ this.leagueId = value; }
	}
	public string LeagueName{
		get{ return this.leagueName; }
		set{ this.leagueName = value; }
	}
	public string LeagueDescription{
		get{ return this.leagueDescription; }
		set{ this.leagueDescription = value; }
	}
	public int FloorMax{
		get{ return this.floorMax; }
		set{ this.floorMax = value; }
	}
	public int RareMax{
		get{ return this.rareMax; }
		set{ this.rareMax = value; }
	}
	public int LeaguePointMax{
		get{ return this.leaguePointMax; }
		set{ this.leaguePointMax = value; }
	}
	public int LeaguePointMin{
		get{ return this.leaguePointMin; }
		set{ this.leaguePointMin = value; }
	}

	public void DumpLog(int id)
	{
	}
}
