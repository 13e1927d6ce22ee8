using UnityEngine;

namespace PAC.GUI.Objects
{
    /// <summary>
    /// The text of the NGUI label on its object.
    /// </summary>
    public class PacLabel : UnityEngine.MonoBehaviour
    {
        public string Text
        {
            get { return GetComponent<UILabel>().text; }
            set { GetComponent<UILabel>().text = value; }
        }
    }
}
