using UnityEngine;

namespace PAC.Animation
{
    public class Blur
    {
        public Blur(Camera camera) { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
