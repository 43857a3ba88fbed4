/*
 * Fills one party card: it writes the one-based party number into the PARTY_NUM label and moves
 * each monster's prefab icon under the card in a row centred on the card. It then shows the friend
 * button only when friendData is set. The party is looked up again from MonsterManager on every
 * access, so partyNum can change between calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パーティ一枚分の札。partyNum のパーティのモンスターのアイコンを横に並べ、
/// 助っ人 (friendData) がいれば最後に助っ人のボタンを置く。
/// </summary>
public class GUIListPartsMonsterParty : GUIListPartLR
{
	private const float ICON_PITCH = 100f;

	public int partyNum = 0;
	public DungeonFellowListItem friendData = null;

	/// <summary>
	/// false ならモンスターのアイコンを並べない (確認の画面で札だけ見せる時)。
	/// </summary>
	public bool monsterIconsEnabled = true;

	private List<GameObject> icons = new List<GameObject>();

	private MonsterParty Party
	{
		get {
			List<MonsterParty> parties = MonsterManager.GetMonsterParty();
			// A negative or too-large partyNum, or a missing party list, gives null, which both
			// UpdateMonsterParty and canStartBattle treat as no party.
			return parties != null && partyNum >= 0 && partyNum < parties.Count ? parties[partyNum] : null;
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		UpdateMonsterParty();
	}

	/// <summary>
	/// パーティのアイコンと番号を出し直す。
	/// </summary>
	public void UpdateMonsterParty()
	{
		icons.Clear();
		Transform num = FindChild(transform, "PARTY_NUM");
		GameStringsFont font = num != null ? num.GetComponent<GameStringsFont>() : null;
		if (font != null) {
			font.text = (partyNum + 1).ToString();
		}
		MonsterParty party = Party;
		if (!monsterIconsEnabled || party == null || party.monsterData == null) {
			return;
		}
		// Centres the row on the card: with 3 monsters x starts at -(2 * 100) / 2 = -100, giving
		// -100, 0 and 100.
		float x = -(party.monsterData.Count - 1) * ICON_PITCH / 2f;
		foreach (MonsterData md in party.monsterData) {
			if (md != null && md.MonsterPrefab != null) {
				md.MonsterPrefab.transform.parent = transform;
				md.MonsterPrefab.transform.localPosition = new Vector3(x, 0f, -1f);
				md.MonsterPrefab.SetActive(true);
				icons.Add(md.MonsterPrefab);
			}
			// Advances even past null slots, so every monster keeps the position of its slot in
			// the party.
			x += ICON_PITCH;
		}
		GameObject friend = GetCurrentFriendButton();
		if (friend != null) {
			friend.SetActive(friendData != null);
		}
	}

	/// <summary>
	/// 助っ人のボタン。
	/// </summary>
	public GameObject GetCurrentFriendButton()
	{
		Transform t = FindChild(transform, "FriendButton");
		return t != null ? t.gameObject : null;
	}

	/// <summary>
	/// モンスターが一体でもいればバトルを始められる。
	/// </summary>
	public bool canStartBattle()
	{
		MonsterParty party = Party;
		return party != null && party.total > 0;
	}

	/// <summary>
	/// Depth-first search over all descendants in child order; returns the first match, or null if
	/// there is none.
	/// </summary>
	private static Transform FindChild(Transform t, string name)
	{
		foreach (Transform child in t) {
			if (child.name == name) {
				return child;
			}
			Transform found = FindChild(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
