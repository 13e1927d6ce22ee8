/*
 * Inventory change events, each carrying a snapshot of the affected item. The base class copies
 * the item's IDs and quantity when the event is built, and each subclass names the kind of change.
 * The state-change event also carries the old state that is passed to it.
 */
using PAC.GameData.Serializables;

namespace PAC.Main
{
    /// <summary>
    /// An item of the inventory as it was when its change was posted; the subclasses are the inventory's events.
    /// </summary>
    public class InventoryItem
    {
        /// <summary>
        /// Values are copied at construction, so later changes to the ItemInstance do not alter an
        /// event that has already been built.
        /// </summary>
        public InventoryItem(ItemInstance item)
        {
            UniqueID = item.ID;
            StaticID = item.StaticID;
            StateID = item.StateID;
            Quantity = item.Quantity;
        }

        public string UniqueID { get; private set; }
        public string StaticID { get; private set; }
        public string StateID { get; private set; }
        public int Quantity { get; private set; }
    }

    public class InventoryItemAdded : InventoryItem
    {
        public InventoryItemAdded(ItemInstance item) : base(item) { }
    }

    public class InventoryItemRemoved : InventoryItem
    {
        public InventoryItemRemoved(ItemInstance item) : base(item) { }
    }

    public class InventoryItemStateChanged : InventoryItem
    {
        public InventoryItemStateChanged(ItemInstance item, string oldState) : base(item)
        {
            OldState = oldState;
        }

        public string OldState { get; private set; }
    }

    public class InventoryItemEquipped : InventoryItem
    {
        public InventoryItemEquipped(ItemInstance item) : base(item) { }
    }

    public class InventoryItemUnEquipped : InventoryItem
    {
        public InventoryItemUnEquipped(ItemInstance item) : base(item) { }
    }
}
