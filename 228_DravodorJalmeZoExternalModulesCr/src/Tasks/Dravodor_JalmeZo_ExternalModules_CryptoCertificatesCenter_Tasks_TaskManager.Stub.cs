/*
 * Runs scheduled tasks by OID. Only the revoked-certificates update OID does anything: it starts
 * the shared update task. Any other OID returns without effect.
 */
namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Tasks
{
    using System;
    using DS;

    internal class TaskManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.ITaskExecutor, System.IDisposable
    {
        Dravodor.JalmeZo.ApplicationServer.ISession _Session;
        RevokactionUpdateTask _RevokationUpdateTask;
    
        public TaskManager(FD.IUserSession oldSession, RevokactionUpdateTask revokationUpdateTask)
        {
            // A direct cast, so a session of another type throws here.
            _Session = (Dravodor.JalmeZo.ApplicationServer.ISession)oldSession;
            _RevokationUpdateTask = revokationUpdateTask;
        }
    
        public void Execute(DS.OID taskOID)
        {
            if ((taskOID).IsEquals(Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Tasks.RevokatedCertificatesUpdateTask))
            {
                // A trigger that arrives while a run is in progress is dropped, not queued.
                if (!_RevokationUpdateTask.IsRunning)
                    _RevokationUpdateTask.Execute();
                return;
            }
    
        }
    
    }

}
