// No part defined it; written from its callers: Settings/ISettingsLoader.cs, which returns it, and
// SendingOutNotificationsOfTasks, which reads it. Its values are the routing-notification attributes of the
// routing documents library (166 Schema/Notifications/RoutingNotification), as the administrator's form
// (112 TaskNotificationControl) edits them.
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings
{
  /// <summary>
  /// Task reminder settings.
  /// </summary>
  internal class TaskReminderSettings
  {
    /// <summary>
    /// Remind executors that the term of a task is approaching.
    /// </summary>
    public bool NotifyAboutApproachingTermOfTask { get; set; }

    /// <summary>
    /// How many days before the term the approaching reminders start.
    /// </summary>
    public int TermApproximationOfTask { get; set; }

    /// <summary>
    /// Remind executors of overdue tasks.
    /// </summary>
    public bool NotifyAboutOverdueTask { get; set; }

    /// <summary>
    /// How many approaching-term reminders a task gets.
    /// </summary>
    public short NumberOfRemindersAboutTheApproachingTermOfTask { get; set; }

    /// <summary>
    /// How many overdue reminders a task gets.
    /// </summary>
    public short NumberOfRemindersAboutOverdueTask { get; set; }

    /// <summary>
    /// Minutes between two reminders about one task.
    /// </summary>
    public short ReminderIntervalMinutes { get; set; }

    /// <summary>
    /// How a reminder reaches the executor.
    /// </summary>
    public ReminderMethod ReminderMethods { get; set; }
  }
}
