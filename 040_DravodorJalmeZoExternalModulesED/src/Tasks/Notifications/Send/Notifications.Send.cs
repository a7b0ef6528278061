/*
 * Sends deadline notifications for a batch of tasks and records each one on the task itself. The
 * notification type selects a pair of tags, one for a sent-count and one for a last-sent date. All
 * task properties are read in one batch call, and a first pass keeps only tasks that yield an
 * executor. A second pass builds a NotificationInfo for each kept task, sends it, then writes the
 * current time and the increased count back to the task. The approaching and overdue restriction
 * builders filter on the same tag pairs, so these writes decide which tasks a later run selects.
 */
using System;
using System.Collections.Generic;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;

using ExternalModuleSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Send
{
  /// <summary>
  /// Отправка уведомлений.
  /// </summary>
  internal class NotificationsSender : INotificationsSender
  {
    #region Поля

    /// <summary>
    /// Сервис работы с объектами ДВМ.
    /// </summary>
    private IObjectDataManager _Obj;

    /// <summary>
    /// Интерфейс внутреннего сервиса отправки уведомлений.
    /// </summary>
    private INotificationInternalSender _NotificationInternalSender;

    #endregion

    #region Конструктор

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="obj">Сервис работы с объектами ДВМ.</param>
    /// <param name="notificationInternalSender">Интерфейс внутреннего сервиса отправки уведомлений.</param>
    /// <exception cref="ArgumentNullException">Пр одном из параметров - null.</exception>
    public NotificationsSender(IObjectDataManager obj, INotificationInternalSender notificationInternalSender)
    {
      // Both services are required; a null argument fails here, naming the parameter, rather than
      // later during sending.
      _Obj = obj ?? throw new ArgumentNullException("obj");
      _NotificationInternalSender = notificationInternalSender ?? throw new ArgumentNullException("notificationInternalSender");
    }

    #endregion

    #region INotificationSender
    
    /// <summary>
    /// Отправка уведомлений о задачах.
    /// </summary>
    /// <param name="taskOIDs">Перечень задач, требующих отправки.</param>
    /// <param name="notificationsType">Тип уведомления.</param>
    public void SendNotificationMessage(OID[] taskOIDs, NotificationType notificationsType)
    {
      // Null or empty input returns before any object-service call.
      if (taskOIDs == null || taskOIDs.Length == 0)
      {
        return;
      }

      TPropertyTag tagDate, tagCount;
      // Only the overdue and approaching-term types have tag pairs; any other type throws
      // NotSupportedException before properties are read.
      switch (notificationsType)
      {
        case NotificationType.WorkflowPointOverdue:
          tagCount = NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutOverdueTask.Tag;
          tagDate = NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfOverdueTask.Tag;
          break;
        case NotificationType.WorkflowPointApproachingTerm:
          tagCount = NotificationsAboutTermsOfTask.Attributes.SentNumberOfRemindersAboutTheApproachingTermOfTask.Tag;
          tagDate = NotificationsAboutTermsOfTask.Attributes.DateOfNotificationOfApproachingDeadlineTask.Tag;
          break;
        default:
          throw new NotSupportedException(string.Format("Not supported NotificationType: {0}", notificationsType));
      }

      // The position of each tag in this array fixes the index used to read it below: 1 author, 2
      // linked document, 3 content, 4 estimated finish date, 5 document type, 6 category, 7
      // co-executors, 8 count, 9 date.
      var props = _Obj.GetProperties(taskOIDs,
        new TPropertyTag[]
        {
          RoutePoint.Attributes.Executor.Tag, // RPATTR_EXECUTOR
          RoutePoint.Attributes.Author.Tag, // RPATTR_AUTHOR
          RoutePoint.Attributes.LinkedDocument.Tag, // RPATTR_LINKED_DOCUMENT
          RoutePoint.Attributes.Content.Tag, // RPATTR_TASK_BODY
          RoutePoint.Attributes.EstimatedFinishDate.Tag, // RPATTR_ESTIMATED_FINISH_DATE
          ExternalModuleSchema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
          ObjectPropertyTags.ObjectCategoryOID,
          RoutePoint.Attributes.Executors.Tag, // RPATTR_EXECUTORS
          tagCount,
          tagDate
        });

      // An empty or null batch result ends the call with nothing sent.
      if (props == null || props.Length == 0)
      {
        return;
      }

      // The result is indexed in parallel with taskOIDs; a task is kept only when its first
      // returned property carries the EDMS_FIELD_EXECUTOR tag.
      var dicExecutors = new Dictionary<OID, OID>();
      for (var indexTask = 0; indexTask < taskOIDs.Length; indexTask++)
      {
        var rsOneTask = props[indexTask];
        if (rsOneTask != null && rsOneTask[0].PropertyTag.IsEquals(ExternalModuleSchema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR))
        {
          var executorOID = rsOneTask[0].Value.GetoidVal();
          dicExecutors[taskOIDs[indexTask]] = executorOID;
        }
      }

      // No task has an executor, so there is nothing to send or update.
      if (dicExecutors.Count == 0)
      {
        return;
      }

      // Caches each executor's category so tasks sharing an executor trigger only one extra
      // lookup.
      var dicExecutorOIDCategoryOID = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
      for (var indexTask = 0; indexTask < taskOIDs.Length; indexTask++)
      {
        var taskOID = taskOIDs[indexTask];
        var propsOneTask = props[indexTask];
        OID executorOID;
        if (propsOneTask != null && dicExecutors.TryGetValue(taskOID, out executorOID))
        {
          var notificationInfo = new NotificationInfo();

          notificationInfo.ObjectID = taskOID;
          notificationInfo.TypeOfNotification = notificationsType;

          notificationInfo.UserID = executorOID;

          notificationInfo.Task = new NotificationTaskInformation();

          // Each property is used only when its tag matches, since a missing value returns a
          // different tag; otherwise the field keeps its default or Unspecified.
          if (propsOneTask[6].PropertyTag.IsEquals(ObjectPropertyTags.ObjectCategoryOID))
          {
            notificationInfo.CategoryObjectID = propsOneTask[6].Value.GetoidVal();
          }

          var authorOID = OIDConverter.Unspecified;
          if (propsOneTask[1].PropertyTag.IsEquals(RoutePoint.Attributes.Author.Tag))
          {
            authorOID = propsOneTask[1].Value.GetoidVal();
          }
          notificationInfo.Task.AuthorID = authorOID;

          notificationInfo.Task.ExecutorID = executorOID;

          OID executorObjectCategoryOID;
          // When the lookup returns nothing usable, nothing is cached, so the next task of the
          // same executor queries again.
          if (!dicExecutorOIDCategoryOID.TryGetValue(executorOID, out executorObjectCategoryOID))
          {
            var props2 = _Obj.GetProperties(executorOID, new[]
              { 
                ObjectPropertyTags.ObjectCategoryOID
              });

            if (props2 != null && props2[0].PropertyTag.IsEquals(ObjectPropertyTags.ObjectCategoryOID))
            {
              executorObjectCategoryOID = props2[0].Value.GetoidVal();
              dicExecutorOIDCategoryOID[executorOID] = executorObjectCategoryOID;
            }
          }
          // The category is assigned only when the cached or fetched value is neither empty nor
          // unspecified.
          if (!executorObjectCategoryOID.IsEmptyOrUnspecified())
          {
            notificationInfo.Task.ExecutorCategoryID = executorObjectCategoryOID;
          }

          var linkedDocOID = OIDConverter.Unspecified;
          if (propsOneTask[2].PropertyTag.IsEquals(RoutePoint.Attributes.LinkedDocument.Tag))
          {
            linkedDocOID = propsOneTask[2].Value.GetoidVal();
          }
          notificationInfo.Task.LinkedDocumentOID = linkedDocOID;

          var bodyTask = string.Empty;
          if (propsOneTask[3].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
          {
            bodyTask = propsOneTask[3].Value.GetstrVal();
          }
          notificationInfo.Task.TaskContent = bodyTask;

          if (propsOneTask[4].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
          {
            // The stored deadline is read as a file-time value and converted to a local DateTime.
            var deadLine = DateTime.FromFileTime(propsOneTask[4].Value.GettVal()).ToLocalTime();
            notificationInfo.Task.TaskTermDate = deadLine;
          }

          var taskTypeOID = OIDConverter.Unspecified;
          if (propsOneTask[5].PropertyTag.IsEquals(ExternalModuleSchema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
          {
            taskTypeOID = propsOneTask[5].Value.GetoidVal();
          }
          notificationInfo.Task.TaskTypeOID = taskTypeOID;

          if (propsOneTask[7].PropertyTag.IsEquals(RoutePoint.Attributes.Executors.Tag))
          {
            notificationInfo.Task.CoExecutors = propsOneTask[7].Value.GetMVoidVal();
          }

          // A missing count is taken as zero.
          short countOld = 0;
          if (propsOneTask[8].PropertyTag.IsEquals(tagCount))
          {
            countOld = propsOneTask[8].Value.GetiVal();
          }

          // A date with a zero count means one notification was already sent: count 0 with a date
          // gives 1 here and 2 after sending, while no count and no date gives 0, then 1.
          if (propsOneTask[9].PropertyTag.IsEquals(tagDate) && countOld == 0)
          {
            countOld = 1;
          }

          // Sending happens before the task is updated; if it throws, this task keeps its old date
          // and count, and the remaining tasks are not processed.
          _NotificationInternalSender.SendNotification(notificationInfo);

          // The count stops at Int16.MaxValue instead of wrapping to a negative value.
          if (countOld < Int16.MaxValue)
          {
            countOld++;
          }

          var props3 = new[]
          {
            ObjectPropertyBuilder.Create(DateTime.Now, tagDate),
            ObjectPropertyBuilder.Create(countOld, tagCount)
          };
          // Writes the send time and new count, which the restriction builders' interval and count
          // filters read on the next selection.
          _Obj.SetProperties(taskOID, props3);

          TraceSources.Main.Instance.TraceInformation("Notification on {0} - {1} - sent (count: {2})", taskOID.ToStringRepresentation(),
                notificationsType, countOld);
        }
      }
    }
    #endregion
  }
}
