/*
 * Posted by SettingsManager.Save after the volumes are applied; it carries no data.
 */
namespace PAC.Settings
{
    public class SettingsSavedEvent
    {
    }
}
