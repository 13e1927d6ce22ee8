/*
 * Data-less event that OptionsDialog posts each time it is hidden.
 */
namespace PAC.GUI.Windows.Events
{
    public class OptionsWindowClosing
    {
    }
}
