/*
 * An empty event marking that a scene change has completed.
 */
namespace PAC.Main
{
    public class SceneChangeCompleteEvent
    {
    }
}
