/*
 * Runs scheduled server tasks for the module: Execute recognises a single task identifier and, for
 * it, deletes expired authentication tickets through DeleteExpiredAuthenticationTickets using the
 * session given at construction.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.ServerTasks.Tasks;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.TraceSources;
using Dravodor.TemplateLibrary;
namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.ServerTasks
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor
	{
		private readonly DS.OID DeleteExpiredAuthenticationTicketsOID = OID.FromString("0000000017FEB226E8B245F899BE761433708B6C");

		private FD.ISession _Session;

		public TaskManager(global::FD.IUserSession userSession)
		{
			_Session = (FD.ISession)userSession;
		}

		public void Execute(DS.OID taskOID)
		{
			try
			{
				// Any other task identifier raises TaskNotSupportedException, which the handler
				// below traces and rethrows.
				if (!OID.Equals(taskOID, DeleteExpiredAuthenticationTicketsOID))
				{
					throw new TaskNotSupportedException(taskOID);
				}

				DeleteExpiredAuthenticationTickets delTickets = new DeleteExpiredAuthenticationTickets(_Session);
				delTickets.Execute();
			}
			catch (Exception exc)
			{
				// Errors are traced and then rethrown unchanged, so the caller still sees the
				// failure.
				TraceSources.Main.Instance.TraceError(exc.ToString());
				throw;
			}
		}
	}
}
