/*
 * Keeps the achievement list and the unlocked achievement IDs, which are stored as a text file in
 * the persistent data path with one ID per line. LoadStats refills the unlocked list from the
 * file, and Unlock adds an ID and rewrites the whole file. Achievements stays null until
 * Initialize is called.
 */
using System.Collections.Generic;
using System.IO;
using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// The achievements of the checklist data and which of them are unlocked (kept in a small file of unlocked IDs).
    /// </summary>
    public class StatManager
    {
        private static StatManager s_instance;
        private readonly List<string> m_unlocked = new List<string>();

        public static StatManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new StatManager();
                }
                return s_instance;
            }
        }

        public List<AchievementData> Achievements { get; private set; }

        private static string StatsFile
        {
            get { return Path.Combine(Application.persistentDataPath, "achievements.txt"); }
        }

        public void LoadStats()
        {
            // Clearing first makes a repeated load replace the list rather than append to it; a
            // missing file leaves nothing unlocked.
            m_unlocked.Clear();
            if (File.Exists(StatsFile))
            {
                m_unlocked.AddRange(File.ReadAllLines(StatsFile));
            }
        }

        public void Initialize(ChecklistContainer checklists, GameStatContainer stats, TipContainer tips)
        {
            Achievements = checklists.Achievements;
        }

        public bool IsUnlocked(string id)
        {
            return m_unlocked.Contains(id);
        }

        public void Unlock(string id)
        {
            // An ID that is already unlocked is ignored, so it is not added twice and the file is
            // not rewritten.
            if (!IsUnlocked(id))
            {
                m_unlocked.Add(id);
                File.WriteAllLines(StatsFile, m_unlocked);
            }
        }
    }
}
