/*
 * Moves one scheduled task on to its next planned start and then runs it. Process first builds a
 * tag-to-property dictionary from the raw properties, once per instance. It then builds a
 * TaskExecutor when a responsible module name is present and computes the next start from
 * StartTime, TypeOfRecurrent, Day, Month and FinishTime through ReccurentLogic. It writes
 * LastPlannedStartTime together with either the new StartTime or Enabled=false. Only after that
 * write does it execute the task and send a StartTask event, inside a transaction that is opened
 * when none exists.
 */
using System;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Tasks;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
  class RecurrentTask
  {
    ISession _Session;

    DS.OID _TaskID;
    DS.OID _TaskCategoryID;
    Dictionary<DS.TPropertyTag, DS.ObjectProperty> _Props;
    readonly DS.ObjectProperty[] _RawProps;
    readonly DateTime _UtcNowTime;
    readonly ISender _EventsSender;

    /// <summary>
    /// taskProps must not be null. The array is stored as given and is only read on the first
    /// Process call. utcNowTime is treated as UTC and converted to local time for the recurrence
    /// calculation.
    /// </summary>
    public RecurrentTask(DS.OID taskID, DS.OID taskCategoryID, ISender eventsSender, ISession session, DS.ObjectProperty[] taskProps, DateTime utcNowTime)
    {
      if (taskProps == null)
        throw new ArgumentNullException("taskProps null");

      _TaskID = taskID;
      _TaskCategoryID = taskCategoryID;
      _EventsSender = eventsSender;
      _Session = session;
      _UtcNowTime = utcNowTime;
      _RawProps = taskProps;
    }


    /// <summary>
    /// The event carries the user being acted as, the user actually acting and the session id. The
    /// category is stored as a category value, not a plain OID.
    /// </summary>
    private void _RaiseStartTaskEvent(DS.OID taskOID, DS.OID taskCategoryOID)
    {
      DS.Events._Event _event = new DS.Events._Event();
      _event.AuthorInfo.AgentId = _Session.AccessControlManager.RoleManager.ActAsUserOID;
      _event.ActingAuthorInfo.AgentId = _Session.AccessControlManager.RoleManager.ActingUserOID;
      _event.AuthorSessionID = _Session.USID;
      DS.Events.StartTask startTask = new DS.Events.StartTask();
      startTask.TaskOID = taskOID;
      startTask.TaskCategoryOID.SetValueCategory(taskCategoryOID);
      _event.Info.SetaStartTask(startTask);
      _EventsSender.Send(_event);
    }

    public void Process()
    {
      // The dictionary is built only once and reused on later calls. Properties whose tag type is
      // ptError are dropped. If a tag appears twice, the later entry wins.
      if (_Props == null)
      {
        int i;
        _Props = new Dictionary<DS.TPropertyTag, DS.ObjectProperty>(PropertyTag.EqualityComparer.Instance);

        for(i=0; i<_RawProps.Length; i++)
        {
          DS.ObjectProperty prop = _RawProps[i];

          if (prop.PropertyTag.Type == DS.ptError.ConstVal) continue;

          _Props[prop.PropertyTag] = prop;
        }
      }

      TaskExecutor task = null;

      {
        DS.ObjectProperty prop;
        // Without a ResponsibleExternalModuleName nothing is executed, but the start event below
        // is still raised.
        if (_Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName, out prop))
        {
          string responsibleExternalModuleName = prop.Value.GetwstrVal();
          task = new TaskExecutor(_TaskID, responsibleExternalModuleName, _Session);
        }
      }

      List<DS.ObjectProperty> updaterProps = new List<DS.ObjectProperty>();

      DS.ObjectProperty startTimeProp;
      DS.ObjectProperty typeOfRecurrentProp;

      // If either StartTime or TypeOfRecurrent is missing, no properties are written and the task
      // is not disabled, but it still runs.
      if (_Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.StartTime, out startTimeProp) &&
          _Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.TypeOfRecurrent, out typeOfRecurrentProp))
      {
        RecurrentTypes type = RecurrentTypesConvertres.GetRecurrentTypeFromOID(typeOfRecurrentProp.Value.GetoidVal());
        long startTimeAsILong = startTimeProp.Value.GettVal();
        // StartTime is stored as a FILETIME, and FromFileTime yields local time. The new value
        // written below is converted back with ToUniversalTime().ToFileTime().
        DateTime startTimeAsDateTime = DateTime.FromFileTime(startTimeAsILong);
        DateTime startTime = startTimeAsDateTime.ToLocalTime();
        // LastPlannedStartTime records the start that is being consumed now, before it is
        // advanced.
        updaterProps.Add(ObjectPropertyBuilder.Create(startTime, PropertyTags.LastPlannedStartTime));

        ReccurentLogic reccurentLogicChange = new ReccurentLogic(startTime, type, _UtcNowTime.ToLocalTime());

        {
          DS.ObjectProperty dayProp;
          if (_Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.Day, out dayProp))
          {
            reccurentLogicChange.Day = dayProp.Value.GetiVal();
          }
        }

        {
          DS.ObjectProperty monthProp;
          if (_Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.Month, out monthProp))
          {
            reccurentLogicChange.Month = monthProp.Value.GetiVal();
          }
        }

        // MinValue stands for no finish time, and the recurrence is then unbounded.
        DateTime stopTime = DateTime.MinValue;
        DS.ObjectProperty endTimeProp;
        if (_Props.TryGetValue(Managment.TaskManager.Schema.PropertyTags.FinishTime, out endTimeProp))
        {
          long endTimeAsILong = endTimeProp.Value.GettVal();
          DateTime endTimeAsDateTime = DateTime.FromFileTime(endTimeAsILong);
          stopTime = endTimeAsDateTime.ToLocalTime();
        }


        // One-time tasks, and tasks whose start is already past the finish time, are disabled rather
        // than advanced.
        if ((stopTime == DateTime.MinValue || startTime <= stopTime) && type != RecurrentTypes.Once)
        {
          // Example: with a finish time of 10:00, if UpdateDate returns 11:00, only Enabled=false
          // is written and StartTime keeps its old value.
          startTime = reccurentLogicChange.UpdateDate();
          if (stopTime != DateTime.MinValue && startTime > stopTime)
          {
            updaterProps.Add(ObjectPropertyBuilder.Create(false, PropertyTags.Enabled));
          }
          else
          {
            DS.ObjectProperty prop = new DS.ObjectProperty();
            prop.PropertyTag = PropertyTags.StartTime;

            prop.Value.SettVal(startTime.ToUniversalTime().ToFileTime());

            updaterProps.Add(prop);
          }
        }
        else
        {
          // This branch covers a Once task, which is disabled after this run, and a start that is
          // already later than the finish time.
          updaterProps.Add(ObjectPropertyBuilder.Create(false, Managment.TaskManager.Schema.PropertyTags.Enabled));
        }
      }

      // Inside the branch above, LastPlannedStartTime is always added, so this write happens
      // exactly when both StartTime and TypeOfRecurrent exist.
      if (updaterProps.Count > 0)
      {
        _Session.ObjectDataManager.SetProperties(_TaskID, updaterProps.ToArray());
      }

      // When BeginTransactionIfNotExist returns null, nothing is committed here. The event is sent
      // after execution, in the same transaction.
      using(ITransaction tran = _Session.TransactionManager.BeginTransactionIfNotExist())
      {
        if (task != null)
        {
          task.ExecuteTask();
        }
        _RaiseStartTaskEvent(_TaskID, _TaskCategoryID);

        if (tran != null)
        {
          tran.Commit();
        }
      }
    }
  }
}
