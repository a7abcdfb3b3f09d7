// Stand-in for NGUI's inventory example classes (not the kit's code): items, databases,
// equipment, storage and the slots that show them.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Head, Body, Hands, Feet }

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>Shown at the attachment points of the slot while the item is worn.</summary>
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Ruined, Cracked, Worn, Plain, Sound, Fine, Keen, Masterwork, Rare, Heroic, Mythic, Unique }

	public int id;
	public InvBaseItem baseItem;
	public int itemLevel = 1;
	public Quality quality = Quality.Plain;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase> ();
	public List<InvBaseItem> items = new List<InvBaseItem> ();

	void OnEnable () { list.Add (this); }
	void OnDisable () { list.Remove (this); }

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem> ();

	public InvGameItem Equip (InvGameItem item)
	{
		return Replace (item.baseItem.slot, item);
	}

	/// <summary>Puts the item in the slot and returns the one it replaces; an item of another slot is handed back.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
		InvGameItem prev = GetItem (slot);
		mItems[slot] = item;
		foreach (InvAttachmentPoint ap in GetComponentsInChildren<InvAttachmentPoint> ())
			if (ap.slot == slot) ap.Attach (item != null ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue (slot, out item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	InvGameItem[] mItems;

	public InvGameItem GetItem (int slot)
	{
		return mItems != null && slot >= 0 && slot < mItems.Length ? mItems[slot] : null;
	}

	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		if (mItems == null) mItems = new InvGameItem[maxItemCount];
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A tap swaps the item held on the cursor with the slot's; the label shows the slot's item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem held;
	public UILabel label;

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		held = Replace (held);
	}

	void Update ()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.baseItem.name : "";
	}
}
