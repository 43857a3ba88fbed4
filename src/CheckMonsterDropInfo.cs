/*
 * Records where a monster drops: daily dungeon type, stage name, dungeon name and tribe type, each
 * starting at zero or empty. These are the same location fields that
 * CheckEvolutionMaterialMonsterInfo carries.
 */
using UnityEngine;

public class CheckMonsterDropInfo
{
	private int daily_dungeon_type;
	private string stage_name;
	private string dungeon_name;
	private int tribe_type;

	public CheckMonsterDropInfo()
	{
		daily_dungeon_type = 0;
		stage_name = string.Empty;
		dungeon_name = string.Empty;
		tribe_type = 0;
	}

	public int DailyDungeonType {
		get { return daily_dungeon_type; }
		set { daily_dungeon_type = value; }
	}

	public string StageName {
		get { return stage_name; }
		set { stage_name = value; }
	}

	public string DungeonName {
		get { return dungeon_name; }
		set { dungeon_name = value; }
	}

	public int TribeType {
		get { return tribe_type; }
		set { tribe_type = value; }
	}

	public void DumpLog()
	{
	}
}
