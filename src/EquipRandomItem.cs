/*
 * On click, equips a randomly chosen item from the first database with a random quality and a
 * level in the item's range; integer Random.Range excludes its upper bound, so _LastDoNotUse is
 * never picked.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		List<InvBaseItem> list = InvDatabase.list[0].items;
		if (list.Count == 0) return;
		int q = (int)InvGameItem.Quality._LastDoNotUse;
		int i = Random.Range(0, list.Count);
		InvBaseItem bi = list[i];
		InvGameItem item = new InvGameItem(i, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, q);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
