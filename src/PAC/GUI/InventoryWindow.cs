/*
 * Mirrors the items the player holds as an ordered list of stacks, one per static ID and state,
 * limited to InventoryCategory when it is set. The saved items are loaded once on the first
 * update. After that, inventory events add, remove or restack single items, and each change passes
 * the affected stack index to virtual hooks that a subclass uses to update the display. The
 * ToggleInventory and ForceCloseInventory messages call Show and Hide.
 */
using System;
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Save;
using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// Keeps the inventory's items of its category as stacks in name order, following the inventory's events,
    /// and is shown and hidden by the inventory messages.
    /// </summary>
    public class InventoryWindow : PAC.GUI.GuiWindow
    {
        public GameObject Grid;
        public GameObject InventoryItemPrefab;
        public string InventoryCategory;
        /// <summary>
        /// True only while the saved items are loaded in the first update, so the hooks can tell
        /// restored items from newly gained ones.
        /// </summary>
        protected bool m_rebuilding;
        /// <summary>
        /// Ordered by stack name, ignoring case; an index given to a hook is a position in this
        /// list at the time of the call and shifts when stacks are inserted or dropped.
        /// </summary>
        protected List<InventoryItemStack> m_itemStacks = new List<InventoryItemStack>();
        /// <summary>
        /// Set on the first update so the saved items are loaded only once.
        /// </summary>
        private bool m_built;

        // The window starts hidden.
        protected override void DoStart()
        {
            // The base start adds the message handlers and subscriptions, so inventory events are
            // already followed before the saved items load.
            base.DoStart();
            m_state = WindowState.OUTAWAY;
        }

        // The saved inventory is added on the first frame, once the window and its subclass have started,
        // without the effects of new items.
        protected override void DoUpdate()
        {
            base.DoUpdate();
            if (!m_built)
            {
                m_built = m_rebuilding = true;
                // Only saved items marked InInventory are added, and they go through OnItemAdded,
                // which skips any unique ID already in a stack, so an item that an event added
                // earlier is not doubled.
                foreach (ItemInstance item in SaveSystem.Instance.Data.Items)
                {
                    if (item.InInventory)
                    {
                        OnItemAdded(new InventoryItem(item));
                    }
                }
                m_rebuilding = false;
            }
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            // ToggleInventory is posted with a category string and ForceCloseInventory with no
            // argument; a post with another arity does not reach these handlers.
            GuiManager.Instance.AddHandler<string>(GuiMessages.ToggleInventory, OnToggleInventory);
            GuiManager.Instance.AddHandler(GuiMessages.ForceCloseInventory, OnForceCloseInventory);
            EventManager.Instance.Subscribe<InventoryItemAdded>(OnItemAdded);
            EventManager.Instance.Subscribe<InventoryItemRemoved>(OnItemRemoved);
            EventManager.Instance.Subscribe<InventoryItemStateChanged>(OnItemStateChanged);
            EventManager.Instance.Subscribe<InventoryItemEquipped>(OnItemEquipped);
            EventManager.Instance.Subscribe<InventoryItemUnEquipped>(OnItemUnEquipped);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            // The same method groups create delegates equal to the ones added, so each removal
            // matches its registration.
            GuiManager.Instance.RemoveHandler<string>(GuiMessages.ToggleInventory, OnToggleInventory);
            GuiManager.Instance.RemoveHandler(GuiMessages.ForceCloseInventory, OnForceCloseInventory);
            EventManager.Instance.Unsubscribe<InventoryItemAdded>(OnItemAdded);
            EventManager.Instance.Unsubscribe<InventoryItemRemoved>(OnItemRemoved);
            EventManager.Instance.Unsubscribe<InventoryItemStateChanged>(OnItemStateChanged);
            EventManager.Instance.Unsubscribe<InventoryItemEquipped>(OnItemEquipped);
            EventManager.Instance.Unsubscribe<InventoryItemUnEquipped>(OnItemUnEquipped);
        }

        protected virtual void AddVisualItem(int stackNum) { }
        protected virtual void RemoveVisualItem(int stackNum) { }
        protected virtual void ChangeVisualItemState(int stackNum, string oldState, string newState) { }
        protected virtual void RepositionItems() { }
        protected virtual void OnItemEquipped(InventoryItem e) { }
        protected virtual void OnItemUnEquipped(InventoryItem e) { }

        private bool IsShown
        {
            get { return m_state == WindowState.INWAITING; }
        }

        private void OnToggleInventory(string category)
        {
            // Only posts for this window's category toggle it: a "Food" window ignores a toggle
            // for "Tools".
            if (category == InventoryCategory)
            {
                if (IsShown)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
            }
        }

        private void OnForceCloseInventory()
        {
            if (IsShown)
            {
                Hide();
            }
        }

        private void OnItemAdded(InventoryItem item)
        {
            ItemStaticData data = ItemContainer.Instance.Get(item.StaticID);
            // An empty or null InventoryCategory accepts every category; an item whose unique ID
            // is already in a stack is ignored.
            if (FindStack(item.UniqueID) < 0 && (string.IsNullOrEmpty(InventoryCategory) || data.Category == InventoryCategory))
            {
                AddVisualItem(AddToStack(item, data));
            }
        }

        private void OnItemRemoved(InventoryItem item)
        {
            // An item not held in any stack, from another category or never added, changes
            // nothing.
            int stackNum = RemoveFromStack(item.UniqueID);
            if (stackNum >= 0)
            {
                RemoveVisualItem(stackNum);
            }
        }

        private void OnItemStateChanged(InventoryItemStateChanged item)
        {
            // The item is taken out and re-added under its new state. oldStack is an index from
            // before that change and newStack one from after. With stacks [A, B], where A holds
            // only this item and the new state's name sorts after B, the removal drops A to leave
            // [B], the insert gives [B, A'], and the hooks get index 0 and then index 1.
            int oldStack = RemoveFromStack(item.UniqueID);
            if (oldStack >= 0)
            {
                int newStack = AddToStack(item, ItemContainer.Instance.Get(item.StaticID));
                ChangeVisualItemState(oldStack, item.OldState, item.StateID);
                if (newStack != oldStack)
                {
                    ChangeVisualItemState(newStack, item.OldState, item.StateID);
                }
            }
        }

        // The item joins the stack of its static ID and state, or a new stack placed by the state's name.
        private int AddToStack(InventoryItem item, ItemStaticData data)
        {
            int stackNum = m_itemStacks.FindIndex(s => s.StaticID == item.StaticID && s.StateID == item.StateID);
            if (stackNum < 0)
            {
                InventoryItemStack stack = new InventoryItemStack(item.StaticID, item.StateID, data.States.Find(st => st.ID == item.StateID).Name);
                // The new stack goes before the first stack whose name compares greater, ignoring
                // case, and is appended when none does; with ["apple", "Cherry"] a new "banana"
                // lands at index 1, and equal names go after existing ones.
                stackNum = m_itemStacks.FindIndex(s => StringComparer.OrdinalIgnoreCase.Compare(s.Name, stack.Name) > 0);
                if (stackNum < 0)
                {
                    stackNum = m_itemStacks.Count;
                }
                m_itemStacks.Insert(stackNum, stack);
            }
            // The item joins the end of its stack's item list.
            m_itemStacks[stackNum].Items.Add(item);
            return stackNum;
        }

        private int FindStack(string uniqueID)
        {
            // A linear search through every item of every stack; -1 when the unique ID is not
            // held.
            return m_itemStacks.FindIndex(s => s.Items.Exists(i => i.UniqueID == uniqueID));
        }

        // Returns the stack that held the item (-1: none); a stack left empty is dropped.
        private int RemoveFromStack(string uniqueID)
        {
            int stackNum = FindStack(uniqueID);
            if (stackNum >= 0)
            {
                InventoryItemStack stack = m_itemStacks[stackNum];
                // Every entry with this unique ID is removed.
                stack.Items.RemoveAll(i => i.UniqueID == uniqueID);
                if (stack.Items.Count == 0)
                {
                    // Once the stack is dropped, the returned index points at the stack that
                    // followed it, or past the end.
                    m_itemStacks.RemoveAt(stackNum);
                }
            }
            return stackNum;
        }
    }
}
