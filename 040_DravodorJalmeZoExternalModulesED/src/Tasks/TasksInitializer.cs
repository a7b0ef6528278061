/*
 * Registers the scheduled runs of the maintenance, reminder and hidden-information tasks.
 * InitializeTasks sets the maintenance and hidden-information tasks to start at 02:00 on the next
 * day and the reminder to start one hour from now. It then gives the reminder a four-hour period
 * when none is stored. Any exception is logged and swallowed, so a failure skips the remaining
 * steps without reaching the caller.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Objects;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    /// <summary>
    /// Реализует первичную инициализацию задач
    /// </summary>
    internal class TasksInitializer
    {
        /// <summary> Объект для работы с объектами </summary>
        private IObjectDataManager _Obj;

        #region Ctor, Dtor

        /// <summary> Конструктор </summary>
        /// <param name="obj">Объект для работы с объектами </param>
        public TasksInitializer( IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }
        #endregion

        /// <summary> Первичная инициализация задач </summary>
        public void InitializeTasks()
        {
            try
            {
                TaskInitializer taskInitializer = new TaskInitializer(_Obj);

                DateTime tommorow = DateTime.Now.AddDays(1);

                // Only the date part of tomorrow is kept, and the time becomes 02:00 local time.
                // Called at 23:30, for example, this makes the first run two and a half hours
                // later.
                tommorow = new DateTime(tommorow.Year, tommorow.Month, tommorow.Day, 2, 0, 0);
                taskInitializer.InitializeTask(WorkflowsMaintenanceTaskID, tommorow);
                // This step sits between the two daily tasks, so an exception from it leaves the
                // hidden-information task uninitialized.
                _InitTaskReminder(taskInitializer);
                taskInitializer.InitializeTask(TaskUpdatingHiddenInforAboutDocumentID, tommorow);
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(ex.ToString());
            }
        }

        private void _InitTaskReminder(TaskInitializer taskInitializer)
        {
            taskInitializer.InitializeTask(TaskReminderSendID, DateTime.Now.AddHours(1));

            TPropertyTag periodTag = PropertyTags.ExecutionPeriod;
            ObjectProperty[] properties = _Obj.GetProperties(TaskReminderSendID, new TPropertyTag[] { periodTag });
            if (properties == null)
            {
                // This exception is caught by InitializeTasks and only logged.
                throw new ObjectNotExists("System task " + TaskReminderSendID.ToStringRepresentation() + " not exists");
            }

            // A returned tag that differs from the requested one means no period is stored, so an
            // existing period is never overwritten. The default is written as the string form of
            // the TimeSpan, "04:00:00".
            if (!properties[0].PropertyTag.IsEquals(periodTag))
            {
                TimeSpan period = new TimeSpan(4, 0, 0);
                _Obj.SetProperties(TaskReminderSendID, new ObjectProperty[] { ObjectPropertyBuilder.Create(period.ToString(), periodTag) });
            }

        }
    }
}
