/*
 * Describes a material monster: its name, how many there are, its rarity, where it can be found
 * (daily dungeon type, stage, dungeon and difficulty), its tribe, and whether that dungeon is
 * enabled. The constructor sets numbers to zero, strings to empty and the flag to false. DumpLog
 * does nothing.
 */
using UnityEngine;

public class CheckEvolutionMaterialMonsterInfo
{
	private string monster_name;
	private int monster_num;
	private int rarity;
	/// <summary>
	/// The daily dungeon type and tribe are kept as numbers, while the tribe also has a separate
	/// text field; nothing here keeps the two in step.
	/// </summary>
	private int daily_dungeon_type;
	private int tribe_type;
	private string stage_name;
	private string dungeon_name;
	/// <summary>
	/// Difficulty is kept as text, not as a number.
	/// </summary>
	private string difficulty;
	private string tribe;
	private bool is_dungeon_enable;

	public CheckEvolutionMaterialMonsterInfo()
	{
		monster_name = string.Empty;
		monster_num = 0;
		rarity = 0;
		daily_dungeon_type = 0;
		tribe_type = 0;
		stage_name = string.Empty;
		dungeon_name = string.Empty;
		difficulty = string.Empty;
		tribe = string.Empty;
		is_dungeon_enable = false;
	}

	public string MonsterName {
		get { return monster_name; }
		set { monster_name = value; }
	}

	public int MonsterNum {
		get { return monster_num; }
		set { monster_num = value; }
	}

	public int Rarity {
		get { return rarity; }
		set { rarity = value; }
	}

	public int DailyDungeonType {
		get { return daily_dungeon_type; }
		set { daily_dungeon_type = value; }
	}

	public int TribeType {
		get { return tribe_type; }
		set { tribe_type = value; }
	}

	public string StageName {
		get { return stage_name; }
		set { stage_name = value; }
	}

	public string DungeonName {
		get { return dungeon_name; }
		set { dungeon_name = value; }
	}

	public string Difficulty {
		get { return difficulty; }
		set { difficulty = value; }
	}

	public string Tribe {
		get { return tribe; }
		set { tribe = value; }
	}

	public bool IsDungeonEnable {
		get { return is_dungeon_enable; }
		set { is_dungeon_enable = value; }
	}

	public void DumpLog()
	{
	}
}
