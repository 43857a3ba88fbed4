/// <summary>
/// Holds one battle floor as a floor number and the array of monsters on it.
/// </summary>
public class PvpBattleFloor
{
	private int floor_no;
	private PvpBattleFloorMonster[] monsters;

	public PvpBattleFloor()
	{ 
		this.floor_no = 0;
		// Starts with an empty, non-null array, so callers can read Monsters.Length without a null
		// check.
		this.monsters = new PvpBattleFloorMonster[0];
	}

	public int FloorNo{
		get{ return this.floor_no; }
		set{ this.floor_no = value; }
	}

	public PvpBattleFloorMonster[] Monsters{
		get{ return this.monsters; }
		set{ this.monsters = value; }
	}

	public void DumpLog(int id)
	{
	}
}
