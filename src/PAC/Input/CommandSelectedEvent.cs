namespace PAC.Input
{
    public class CommandSelectedEvent
    {
        public CommandSelectedEvent(CommandType command, bool selectionState) { }
        public CommandType Command { get; }
        public bool SelectionState { get; }
    }
}
