using System.Collections.Generic;

namespace PAC.Save
{
    public class SaveManager
    {
        private static SaveManager s_instance;
        public static SaveManager Instance { get { if (s_instance == null) { s_instance = new SaveManager(); } return s_instance; } }
        public string SavePath { get; }
        public GameSave GetSaveFile(string saveID) { return default; }
        public List<GameSave> GetSaveFiles(bool includeQuicksave) { return default; }
    }
}
