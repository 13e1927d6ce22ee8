using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// The glow over an item's graphic: shown on request only while that graphic is visible and clickable.
    /// </summary>
    public class GraphicHighlight : MonoBehaviour
    {
        public GameObject Highlight;

        public void SetVisible(bool visible)
        {
            ItemGraphic graphic = GetComponent<ItemGraphic>();
            Highlight.SetActive(visible && (graphic == null || (graphic.isVisible && graphic.isClickable)));
        }
    }
}
