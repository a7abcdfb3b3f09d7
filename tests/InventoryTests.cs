/*
 * Loads the inventory scene and checks the Hero's equipment: items placed from ids at start, a
 * random item from the first database, slots that pass items to and from a single held item, and
 * the models shown at attachment points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    readonly InvEquipment equipment;

    public InventoryTests()
    {
        // held is static, so it is cleared before the scene starts, or an item picked up in an
        // earlier test would still be in hand.
        UIItemSlot.held = null;
        Scenes.Start("inventory", null);
        Host.Frame();
        equipment = Get<InvEquipment>("Hero");
    }

    static string[] Worn(string point) { return GameObject.Find("Hero/" + point).transform.Cast<Transform>().Select(t => t.name).ToArray(); }

    [Fact]
    public void EquipItemsEquipsTheKnownIdsInTheirRangeAndRemovesItself()
    {
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon), helmet = equipment.GetItem(InvBaseItem.Slot.Head);
        Assert.Equal("Sword", sword.baseItem.name);
        Assert.InRange(sword.itemLevel, 1, 10);
        Assert.Equal("Helmet", helmet.baseItem.name);
        Assert.InRange(helmet.itemLevel, 11, 20);
        // An id that no database knows is logged and skipped, while the known ones are still
        // equipped.
        Assert.Contains("Can't resolve the item ID of 99", Log);
        Assert.Null(Get<EquipItems>("Hero"));
    }

    [Fact]
    public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
    {
        foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Head }) equipment.Replace(slot, null);
        Click("b_Random");
        InvBaseItem[] db = InvDatabase.list[0].items.ToArray();
        InvGameItem item = db.Select(b => equipment.GetItem(b.slot)).Single(i => i != null);
        // The item's id indexes the first database's list, so db[item.id] must be the very base
        // item it was made from.
        Assert.Same(db[item.id], item.baseItem);
    }

    [Fact]
    public void SlotsShowTheirItemAndSwapItWithTheHeldOne()
    {
        Assert.Equal("Sword", Get<UILabel>("Slot_Weapon").text);
        Click("Slot_Weapon");
        Assert.Equal("Sword", UIItemSlot.held.baseItem.name);
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
        // Neither the shield slot nor the unbound slot takes the sword, so it stays held until the
        // storage slot accepts it.
        Click("Slot_Shield");
        Click("Slot_Unbound");
        Assert.Equal("Sword", UIItemSlot.held.baseItem.name);
        Click("Storage/Storage_0");
        Host.Frame();
        Assert.Null(UIItemSlot.held);
        Assert.Equal("Sword", Get<UILabel>("Storage/Storage_0").text);
        Assert.Equal("", Get<UILabel>("Slot_Weapon").text);
        Assert.Equal("", Get<UILabel>("Slot_Unbound").text);
        Click("Storage/Storage_0");
        Click("Slot_Weapon");
        Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
    }

    [Fact]
    public void AttachmentPointsShowTheWornItem()
    {
        Transform child = GameObject.Find("Hero/Point_Weapon/SwordModel(Clone)").transform;
        Assert.Equal(Vector3.zero, child.localPosition);
        equipment.Equip(new InvGameItem(0, InvDatabase.FindByID(0)));
        Host.Frame();
        // Equipping the same id again keeps the existing model instead of building a new one.
        Assert.Same(child, GameObject.Find("Hero/Point_Weapon/SwordModel(Clone)").transform);

        InvBaseItem axe = new InvBaseItem { id = 7, name = "Axe", slot = InvBaseItem.Slot.Weapon, attachment = InvDatabase.FindByID(4).attachment };
        // The axe borrows item 4's attachment, so the weapon point now shows BootsModel in place
        // of the sword's model.
        equipment.Equip(new InvGameItem(7, axe));
        Host.Frame();
        Assert.Equal(new[] { "BootsModel(Clone)" }, Worn("Point_Weapon"));
        equipment.Replace(InvBaseItem.Slot.Weapon, null);
        Host.Frame();
        Assert.Empty(Worn("Point_Weapon"));
    }
}
