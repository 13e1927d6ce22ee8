using System.Collections.Generic;
using System.Linq;
using PAC.EventSystem;
using PAC.Settings.Serializables;
using PAC.Sound;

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

        // The sounds of each tag take the Options.*Volume setting of that tag, as at start; then the objects
        // that follow a setting are told to read it again.
        public void Save()
        {
            foreach (string tag in new string[] { "sfx", "music", "cinematic" })
            {
                FloatSetting volume = GetSetting<FloatSetting>("Options." + char.ToUpper(tag[0]) + tag.Substring(1) + "Volume");
                foreach (ISoundClip sound in SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.ByTag, tag))
                {
                    sound.VolumeModifier = volume.Value;
                }
            }
            EventManager.Instance.Post(new SettingsSavedEvent());
        }
    }
}
