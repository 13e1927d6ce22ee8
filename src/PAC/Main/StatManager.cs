using PAC.GameData.Serializables;

namespace PAC.Main
{
    public class StatManager
    {
        private static StatManager s_instance;
        public static StatManager Instance { get { if (s_instance == null) { s_instance = new StatManager(); } return s_instance; } }
        public void LoadStats() { }
        public void Initialize(ChecklistContainer checklists, GameStatContainer stats, TipContainer tips) { }
    }
}
