/*
 * Twirl post-process driven only by its angle; isDone turns true once the effect is off the
 * camera.
 */
using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>Twirls the picture by Angle. Done once deactivated.</summary>
    public class Twirl : CameraEffect
    {
        /// <summary>
        /// Twirl never changes the amount, so it stays zero.
        /// </summary>
        public Twirl(Camera camera, float angle) : base(camera, 0f, angle) { }

        public float Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }

        public bool isDone
        {
            get { return !Active; }
        }
    }
}
