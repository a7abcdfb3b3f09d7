using UnityEngine;

/// <summary>
/// Slot that enables equipment and inventory stuff.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Storage contains all the player's inventory items.
	/// </summary>

	override protected InvGameItem observedItem
	{
		// With no storage assigned, the slot shows as empty.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	/// <summary>
	/// Replacing an inventory slot just sets it to the specified value.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the item is handed back unchanged, so nothing is swapped.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
