/*
 * A single parameterless Load that returns TaskReminderSettings.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings

{
    internal interface ISettingsLoader
    {
        TaskReminderSettings Load();
    }
}
