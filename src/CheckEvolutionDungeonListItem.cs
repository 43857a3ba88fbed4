/*
 * Holds one dungeon entry: its id, name, level text, material items and monster list. The
 * constructor sets zero, empty strings, an empty array and a new empty list, so readers get
 * non-null values until the setters replace them. DumpLog does nothing.
 */
using UnityEngine;

/**
  * 進化素材が手に入るダンジョンの情報
  */
public class CheckEvolutionDungeonListItem
{
	private int dungeon_id;
	private string dungeon_name;
	private string level;
	private CheckEvolutionMaterialListItem[] material_items;
	private CheckEvolutionMonsterList monster_list;

	public CheckEvolutionDungeonListItem()
	{
		dungeon_id = 0;
		dungeon_name = string.Empty;
		level = string.Empty;
		material_items = new CheckEvolutionMaterialListItem[0];
		monster_list = new CheckEvolutionMonsterList();
	}

	public int DungeonId {
		get { return dungeon_id; }
		set { dungeon_id = value; }
	}

	public string DungeonName {
		get { return dungeon_name; }
		set { dungeon_name = value; }
	}

	public string Level {
		get { return level; }
		set { level = value; }
	}

	public CheckEvolutionMaterialListItem[] MaterialItems {
		get { return material_items; }
		set { material_items = value; }
	}

	public CheckEvolutionMonsterList MonsterList {
		get { return monster_list; }
		set { monster_list = value; }
	}

	public void DumpLog(int id)
	{
	}
}
