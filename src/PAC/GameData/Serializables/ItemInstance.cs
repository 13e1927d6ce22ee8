/*
 * ObjectState.Current matches StateID against the state IDs to pick an owner's current state, else
 * falls back to the first.
 */
namespace PAC.GameData.Serializables
{
    /// <summary>
    /// The saved state of one item.
    /// </summary>
    public class ItemInstance
    {
        public string ID { get; set; }
        public string StaticID { get; set; }
        public string StateID { get; set; }
        public int Quantity { get; set; }
        public int UseCount { get; set; }
        public bool InInventory { get; set; }
        public bool Equipped { get; set; }
    }
}
