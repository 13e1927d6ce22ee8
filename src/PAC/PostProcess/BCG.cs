using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>Brightness (and contrast/gamma) on the camera; Brightness is the effect's Amount.</summary>
    public class BCG : CameraEffect
    {
        public BCG(Camera camera) : base(camera, 0f, 0f) { }

        public float Brightness
        {
            get { return m_amount; }
            set { m_amount = value; }
        }
    }
}
