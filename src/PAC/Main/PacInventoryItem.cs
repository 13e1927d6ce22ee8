/*
 * Shows one inventory item, built from its saved data. Setup reads the saved instance by unique
 * ID, takes the states from the item's static data, switches to the saved state at once and sets
 * the equipped mark. Quantity and Equipped keep their values and update the label and mark
 * whenever those are present.
 */
using PAC.GameData.Serializables;
using PAC.Save;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// An inventory entry: shows the first saved item of a stack with the stack's quantity and equipped mark.
    /// </summary>
    public class PacInventoryItem : PacItem
    {
        public UILabel QuantityLabel;
        public GameObject EquippedMark;

        private int m_quantity;
        private bool m_equipped;

        public ItemStaticData StaticData { get; private set; }

        public int Quantity
        {
            get { return m_quantity; }
            set
            {
                m_quantity = value;
                if (QuantityLabel != null)
                {
                    // A quantity of 3 shows "3"; a quantity of 1 or less shows an empty label.
                    QuantityLabel.text = value > 1 ? value.ToString() : string.Empty;
                }
            }
        }

        public bool Equipped
        {
            get { return m_equipped; }
            set
            {
                m_equipped = value;
                if (EquippedMark != null)
                {
                    EquippedMark.SetActive(value);
                }
            }
        }

        public void Setup(string uniqueID)
        {
            ItemInstance saved = SaveSystem.Instance.GetSavedItemData(uniqueID);
            // ID is set before ChangeState because the state change is stored in the save data
            // under this ID.
            ID = uniqueID;
            StaticData = ItemContainer.Instance.Get(saved.StaticID);
            States = StaticData.States;
            ChangeState(saved.StateID, 0f);
            Equipped = saved.Equipped;
        }
    }
}
