/*
 * Wraps a scene load as a queued action whose completion is signalled by event, not by Execute
 * returning.
 */
using PAC.EventSystem;
using PAC.GUI;
using PAC.Main;
using PAC.Scene.Handlers;

namespace PAC.GameData.Serializables
{
    /// <summary>
    /// An action that loads a scene through the scene handler; it completes when the scene change does.
    /// </summary>
    public class LoadScene : IAction
    {
        private readonly string m_sceneID;
        private readonly UILoadOption m_loadOption;

        public LoadScene(string sceneID, string entryID, UILoadOption loadOption, bool flag1, bool flag2)
        {
            m_sceneID = sceneID;
            m_loadOption = loadOption;
        }

        public void Execute(object context)
        {
            // Subscribing before starting means a scene change that completes within Start is
            // still heard.
            EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);
            new LoadSceneHandler(m_sceneID, true, false, m_loadOption).Start();
        }

        private void OnSceneChangeComplete(SceneChangeCompleteEvent theEvent)
        {
            // Unsubscribing first gives one ActionCompletedEvent per Execute; later scene changes
            // post nothing.
            EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);
            EventManager.Instance.Post(new ActionCompletedEvent());
        }
    }
}
