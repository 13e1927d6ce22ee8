namespace PAC.Main
{
    public class PacSceneItem : PAC.Main.PacItem
    {
    }
}
