/// <summary>
/// Holds the deck limits and party layout for PvP. It keeps current and past floor limits, a limit
/// on monsters per floor, and a jagged array of monster ids.
/// </summary>
public class PvpDeckInfo
{
	/// <summary>
	/// Fixed upper bounds of 5 floors and 3 members per floor; the settable limits below are stored
	/// without being checked against them.
	/// </summary>
	public const int MAX_FLOOR = 5;
	public const int MAX_MEMBER_IN_FLOOR = 3;

	private int floorLimit;
	private int floorMonsterLimit;
	private int floorLimitForPast;
	private int[][] partyMonsters; // monster unique list

	public PvpDeckInfo(){
		floorLimit = 0;
		floorMonsterLimit = 0;
		floorLimitForPast = 0;
		// An empty outer array, with no inner floor arrays yet.
		partyMonsters  = new int[][] {}; 
	}

	public int FloorLimit{
		get{return floorLimit;}
		set{floorLimit = value;}
	}

	public int FloorMonsterLimit{
		get{return floorMonsterLimit;}
		set{floorMonsterLimit = value;}
	}

	public int FloorLimitForPast{
		get{return floorLimitForPast;}
		set{floorLimitForPast = value;}
	}

	public int[][] PartyMonsters{
		get{return partyMonsters;}
		set{partyMonsters = value;}
	}

	public void DumpLog(){
	}
}
