namespace PAC.Main
{
    /// <summary>
    /// An item carried in the inventory.
    /// </summary>
    public partial class PacInventoryItem : PAC.Main.PacItem
    {
    }
}
