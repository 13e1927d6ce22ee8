using PAC.PostProcess;
using UnityEngine;

namespace PAC.Animation
{
    public class Zoom : PAC.PostProcess.IEffect
    {
        public Zoom(Camera camera, Vector3 targetPosition, float duration, float targetOrthoSize) { }
        public bool isDone { get; }
        public Vector3 StartPosition { get; set; }
        public float StartOrthoSize { get; set; }
        public void Update() { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
