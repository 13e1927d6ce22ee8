using UnityEngine;

namespace PAC.Utility
{
    /// <summary>Shows its renderer's material at the alpha given.</summary>
    public class ObjectFader : UnityEngine.MonoBehaviour
    {
        public float Alpha
        {
            get { return renderer.material.color.a; }
            set
            {
                Color color = renderer.material.color;
                color.a = value;
                renderer.material.color = color;
            }
        }
    }
}
