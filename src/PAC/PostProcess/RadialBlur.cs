using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>Radial blur on the camera, of strength Amount.</summary>
    public class RadialBlur : CameraEffect
    {
        public RadialBlur(Camera camera, float amount) : base(camera, amount, 0f) { }

        public float Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }
    }
}
