/*
 * Command kinds; ObjectState.AvailableCommands leaves Null out when showing all.
 */
namespace PAC.Input
{
    public enum CommandType { Null, Use, Eat }
}
