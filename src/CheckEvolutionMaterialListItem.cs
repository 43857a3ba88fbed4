/*
 * Extends BaseEvolutionMaterialListItem with drop state, a description, a material type, rarity,
 * experience and a nested list of monsters, so materials and monsters can refer to each other in a
 * tree.
 */
using UnityEngine;

public class CheckEvolutionMaterialListItem : BaseEvolutionMaterialListItem
{
	public enum MATERIAL_TYPE
	{
		NONE,
		EVOLUTION,
		ENHANCE,
		SALE,
		SKILL_EVOLUTION,
	}

	private bool is_dropped;
	private string description;
	private MATERIAL_TYPE type;
	private int rare;
	private int exp;
	private CheckEvolutionMonsterList monster_list;

	/// <summary>
	/// The description is not set here, so it stays null until assigned, unlike the empty defaults
	/// of the other fields.
	/// </summary>
	public CheckEvolutionMaterialListItem()
	{
		is_dropped = false;
		type = MATERIAL_TYPE.NONE;
		rare = 0;
		exp = 0;
		monster_list = new CheckEvolutionMonsterList();
	}

	public bool IsDropped {
		get { return is_dropped; }
		set { is_dropped = value; }
	}

	// ドロップ済みかつ数が足りている
	public bool IsFocused {
		// IsNumShortage comes from the base class; this property is recomputed on every read, so
		// it follows later changes to either value.
		get { return is_dropped && !IsNumShortage; }
	}

	public string Description {
		get { return description; }
		set { description = value; }
	}

	public MATERIAL_TYPE Type {
		get { return type; }
		set { type = value; }
	}

	public int Rare {
		get { return rare; }
		set { rare = value; }
	}

	public int Exp {
		get { return exp; }
		set { exp = value; }
	}

	public CheckEvolutionMonsterList MonsterList {
		get { return monster_list; }
		set { monster_list = value; }
	}

	public void DumpLog(int id)
	{
	}
}
