using PAC.GUI;
using System.Collections.Generic;
using UnityEngine;

namespace PAC.Input
{
    public class KeyConfig
    {
        private static KeyConfig s_instance;
        public static KeyConfig Instance { get { if (s_instance == null) { s_instance = new KeyConfig(); } return s_instance; } }
        public void Initialize() { }
        public void AddHandler(string action, Callback<string, KeyCode> handler) { }
        public void RemoveHandler(string action) { }
        public void BlockHotkeys(string blockerID, List<string> allowedActions) { }
        public void ClearBlock(string blockerID) { }
        public void Poll() { }
    }
}
