using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Approach
{
  /// <summary>
  /// Ограничения по приближающимся задачам.
  /// </summary>
  internal class ApproachRestricts : IApproachRestricts
  {
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ApproachRestricts()
    {
    }

    /// <summary>
    /// Получение основных ограничений (вообще для всех задач на приближение).
    /// </summary>
    /// <param name="numberOfDays">Количество дней, за которое необходимо искать задачи с пропиненным сроком сдачи.</param>
    /// <returns>Ограничения.</returns>
    private IList<IRestrictionHelper> _GetMainRestrictions(int numberOfDays)
    {
      // Tasks without a deadline never match.
      var notEmptyAttrEstimatedFinishDate = new ExistRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag);

      // Срок сдачи задачи положительный (future - данный ещё не наступил, следовательно он положительный).
      var restrictionEstimatedFinishDateMin = new PropertyRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag,
        System.DateTime.Now, DS.relopGE.ConstVal);

      // The window runs from now to now plus numberOfDays. For example, 3 selects deadlines within
      // the next three days. With 0 only deadlines equal to the current moment remain, and a
      // negative value leaves the window empty.
      var restrictionEstimatedFinishDateMax = new PropertyRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag,
        System.DateTime.Now.AddDays(numberOfDays), DS.relopLE.ConstVal);

      // Only active tasks are selected.
      var restrictionActive = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag,
        true, DS.relopEQ.ConstVal);

      // The caller intersects these, so the two shared task restrictions, the deadline window and
      // the active flag must all hold.
      return new List<IRestrictionHelper>()
      {
        TaskRestrictions.NO_REPORT_DATE_RESTRICT,
        TaskRestrictions.NO_FINISH_DATE_RESTRICT,
        notEmptyAttrEstimatedFinishDate,
        restrictionEstimatedFinishDateMin,
        restrictionEstimatedFinishDateMax,
        restrictionActive,
      };
    }

    /// <summary>
    /// Получение правила для основного ограничения по неотправленным уведомлениям о приближающихся задачах.
    /// </summary>
    /// <param name="numberOfDays">Количество дней, за которое необходимо искать задачи с пропиненным сроком сдачи.</param>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionForNotNotified(int numberOfDays)
    {
      var restrictsMain = _GetMainRestrictions(numberOfDays);
      // Selects tasks never reminded about an approaching deadline, using the approaching-date
      // attribute the sender writes as the marker.
      var restrictionTypeNotSentNotifications = new TableRestrictionHelper(DS.resNOT.ConstVal,
        new ExistRestrictionHelper(NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfApproachingDeadlineTask.Tag));
      restrictsMain.Add(restrictionTypeNotSentNotifications);

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }

    /// <summary>
    /// Получение правила для основного ограничения по отправленным ранее уведомлениям о приближающихся задачах.
    /// </summary>
    /// <param name="numberOfDays">Количество дней, за которое необходимо искать задачи с пропиненным сроком сдачи.</param>
    /// <param name="notificationsСount">Сколько всего для задачи будет отправлено уведомлений о приближающейся сдаче.</param>
    /// <param name="intervalBetweenNotificationsMinutes">Интервал между отправками уведомлений о приближающейся сдаче в минутах.</param>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionForNotified(int numberOfDays, short notificationsСount, short intervalBetweenNotificationsMinutes)
    {
      // "Now" is captured once for the repeat rule, separately from the window bounds above.
      var restrictionDateToday = System.DateTime.Now;
      var restrictsMain = _GetMainRestrictions(numberOfDays);
      // The interval and limit are applied through the shared helper with the approaching tags.
      // These must match the tags the sender writes for this type, or repeats would never be
      // limited.
      var restrictsRecent = TaskRestrictions.GetRecentAndCountRestrictions(restrictionDateToday,
        intervalBetweenNotificationsMinutes, notificationsСount,
        NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfApproachingDeadlineTask.Tag,
        NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutTheApproachingTermOfTask.Tag);

      foreach (var restrictsOneCase in restrictsRecent)
      {
        restrictsMain.Add(restrictsOneCase);
      }

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }

    /// <summary>
    /// Получение правила для основного ограничения по отправленным ранее уведомлениям о задачах - но без учета частоты отправки.
    /// </summary>
    /// <param name="numberOfDays">Количество дней, за которое необходимо искать задачи с пропиненным сроком сдачи.</param>
    /// <param name="intervalBetweenNotificationsMinutes">Интервал между отправками уведомлений в минутах.</param>
    /// <returns>Правило.</returns>
    public TableRestrictionHelper GetRestrictionForNotifiedNoCounter(int numberOfDays, short intervalBetweenNotificationsMinutes)
    {
      var restrictionDateToday = System.DateTime.Now;
      var restrictsMain = _GetMainRestrictions(numberOfDays);

      // Same as above but only the interval is applied; the count is not limited.
      var restrictsRecent = TaskRestrictions.GetNoCounterRestrictions(restrictionDateToday, intervalBetweenNotificationsMinutes,
        NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfApproachingDeadlineTask.Tag,
        NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutTheApproachingTermOfTask.Tag);
      
      foreach (var restrictsOneCase in restrictsRecent)
      {
        restrictsMain.Add(restrictsOneCase);
      }

      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictsMain.ToArray());
    }
  }
}
