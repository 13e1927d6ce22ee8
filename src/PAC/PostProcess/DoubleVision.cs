using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>Double vision on the camera; DisplacementModifier is the effect's Amount. Done once deactivated.</summary>
    public class DoubleVision : CameraEffect
    {
        public DoubleVision(Camera camera, float displacementModifier) : base(camera, displacementModifier, 0f) { }

        public float DisplacementModifier
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        public bool isDone
        {
            get { return !Active; }
        }
    }
}
