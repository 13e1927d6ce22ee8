/*
 * Lets callers ask whether queued actions are still running.
 */
namespace PAC.Input
{
    public interface ICommandHandler
    {
        bool ActionsInProgress { get; }
    }
}
