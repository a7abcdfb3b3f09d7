using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to any clickable game object to off -- it will be used to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database. The list index is also used as the item ID.
		List<InvBaseItem> list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int qualities = 12;
		// The integer Random.Range excludes list.Count, so the index is always valid.
		int itemIndex = Random.Range(0, list.Count);
		InvBaseItem bi = list[itemIndex];
		InvGameItem item = new InvGameItem(itemIndex, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualities);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
