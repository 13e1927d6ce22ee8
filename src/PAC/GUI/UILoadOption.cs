/*
 * Scene load options; CommandHandler's scene loads always pass Restart.
 */
namespace PAC.GUI
{
    public enum UILoadOption { Restart, LOAD }
}
