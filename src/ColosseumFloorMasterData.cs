/// <summary>
/// Holds one floor record that cannot change once built, created only through makeInstance because
/// the constructor is private. Its six integer fields are read with GetInt. The keys are camelCase,
/// such as monsterNum, when isFromServer is true, and snake_case, such as monster_num, otherwise.
/// </summary>
public class ColosseumFloorMasterData
{
	private int colosseum_floor_id;
	private int colosseum_league_id;
	private int floor;
	private int monster_num;
	private int max_rarity;
	private int max_attribute_kind;

	private ColosseumFloorMasterData(){}

	public int ColosseumFloorId{
		get{ return this.colosseum_floor_id; }
	}
	public int ColosseumLeagueId{
		get{ return this.colosseum_league_id; }
	}

	public int Floor{
		get{ return this.floor; }
	}

	public int MonsterNum{
		get{ return this.monster_num; }
	}

	public int MaxRarity{
		get{ return this.max_rarity; }
	}

	public int MaxAttributeKind{
		get{ return this.max_attribute_kind; }
	}

	public static ColosseumFloorMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ColosseumFloorMasterData instance = new ColosseumFloorMasterData();

		// floor is the only key spelled the same in both branches; every other key changes between
		// camelCase and snake_case.
		if( isFromServer == true )
		{
			instance.colosseum_floor_id = json.GetInt( "colosseumFloorId" );
			instance.colosseum_league_id = json.GetInt( "colosseumLeagueId" );
			instance.floor = json.GetInt( "floor" );
			instance.monster_num = json.GetInt( "monsterNum" );
			instance.max_rarity = json.GetInt( "maxRarity" );
			instance.max_attribute_kind = json.GetInt( "maxAttributeKind" );

		}
		else
		{
			instance.colosseum_floor_id = json.GetInt( "colosseum_floor_id" );
			instance.colosseum_league_id = json.GetInt( "colosseum_league_id" );
			instance.floor = json.GetInt( "floor" );
			instance.monster_num = json.GetInt( "monster_num" );
			instance.max_rarity = json.GetInt( "max_rarity" );
			instance.max_attribute_kind = json.GetInt( "max_attribute_kind" );
		}

		return instance;
	}

	public void DumpLog(int i)
	{
	}

}
