using UnityEngine;

namespace PAC.GUI.Objects
{
    public class PacLabel : UnityEngine.MonoBehaviour
    {
        public string Text { get; set; }
    }
}
