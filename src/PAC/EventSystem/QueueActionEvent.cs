namespace PAC.EventSystem
{
    /// <summary>
    /// Asks the command handler to run an action after those already queued.
    /// </summary>
    public class QueueActionEvent
    {
        public QueueActionEvent(IAction action)
        {
            Action = action;
        }

        public IAction Action { get; private set; }
    }
}
