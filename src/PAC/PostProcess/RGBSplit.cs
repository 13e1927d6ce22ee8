using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>Splits the colour channels by amount along angle.</summary>
    public class RGBSplit : CameraEffect
    {
        public RGBSplit(Camera camera, float amount, float angle) : base(camera, amount, angle) { }
    }
}
