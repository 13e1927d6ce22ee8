/*
 * An empty event marking that a scene change has started.
 */
namespace PAC.Main
{
    public class SceneChangeStartedEvent
    {
    }
}
