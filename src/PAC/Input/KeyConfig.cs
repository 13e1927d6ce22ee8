/*
 * A lazily created singleton with three maps: action to key, filled by Initialize from the key
 * settings; action to handler, one per action; and blocker to allowed actions. Poll, run each
 * frame, fires a handler when its bound key goes down and no blocker forbids it. Actions without a
 * bound key never fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PAC.GUI;
using PAC.Main;
using PAC.Settings;
using PAC.Settings.Serializables;
using UnityEngine;

namespace PAC.Input
{
    /// <summary>
    /// Binds actions to the keys of the settings ("Keys.&lt;action&gt;") and calls an action's handler when its key
    /// goes down. While any blocker is set, only the actions that every blocker allows get through.
    /// </summary>
    public class KeyConfig
    {
        private static KeyConfig s_instance;
        private readonly Dictionary<string, KeyCode> m_keys = new Dictionary<string, KeyCode>();
        private readonly Dictionary<string, Callback<string, KeyCode>> m_handlers = new Dictionary<string, Callback<string, KeyCode>>();
        private readonly Dictionary<string, List<string>> m_blocks = new Dictionary<string, List<string>>();

        public static KeyConfig Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new KeyConfig();
                }
                return s_instance;
            }
        }

        public void Initialize()
        {
            // Clearing first drops bindings whose settings are gone when Initialize runs again.
            m_keys.Clear();
            foreach (KeySetting key in SettingsManager.Instance.GetSettings<KeySetting>())
            {
                // A setting "Keys.Map" with value "M" binds action "Map" to KeyCode.M; a value
                // that names no KeyCode makes Enum.Parse throw.
                m_keys[key.Name.Substring("Keys.".Length)] = (KeyCode)Enum.Parse(typeof(KeyCode), key.Value);
            }
        }

        public void AddHandler(string action, Callback<string, KeyCode> handler)
        {
            m_handlers[action] = handler;
            GameController.Instance.EnsureRunning();
        }

        public void RemoveHandler(string action)
        {
            m_handlers.Remove(action);
        }

        public void BlockHotkeys(string blockerID, List<string> allowedActions)
        {
            // Reusing a blocker ID replaces its allowed list.
            m_blocks[blockerID] = allowedActions;
        }

        public void ClearBlock(string blockerID)
        {
            m_blocks.Remove(blockerID);
        }

        // Called each frame by the game controller.
        public void Poll()
        {
            // Iterates a copy, so a handler may add or remove handlers during its call without
            // breaking the enumeration.
            foreach (KeyValuePair<string, Callback<string, KeyCode>> handler in m_handlers.ToList())
            {
                KeyCode key;
                if (m_keys.TryGetValue(handler.Key, out key) && UnityEngine.Input.GetKeyDown(key)
                    && m_blocks.Values.All(allowed => allowed.Contains(handler.Key)))
                {
                    handler.Value(handler.Key, key);
                }
            }
        }
    }
}
