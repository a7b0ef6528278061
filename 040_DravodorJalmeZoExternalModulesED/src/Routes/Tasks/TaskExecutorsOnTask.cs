/*
 * Presents a task's main executor and its co-executors through the ITaskExecutors interface,
 * reading both from the wrapped task.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    class TaskExecutorsOnTask : ITaskExecutors
    {
        TaskPointEx2 _Task;

        public TaskExecutorsOnTask(TaskPointEx2 task)
        {
            // A null task is rejected here, so both properties can rely on the wrapped task being
            // set.
            if (task == null)
                throw new ArgumentNullException(nameof(task));

            _Task = task;
        }

        public OID[] CoExecutors
        {
            // Each read calls ToArray on the task's Executors, so the conversion is repeated on
            // every access.
            get { return _Task.Executors.ToArray(); }
        }

        public OID Executor
        {
            get { return _Task.Executor; }
        }
    }
}
