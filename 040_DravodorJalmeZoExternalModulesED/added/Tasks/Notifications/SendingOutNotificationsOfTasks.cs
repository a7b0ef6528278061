// No part defined it; written from its caller, Tasks/TaskManager.cs, which runs it for the scheduled task
// "Sending reminders about tasks" (166 Schema.Objects.TaskReminderSendID) with the parts Configuration/Configuration.cs
// builds: the settings loader, the approaching-term and overdue restrictions, the sender and the self-routing subscriber.
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Approach;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Overdue;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Send;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Subscriber;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications
{
  /// <summary>
  /// Sends the reminders about tasks whose term approaches and about overdue tasks, as the settings say:
  /// first to the tasks not reminded yet, then again to those whose last reminder is older than the interval,
  /// as long as they have had fewer reminders than the settings allow.
  /// </summary>
  internal class SendingOutNotificationsOfTasks
  {
    private IObjectDataManager _Obj;
    private INotificationsSender _NotificationsSender;
    private ISettingsLoader _SettingsLoader;
    private IApproachRestricts _ApproachRestricts;
    private IOverdueRestricts _OverdueRestricts;
    private ISelfRoutingSubscriber _SelfRoutingSubscriber;

    public SendingOutNotificationsOfTasks(IObjectDataManager obj, INotificationsSender notificationsSender, ISettingsLoader settingsLoader,
      IApproachRestricts approachRestricts, IOverdueRestricts overdueRestricts, ISelfRoutingSubscriber selfRoutingSubscriber)
    {
      _Obj = obj ?? throw new ArgumentNullException("obj");
      _NotificationsSender = notificationsSender ?? throw new ArgumentNullException("notificationsSender");
      _SettingsLoader = settingsLoader ?? throw new ArgumentNullException("settingsLoader");
      _ApproachRestricts = approachRestricts ?? throw new ArgumentNullException("approachRestricts");
      _OverdueRestricts = overdueRestricts ?? throw new ArgumentNullException("overdueRestricts");
      _SelfRoutingSubscriber = selfRoutingSubscriber ?? throw new ArgumentNullException("selfRoutingSubscriber");
    }

    public void Execute(OID taskOID)
    {
      var settings = _SettingsLoader.Load();
      _SelfRoutingSubscriber.SetMethodSettings(settings.ReminderMethods);

      if (settings.NotifyAboutApproachingTermOfTask)
      {
        _Send(_ApproachRestricts.GetRestrictionForNotNotified(settings.TermApproximationOfTask), NotificationType.WorkflowPointApproachingTerm);
        _Send(_ApproachRestricts.GetRestrictionForNotified(settings.TermApproximationOfTask,
          settings.NumberOfRemindersAboutTheApproachingTermOfTask, settings.ReminderIntervalMinutes), NotificationType.WorkflowPointApproachingTerm);
      }

      if (settings.NotifyAboutOverdueTask)
      {
        _Send(_OverdueRestricts.GetRestrictionNotNotified(), NotificationType.WorkflowPointOverdue);
        _Send(_OverdueRestricts.GetRestrictionForNotified(settings.NumberOfRemindersAboutOverdueTask, settings.ReminderIntervalMinutes),
          NotificationType.WorkflowPointOverdue);
      }
    }

    private void _Send(TableRestrictionHelper restriction, NotificationType notificationType)
    {
      OID[] tasks = _Obj.GetObjectsInContainers(null, restriction.GetTableRestriction(), new SortOrderSet());
      TraceSources.Main.Instance.TraceInformation("Reminders {0}: {1} tasks", notificationType, tasks == null ? 0 : tasks.Length);
      _NotificationsSender.SendNotificationMessage(tasks, notificationType);
    }
  }
}
