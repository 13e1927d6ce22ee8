using UnityEngine;

namespace PAC.Utility
{
    public class MeshFader : UnityEngine.MonoBehaviour
    {
        public float Alpha { get; set; }
        public void FadeIn(float duration) { }
        public void FadeOut(float duration) { }
    }
}
