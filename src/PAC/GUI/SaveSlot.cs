using PAC.Save;
using UnityEngine;

namespace PAC.GUI
{
    public class SaveSlot : UnityEngine.MonoBehaviour
    {
        public Callback<SaveSlot> DoubleClickHandler { get; set; }
        public void Setup(GameSave info, Callback<SaveSlot> onSelected, Transform owner, bool allowDeletion, string prefix) { }
    }
}
