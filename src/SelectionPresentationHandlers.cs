/*
 * Copies the base class's Selected flag onto the item component found on the same GameObject.
 */
using PAC.Input.QuickSelect;
using PAC.Main;
using UnityEngine;

public class InventorySelectionHandler : SelectionPresentationHandlerBase
{
	private PacInventoryItem inventoryItem;

	protected override void DoAwake()
	{
		base.DoAwake();
		// The PacInventoryItem must be on the same GameObject, or UpdatePresentation has nothing
		// to write to.
		inventoryItem = GetComponent<PacInventoryItem>();
	}

	protected override void UpdatePresentation()
	{
		inventoryItem.isSelected = base.Selected;
	}
}
public class UiSelectionHandler : SelectionPresentationHandlerBase
{
	private PacInterfaceItem item;

	protected override void DoAwake()
	{
		base.DoAwake();
		// The same rule holds for PacInterfaceItem.
		item = GetComponent<PacInterfaceItem>();
	}

	protected override void UpdatePresentation()
	{
		item.isSelected = base.Selected;
	}
}
