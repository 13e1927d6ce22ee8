using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Lets the map (the object tagged "Map") be dragged with the mouse only while neither the maximised text box
    /// nor the load/save window lies over it.
    /// </summary>
    public class MapMouseDragSetter
    {
        public bool IsTextBoxMaximized { get; set; }
        public bool InLoadSaveWindow { get; set; }

        public void UpdateDragValue()
        {
            GameObject map = GameObject.FindGameObjectWithTag("Map");
            if (map != null)
            {
                foreach (UIDraggablePanel panel in map.GetComponentsInChildren<UIDraggablePanel>(true))
                {
                    panel.enabled = !IsTextBoxMaximized && !InLoadSaveWindow;
                }
            }
        }
    }
}
