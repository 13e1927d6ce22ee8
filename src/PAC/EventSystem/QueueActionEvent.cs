namespace PAC.EventSystem
{
    /// <summary>
    /// Asks the command handler to run an action (an IAction) after those already queued.
    /// </summary>
    public class QueueActionEvent
    {
        public QueueActionEvent(object action)
        {
            Action = action;
        }

        public object Action { get; private set; }
    }
}
