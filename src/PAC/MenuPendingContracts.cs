// Placeholders (menu branch only) for contract members that the save and start helpers write (phase2.md):
// delete this file, and the word `partial` it needed, when their branches are merged.
namespace PAC.Save
{
    public partial class SaveSystem
    {
        public void NewGame(string difficulty, bool ironMan) { }
        public void SetGlobalState(string id, string value) { }
    }
}

namespace PAC.Settings
{
    public partial class SettingsManager
    {
        public void Save() { }
    }
}

namespace PAC.Settings.Serializables
{
    public class StringSetting
    {
        public string Value { get; set; }
    }
}
