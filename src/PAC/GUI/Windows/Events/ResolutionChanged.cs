/*
 * An event type with no members; only its type is the signal.
 */
namespace PAC.GUI.Windows.Events
{
    public class ResolutionChanged
    {
    }
}
