/// <summary>
/// Holds the AI settings for one floor monster. These are a minimum and maximum hp range, a rate,
/// and ten numbered parameters, all plain settable integers that start at 0. The class attaches no
/// meaning to any parameter.
/// </summary>
public class PvpBattleFloorMonsterAI
{
	/// <summary>
	/// min_hp_range and max_hp_range are stored independently; nothing here keeps the minimum below
	/// the maximum.
	/// </summary>
	private int min_hp_range;
	private int max_hp_range;
	private int rate;
	private int param_1;
	private int param_2;
	private int param_3;
	private int param_4;
	private int param_5;
	private int param_6;
	private int param_7;
	private int param_8;
	private int param_9;
	private int param_10;

	/// <summary>
	/// Every one of the thirteen fields is set to 0, so an unconfigured AI has an empty hp range
	/// and a rate of 0.
	/// </summary>
	public PvpBattleFloorMonsterAI()
	{ 
		this.min_hp_range = 0;
		this.max_hp_range = 0;
		this.rate = 0;
		this.param_1 = 0;
		this.param_2 = 0;
		this.param_3 = 0;
		this.param_4 = 0;
		this.param_5 = 0;
		this.param_6 = 0;
		this.param_7 = 0;
		this.param_8 = 0;
		this.param_9 = 0;
		this.param_10 = 0;
	}

	public int MinHpRange{
		get{ return this.min_hp_range; }
		set{ this.min_hp_range = value; }
	}
	public int MaxHpRange{
		get{ return this.max_hp_range; }
		set{ this.max_hp_range = value; }
	}
	public int Rate{
		get{ return this.rate; }
		set{ this.rate = value; }
	}
	public int Param1{
		get{ return this.param_1; }
		set{ this.param_1 = value; }
	}
	public int Param2{
		get{ return this.param_2; }
		set{ this.param_2 = value; }
	}
	public int Param3{
		get{ return this.param_3; }
		set{ this.param_3 = value; }
	}
	public int Param4{
		get{ return this.param_4; }
		set{ this.param_4 = value; }
	}
	public int Param5{
		get{ return this.param_5; }
		set{ this.param_5 = value; }
	}
	public int Param6{
		get{ return this.param_6; }
		set{ this.param_6 = value; }
	}
	public int Param7{
		get{ return this.param_7; }
		set{ this.param_7 = value; }
	}
	public int Param8{
		get{ return this.param_8; }
		set{ this.param_8 = value; }
	}
	public int Param9{
		get{ return this.param_9; }
		set{ this.param_9 = value; }
	}
	public int Param10{
		get{ return this.param_10; }
		set{ this.param_10 = value; }
	}

	public void DumpLog()
	{
	}

	//敵AI変換
	public DungeonFloorMonsterAI CreateDungeonFloorMonsterAI()
	{
		DungeonFloorMonsterAI aiV2Params = new DungeonFloorMonsterAI();
		return aiV2Params;
	}
}
