using PAC.GameData.Serializables;

namespace PAC.TransitionSystem
{
    public class TransitionManager
    {
        private static TransitionManager s_instance;
        public static TransitionManager Instance { get { if (s_instance == null) { s_instance = new TransitionManager(); } return s_instance; } }
        public void Initialize(TransitionDefinitionContainer definitions) { }
    }
}
