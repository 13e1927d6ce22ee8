using System.Collections.Generic;
using PAC.GameData.Serializables;
using PAC.Save;
using PAC.Utility;

namespace PAC.Main
{
    /// <summary>
    /// An object of the game with states: its data is the list of states (the first is the initial one);
    /// the current one is kept in the save data and shown by the item's graphics.
    /// </summary>
    public class PacItem : PacBase
    {
        public string ID = string.Empty;
        public List<ItemState> States = new List<ItemState>();
        private ItemState m_state;

        public bool isSelected { get; set; }

        public string UniqueID
        {
            get { return ID; }
        }

        public ItemState CurrentState
        {
            get
            {
                if (m_state == null)
                {
                    m_state = ObjectState.Current(States, ID);
                }
                return m_state;
            }
        }

        protected override void DoStart()
        {
            base.DoStart();
            ShowState(0f);
        }

        /// <summary>
        /// Sets the state, stores it in the save data, fades the graphics over and tells the listeners.
        /// </summary>
        public void ChangeState(string stateID, float fadeDuration)
        {
            ItemState old = CurrentState;
            ItemState next = States.Find(s => s.ID == stateID);
            if (next == null || next == old)
            {
                return;
            }
            m_state = next;
            SaveSystem.Instance.ChangeItemState(ID, stateID);
            ShowState(fadeDuration);
            foreach (ItemStateChangedListener listener in GetComponentsInChildren<ItemStateChangedListener>())
            {
                if (NGUITools.FindInParents<PacItem>(listener.gameObject) == this)
                {
                    listener.OnStateChanged(old, next);
                }
            }
        }

        private void ShowState(float fadeDuration)
        {
            foreach (ItemGraphic graphic in GetComponentsInChildren<ItemGraphic>())
            {
                if (graphic.Parent == this)
                {
                    graphic.Enable(CurrentState != null && graphic.StateID == CurrentState.ID, fadeDuration);
                }
            }
        }
    }
}
