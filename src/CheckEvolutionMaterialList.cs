/*
 * Wraps an array of material items, starting as an empty array; DumpLog has no effect.
 */
using UnityEngine;

public class CheckEvolutionMaterialList
{
	private CheckEvolutionMaterialListItem[] materials;

	public CheckEvolutionMaterialList()
	{
		materials = new CheckEvolutionMaterialListItem[0];
	}

	public CheckEvolutionMaterialListItem[] Materials {
		get { return materials; }
		set { materials = value; }
	}

	public void DumpLog(int id)
	{
	}
}
