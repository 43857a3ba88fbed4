/*
 * Lays out the monsters to be sold on this panel; the shared PlaceIcons routine also serves the
 * enhance confirmation panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 売却の確認の台 ("Menu/MonsterSellBasePanel")。売るモンスターのアイコンを 5 体ずつの行に並べる。
/// </summary>
public class GUIMonsterSellBasePanel : GUICollider
{
	public const int ROW_NUM = 5;
	public float iconPitch = 100f;

	public void SetMonsterParts(List<MonsterData> parts)
	{
		PlaceIcons(transform, parts, iconPitch);
	}

	/// <summary>
	/// parts のアイコンを parent の下に 5 体ずつの行に並べる。GUIMonsterConfirmationBasePanel も使う。
	/// </summary>
	internal static void PlaceIcons(Transform parent, List<MonsterData> parts, float iconPitch)
	{
		// Rows are always centred for five icons: a pitch of 100 gives columns from -200 to 200,
		// and the 7th icon (i = 6) lands at x -100, y -100.
		float left = -(ROW_NUM - 1) * iconPitch / 2f;
		for (int i = 0; i < parts.Count; i++) {
			GameObject icon = parts[i] != null ? parts[i].MonsterPrefab : null;
			if (icon == null) {
				// Null entries and monsters without an icon leave their slot empty instead of
				// shifting later icons forward.
				continue;
			}
			icon.transform.parent = parent;
			icon.transform.localPosition = new Vector3(left + (i % ROW_NUM) * iconPitch, -(i / ROW_NUM) * iconPitch, -5f);
			icon.SetActive(true);
		}
	}
}
