/*
 * Extends BaseEvolutionMonsterListItem with a material list, starting empty. Together with the
 * monster list held by material items, this lets the two lists nest.
 */
using UnityEngine;

public class CheckEvolutionMonsterListItem : BaseEvolutionMonsterListItem
{
	private CheckEvolutionMaterialList material_list;

	public CheckEvolutionMonsterListItem()
	{
		material_list = new CheckEvolutionMaterialList();
	}

	public CheckEvolutionMaterialList materialList {
		get { return material_list; }
		set { material_list = value; }
	}

	public void DumpLog(int id)
	{
	}
}
