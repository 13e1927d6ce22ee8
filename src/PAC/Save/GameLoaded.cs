/*
 * Posted by SaveSystem.Load after the loaded data has replaced the old.
 */
namespace PAC.Save
{
    public class GameLoaded
    {
    }
}
