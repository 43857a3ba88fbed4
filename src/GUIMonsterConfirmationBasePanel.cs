/*
 * Keeps the enhance-confirmation state in static fields so other screens can read and change the
 * base monster, the chosen materials and the skill after mixing. SetMonsterConfirmation sets the
 * base and resets the post-mix skill to the base's current skill. SetMonsterParts stores the
 * materials twice, as a working list and an untouched original, and lays out their icons through
 * GUIMonsterSellBasePanel.PlaceIcons. GetTotalExpGold then sums the working list against the base
 * monster.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 強化 (合成) やスキル合成の確認の台 ("Menu/MonsterConfirmationBasePanel")。強化するモンスター
/// (EX_monsterBase) と素材 (EX_listMonsterData) を持ち、素材のアイコンを並べ、得られる経験値と
/// かかるゴールドを数える。素材やスキルの選び直しをする画面が EX_* を読み書きする。
/// </summary>
public class GUIMonsterConfirmationBasePanel : GUICollider
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only if it still points here, so a newer panel's
	/// registration survives an older panel's destruction.
	/// </summary>
	public static GUIMonsterConfirmationBasePanel s_Instance;

	public static MonsterData EX_monsterBase;
	/// <summary>
	/// Static, so the values outlive the panel until they are set again.
	/// </summary>
	public static List<MonsterData> EX_listMonsterData = new List<MonsterData>();

	/// <summary>
	/// 最初に渡された素材の並び (選び直しの元)。
	/// </summary>
	public static List<MonsterData> EX_listMonsterData_ORIGINAL = new List<MonsterData>();

	/// <summary>
	/// 合成した後のスキル。
	/// </summary>
	public static int EX_skill_id_after = 0;

	/// <summary>
	/// スキルのランクの並び (低い順のスキル)。
	/// </summary>
	public static int[] EX_listSkillRank = new int[0];

	public float iconPitch = 100f;

	protected override void Awake()
	{
		s_Instance = this;
		base.Awake();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (s_Instance == this) {
			s_Instance = null;
		}
	}

	public void SetMonsterConfirmation(MonsterData monster)
	{
		EX_monsterBase = monster;
		EX_skill_id_after = monster != null ? monster.skillId : 0;
	}

	/// <summary>
	/// 素材を受け取り、5 体ずつの行に並べる。
	/// </summary>
	public void SetMonsterParts(List<MonsterData> parts)
	{
		// Both are new lists, so later edits to parts or to the working list leave the original
		// intact; the MonsterData objects inside are shared.
		EX_listMonsterData = new List<MonsterData>(parts);
		EX_listMonsterData_ORIGINAL = new List<MonsterData>(parts);
		GUIMonsterSellBasePanel.PlaceIcons(transform, parts, iconPitch);
	}

	/// <summary>
	/// 素材から得られる経験値と、かかるゴールドの合計。
	/// </summary>
	public void GetTotalExpGold(out int expSum, out int goldSum)
	{
		expSum = 0;
		goldSum = 0;
		// With no base monster, both sums stay 0.
		if (EX_monsterBase == null) {
			return;
		}
		foreach (MonsterData md in EX_listMonsterData) {
			if (md == null) {
				continue;
			}
			// Exp depends on the base monster's id and on each material's id and level; gold
			// depends only on the material.
			expSum += MonsterManager.GetEnhanceExp_EX(EX_monsterBase.monsterId, md.level, md.monsterId);
			goldSum += MonsterManager.GetEnhancePrice(md.monsterId, md.level);
		}
	}

	/// <summary>
	/// 合成後のスキルが一番上のランクか。
	/// </summary>
	public bool IsSkillMAX()
	{
		// The last entry of the rank list is taken as the top rank; an empty list never counts as
		// max.
		return EX_listSkillRank.Length > 0 && EX_skill_id_after == EX_listSkillRank[EX_listSkillRank.Length - 1];
	}

	/// <summary>
	/// スキル合成のために、元の素材の選択をすべて外す。
	/// </summary>
	public void ClearORIGINALSelectionForSkillMixer()
	{
		foreach (MonsterData md in EX_listMonsterData_ORIGINAL) {
			if (md != null) {
				// Sets numberSelect to -1 on every original material, including any no longer in
				// the working list.
				md.numberSelect = -1;
			}
		}
	}
}
