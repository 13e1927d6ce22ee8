namespace PAC.Main
{
    public class PacInterfaceItem : PAC.Main.PacItem
    {
    }
}
