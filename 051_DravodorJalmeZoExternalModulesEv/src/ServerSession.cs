/*
 * One server session per user connection: it creates the important-event analyser and an
 * EventSubscriber that starts receiving events at once, and it serves the licensing interface on
 * request. Disposal tears down the base session, then the subscriber, then the analyser, and
 * traces the destruction with the server name.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Important;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Licensing;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Properties;
using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	internal class ServerSession : ServerSessionBase
	{
		private EventSubscriber _EventSubscriber = null;
		private IEventImportantAnalyser _EventImportantAnalyser = null;

		private readonly string _ServerInstanceName;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="userSession">Пользовательская сессия от мастера</param>
		public ServerSession(FD.IUserSession userSession, string externalModuleLS)
			: base(userSession, externalModuleLS)
		{
			// The server name is kept for trace messages, including the one written after
			// disposal.
			_ServerInstanceName = userSession.AccessRoot.ServerName;

			_EventImportantAnalyser = new EventImportantAnalyser(userSession as ApplicationServer.ISession);

			// The subscriber subscribes inside its constructor, so events can reach the analyser
			// before this constructor returns.
			_EventSubscriber = new EventSubscriber(
				userSession as ApplicationServer.ISession, EventTracer.Instance, _EventImportantAnalyser, _ServerInstanceName
				);

			Main.Instance.TraceInformation(Resource.ServerSessionCreated,
				EventFormatter.Time, _ServerInstanceName
				);
		}

		public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
		{
			// Only the IModuleLicensing name is served, with a new ModuleLicensing on each call;
			// any other name throws NotSupportedException.
			if (interfaceName == typeof(IModuleLicensing).FullName)
				return new ModuleLicensing(InternalUserSession as ApplicationServer.ISession);
			else
				throw new NotSupportedException();
		}

		protected override void Dispose(bool disposed)
		{
			base.Dispose(disposed);

			// The subscriber is disposed before the analyser it calls.
			Disposable.TryDisposeAndClear(ref _EventSubscriber);
			Disposable.TryDisposeAndClear(ref _EventImportantAnalyser);

			Main.Instance.TraceInformation(Resource.ServerSessionDestroyed,
				EventFormatter.Time, _ServerInstanceName
				);
		}
	}
}
