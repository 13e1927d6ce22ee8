/*
 * Holds one game's state for saving. TotalPlayTime is a stored base plus the game-clock seconds
 * since it was last set, so play time keeps counting with no per-frame updates.
 */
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
        /// <summary>
        /// The clock starts at construction: created at Time.time 10 and read at 25, play time is
        /// 15.
        /// </summary>
        private float m_since = Time.time;

        public PersistedData()
        {
            Difficulty = string.Empty;
            CurrentSceneID = string.Empty;
            GlobalStates = new List<GlobalState>();
            Items = new List<ItemInstance>();
        }

        public string Difficulty { get; set; }
        public string CurrentSceneID { get; set; }
        public bool IronManMode { get; set; }
        public int NumTurns { get; set; }
        public List<GlobalState> GlobalStates { get; set; }
        public List<ItemInstance> Items { get; set; }

        public float TotalPlayTime
        {
            get { return m_playTime + Time.time - m_since; }
            set
            {
                // Deserializing a save runs this setter, so a loaded game counts on from the saved
                // total, starting at load time.
                m_playTime = value;
                m_since = Time.time;
            }
        }
    }
}
