using PAC.GameData.Serializables;

namespace PAC.Sound.Serializables
{
    public class SoundContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
