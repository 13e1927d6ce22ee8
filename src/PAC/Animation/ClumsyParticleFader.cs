using UnityEngine;

namespace PAC.Animation
{
    public class ClumsyParticleFader : UnityEngine.MonoBehaviour
    {
        public void Fade(float from, float to, float duration) { }
    }
}
