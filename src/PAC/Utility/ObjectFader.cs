using UnityEngine;

namespace PAC.Utility
{
    public class ObjectFader : UnityEngine.MonoBehaviour
    {
        public float Alpha { get; set; }
    }
}
