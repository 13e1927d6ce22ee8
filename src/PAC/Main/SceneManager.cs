using PAC.GameData;
using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Knows the loaded scene, and the scenes' states from the data file Scenes (a scene's current state is kept in
    /// the save data like an item's).
    /// </summary>
    public class SceneManager
    {
        private static SceneManager s_instance;
        private SceneContainer m_sceneData;

        public static SceneManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SceneManager();
                }
                return s_instance;
            }
        }

        public SceneInfo CurrentScene
        {
            get { return new SceneInfo(Application.loadedLevelName); }
        }

        public ObjectState GetSceneCurrentState(string sceneID)
        {
            if (m_sceneData == null)
            {
                m_sceneData = GameDataLoader.LoadDataFromResources<SceneContainer>("Scenes");
            }
            SceneData scene = m_sceneData.Scenes.Find(s => s.ID == sceneID);
            return scene != null ? ObjectState.Current(scene.States, sceneID) : null;
        }
    }
}
