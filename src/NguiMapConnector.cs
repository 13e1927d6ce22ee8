/*
 * Enables every widget in Objects exactly while the connector is Visible, rechecking on each
 * render update after the base class runs.
 */
using PAC.GUI;
using PAC.GUI.Windows.Events;
using System.Collections.Generic;

/// <summary>
/// class for the elements that draw map lines between maps
/// </summary>
class NguiMapConnector : MapConnector
{
    public List<UIWidget> Objects = new List<UIWidget>();

    protected override void UpdateRender()
    {
        base.UpdateRender();
        
        if (Visible == true)
        {
            foreach (UIWidget obj in Objects)
            {
                obj.enabled = true;
            }
        }
        else
        {
            foreach (UIWidget obj in Objects)
            {
                obj.enabled = false;
            }
        }
    }

}
