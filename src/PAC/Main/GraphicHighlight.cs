using UnityEngine;

namespace PAC.Main
{
    public class GraphicHighlight : UnityEngine.MonoBehaviour
    {
        public void SetVisible(bool visible) { }
    }
}
