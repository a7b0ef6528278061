// No part defined it; written from its callers, Approach/Notifications.Approach.cs (ApproachRestricts) and
// Overdue/Notifications.Overdue.cs (OverdueRestricts), and from the date and counter that Send/Notifications.Send.cs
// (NotificationsSender) writes on a task after each reminder.
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications
{
  /// <summary>
  /// Restrictions shared by the approaching-term and overdue reminders.
  /// </summary>
  internal static class TaskRestrictions
  {
    /// <summary>
    /// The executor has not reported on the task yet.
    /// </summary>
    public static readonly IRestrictionHelper NO_REPORT_DATE_RESTRICT = new TableRestrictionHelper(DS.resNOT.ConstVal,
      new ExistRestrictionHelper(EdmsPropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE));

    /// <summary>
    /// The task is not finished.
    /// </summary>
    public static readonly IRestrictionHelper NO_FINISH_DATE_RESTRICT = new TableRestrictionHelper(DS.resNOT.ConstVal,
      new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag));

    /// <summary>
    /// Tasks reminded before, the last time at least the interval ago, and fewer times than the count.
    /// NotificationsSender counts a reminder date stored without a counter as one reminder, so a task without the
    /// counter is chosen only when more than one reminder is allowed.
    /// </summary>
    public static IList<IRestrictionHelper> GetRecentAndCountRestrictions(DateTime now, short intervalBetweenNotificationsMinutes,
      short notificationsCount, TPropertyTag tagDate, TPropertyTag tagCount)
    {
      var restrictions = GetNoCounterRestrictions(now, intervalBetweenNotificationsMinutes, tagDate, tagCount);

      IRestrictionHelper fewerThanCount = new PropertyRestrictionHelper(tagCount, notificationsCount, DS.relopLT.ConstVal);
      if (notificationsCount > 1)
      {
        fewerThanCount = new TableRestrictionHelper(DS.resOR.ConstVal,
          new TableRestrictionHelper(DS.resNOT.ConstVal, new ExistRestrictionHelper(tagCount)),
          fewerThanCount);
      }
      restrictions.Add(fewerThanCount);

      return restrictions;
    }

    /// <summary>
    /// Tasks reminded before, the last time at least the interval ago; the number of reminders is not limited.
    /// </summary>
    public static IList<IRestrictionHelper> GetNoCounterRestrictions(DateTime now, short intervalBetweenNotificationsMinutes,
      TPropertyTag tagDate, TPropertyTag tagCount)
    {
      return new List<IRestrictionHelper>
      {
        new ExistRestrictionHelper(tagDate),
        new PropertyRestrictionHelper(tagDate, now.AddMinutes(-intervalBetweenNotificationsMinutes), DS.relopLE.ConstVal),
      };
    }
  }
}
