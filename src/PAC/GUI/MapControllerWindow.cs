/*
 * A GuiWindow subtype that adds no members of its own.
 */
namespace PAC.GUI
{
    public class MapControllerWindow : PAC.GUI.GuiWindow
    {
    }
}
