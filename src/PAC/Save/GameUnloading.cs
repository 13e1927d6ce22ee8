/*
 * Posted by SaveSystem.Load while the old game's data is still current.
 */
namespace PAC.Save
{
    public class GameUnloading
    {
    }
}
