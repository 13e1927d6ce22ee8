using UnityEngine;

namespace PAC.PostProcess
{
    public class BCG
    {
        public BCG(Camera camera) { }
        public float Brightness { get; set; }
        public void Update() { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
