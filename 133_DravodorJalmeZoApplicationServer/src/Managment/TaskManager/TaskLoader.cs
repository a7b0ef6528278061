/*
 * Loads tasks of one category in bulk. It reads the factory's property set for all IDs in a single
 * object data manager call, then asks the factory to build each task from its row. A failure for
 * one task is traced and leaves a null slot, so the returned array stays index-aligned with the
 * input IDs.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Time;
using System;
namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class TaskLoader
    {
        readonly IObjectDataManager _Obj;
        readonly ITaskFactory _TaskFactory;

        public TaskLoader(IObjectDataManager obj, ITaskFactory taskFactory)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _TaskFactory = taskFactory ?? throw new ArgumentNullException(nameof(taskFactory));
        }

        public ITask[] LoadTasks(DS.OID[] ids, DS.OID taskCategoryID)
        {
            // A null or empty ID array throws ArgumentException whose message is just the
            // parameter name.
            if (ids == null || ids.Length == 0)
            {
                throw new ArgumentException(nameof(ids));
            }
            if (taskCategoryID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("taskCategoryID.IsEmptyOrUnspecified", nameof(taskCategoryID));
            }

            var taskProps = _TaskFactory.TaskProperties;
            // Rows are matched to IDs by position. A null row means the object is missing or
            // unreadable.
            var res = _Obj.GetProperties(ids, taskProps);
            var tasks = new ITask[ids.Length];
            for (int i = 0; i < ids.Length; ++i)
            {
                var currentTaskOID = ids[i];
                var oneTaskStorageProps = res[i];
                if (oneTaskStorageProps == null)
                {
                    TraceSourceTasks.Instance
                        .TraceError("Error loading task {0} - object not exists or no read access",
                        currentTaskOID.ToStringRepresentation());
                }
                else
                {
                    // Factory exceptions are caught per task, so one bad object does not stop the
                    // remaining ones from loading.
                    try
                    {
                        tasks[i] = _TaskFactory.LoadTask(ids[i], taskCategoryID, oneTaskStorageProps);
                    }
                    catch (Exception e)
                    {
                        TraceSourceTasks.Instance.TraceError("Error loading task {0} {1}", currentTaskOID.ToStringRepresentation(), e.ToString());
                    }
                }
            }

            return tasks;
        }
    }
}
