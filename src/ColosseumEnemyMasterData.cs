/// <summary>
/// Holds one enemy record that cannot change once built: the constructor is private, so
/// makeInstance is the only way to create it, and the getters only read fields that makeInstance
/// alone writes. isFromServer picks the JSON key style: camelCase keys such as hpMax and attackMax
/// when true, and snake_case keys such as hp_max and attack_max otherwise. Each of the nine fields
/// is read with GetInt.
/// </summary>
public class ColosseumEnemyMasterData
{
	private int monster_id;
	private int ai_id;
	private int hp;
	private int hp_max;
	private int attack;
	private int attack_max;
	private int defence;
	private int defence_max;
	private int size;

	/// <summary>
	/// Private so that callers cannot get a half-filled record; makeInstance assigns every field
	/// before returning it.
	/// </summary>
	private ColosseumEnemyMasterData(){}

	public int MonsterId{
		get{ return this.monster_id; }
	}

	public int AiId{
		get{ return this.ai_id; }
	}

	public int Hp{
		get{ return this.hp; }
	}

	public int HpMax{
		get{ return this.hp_max; }
	}

	public int Attack{
		get{ return this.attack; }
	}

	public int AttackMax{
		get{ return this.attack_max; }
	}

	public int Defence{
		get{ return this.defence; }
	}

	public int DefenceMax{
		get{ return this.defence_max; }
	}

	public int Size{
		get{ return this.size; }
	}

	public static ColosseumEnemyMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumEnemyMasterData instance = new ColosseumEnemyMasterData();

		// The single-word keys hp, attack, defence and size are the same in both branches, so only
		// the multi-word keys depend on this flag.
		if( isFromServer == true )
		{
			instance.monster_id = json.GetInt( "monsterId" );
			instance.ai_id = json.GetInt( "aiId" );
			instance.hp = json.GetInt( "hp" );
			instance.hp_max = json.GetInt( "hpMax" );
			instance.attack = json.GetInt( "attack" );
			instance.attack_max = json.GetInt( "attackMax" );
			instance.defence = json.GetInt( "defence" );
			instance.defence_max = json.GetInt( "defenceMax" );
			instance.size = json.GetInt( "size" );
		}
		else
		{
			instance.monster_id = json.GetInt( "monster_id" );
			instance.ai_id = json.GetInt( "ai_id" );
			instance.hp = json.GetInt( "hp" );
			instance.hp_max = json.GetInt( "hp_max" );
			instance.attack = json.GetInt( "attack" );
			instance.attack_max = json.GetInt( "attack_max" );
			instance.defence = json.GetInt( "defence" );
			instance.defence_max = json.GetInt( "defence_max" );
			instance.size = json.GetInt( "size" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}
}
