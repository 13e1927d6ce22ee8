using PAC.GUI;
using UnityEngine;

namespace PAC.GUI.Objects
{
    public class PacCheckbox : UnityEngine.MonoBehaviour
    {
        public bool IsChecked { get; }
        public Callback<bool> OnCheckedHandler { get; set; }
    }
}
