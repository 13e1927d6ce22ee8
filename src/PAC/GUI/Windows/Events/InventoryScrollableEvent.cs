/*
 * Event class without fields; posting it carries no payload.
 */
namespace PAC.GUI.Windows.Events
{
    public class InventoryScrollableEvent
    {
    }
}
