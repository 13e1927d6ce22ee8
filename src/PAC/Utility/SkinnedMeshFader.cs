using UnityEngine;

namespace PAC.Utility
{
    public class SkinnedMeshFader : UnityEngine.MonoBehaviour
    {
        public float Alpha { get; set; }
        public void FadeIn(float duration) { }
        public void FadeOut(float duration) { }
        public void FadeTo(float alpha, float duration) { }
        public void Fade(float from, float to, float duration) { }
    }
}
