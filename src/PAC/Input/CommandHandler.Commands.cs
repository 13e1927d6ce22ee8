using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.Main;
using PAC.Save;

namespace PAC.Input
{
    /// <summary>
    /// Runs RequestExecuteCommandEvent: the target's current state lists what the command does there
    /// (the target's next state, and a scene to load, queued as an action).
    /// </summary>
    public partial class CommandHandler
    {
        partial void OnCreated()
        {
            EventManager.Instance.Subscribe<RequestExecuteCommandEvent>(OnRequestExecuteCommand);
        }

        private void OnRequestExecuteCommand(RequestExecuteCommandEvent e)
        {
            PacItem item = ItemManager.Instance.GetItem(e.TargetID);
            ObjectState state = item != null ? item.CurrentState : SceneManager.Instance.GetSceneCurrentState(e.TargetID);
            if (state == null)
            {
                return;
            }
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
                        SaveSystem.Instance.GetOrAddSavedItemData(e.TargetID).StateID = action.NewState;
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
