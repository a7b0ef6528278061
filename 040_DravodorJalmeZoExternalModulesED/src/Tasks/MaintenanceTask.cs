/*
 * Runs removal of tasks from the archive and lets it be stopped. Execute creates a new
 * RemoveTasksFromArchive over the object data manager and runs it, and Stop forwards to the latest
 * such instance.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    internal class MaintenanceTask
    {
        private IObjectDataManager _Obj;
        /// <summary>
        /// Null until Execute runs, so Stop called before Execute does nothing.
        /// </summary>
        private RemoveTasksFromArchive _RemoveTasksFromArchive;


        public MaintenanceTask(IObjectDataManager obj)
        {
            // A null manager is rejected here, so Execute never builds a remover without one.
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public void Stop()
        {
            if (_RemoveTasksFromArchive != null) _RemoveTasksFromArchive.Stop();
        }

        public void Execute()
        {
            _RemoveTasksFromArchive = new RemoveTasksFromArchive(_Obj);
            _RemoveTasksFromArchive.Execute();
        }
    }
}
