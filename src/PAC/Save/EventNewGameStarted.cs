/*
 * An event type with no data; its type alone is the message.
 */
namespace PAC.Save
{
    public class EventNewGameStarted
    {
    }
}
