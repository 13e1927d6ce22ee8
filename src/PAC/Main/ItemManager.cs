/*
 * Looks up live PacItem objects by unique ID and holds the selected one. Select stores the item,
 * posts ItemSelectedEvent and asks the GUI to show that item's command popup. A
 * ClearAllSelectionsEvent clears the stored item, through a subscription made once when the
 * instance is created.
 */
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.Input;

namespace PAC.Main
{
    /// <summary>
    /// Finds the live items by ID and keeps the selected one; selecting shows that item's commands.
    /// </summary>
    public class ItemManager
    {
        private static ItemManager s_instance;
        private PacItem m_selected;

        public static ItemManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ItemManager();
                    EventManager.Instance.Subscribe<ClearAllSelectionsEvent>(s_instance.OnClearAllSelections);
                }
                return s_instance;
            }
        }

        public PacItem SelectedItem
        {
            get { return m_selected; }
        }

        public PacItem GetItem(string itemID)
        {
            // Scans every live PacItem on each call; with duplicate IDs the first one found wins,
            // and null means nothing matched.
            foreach (PacItem item in UnityEngine.Object.FindObjectsOfType<PacItem>())
            {
                if (item.UniqueID == itemID)
                {
                    return item;
                }
            }
            return null;
        }

        public ObjectState GetItemCurrentState(string itemID)
        {
            PacItem item = GetItem(itemID);
            return item != null ? item.CurrentState : null;
        }

        public void Select(PacItem item)
        {
            m_selected = item;
            EventManager.Instance.Post(new ItemSelectedEvent());
            // The popup is told which item to show by its unique ID.
            GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, item.UniqueID);
        }

        private void OnClearAllSelections(ClearAllSelectionsEvent e)
        {
            m_selected = null;
        }
    }
}
