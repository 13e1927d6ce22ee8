/*
 * Keeps the visited flags behind the map and tracks which location is current. Each completed
 * scene change, and the window's start, writes a save-data global state for the scene's name,
 * which IsVisited, and through it MapConnector, reads back. The current location is the child
 * MapLocation whose UniqueID equals that name. The zoom and focus methods do nothing here.
 */
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.Main;
using PAC.Save;

namespace PAC.GUI
{
    /// <summary>
    /// The map of the locations under it: marks the current scene's location visited, and is shown and hidden
    /// by the "ToggleMap" message, zoomed by "ZoomMap" (+1 in, -1 out) and hidden at once on a scene change.
    /// </summary>
    public class MapWindow : PAC.GUI.GuiWindow
    {
        protected MapLocation m_CurrentLocation;
        protected List<MapLocation> m_objects = new List<MapLocation>();

        // Visited locations are global states of the save data.
        public static bool IsVisited(string locationID)
        {
            // The key prefix must match the one written in OnSceneChanged; for location "Cave" the
            // key is "Map.Visited.Cave".
            return SaveSystem.Instance.GetGlobalState("Map.Visited." + locationID).Value == "true";
        }

        protected override void DoStart()
        {
            // The true argument includes inactive children; the list must be filled before
            // OnSceneChanged searches it.
            m_objects.AddRange(GetComponentsInChildren<MapLocation>(true));
            base.DoStart();
            // Marks the starting scene visited, which no scene change event would do; the event
            // argument is not read.
            OnSceneChanged(null);
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler("ToggleMap", OnToggleMap);
            GuiManager.Instance.AddHandler<int>("ZoomMap", SetZoomLevel);
            EventManager.Instance.Subscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
            EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnSceneChanged);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            GuiManager.Instance.RemoveHandler("ToggleMap", OnToggleMap);
            GuiManager.Instance.RemoveHandler<int>("ZoomMap", SetZoomLevel);
            EventManager.Instance.Unsubscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
            EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnSceneChanged);
        }

        public virtual void SetZoomLevel(int zoomValue) { }
        public virtual void FocusOnLocation(MapLocation loc) { }
        public virtual void FocusOnLocation(string ID) { }
        public virtual void FocusOnCurrentLocation() { }

        public virtual void HideImmediate()
        {
            m_state = WindowState.Closed;
        }

        private void OnToggleMap()
        {
            // Any state other than Open shows the map.
            if (m_state == WindowState.Open)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void OnSceneChangeStarted(SceneChangeStartedEvent e)
        {
            if (m_state == WindowState.Open)
            {
                HideImmediate();
            }
        }

        private void OnSceneChanged(SceneChangeCompleteEvent e)
        {
            string scene = SceneManager.Instance.CurrentScene.Name;
            SaveSystem.Instance.SetGlobalState("Map.Visited." + scene, "true");
            // Null when no location under the map has the scene's name as its UniqueID.
            m_CurrentLocation = m_objects.Find(l => l.UniqueID == scene);
        }
    }
}
