/*
 * Edits an item's saved ItemInstance, looked up by ID, and posts an event only when the held
 * inventory changes. Adding an item and changing its state create the record if it is missing,
 * while removing and equipping ignore unknown IDs.
 */
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Main;

namespace PAC.Save
{
    /// <summary>
    /// The inventory in the save data: each operation changes the item's ItemInstance and posts the matching event.
    /// </summary>
    public partial class SaveSystem
    {
        public void AddToInventory(string itemID, string staticID, int quantity = 1)
        {
            ItemInstance item = GetOrAddSavedItemData(itemID);
            if (item.InInventory)
            {
                // An item already held keeps its quantity and static ID, and no event is posted.
                return;
            }
            item.StaticID = staticID;
            item.Quantity = quantity;
            item.InInventory = true;
            if (string.IsNullOrEmpty(item.StateID))
            {
                // A new item takes the first state of its static definition, but a state set
                // earlier, even while the item was not held, is kept.
                item.StateID = ItemContainer.Instance.Get(staticID).States[0].ID;
            }
            EventManager.Instance.Post(new InventoryItemAdded(item));
        }

        public void RemoveFromInventory(string itemID)
        {
            ItemInstance item = GetSavedItemData(itemID);
            if (item != null && item.InInventory)
            {
                item.InInventory = false;
                // Removing also unequips, with no InventoryItemUnEquipped event.
                item.Equipped = false;
                EventManager.Instance.Post(new InventoryItemRemoved(item));
            }
        }

        public void ChangeItemState(string itemID, string stateID)
        {
            ItemInstance item = GetOrAddSavedItemData(itemID);
            string oldState = item.StateID;
            item.StateID = stateID;
            // The state is stored even for items not held, but only a held item whose state really
            // changes posts an event.
            if (item.InInventory && oldState != stateID)
            {
                EventManager.Instance.Post(new InventoryItemStateChanged(item, oldState));
            }
        }

        public void Equip(string itemID)
        {
            ItemInstance item = GetSavedItemData(itemID);
            // Only held items can be equipped; UnEquip does not check InInventory.
            if (item != null && item.InInventory && !item.Equipped)
            {
                item.Equipped = true;
                EventManager.Instance.Post(new InventoryItemEquipped(item));
            }
        }

        public void UnEquip(string itemID)
        {
            ItemInstance item = GetSavedItemData(itemID);
            if (item != null && item.Equipped)
            {
                item.Equipped = false;
                EventManager.Instance.Post(new InventoryItemUnEquipped(item));
            }
        }
    }
}
