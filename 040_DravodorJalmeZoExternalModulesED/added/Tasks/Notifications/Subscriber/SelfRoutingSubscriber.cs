// No part defined it; written from its callers: Configuration/Configuration.cs builds it on the object data
// manager, the notification creator and the task type manager and advises it on the module's notification
// manager (so it is an INotification), and SendingOutNotificationsOfTasks hands it the reminder method of the
// settings (ISelfRoutingSubscriber.SetMethodSettings). The methods are those of 166 ReminderMethod: mark the
// reminded task as unread for its executor, and send the executor a simple reminder task; the texts are the
// module's resources TaskTermApproachNotificationContent and TaskExpiredNotificationContent.
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using Dravodor.TemplateLibrary;

using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Subscriber
{
  /// <summary>
  /// Delivers the approaching-term and overdue reminders to the executor by the methods the settings choose.
  /// </summary>
  internal class SelfRoutingSubscriber : DisposableMarshalByRefObject, ISelfRoutingSubscriber, INotification
  {
    private IObjectDataManager _Obj;
    private INotificationCreator _NotificationCreator;
    private ITaskTypeManager _TaskTypeManager;
    private ReminderMethod _Method;

    public SelfRoutingSubscriber(IObjectDataManager obj, INotificationCreator notificationCreator, ITaskTypeManager taskTypeManager)
    {
      _Obj = obj ?? throw new ArgumentNullException("obj");
      _NotificationCreator = notificationCreator ?? throw new ArgumentNullException("notificationCreator");
      _TaskTypeManager = taskTypeManager ?? throw new ArgumentNullException("taskTypeManager");
    }

    public void SetMethodSettings(ReminderMethod method)
    {
      _Method = method;
    }

    public NotificationInfo SendNotification(NotificationInfo info)
    {
      string contents;
      if (info.TypeOfNotification == NotificationType.WorkflowPointApproachingTerm)
        contents = Resources.TaskTermApproachNotificationContent;
      else if (info.TypeOfNotification == NotificationType.WorkflowPointOverdue)
        contents = Resources.TaskExpiredNotificationContent;
      else
        return info;

      // Reminders are about tasks; a reminder about a notification is not passed on.
      if (info.Task == null || _TaskTypeManager.TaskTypeIsNotification(info.Task.TaskTypeOID))
        return info;

      if ((_Method & ReminderMethod.SimpleReminderTask) != 0)
      {
        // The reminder is a task the executor gets from him- or herself, linked to the document of the task.
        var reminderID = _NotificationCreator.CreateNotificationInternal(OIDConverter.Unspecified, info.Task.LinkedDocumentOID,
          info.UserID, info.UserID, string.Format(contents, info.Task.TaskContent, info.Task.TaskTermDate));
        TraceSources.Main.Instance.TraceInformation("Reminder task {0} on {1} - {2}", reminderID.ToStringRepresentation(),
          info.ObjectID.ToStringRepresentation(), info.TypeOfNotification);
      }

      if ((_Method & ReminderMethod.MarkAsNonRead) != 0)
        _MarkAsNonRead(info.ObjectID, info.UserID);

      return info;
    }

    /// <summary>
    /// The read mark is a property of each user, so the executor's own mark is cleared.
    /// </summary>
    private void _MarkAsNonRead(OID taskID, OID executorID)
    {
      var notRead = new ObjectProperty() { PropertyTag = ObjectPropertyTags.ObjectReaded };
      notRead.Value.SetbVal(false);
      _Obj.SetProperties(taskID, new UserProperty(notRead, executorID));
    }

    public override object InitializeLifetimeService()
    {
      return null;
    }
  }
}
