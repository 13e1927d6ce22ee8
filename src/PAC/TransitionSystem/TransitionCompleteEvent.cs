/*
 * Declares an empty class with no fields or methods, so an instance carries no data.
 */
namespace PAC.TransitionSystem
{
    public class TransitionCompleteEvent
    {
    }
}
