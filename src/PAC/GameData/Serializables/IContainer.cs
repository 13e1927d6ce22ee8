/*
 * Marker interface; GameDataLoader deserializes only types that implement it.
 */
namespace PAC.GameData.Serializables
{
    public interface IContainer
    {
    }
}
