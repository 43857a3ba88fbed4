/*
 * Groups dungeon entries under one stage name. Both start as an empty string and an empty array,
 * so a stage with no dungeons can be read safely.
 */
using UnityEngine;

public class CheckEvolutionForWeeklyDungeon
{
	private string stage_name;
	private CheckEvolutionDungeonListItem[] dungeon_items;

	public CheckEvolutionForWeeklyDungeon()
	{
		stage_name = string.Empty;
		dungeon_items = new CheckEvolutionDungeonListItem[0];
	}

	public string StageName {
		get { return stage_name; }
		set { stage_name = value; }
	}

	public CheckEvolutionDungeonListItem[] DungeonItems {
		get { return dungeon_items; }
		set { dungeon_items = value; }
	}

	public void DumpLog()
	{
	}
}
