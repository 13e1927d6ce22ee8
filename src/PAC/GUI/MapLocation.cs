using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// A place on the map; its UniqueID is the ID of the scene it stands for.
    /// </summary>
    public class MapLocation : UnityEngine.MonoBehaviour
    {
        public string UniqueID;
    }
}
