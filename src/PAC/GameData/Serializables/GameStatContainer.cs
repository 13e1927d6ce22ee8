/*
 * An empty data container that GameDataLoader can still deserialize.
 */
namespace PAC.GameData.Serializables
{
    public class GameStatContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
