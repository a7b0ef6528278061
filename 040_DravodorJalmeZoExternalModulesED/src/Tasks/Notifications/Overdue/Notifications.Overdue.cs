using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Overdue
{
  /// <summary>
  /// Ограничения по просроченным задачам.
  /// </summary>
  internal class OverdueRestricts : IOverdueRestricts
  {
    /// <summary>
    /// Конструктор.
    /// </summary>
    public OverdueRestricts()
    {
    }

    /// <summary>
    /// Получение основных ограничений.
    /// </summary>
    /// <returns>Ограничения.</returns>
    private IList<IRestrictionHelper> _GetMainRestrictions()
    {
      // Overdue means a deadline at or before the moment this rule is built. Tasks whose deadline
      // passes later are caught on a later build.
      var restrictionEstimatedFinishDateMax = new PropertyRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag,
        System.DateTime.Now, DS.relopLE.ConstVal);
      // Requires a deadline to exist, so tasks without one never match.
      var notEmptyAttrEstimatedFinishDate = new ExistRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag);
      var restrictionActive = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag,
        true, DS.relopEQ.ConstVal);

      // The caller combines all of these by intersection, so a task must satisfy every one: the
      // two shared task restrictions, a deadline, overdue, and active.
      return new List<IRestrictionHelper>()
      {
        TaskRestrictions.NO_REPORT_DATE_RESTRICT,
        TaskRestrictions.NO_FINISH_DATE_RESTRICT,
        notEmptyAttrEstimatedFinishDate,
        restrictionEstimatedFinishDateMax,
        restrictionActive,
      };
    }

    /// <summary>
    /// Получение правила для основного ограничения по неотправленным уведомлениям о просроченных задачах.
    /// </summary>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionNotNotified()
    {
      var restrictsMain = _GetMainRestrictions();
      // Selects tasks never reminded about being overdue. The presence of the date the sender
      // writes serves as the marker.
      var restrictionTypeNotSentNotifications = new TableRestrictionHelper(DS.resNOT.ConstVal,
        new ExistRestrictionHelper(NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfOverdueTask.Tag));
      restrictsMain.Add(restrictionTypeNotSentNotifications);

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }

    /// <summary>
    /// Получение правила для основного ограничения по отправленным ранее уведомлениям о просроченных задачах.
    /// </summary>
    /// <param name="notificationsСount">Сколько всего для задачи будет отправлено уведомлений о просроченности.</param>
    /// <param name="intervalBetweenNotificationsMinutes">Интервал между отправками уведомлений о просроченности в минутах.</param>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionForNotified(short notificationsСount, short intervalBetweenNotificationsMinutes)
    {
      // "Now" is captured once and passed to the repeat rule. The main rules read the clock
      // separately.
      var restrictionDateToday = System.DateTime.Now;
      var restrictsMain = _GetMainRestrictions();
      // The interval and limit are applied through the shared helper with the overdue tags. These
      // must be the same tags the sender writes for this type.
      var restrictsRecent = TaskRestrictions.GetRecentAndCountRestrictions(restrictionDateToday,
        intervalBetweenNotificationsMinutes, notificationsСount,
        NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfOverdueTask.Tag, 
        NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutOverdueTask.Tag);

      foreach (var restrictsOneCase in restrictsRecent)
      {
        restrictsMain.Add(restrictsOneCase);
      }

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }

    /// <summary>
    /// Получение правила для основного ограничения по отправленным ранее уведомлениям о задачах - но без учета частоты отправки.
    /// </summary>
    /// <param name="intervalBetweenNotificationsMinutes">Интервал между отправками уведомлений в минутах.</param>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionForNotifiedNoCounter(short intervalBetweenNotificationsMinutes)
    {
      var restrictionDateToday = System.DateTime.Now;
      var restrictsMain = _GetMainRestrictions();

      // Same as above but without the limit on the number of reminders; only the interval is
      // applied.
      var restrictsRecent = TaskRestrictions.GetNoCounterRestrictions(restrictionDateToday, intervalBetweenNotificationsMinutes,
        NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfOverdueTask.Tag,
        NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutOverdueTask.Tag);
      
      foreach (var restrictsOneCase in restrictsRecent)
      {
        restrictsMain.Add(restrictsOneCase);
      }

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }
  }
}
