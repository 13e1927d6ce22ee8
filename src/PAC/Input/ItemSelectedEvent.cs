namespace PAC.Input
{
    /// <summary>
    /// An item became the selected one (ItemManager.SelectedItem).
    /// </summary>
    public class ItemSelectedEvent
    {
    }
}
