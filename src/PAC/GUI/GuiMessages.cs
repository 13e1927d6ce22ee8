namespace PAC.GUI
{
    public static class GuiMessages
    {
        public static readonly string ClearCommandSelection;
        public static readonly string DisableCommands;
        public static readonly string EnableCommands;
        public static readonly string ForceCloseInventory;
        public static readonly string ForceShowUIObjectTimed;
        public static readonly string HidePopupCommands;
        public static readonly string LockingCommand;
        public static readonly string NotifyPlayerInitiatedAction;
        public static readonly string PageInventoryBackward;
        public static readonly string PageInventoryForward;
        public static readonly string SettingCommand;
        public static readonly string ShowCommandsWindow;
        public static readonly string ShowHintButton;
        public static readonly string ShowItemText;
        public static readonly string ShowLoadDialog;
        public static readonly string ShowPopupCommands;
        public static readonly string ToggleInventory;
        public static readonly string UnlockingCommand;
        public static readonly string UnsetCommand;
    }
}
