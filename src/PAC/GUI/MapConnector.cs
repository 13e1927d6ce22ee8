using UnityEngine;

namespace PAC.GUI
{
    public class MapConnector : UnityEngine.MonoBehaviour
    {
        public bool Visible { get; }
        protected virtual void UpdateRender() { }
    }
}
