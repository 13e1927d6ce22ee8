/*
 * A window that keeps the base message handlers and exposes animation offset, animation time and
 * display time settings.
 */
using PAC.GUI;
using PAC.GUI.Windows.Events;

public class Compass : NguiWindow
{
    public float AnimateOffset  = 100.0f;
    public float AnimateTime    = 0.75f;
    public float DisplayTime    = 3.0f;

    protected override void AddMessageHandlers()
    {
        base.AddMessageHandlers();
    }

    protected override void RemoveMessageHandlers()
    {
        base.RemoveMessageHandlers();
    }

}
