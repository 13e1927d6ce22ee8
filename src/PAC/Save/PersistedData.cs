using System.Collections.Generic;
using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.Save
{
    /// <summary>
    /// The state of one game, written into its save files; play time runs on the game clock.
    /// </summary>
    public class PersistedData
    {
        private float m_playTime;
        private float m_since = Time.time;

        public string Difficulty { get; set; } = string.Empty;
        public string CurrentSceneID { get; set; } = string.Empty;
        public bool IronManMode { get; set; }
        public int NumTurns { get; set; }
        public List<GlobalState> GlobalStates { get; set; } = new List<GlobalState>();
        public List<ItemInstance> Items { get; set; } = new List<ItemInstance>();

        public float TotalPlayTime
        {
            get { return m_playTime + Time.time - m_since; }
            set
            {
                m_playTime = value;
                m_since = Time.time;
            }
        }
    }
}
