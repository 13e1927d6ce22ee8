namespace PAC.Main
{
    public class PacInventoryItem : PAC.Main.PacItem
    {
        public int Quantity { get; set; }
        public bool Equipped { get; set; }
        public ItemStaticData StaticData { get; }
        public void Setup(string uniqueID) { }
    }
}
