using System.Collections;
using PAC.EventSystem;
using PAC.Main;
using PAC.TransitionSystem;
using UnityEngine;

namespace PAC.Scene.Handlers
{
    /// <summary>
    /// Loads a scene: SceneChangeStartedEvent and TransitionReadyEvent before the old scene goes,
    /// SceneChangeCompleteEvent and TransitionCompleteEvent in the first frame of the new one.
    /// </summary>
    public class SceneTransitionHandler
    {
        protected string m_sceneID;

        public virtual void Start()
        {
            GameController.Instance.StartCoroutine(Transition());
        }

        private IEnumerator Transition()
        {
            EventManager.Instance.PostImmediately(new SceneChangeStartedEvent());
            EventManager.Instance.PostImmediately(new TransitionReadyEvent());
            Application.LoadLevel(m_sceneID);
            yield return null;
            EventManager.Instance.PostImmediately(new SceneChangeCompleteEvent());
            EventManager.Instance.PostImmediately(new TransitionCompleteEvent());
        }
    }
}
