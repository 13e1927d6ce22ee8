using PAC.Main;
using System.Collections.Generic;
using UnityEngine;

namespace PAC.GUI
{
    public class InventoryWindow : PAC.GUI.GuiWindow
    {
        public GameObject Grid;
        public GameObject InventoryItemPrefab;
        public string InventoryCategory;
        protected bool m_rebuilding;
        protected List<InventoryItemStack> m_itemStacks;
        protected virtual void AddVisualItem(int stackNum) { }
        protected virtual void RemoveVisualItem(int stackNum) { }
        protected virtual void ChangeVisualItemState(int stackNum, string oldState, string newState) { }
        protected virtual void RepositionItems() { }
        protected virtual void OnItemEquipped(InventoryItem e) { }
        protected virtual void OnItemUnEquipped(InventoryItem e) { }
    }
}
