namespace PAC.Input
{
    /// <summary>
    /// Asks the command handler to run a command on an item or scene.
    /// </summary>
    public class RequestExecuteCommandEvent
    {
        public RequestExecuteCommandEvent(CommandType command, string targetID, object extra)
        {
            Command = command;
            TargetID = targetID;
        }

        public CommandType Command { get; private set; }
        public string TargetID { get; private set; }
    }
}
