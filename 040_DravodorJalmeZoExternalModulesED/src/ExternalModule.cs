/*
 * Module entry object that aligns the thread's UI culture with its culture, activates assembly
 * version inheritance and logs startup; the base class then obtains a ServerSession for each user
 * session through CreateServerSession.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	public class ExternalModule : ExternalModuleBase
	{
		#region Конструктор

		public ExternalModule()
			: base(TraceSources.Main.Instance, "JalmeZo/EDMS.RoutingDocuments")
		{
			// Resource lookups follow CurrentUICulture, so this makes them use the same culture as
			// formatting on this thread.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

			AssembliesVersionInheritance.Activate();
			TraceSources.Main.Instance.TraceInformation("Запуск модуля маршурутизации документов.");

			using (new ExecutionTimeTrace("Запуск модуля маршрутизации документов"))
			{

			}
		}

		#endregion

		#region Переопределенные члены

		protected override ServerSessionBase CreateServerSession(
				FD.IUserSession internalSession,
				string locationString)
		{
			return new ServerSession(internalSession, locationString);
		}

		#endregion
	}
}
