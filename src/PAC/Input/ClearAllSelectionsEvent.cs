namespace PAC.Input
{
    /// <summary>
    /// Drops the selected item (and the glow, which a selection turns off).
    /// </summary>
    public class ClearAllSelectionsEvent
    {
    }
}
