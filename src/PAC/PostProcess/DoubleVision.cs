using UnityEngine;

namespace PAC.PostProcess
{
    public class DoubleVision
    {
        public DoubleVision(Camera camera, float displacementModifier) { }
        public float DisplacementModifier { get; set; }
        public bool isDone { get; }
        public void Update() { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
