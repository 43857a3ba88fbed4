/*
 * Lays out the chosen monsters' objects in a centered row under the PartyIcons node and writes
 * their summed hp, attack and cost into the TOTAL_ labels. Both methods look nodes up by name
 * anywhere below root, which must not be null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスター選択画面 (GUIScreenMonsterSelectView) とそのダイアログ版 (GUIScreenMonsterSelectViewDLG) が
/// 共に使う、選ばれたモンスターのアイコンと合計値の表示。
/// </summary>
public static class MonsterSelectViewUtil
{
	private const float ICON_PITCH = 100f;

	public static void ShowIcons(Transform root, List<MonsterData> monsters, List<GameObject> icons)
	{
		// Objects shown last time are hidden and forgotten before the new set is placed.
		foreach (GameObject icon in icons) {
			if (icon != null) {
				icon.SetActive(false);
			}
		}
		icons.Clear();
		Transform parent = Find(root, "PartyIcons");
		if (parent == null || monsters == null) {
			return;
		}
		// Centers the row: with 3 monsters x starts at -100 and then steps to 0 and 100.
		float x = -(monsters.Count - 1) * ICON_PITCH / 2f;
		foreach (MonsterData md in monsters) {
			if (md != null && md.MonsterPrefab != null) {
				GameObject icon = md.MonsterPrefab;
				icon.transform.parent = parent;
				icon.transform.localPosition = new Vector3(x, 0f, -1f);
				icon.SetActive(true);
				icons.Add(icon);
			}
			// Advances even for skipped entries, so a null monster or one without MonsterPrefab
			// leaves a gap in the row.
			x += ICON_PITCH;
		}
	}

	public static void UpdateParams(Transform root, List<MonsterData> monsters)
	{
		int hp = 0;
		int attack = 0;
		int cost = 0;
		if (monsters != null) {
			foreach (MonsterData md in monsters) {
				if (md != null) {
					hp += md.hp;
					attack += md.attack;
					cost += md.cost;
				}
			}
		}
		SetText(root, "TOTAL_HP", hp);
		SetText(root, "TOTAL_ATTACK", attack);
		SetText(root, "TOTAL_COST", cost);
	}

	private static void SetText(Transform root, string name, int value)
	{
		Transform t = Find(root, name);
		GameStringsFont font = t != null ? t.GetComponent<GameStringsFont>() : null;
		if (font != null) {
			font.text = value.ToString();
		}
	}

	private static Transform Find(Transform t, string name)
	{
		if (t.name == name) {
			return t;
		}
		// Depth-first search that returns the first match in child order, checking the node itself
		// before its children.
		foreach (Transform child in t) {
			Transform found = Find(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
