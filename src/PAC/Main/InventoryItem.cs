namespace PAC.Main
{
    public class InventoryItem
    {
        public string UniqueID { get; }
    }
}
