/*
 * Two event-driven paths share one queue. Queued actions wait in m_actions and start one at a time
 * from Tick, which the owner must call repeatedly, and m_current stays set until an
 * ActionCompletedEvent arrives. Command requests change the target's state at once but queue their
 * scene loads, so a load starts only on a later Tick.
 */
using PAC.EventSystem;
using PAC.GUI;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Save;
using System.Collections.Generic;

namespace PAC.Input
{
    /// <summary>
    /// The framework's command handler: runs the queued actions one after another, each until it posts
    /// ActionCompletedEvent (ActionQueueCompletedEvent follows the last one), and runs the commands asked for: the target's current state lists what a command does
    /// there (the target's next state, and a scene to load, queued as an action).
    /// </summary>
    public class CommandHandler : ICommandHandler
    {
        private readonly Queue<IAction> m_actions = new Queue<IAction>();
        private IAction m_current;

        public CommandHandler()
        {
            EventManager.Instance.Subscribe<QueueActionEvent>(OnQueueAction);
            EventManager.Instance.Subscribe<ActionCompletedEvent>(OnActionCompleted);
            EventManager.Instance.Subscribe<RequestExecuteCommandEvent>(OnRequestExecuteCommand);
        }

        public bool ActionsInProgress
        {
            get { return m_current != null || m_actions.Count > 0; }
        }

        public void Tick()
        {
            // At most one action starts per call; one that posts its completion inside Execute
            // clears m_current at once, and the next starts on the following Tick.
            if (m_current == null && m_actions.Count > 0)
            {
                m_current = m_actions.Dequeue();
                m_current.Execute(this);
            }
        }

        private void OnQueueAction(QueueActionEvent theEvent)
        {
            m_actions.Enqueue(theEvent.Action);
        }

        private void OnActionCompleted(ActionCompletedEvent theEvent)
        {
            // A completion with no action running is ignored and posts no queue event.
            if (m_current != null)
            {
                m_current = null;
                if (m_actions.Count == 0)
                {
                    EventManager.Instance.Post(new ActionQueueCompletedEvent());
                }
            }
        }

        private void OnRequestExecuteCommand(RequestExecuteCommandEvent e)
        {
            PacItem item = ItemManager.Instance.GetItem(e.TargetID);
            // The target ID is looked up as an item first and otherwise taken as a scene ID.
            ObjectState state = item != null ? item.CurrentState : SceneManager.Instance.GetSceneCurrentState(e.TargetID);
            if (state == null)
            {
                return;
            }
            // Every action entry for the command runs, in list order; with none, the request does
            // nothing.
            foreach (CommandAction action in state.Actions.FindAll(a => a.Command == e.Command))
            {
                if (!string.IsNullOrEmpty(action.NewState))
                {
                    if (item != null)
                    {
                        item.ChangeState(action.NewState, 0.5f);
                    }
                    else
                    {
                        // A scene target's new state goes straight into the save data under the
                        // target ID.
                        SaveSystem.Instance.ChangeItemState(e.TargetID, action.NewState);
                    }
                }
                if (!string.IsNullOrEmpty(action.Scene))
                {
                    EventManager.Instance.Post(new QueueActionEvent(new LoadScene(action.Scene, string.Empty, UILoadOption.Restart, false, true)));
                }
            }
        }
    }
}
