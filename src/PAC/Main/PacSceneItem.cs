namespace PAC.Main
{
    /// <summary>
    /// An item placed in a scene.
    /// </summary>
    public class PacSceneItem : PAC.Main.PacItem
    {
    }
}
