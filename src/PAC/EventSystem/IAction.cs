namespace PAC.EventSystem
{
    /// <summary>
    /// An action that the command handler's queue runs; it posts ActionCompletedEvent when it is done.
    /// </summary>
    public interface IAction
    {
        void Execute(object context);
    }
}
