using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// A line between two map locations, visible once both have been visited; checked every frame.
    /// </summary>
    public class MapConnector : UnityEngine.MonoBehaviour
    {
        public MapLocation From;
        public MapLocation To;

        public bool Visible { get; private set; }

        private void Update()
        {
            UpdateRender();
        }

        protected virtual void UpdateRender()
        {
            Visible = MapWindow.IsVisited(From.UniqueID) && MapWindow.IsVisited(To.UniqueID);
        }
    }
}
