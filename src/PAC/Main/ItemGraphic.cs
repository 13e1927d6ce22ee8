using UnityEngine;

namespace PAC.Main
{
    public class ItemGraphic : UnityEngine.MonoBehaviour
    {
        public virtual bool isClickable { get; set; }
        public bool isVisible { get; set; }
        public PacItem Parent { get; }
        public string StateID { get; }
        public virtual void OnClick() { }
        public virtual void OnDoubleClick() { }
        public virtual void Enable(bool enable, float duration) { }
        public virtual void SetAlpha(float alpha, float fadeDuration, bool? makeClickable = null) { }
    }
}
