using UnityEngine;

namespace PAC.PostProcess
{
    /// <summary>
    /// The image effect that a post-process puts on a camera's object: holds the effect's values for the renderer.
    /// </summary>
    public class ImageEffect : MonoBehaviour
    {
        public string Kind;
        public float Amount;
        public float Angle;
    }

    /// <summary>
    /// Base of the post-processes: an ImageEffect of its kind sits on the camera from Activate to Deactivate,
    /// and Update writes the current values to it.
    /// </summary>
    public abstract class CameraEffect : IEffect
    {
        private readonly Camera m_camera;
        private ImageEffect m_effect;
        protected float m_amount;
        protected float m_angle;

        protected CameraEffect(Camera camera, float amount, float angle)
        {
            m_camera = camera;
            m_amount = amount;
            m_angle = angle;
        }

        // False before Activate, after Deactivate, and once the camera is gone.
        protected bool Active
        {
            get { return m_effect != null; }
        }

        public void Activate()
        {
            if (m_effect == null)
            {
                m_effect = m_camera.gameObject.AddComponent<ImageEffect>();
                m_effect.Kind = GetType().Name;
            }
            Update();
        }

        public void Update()
        {
            if (m_effect != null)
            {
                m_effect.Amount = m_amount;
                m_effect.Angle = m_angle;
            }
        }

        public void Deactivate()
        {
            if (m_effect != null)
            {
                UnityEngine.Object.Destroy(m_effect);
            }
            m_effect = null;
        }
    }
}
