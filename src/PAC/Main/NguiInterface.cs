namespace PAC.Main
{
    /// <summary>
    /// The NGUI interface that GameSetup hands to the game controller.
    /// </summary>
    public class NguiInterface
    {
    }
}
