using PAC.Settings.Serializables;

namespace PAC.Settings
{
    public class SettingsManager
    {
        private static SettingsManager s_instance;
        public static SettingsManager Instance { get { if (s_instance == null) { s_instance = new SettingsManager(); } return s_instance; } }
        public void Initialize(SettingsContainer settings) { }
        public T GetSetting<T>(string settingName) { return default; }
    }
}
