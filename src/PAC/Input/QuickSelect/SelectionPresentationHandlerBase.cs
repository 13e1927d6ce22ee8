/*
 * Listens for selection events from DoAwake to DoDestroy and keeps Selected in step. An
 * ItemSelectedEvent compares ItemManager's selected item with the PacItem on this object, and a
 * clear sets it false.
 */
using PAC.EventSystem;
using PAC.Main;

namespace PAC.Input.QuickSelect
{
    /// <summary>
    /// Presents whether the item on its object is the selected one: UpdatePresentation runs whenever that changes.
    /// </summary>
    public abstract class SelectionPresentationHandlerBase : PAC.Main.PacBase
    {
        protected bool Selected { get; private set; }

        protected override void DoAwake()
        {
            base.DoAwake();
            EventManager.Instance.Subscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Subscribe<ClearAllSelectionsEvent>(OnClearAllSelections);
        }

        protected override void DoDestroy()
        {
            EventManager.Instance.Unsubscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Unsubscribe<ClearAllSelectionsEvent>(OnClearAllSelections);
            base.DoDestroy();
        }

        protected abstract void UpdatePresentation();

        private void OnItemSelected(ItemSelectedEvent e)
        {
            // Every instance re-checks on each selection, so the previous item's handler turns
            // itself off.
            SetSelected(ItemManager.Instance.SelectedItem == GetComponent<PacItem>());
        }

        private void OnClearAllSelections(ClearAllSelectionsEvent e)
        {
            SetSelected(false);
        }

        private void SetSelected(bool selected)
        {
            // UpdatePresentation runs only on a real change; Selected starts false, so a clear
            // with nothing selected does nothing.
            if (Selected != selected)
            {
                Selected = selected;
                UpdatePresentation();
            }
        }
    }
}
