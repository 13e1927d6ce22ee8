/*
 * Names the GUI messages that windows pass to GuiManager when adding handlers and posting, each
 * with its own string. Handlers that share a name must agree on argument types, since GuiManager
 * matches by delegate type; InventoryWindow, for example, adds a Callback<string> for
 * ToggleInventory and a no-argument Callback for ForceCloseInventory.
 */
namespace PAC.GUI
{
    /// <summary>
    /// Names of the GUI messages posted through GuiManager.
    /// </summary>
    public static class GuiMessages
    {
        /// <summary>
        /// Because these are static readonly and not const, their values are read from this class
        /// at run time and are not copied into calling code.
        /// </summary>
        public static readonly string ClearCommandSelection = "guiClearCommandSelection";
        public static readonly string DisableCommands = "guiDisableCommands";
        public static readonly string EnableCommands = "guiEnableCommands";
        public static readonly string ForceCloseInventory = "guiForceCloseInventory";
        public static readonly string ForceShowUIObjectTimed = "guiForceShowUIObjectTimed";
        public static readonly string HidePopupCommands = "guiHidePopupCommands";
        public static readonly string LockingCommand = "guiLockingCommand";
        public static readonly string NotifyPlayerInitiatedAction = "guiNotifyPlayerInitiatedAction";
        public static readonly string PageInventoryBackward = "guiPageInventoryBackward";
        public static readonly string PageInventoryForward = "guiPageInventoryForward";
        public static readonly string SettingCommand = "guiSettingCommand";
        public static readonly string ShowCommandsWindow = "guiShowCommandsWindow";
        public static readonly string ShowHintButton = "guiShowHintButton";
        public static readonly string ShowItemText = "guiShowItemText";
        public static readonly string ShowLoadDialog = "guiShowLoadDialog";
        public static readonly string ShowPopupCommands = "guiShowPopupCommands";
        public static readonly string ToggleInventory = "guiToggleInventory";
        public static readonly string UnlockingCommand = "guiUnlockingCommand";
        public static readonly string UnsetCommand = "guiUnsetCommand";
    }
}
