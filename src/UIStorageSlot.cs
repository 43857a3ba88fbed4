using UnityEngine;

/// <summary>
/// This slot belongs to the passed storage's public data field.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index passed to the storage's GetItem and Replace.
	/// </summary>
	public int slot;

	protected override InvGameItem observedItem
	{
		// With no storage assigned, the slot is empty and Replace returns the item unchanged.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
