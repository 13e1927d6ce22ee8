using System.Collections.Generic;
using System.Linq;
using PAC.EventSystem;
using PAC.Settings.Serializables;

namespace PAC.Settings
{
    /// <summary>
    /// The named settings of the settings data.
    /// </summary>
    public class SettingsManager
    {
        private static SettingsManager s_instance;
        private readonly Dictionary<string, Setting> m_settings = new Dictionary<string, Setting>();

        public static SettingsManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SettingsManager();
                }
                return s_instance;
            }
        }

        public void Initialize(SettingsContainer settings)
        {
            foreach (Setting setting in settings.Settings)
            {
                m_settings[setting.Name] = setting;
            }
        }

        // The setting of that name and kind, or null.
        public T GetSetting<T>(string settingName) where T : Setting
        {
            Setting setting;
            return m_settings.TryGetValue(settingName, out setting) ? setting as T : null;
        }

        public IEnumerable<T> GetSettings<T>() where T : Setting
        {
            return m_settings.Values.OfType<T>();
        }

        // Tells the objects that follow a setting to read it again.
        public void Save()
        {
            EventManager.Instance.Post(new SettingsSavedEvent());
        }
    }
}
