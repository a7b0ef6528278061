/*
 * Runs the scheduled tasks of the Vchasno module. Execute compares the task OID with the two task
 * IDs defined in Schema.DocumentsTask. It then builds a new task object and passes it the session,
 * the web request factory and a department list fetched fresh from the factory on every call. Any
 * other OID raises TaskNotSupportedException.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Tasks;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Department;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor
    {
        #region Fields
        /// <summary>
        /// Stored as the application-server session type. The constructor casts the incoming
        /// session to it, so any other implementation fails there with an InvalidCastException.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
        private IDepartmentFactory _DepartmentFactory;
        private IWebRequestFactory _WebReqFactoryForSendAndDownload;
        #endregion

        #region Constructor
        public TaskManager(FD.IUserSession session, IWebRequestFactory webReqFactoryForSendAndDownload, IDepartmentFactory departmentFactory)
        {
            _Session = (Dravodor.JalmeZo.ApplicationServer.ISession)session;
            _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;
            _DepartmentFactory = departmentFactory;
        }
        #endregion

        #region Execute
        /// <summary>
        /// Each task object lives for one call only, so nothing that a task caches survives into
        /// the next run.
        /// </summary>
        public void Execute(DS.OID taskOID)
        {
            if (OID.Equals(taskOID, Schema.DocumentsTask.ReceivingDocumentsTaskID))
            {
                new Tasks.DocumentsTask(_Session, _WebReqFactoryForSendAndDownload, _DepartmentFactory.GetDepartments()).Execute();
                return;
            }
            else if (OID.Equals(taskOID, Schema.DocumentsTask.RefreshStatusesTaskID))
            {
                new UpdateStatusesTask(_Session, _WebReqFactoryForSendAndDownload, _DepartmentFactory.GetDepartments()).Execute();
                return;
            }

            throw new TaskNotSupportedException(taskOID);
        }
        #endregion
    }
}
