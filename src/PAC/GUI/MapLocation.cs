using UnityEngine;

namespace PAC.GUI
{
    public class MapLocation : UnityEngine.MonoBehaviour
    {
        public string UniqueID { get; }
    }
}
