using PAC.GameData.Serializables;

namespace PAC.Main
{
    public class SceneManager
    {
        private static SceneManager s_instance;
        public static SceneManager Instance { get { if (s_instance == null) { s_instance = new SceneManager(); } return s_instance; } }
        public SceneInfo CurrentScene { get; }
        public ObjectState GetSceneCurrentState(string sceneID) { return default; }
    }
}
