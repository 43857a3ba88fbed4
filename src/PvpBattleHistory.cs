/// <summary>
/// Records one past battle: the opponent's id and name, a date string, a type, a result, point
/// values, a floor, the party monster ids and a jagged array of monsters. All fields are settable,
/// and each starts at 0, an empty string or an empty array.
/// </summary>
public class PvpBattleHistory
{
	private int userId;
	private string userName;
	/// <summary>
	/// The date is kept as a string exactly as given, with no parsing.
	/// </summary>
	private string battleDate;
	private int battleType;
	private int battleResult;
	private int battlePoint;
	private int battleResultPoint;
	private int battleFloor;
	/// <summary>
	/// A flat list of monster ids, unlike battleMonsters, which holds one inner array per entry.
	/// </summary>
	private int[] partyMonsters;
	private int[][] battleMonsters;

	public PvpBattleHistory(){
		userId = 0;
		// string.Empty rather than null, so the name and the date can be displayed or compared
		// without null checks.
		userName = string.Empty;
		battleDate = string.Empty;
		battleType = 0;
		battleResult = 0;
		battlePoint = 0;
		battleResultPoint = 0;
		battleFloor = 0;
		partyMonsters = new int[0];
		// An empty outer array with no inner arrays; any inner arrays come from whoever later sets
		// BattleMonsters.
		battleMonsters = new int[0][];
	}

	public int UserId{
		get{return userId;}
		set{userId = value;}
	}

	public string UserName{
		get{return userName;}
		set{userName = value;}
	}

	public string BattleDate{
		get{return battleDate;}
		set{battleDate = value;}
	}

	public int BattleType{
		get{return battleType;}
		set{battleType = value;}
	}

	public int BattleResult{
		get{return battleResult;}
		set{battleResult = value;}
	}

	public int BattlePoint{
		get{return battlePoint;}
		set{battlePoint = value;}
	}

	public int BattleResultPoint{
		get{return battleResultPoint;}
		set{battleResultPoint = value;}
	}

	public int BattleFloor{
		get{return battleFloor;}
		set{battleFloor = value;}
	}

	public int[] PartyMonsters{
		get{return partyMonsters;}
		set{partyMonsters = value;}
	}

	public int[][] BattleMonsters{
		get{return battleMonsters;}
		set{battleMonsters = value;}
	}

	public void DumpLog(int id){
	}
}
