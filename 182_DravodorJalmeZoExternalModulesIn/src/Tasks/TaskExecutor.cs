/*
 * Task executor that refuses every task. Execute throws TaskNotSupportedException carrying the
 * requested task OID, whatever that OID is. The server session is kept from construction.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks
{
    internal sealed class TaskExecutor : DisposableMarshalByRefObject, ITaskExecutor
    {
        private ServerSession _ServerSession;

        internal TaskExecutor(ServerSession serverSession)
        {
            _ServerSession = serverSession;
        }

        public void Execute(DS.OID taskOID)
        {
            throw new TaskNotSupportedException(taskOID);
        }
    }
}
