using System.Collections.Generic;

namespace PAC.Main
{
    /// <summary>
    /// The inventory's items of one static ID and state, shown as one entry under the state's name.
    /// </summary>
    public class InventoryItemStack
    {
        public readonly List<InventoryItem> Items = new List<InventoryItem>();

        public InventoryItemStack(string staticID, string stateID, string name)
        {
            StaticID = staticID;
            StateID = stateID;
            Name = name;
        }

        public string StaticID { get; private set; }
        public string StateID { get; private set; }
        public string Name { get; private set; }

        public string FirstItem
        {
            get { return Items[0].UniqueID; }
        }

        public int Quantity
        {
            get
            {
                int quantity = 0;
                Items.ForEach(i => quantity += i.Quantity);
                return quantity;
            }
        }
    }
}
