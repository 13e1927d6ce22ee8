/*
 * Moves to a scene by its ID; of the constructor's arguments, only the ID is used.
 */
using PAC.GUI;

namespace PAC.Scene.Handlers
{
    public class LoadSceneHandler : SceneTransitionHandler
    {
        public LoadSceneHandler(string sceneID, bool flag1, bool flag2 = false, UILoadOption loadOption = UILoadOption.Restart, object arg5 = null, object arg6 = null)
        {
            m_sceneID = sceneID;
        }
    }
}
