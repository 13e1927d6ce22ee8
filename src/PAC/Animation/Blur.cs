using UnityEngine;

namespace PAC.Animation
{
    /// <summary>A plain blur on the camera while active.</summary>
    public class Blur : PAC.PostProcess.CameraEffect
    {
        public Blur(Camera camera) : base(camera, 0f, 0f) { }
    }
}
