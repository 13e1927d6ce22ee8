namespace PAC.Main
{
    public partial class PacInventoryItem : PAC.Main.PacItem
    {
    }
}
