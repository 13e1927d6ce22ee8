namespace PAC.Main
{
    /// <summary>
    /// An item of the interface (a button-like object with states and commands).
    /// </summary>
    public class PacInterfaceItem : PAC.Main.PacItem
    {
    }
}
