using PAC.GUI;
using PAC.Utility;
using UnityEngine;

namespace PAC.Main
{
    public class PanelDisabler : UnityEngine.MonoBehaviour, PAC.Utility.IFader
    {
        public float Alpha { get; }
        public Callback<IFader> FadeEnded { get; set; }
        public void SetActive(bool active, float duration = 0) { }
    }
}
