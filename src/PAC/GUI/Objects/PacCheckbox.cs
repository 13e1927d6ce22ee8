using PAC.GUI;
using UnityEngine;

namespace PAC.GUI.Objects
{
    /// <summary>
    /// Wraps the NGUI checkbox on its object: OnCheckedHandler hears every change of its state.
    /// </summary>
    public class PacCheckbox : UnityEngine.MonoBehaviour
    {
        public bool IsChecked
        {
            get { return GetComponent<UICheckbox>().isChecked; }
        }

        public Callback<bool> OnCheckedHandler { get; set; }

        private void Awake()
        {
            GetComponent<UICheckbox>().onStateChange += OnStateChange;
        }

        private void OnStateChange(bool state)
        {
            if (OnCheckedHandler != null)
            {
                OnCheckedHandler(state);
            }
        }
    }
}
