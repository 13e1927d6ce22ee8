using PAC.Save;

namespace PAC.Scene.Handlers
{
    /// <summary>
    /// Loads a save's data (GameLoaded follows) and then the save's scene.
    /// </summary>
    public class LoadGameHandler : SceneTransitionHandler
    {
        private readonly GameSave m_save;

        public LoadGameHandler(GameSave save)
        {
            m_save = save;
        }

        public override void Start()
        {
            SaveSystem.Instance.Load(m_save);
            m_sceneID = SaveSystem.Instance.Data.CurrentSceneID;
            base.Start();
        }
    }
}
