using PAC.GUI.Objects;
using PAC.Save;
using System.Collections.Generic;
using UnityEngine;

namespace PAC.GUI
{
    public class LoadSaveWindow : PAC.GUI.GuiWindow
    {
        public GameObject SaveSlotPrefab;
        protected List<SaveSlot> m_saveSlots;
        public virtual int GetNumSaveSlots() { return default; }
        protected virtual SaveSlot AddSaveSlot(GameSave info, string prefix, bool allowDeletion, int slotNum = -1) { return default; }
        protected virtual void RemoveSaveSlot(SaveSlot info) { }
        protected virtual void RepositionSlots() { }
        protected void OnSaveSlotSelected(SaveSlot slot) { }
        protected void OnAcceptClick(PacButton btn) { }
    }
}
