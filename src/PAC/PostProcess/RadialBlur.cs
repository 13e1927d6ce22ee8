using UnityEngine;

namespace PAC.PostProcess
{
    public class RadialBlur
    {
        public RadialBlur(Camera camera, float amount) { }
        public float Amount { get; set; }
        public void Update() { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
