using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Base of the framework's and the game's behaviours: the engine's messages are handed on to the Do* overrides.
    /// </summary>
    public class PacBase : MonoBehaviour
    {
        private void Awake()
        {
            DoAwake();
        }

        private void Start()
        {
            DoStart();
        }

        private void Update()
        {
            DoUpdate();
        }

        private void OnDestroy()
        {
            DoDestroy();
        }

        protected virtual void DoAwake()
        {
        }

        protected virtual void DoStart()
        {
        }

        protected virtual void DoUpdate()
        {
        }

        protected virtual void DoDestroy()
        {
        }
    }
}
