namespace PAC.Main
{
    public class InventoryItemStack
    {
        public string FirstItem { get; }
        public string StaticID { get; }
        public string StateID { get; }
        public int Quantity { get; }
    }
}
