using PAC.GameData.Serializables;

namespace PAC.Settings.Serializables
{
    public class SettingsContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
