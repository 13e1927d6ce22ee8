using PAC.GUI;
/// <summary>
/// Manages the MapWindow and the LocationButtons on the lower portion of the interface
/// </summary>
public class NguiMapController : MapControllerWindow
{
}
