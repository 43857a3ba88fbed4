/// <summary>
/// Holds one floor monster's battle values: its id, floor number, hp, attack, defense, first and
/// repeating attack intervals, size, and an AI parameter object. Every field is settable. The
/// integer fields start at 0.
/// </summary>
public class PvpBattleFloorMonster
{
	private int monster_id;
	private int floor_no;
	private int hp;
	private int attack;
	private int defense;
	private int init_attack_interval;
	private int attack_interval;
	private int size;
	private PvpBattleFloorMonsterAI ai;

	public PvpBattleFloorMonster()
	{ 
		this.monster_id = 0;
		this.floor_no = 0;
		this.hp = 0;
		this.attack = 0;
		this.defense = 0;
		this.init_attack_interval = 0;
		this.attack_interval = 0;
		this.size = 0;
		// The AI object is created here, so AI is non-null on a new instance unless a caller later
		// sets it to null.
		this.ai = new PvpBattleFloorMonsterAI();
	}

	public int MonsterId{
		get{ return this.monster_id; }
		set{ this.monster_id = value; }
	}

	public int FloorNo{
		get{ return this.floor_no; }
		set{ this.floor_no = value; }
	}

	public int Hp{
		get{ return this.hp; }
		set{ this.hp = value; }
	}

	public int Attack{
		get{ return this.attack; }
		set{ this.attack = value; }
	}

	public int Defense{
		get{ return this.defense; }
		set{ this.defense = value; }
	}

	public int InitAttackInterval{
		get{ return this.init_attack_interval; }
		set{ this.init_attack_interval = value; }
	}

	public int AttackInterval{
		get{ return this.attack_interval; }
		set{ this.attack_interval = value; }
	}

	public int Size{
		get{ return this.size; }
		set{ this.size = value; }
	}

	public PvpBattleFloorMonsterAI AI{
		get{ return this.ai; }
		set{ this.ai = value; }
	}

	public void DumpLog(int id)
	{
	}
}
