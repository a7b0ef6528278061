// No part defined it; written from its callers: Configuration/Configuration.cs builds it on the object data
// manager as the reminders' ISettingsLoader, which SendingOutNotificationsOfTasks reads. The settings stand on
// the routing documents library object (166 Schema/Library Objects.LibraryOID), whose form in the client
// (112 TaskNotificationControl) writes them; an absent or non-positive value means the form's default.
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using RoutingLibrary = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings
{
  /// <summary>
  /// Reads the task reminder settings from the routing documents library.
  /// </summary>
  internal class SettingsLoader : ISettingsLoader
  {
    private static readonly TPropertyTag[] _Tags = new[]
    {
      RoutingNotification.Attributes.NotifyAboutApproachingTermOfTask.Tag,
      RoutingNotification.Attributes.TermApproximationOfTask.Tag,
      RoutingNotification.Attributes.NotifyAboutOverdueTask.Tag,
      RoutingNotification.Attributes.NumberOfRemindersAboutTheApproachingTermOfTask.Tag,
      RoutingNotification.Attributes.NumberOfRemindersAboutOverdueTask.Tag,
      RoutingNotification.Attributes.ReminderIntervalMinutes.Tag,
      RoutingNotification.Attributes.ReminderMethods.Tag,
    };

    private IObjectDataManager _Obj;

    public SettingsLoader(IObjectDataManager obj)
    {
      _Obj = obj ?? throw new ArgumentNullException("obj");
    }

    public TaskReminderSettings Load()
    {
      return FromProperties(_Obj.GetProperties(RoutingLibrary.Objects.LibraryOID, _Tags));
    }

    /// <summary>
    /// The settings in the library's properties, read in the order of _Tags; a property that is absent comes back
    /// under another tag and leaves the default.
    /// </summary>
    internal static TaskReminderSettings FromProperties(ObjectProperty[] props)
    {
      var settings = new TaskReminderSettings
      {
        TermApproximationOfTask = RoutingNotification.Attributes.TermApproximationOfTask.DEFAULT_DAYS_NOTIFY_DUE_DATE_APPROACH,
        NumberOfRemindersAboutTheApproachingTermOfTask = RoutingNotification.Attributes.NumberOfRemindersAboutTheApproachingTermOfTask.DEFAULT_DUE_DATE_APPROACHING_REMINDERS_COUNT,
        NumberOfRemindersAboutOverdueTask = RoutingNotification.Attributes.NumberOfRemindersAboutOverdueTask.DEFAULT_OVERDUE_REMINDERS_COUNT,
        ReminderIntervalMinutes = RoutingNotification.Attributes.ReminderIntervalMinutes.DEFAULT_INTERVAL_MINUTES,
        ReminderMethods = ReminderMethod.Unspecified,
      };
      if (props == null)
        return settings;

      if (_Has(props, 0))
        settings.NotifyAboutApproachingTermOfTask = props[0].Value.GetbVal();
      if (_Has(props, 1) && props[1].Value.GetlVal() > 0)
        settings.TermApproximationOfTask = props[1].Value.GetlVal();
      if (_Has(props, 2))
        settings.NotifyAboutOverdueTask = props[2].Value.GetbVal();
      if (_Has(props, 3) && props[3].Value.GetiVal() > 0)
        settings.NumberOfRemindersAboutTheApproachingTermOfTask = props[3].Value.GetiVal();
      if (_Has(props, 4) && props[4].Value.GetiVal() > 0)
        settings.NumberOfRemindersAboutOverdueTask = props[4].Value.GetiVal();
      if (_Has(props, 5) && props[5].Value.GetiVal() > 0)
        settings.ReminderIntervalMinutes = props[5].Value.GetiVal();
      if (_Has(props, 6))
        settings.ReminderMethods = (ReminderMethod)props[6].Value.GetiVal();

      return settings;
    }

    private static bool _Has(ObjectProperty[] props, int index)
    {
      return props.Length > index && props[index].PropertyTag.IsEquals(_Tags[index]);
    }
  }
}
