/*
 * Closes overdue manually issued processing tasks by filling in their finish date. Execute reads
 * two library settings: a day count, and a flag that limits closing to tasks whose linked
 * document's category qualifies. It then queries tasks with no finish date and a report date older
 * than now minus that day count. It reads each task's worker and linked document, filters by
 * category when the flag is set, and groups the tasks by worker. For each worker it clones the
 * session, acts as that worker and writes the current local time as the finish date in one batch.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using PT = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using System;
using System.Collections.Generic;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
  /// <summary>
  /// Содержит методы для закрытия задач обработки, выдача которых были выдана вручную.
  /// Дата в поле "Дата окончания" проставляется текущей датой.
  /// </summary>
  public class ClosingTasksWithManualProcessing
  {
    private ISession _Session;

    #region ctor

    public ClosingTasksWithManualProcessing(ISession session)
    {
      _Session = session;
    }
    #endregion

    /// <summary>
    /// Запускает закрытие задач обработки. Дата в поле "Дата окончания" проставляется текущей датой.
    /// </summary>
    internal void Execute()
    {
      // The default of one day stays when the returned first property carries a different tag.
      var intervalDate = 1;
      DS.ObjectProperty[] libProperties = _Session.ObjectDataManager.GetProperties(Schema.Library.Schema.Library.Objects.LibraryOID,
        new DS.TPropertyTag[]  {Schema.Library.Schema.Library.Attributes.NumberOfDaysAfterWhichMustCloseTaskWithManualProcessing.Tag,
                                Schema.Library.Schema.Library.Attributes.CloseManualTasksOnlyByDocumentFunctionInheritance.Tag}
      );
      if (libProperties == null)
        return;

      var closeOnlyByPage = false;
      // A returned property is used only when its tag matches the one requested, so index 1 is the
      // flag and index 0 the day count; otherwise the defaults remain.
      if (DS.TPropertyTagExtensions.IsEquals(libProperties[1].PropertyTag, Schema.Library.Schema.Library.Attributes.CloseManualTasksOnlyByDocumentFunctionInheritance.Tag))
        closeOnlyByPage = libProperties[1].Value.GetbVal();
      if (DS.TPropertyTagExtensions.IsEquals(libProperties[0].PropertyTag, Schema.Library.Schema.Library.Attributes.NumberOfDaysAfterWhichMustCloseTaskWithManualProcessing.Tag))
        intervalDate = libProperties[0].Value.GetlVal();
      // The cutoff is the current time minus the day count: with intervalDate 3 it is three days
      // before now, and only tasks reported before it qualify.
      var closeTasksWithOverDate = DateTime.Now.AddDays((-1) * intervalDate);

      var linkedFilter = new TableRestrictionHelper(DS.resNOT.ConstVal,
        new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag)); //"пустая" - дату окончания не заполнили. Иначе все, мы эти задачи закрыли

      var manualFilter = new TableRestrictionHelper(DS.resExist.ConstVal,
        new ExistRestrictionHelper(PT.EDMS_FIELD_REPORT_DATE)); //дата задачи validTo

      var dateFilter = new TableRestrictionHelper(DS.resProperty.ConstVal,
        new PropertyRestrictionHelper(PT.EDMS_FIELD_REPORT_DATE, closeTasksWithOverDate,
          DS.relopLT.ConstVal));

      // All three conditions must hold: no finish date yet, a report date present, and that date
      // earlier than the cutoff.
      var taskFilter = new TableRestrictionHelper(DS.resAND.ConstVal,
        new IRestrictionHelper[]{ linkedFilter,
                                  manualFilter,
                                  dateFilter});

      var tasks = _Session.ObjectDataManager.GetObjectsInContainers(null, taskFilter.GetTableRestriction(), new DS.SortOrderSet());
      if (tasks == null || tasks.Length == 0)
        return; //не нашли просроченных задач

      var tasksProperties = _Session.ObjectDataManager.GetProperties(tasks, new DS.TPropertyTag[]{PT.EDMS_FIELD_WORKER,
                                                                                                  RoutePoint.Attributes.LinkedDocument.Tag});
      if (tasksProperties == null)
        return; //хм... для всех данных задач нет EDMS_FIELD_WORKER и LinkedDocument  - не оч реально, но все же.

      //группируем задачи по исполнителю
      var tasksForSessions = new Dictionary<DS.OID, List<DS.OID>>(OID.EqualityComparer.Instance);
      // Each row of tasksProperties matches the task at the same index in tasks, with the worker
      // at index 0 and the linked document at index 1; a row whose worker tag does not match is
      // skipped.
      for (var i = 0; i < tasks.Length; i++)
      {
        if (!DS.TPropertyTagExtensions.IsEquals(tasksProperties[i][0].PropertyTag, PT.EDMS_FIELD_WORKER))
          continue;

        // With the flag set, a task is kept only if it has a linked document whose category
        // qualifies.
        if (closeOnlyByPage)
        {
          if (!DS.TPropertyTagExtensions.IsEquals(tasksProperties[i][1].PropertyTag, RoutePoint.Attributes.LinkedDocument.Tag))
            continue;
          var linkedDoc = tasksProperties[i][1].Value.GetoidVal();
          if (!_DocumentCategorySpecifyTaskProcessing(linkedDoc))
            continue;
        }

        var author = tasksProperties[i][0].Value.GetoidVal();

        List<DS.OID> taskList;
        // Tasks that share a worker go into one list, so each worker later gets a single batch
        // update.
        if (tasksForSessions.TryGetValue(author, out taskList))
        {
          tasksForSessions[author].Add(tasks[i]);
        }
        else
        {
          taskList = new List<DS.OID>();
          taskList.Add(tasks[i]);
          tasksForSessions[author] = taskList;
        }
      }
      if (tasksForSessions == null || tasksForSessions.Count == 0)
        return; //хм... все задачи от Системы? Не страшно, только никто ничего не потратит

      foreach (var person in tasksForSessions)
      {
        // The impersonation runs on a disposable clone, so the shared _Session keeps its own
        // identity; the finally block ends acting-as even when SetProperties throws.
        using (var principalActing = _Session.Clone())
        {
          principalActing.AccessControlManager.RoleManager.BeginActAs(person.Key); //данные прав должны быть актуальны на создание задачи
          try
          {
            var tasksArray = new List<DS.OID>();
            var propsArray = new List<DS.ObjectProperty[]>();
            for (var i = 0; i < person.Value.Count; i++)
            {
              tasksArray.Add(person.Value[i]);
              // Each task gets its own property array holding only the finish date, taken from the
              // clone's UTC time converted to local time.
              propsArray.Add(new[]{   ObjectPropertyBuilder.Create(principalActing.UTCTime.ToLocalTime(), RoutePoint.Attributes.FinishDate.Tag)
                                    });
            }
            principalActing.ObjectDataManager.SetProperties(tasksArray.ToArray(), propsArray.ToArray());
          }
          finally
          {
            principalActing.AccessControlManager.RoleManager.EndActAs();
          }
        }
      }
    }

    /// <summary>
    /// Returns true only when the document has a non-empty, specified category that is or inherits
    /// from the CloseManualTasksByTimeout category; an empty category gives false.
    /// </summary>
    private bool _DocumentCategorySpecifyTaskProcessing(DS.OID linkedDoc)
    {
      bool flag = false;
      var categoryOfDoc = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(linkedDoc);
      if (!DS.OIDExtensions.IsEmptyOrUnspecified(categoryOfDoc))
      {
        flag = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOfDoc, Schema.CloseManualTasksByTimeout.Category.OID);
      }
      return flag;
    }
  }
}
