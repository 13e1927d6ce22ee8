/*
 * Data container with no members, deserializable through GameDataLoader.
 */
namespace PAC.GameData.Serializables
{
    public class TransitionDefinitionContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
