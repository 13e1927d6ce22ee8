namespace PAC.Input
{
    public class RequestExecuteCommandEvent
    {
        public RequestExecuteCommandEvent(CommandType command, string targetID, object extra) { }
    }
}
