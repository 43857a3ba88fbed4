// Stand-in of the NGUI library's inventory example: items (InvBaseItem, InvGameItem), their database, an equipment holder and the slots that show them.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body }

	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Normal, Fine, Rare, _LastDoNotUse }

	public Quality quality = Quality.Normal;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	internal InvBaseItem baseItem
	{
		get { return mBaseItem; }
	}
}

// a list of item kinds; every database in the scene registers itself
public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get { return mList.ToArray(); }
	}

	void Awake()
	{
		mList.Add(this);
	}

	void OnDestroy()
	{
		mList.Remove(this);
	}

	// the id counts the items of the databases one after another (an item of the first one is its place there)
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase d in mList) {
			if (0 <= id && id < d.items.Count) {
				return d.items[id];
			}
			id -= d.items.Count;
		}
		return null;
	}
}

// what a character wears: one item per slot
public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	// puts item into its own slot and gives back what was there
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) {
			return item;
		}
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = GetItem(slot);
		if (item != null) {
			mItems[slot] = item;
		} else {
			mItems.Remove(slot);
		}
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}

// a bag of numbered places
public class UIItemStorage : MonoBehaviour
{
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return slot < mItems.Count ? mItems[slot] : null;
	}

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (mItems.Count <= slot) {
			mItems.Add(null);
		}
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

// a place that shows one item, read and replaced by the slot kinds that derive from it
public abstract class UIItemSlot : MonoBehaviour
{
	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);
}
