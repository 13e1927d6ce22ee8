namespace PAC.Input
{
    /// <summary>
    /// A toolbar command was checked or unchecked.
    /// </summary>
    public class CommandSelectedEvent
    {
        public CommandSelectedEvent(CommandType command, bool selectionState)
        {
            Command = command;
            SelectionState = selectionState;
        }

        public CommandType Command { get; private set; }
        public bool SelectionState { get; private set; }
    }
}
