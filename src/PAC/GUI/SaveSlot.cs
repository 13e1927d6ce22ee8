/*
 * Holds one GameSave, formats its label in Setup and reports clicks back to the window that set it
 * up.
 */
using PAC.Save;
using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// One save in the load window: shows its header; NGUI's OnClick selects it, OnDoubleClick calls DoubleClickHandler.
    /// </summary>
    public class SaveSlot : UnityEngine.MonoBehaviour
    {
        public UILabel Label;
        private Callback<SaveSlot> m_onSelected;

        public Callback<SaveSlot> DoubleClickHandler { get; set; }
        public GameSave Save { get; private set; }

        public void Setup(GameSave info, Callback<SaveSlot> onSelected, Transform owner, bool allowDeletion, string prefix)
        {
            Save = info;
            // OnClick calls this callback directly, so Setup must run before the slot is clicked.
            m_onSelected = onSelected;
            if (Label != null)
            {
                // ID 3, location Cave, difficulty Hard and 12 turns with an empty prefix read "3 -
                // Cave (Hard, 12 turns)".
                Label.text = string.Format("{0}{1} - {2} ({3}, {4} turns)", prefix, info.ID, info.Location, info.Difficulty, info.Turns);
            }
        }

        private void OnClick()
        {
            m_onSelected(this);
        }

        private void OnDoubleClick()
        {
            if (DoubleClickHandler != null)
            {
                DoubleClickHandler(this);
            }
        }
    }
}
