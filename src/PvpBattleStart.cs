/// <summary>
/// Holds the data for starting a battle: a floor count, a total monster count, the deck monsters
/// and the floors. All are settable.
/// </summary>
public class PvpBattleStart
{
	private int num_floor;
	private int num_total_monster;
	private PvpBattleDeckMonster[] deck_monsters;
	private PvpBattleFloor[] floors;

	public PvpBattleStart()
	{ 
		// The counts are stored separately from the arrays, so nothing here keeps NumFloor equal
		// to Floors.Length.
		this.num_floor = 0;
		this.num_total_monster = 0;
		// Both arrays start empty rather than null.
		this.deck_monsters = new PvpBattleDeckMonster[0];
		this.floors = new PvpBattleFloor[0];
	}

	public int NumFloor{
		get{ return this.num_floor; }
		set{ this.num_floor = value; }
	}

	public int NumTotalMonster{
		get{ return this.num_total_monster; }
		set{ this.num_total_monster = value; }
	}

	public PvpBattleDeckMonster[] DeckMonsters{
		get{ return this.deck_monsters; }
		set{ this.deck_monsters = value; }
	}

	public PvpBattleFloor[] Floors{
		get{ return this.floors; }
		set{ this.floors = value; }
	}

	public void DumpLog()
	{
	}
}
