using System.Collections.Generic;

namespace PAC.GUI
{
    public class MapWindow : PAC.GUI.GuiWindow
    {
        protected MapLocation m_CurrentLocation;
        protected List<MapLocation> m_objects;
        public virtual void SetZoomLevel(int zoomValue) { }
        public virtual void FocusOnLocation(MapLocation loc) { }
        public virtual void FocusOnLocation(string ID) { }
        public virtual void FocusOnCurrentLocation() { }
        public virtual void HideImmediate() { }
    }
}
