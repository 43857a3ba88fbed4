using UnityEngine;

/// <summary>
/// Simple script that just equips the specified items to self on Start.
/// Useful for testing and debugging.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment inv = GetComponent<InvEquipment>();
			// Adds an InvEquipment component when none is present.
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			// The int Random.Range excludes its max, so _LastDoNotUse is never chosen.
			int maxQuality = (int)InvGameItem.Quality._LastDoNotUse;

			for (int b = 0, bmax = itemIDs.Length; b < bmax; ++b)
			{
				int value = itemIDs[b];
				InvBaseItem item = InvDatabase.FindByID(value);

				if (item != null)
				{
					InvGameItem newItem = new InvGameItem(value, item);
					newItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					newItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					inv.Equip(newItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + value);
			}
		}
		// Removes only this component, even when itemIDs is empty.
		Destroy(this);
	}
}
