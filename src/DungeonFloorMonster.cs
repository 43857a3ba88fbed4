/*
 * Holds one monster placed on a floor, with its combat numbers, drop list and AI, and round-trips
 * them through a "$"-separated text record. LoadDataString pops ten ints, then a string array of
 * drop records, then one nested AI string, in the same order GetDataString pushes them. Each drop
 * is parsed by AssetData and the AI by DungeonFloorMonsterAI, each from its own sub-string.
 * DungeonFloor embeds this whole record as one element of its monster array.
 */
using System;


public class DungeonFloorMonster : LocalBaseData
{
	private int monster_id;
	private int type;
	private int level;
	private int hp;
	private int attack;
	private int defense;
	private int init_attack_interval;
	private int attack_interval;
	private int size;
	/// <summary>
	/// Stored apart from the owning DungeonFloor's floor_no; nothing here keeps the two in step.
	/// </summary>
	private int floor_no;
	private AssetData[] drops;
	private DungeonFloorMonsterAI ai;

	public DungeonFloorMonster()
	{
		monster_id = 0;
		type = 0;
		level = 0;
		hp = 0;
		attack = 0;
		defense = 0;
		init_attack_interval = 0;
		attack_interval = 0;
		size = 0;
		floor_no = 0;
		// Empty drops and a fresh AI let GetDataString read drops.Length and call ai.GetDataString
		// before any load.
		drops = new AssetData[0];
		ai = new DungeonFloorMonsterAI();

		SetSepVal("$");
	}

	//デバッグ用メンバ表示
	public void DumpLog(int id)
	{
	}

	public int MonsterId
	{
		get { return monster_id; }
		set { monster_id = value; }
	}

	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public int Hp
	{
		get { return hp; }
		set { hp = value; }
	}

	public int Attack
	{
		get { return attack; }
		set { attack = value; }
	}

	public int Defense
	{
		get { return defense; }
		set { defense = value; }
	}

	public int InitAttackInterval
	{
		get { return init_attack_interval; }
		set { init_attack_interval = value; }
	}

	public int AttackInterval
	{
		get { return attack_interval; }
		set { attack_interval = value; }
	}

	public int Size
	{
		get { return size; }
		set { size = value; }
	}

	public int FloorNo
	{
		get { return floor_no; }
		set { floor_no = value; }
	}

	public AssetData[] Drops
	{
		get { return drops; }
		set { drops = value; }
	}

	public DungeonFloorMonsterAI AI
	{
		get { return ai; }
		set { ai = value; }
	}

	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);

		//先頭から取り出し位置を指定して取り出し
		monster_id = PopInt();
		type = PopInt();
		level = PopInt();
		hp = PopInt();
		attack = PopInt();
		defense = PopInt();
		init_attack_interval = PopInt();
		attack_interval = PopInt();
		size = PopInt();
		floor_no = PopInt();

		string[] drops_data = PopStringArray();
		drops = new AssetData[drops_data.Length];
		for (int i=0; i<drops_data.Length; ++i)
		{
			drops[i] = new AssetData();
			drops[i].LoadDataString(drops_data[i]);
		}

		// A new AI object replaces the old one instead of being reloaded in place, so a reference
		// taken from AI before the load still holds the old data.
		ai = new DungeonFloorMonsterAI();
		ai.LoadDataString(PopString());

		return true;
	}

	public override string GetDataString()
	{
		//ワーク初期化
		ResetWork();

		PushData(monster_id);
		PushData(type);
		PushData(level);
		PushData(hp);
		PushData(attack);
		PushData(defense);
		PushData(init_attack_interval);
		PushData(attack_interval);
		PushData(size);
		PushData(floor_no);
		//ネスト
		int nNum = drops.Length;
		string[] contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = drops[i].GetDataString();
		}
		PushData(contents);
		//ネスト
		PushData(ai.GetDataString());

		return m_oStrData;
	}
}
