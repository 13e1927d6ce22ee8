/*
 * An empty data container; GameDataLoader accepts it as an IContainer.
 */
namespace PAC.GameData.Serializables
{
    public class TipContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
