/// <summary>
/// Holds one deck monster's battle values: its id, hp, attack and magic, an auto skill id, and an
/// action skill id with its level. It is a plain settable container in which every field starts at
/// 0.
/// </summary>
public class PvpBattleDeckMonster
{
	private int monster_id;
	private int hp;
	private int attack;
	private int magic;
	private int auto_skill_id;
	private int action_skill_id;
	private int action_skill_level;

	/// <summary>
	/// Setting all seven fields to 0 gives the same values the fields would have by default, so a
	/// new instance means no monster and no skills.
	/// </summary>
	public PvpBattleDeckMonster()
	{ 
		this.monster_id = 0;
		this.hp = 0;
		this.attack = 0;
		this.magic = 0;
		this.auto_skill_id = 0;
		this.action_skill_id = 0;
		this.action_skill_level = 0;
	}

	public int MonsterId{
		get{ return this.monster_id; }
		set{ this.monster_id = value; }
	}

	public int Hp{
		get{ return this.hp; }
		set{ this.hp = value; }
	}

	public int Attack{
		get{ return this.attack; }
		set{ this.attack = value; }
	}

	public int Magic{
		get{ return this.magic; }
		set{ this.magic = value; }
	}

	public int AutoSkillId{
		get{ return this.auto_skill_id; }
		set{ this.auto_skill_id = value; }
	}

	public int ActionSkillId{
		get{ return this.action_skill_id; }
		set{ this.action_skill_id = value; }
	}

	public int ActionSkillLevel{
		get{ return this.action_skill_level; }
		set{ this.action_skill_level = value; }
	}

	public void DumpLog(int id)
	{
	}
}
