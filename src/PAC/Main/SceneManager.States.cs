using PAC.GameData;
using PAC.GameData.Serializables;

namespace PAC.Main
{
    /// <summary>
    /// The scenes' states, from the data file Scenes; a scene's current state is kept in the save data like an item's.
    /// </summary>
    public partial class SceneManager
    {
        private SceneContainer m_sceneData;

        public ObjectState GetSceneCurrentState(string sceneID)
        {
            if (m_sceneData == null)
            {
                m_sceneData = GameDataLoader.LoadDataFromResources<SceneContainer>("Scenes") ?? new SceneContainer();
            }
            SceneData scene = m_sceneData.Scenes.Find(s => s.ID == sceneID);
            return scene != null ? ObjectState.Current(scene.States, sceneID) : null;
        }
    }
}
