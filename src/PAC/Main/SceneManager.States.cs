using PAC.GameData.Serializables;

namespace PAC.Main
{
    // Skeleton placeholder: the commands helper's partial part replaces this file.
    public partial class SceneManager
    {
        public ObjectState GetSceneCurrentState(string sceneID) { return default; }
    }
}
