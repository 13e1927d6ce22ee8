using System.Collections.Generic;
using PAC.EventSystem;

namespace PAC.Input
{
    /// <summary>
    /// The framework's command handler: runs the queued actions one after another, each until it posts
    /// ActionCompletedEvent.
    /// </summary>
    public partial class CommandHandler : ICommandHandler
    {
        private readonly Queue<IAction> m_actions = new Queue<IAction>();
        private IAction m_current;

        public CommandHandler()
        {
            EventManager.Instance.Subscribe<QueueActionEvent>(OnQueueAction);
            EventManager.Instance.Subscribe<ActionCompletedEvent>(OnActionCompleted);
            OnCreated();
        }

        partial void OnCreated();

        public bool ActionsInProgress
        {
            get { return m_current != null || m_actions.Count > 0; }
        }

        public void Tick()
        {
            if (m_current == null && m_actions.Count > 0)
            {
                m_current = m_actions.Dequeue();
                m_current.Execute(this);
            }
        }

        private void OnQueueAction(QueueActionEvent theEvent)
        {
            m_actions.Enqueue((IAction)theEvent.Action);
        }

        private void OnActionCompleted(ActionCompletedEvent theEvent)
        {
            m_current = null;
        }
    }
}
