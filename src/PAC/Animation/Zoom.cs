using PAC.PostProcess;
using UnityEngine;

namespace PAC.Animation
{
    /// <summary>
    /// Moves the camera from its start position and ortho size to the target over the duration, from Activate on.
    /// The camera keeps its depth: only x and y go to the target.
    /// </summary>
    public class Zoom : PAC.PostProcess.IEffect
    {
        private readonly Camera m_camera;
        private readonly Vector3 m_target;
        private readonly float m_duration;
        private readonly float m_targetOrtho;
        private float m_startTime;
        private bool m_active;

        public Zoom(Camera camera, Vector3 targetPosition, float duration, float targetOrthoSize)
        {
            m_camera = camera;
            StartPosition = camera.transform.position;
            StartOrthoSize = camera.orthographicSize;
            m_target = new Vector3(targetPosition.x, targetPosition.y, StartPosition.z);
            m_duration = duration;
            m_targetOrtho = targetOrthoSize;
        }

        public bool isDone { get; private set; }
        public Vector3 StartPosition { get; set; }
        public float StartOrthoSize { get; set; }

        public void Update()
        {
            if (m_active && !isDone)
            {
                float t = m_duration > 0f ? (Time.time - m_startTime) / m_duration : 1f;
                m_camera.transform.position = Vector3.Lerp(StartPosition, m_target, t);
                m_camera.orthographicSize = Mathf.Lerp(StartOrthoSize, m_targetOrtho, t);
                isDone = t >= 1f;
            }
        }

        public void Activate()
        {
            m_startTime = Time.time;
            m_active = true;
            isDone = false;
        }

        public void Deactivate()
        {
            m_active = false;
        }
    }
}
