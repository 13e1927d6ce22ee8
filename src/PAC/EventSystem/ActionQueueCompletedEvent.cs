/*
 * A data-free event type, delivered by its type through EventManager.
 */
namespace PAC.EventSystem
{
    public class ActionQueueCompletedEvent
    {
    }
}
