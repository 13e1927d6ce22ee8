/*
 * Rebuilds its save slots each time it is shown and loads the chosen save on accept. Show removes
 * old slots, clears the selection, adds one slot per save from SaveManager and lays them out. Here
 * the add, remove and layout hooks do nothing, so the slots and their layout come from an
 * override. OnSaveSlotSelected records the slot that OnAcceptClick loads.
 */
using System.Collections.Generic;
using PAC.GUI.Objects;
using PAC.Save;
using PAC.Scene.Handlers;
using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// Lists the save files (newest first) when shown, on the ShowLoadDialog message; accepting loads the selected save.
    /// </summary>
    public class LoadSaveWindow : PAC.GUI.GuiWindow
    {
        public GameObject SaveSlotPrefab;
        public PacButton AcceptButton;
        protected List<SaveSlot> m_saveSlots = new List<SaveSlot>();
        private SaveSlot m_selected;

        public virtual int GetNumSaveSlots()
        {
            return m_saveSlots.Count;
        }

        protected virtual SaveSlot AddSaveSlot(GameSave info, string prefix, bool allowDeletion, int slotNum = -1)
        {
            return null;
        }

        protected virtual void RemoveSaveSlot(SaveSlot info)
        {
        }

        protected virtual void RepositionSlots()
        {
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler(GuiMessages.ShowLoadDialog, Show);
            if (AcceptButton != null)
            {
                AcceptButton.OnClickHandler = OnAcceptClick;
            }
        }

        protected override void RemoveMessageHandlers()
        {
            GuiManager.Instance.RemoveHandler(GuiMessages.ShowLoadDialog, Show);
            base.RemoveMessageHandlers();
        }

        public override void Show()
        {
            base.Show();
            // Iterates over a copy, since an override of RemoveSaveSlot may remove from
            // m_saveSlots, and changing a List inside its own foreach throws.
            foreach (SaveSlot slot in m_saveSlots.ToArray())
            {
                RemoveSaveSlot(slot);
            }
            // Dropping the selection keeps accept from loading a save from the previous listing.
            m_selected = null;
            List<GameSave> saves = SaveManager.Instance.GetSaveFiles(true);
            foreach (GameSave save in saves)
            {
                AddSaveSlot(save, string.Empty, false);
            }
            RepositionSlots();
        }

        protected void OnSaveSlotSelected(SaveSlot slot)
        {
            m_selected = slot;
        }

        protected void OnAcceptClick(PacButton btn)
        {
            // With nothing selected the click is ignored and the window stays open.
            if (m_selected != null)
            {
                Hide();
                new LoadGameHandler(m_selected.Save).Start();
            }
        }
    }
}
