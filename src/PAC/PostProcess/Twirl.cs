using UnityEngine;

namespace PAC.PostProcess
{
    public class Twirl
    {
        public Twirl(Camera camera, float angle) { }
        public float Angle { get; set; }
        public bool isDone { get; }
        public void Update() { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
