using PAC.Save;

namespace PAC.Scene.Handlers
{
    public class LoadGameHandler : PAC.Scene.Handlers.SceneTransitionHandler
    {
        public LoadGameHandler(GameSave save) { }
    }
}
