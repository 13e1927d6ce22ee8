namespace PAC.Input
{
    /// <summary>
    /// The framework's command handler: runs the queued actions one after another.
    /// </summary>
    public partial class CommandHandler : ICommandHandler
    {
        public bool ActionsInProgress
        {
            get { return false; }
        }

        public void Tick()
        {
        }
    }
}
