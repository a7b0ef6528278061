/*
 * Per-user server session of the History module. Construction starts the business-logic external
 * module and switches the current thread to the solution culture. It then builds `Configuration`
 * and an `EventSubscriber` from one shared `SessionHolder` and copies plugins. The solution
 * culture is kept so that `Dispose` can apply it again before it disposes the subscriber and drops
 * the configuration.
 */
using System;
using System.Globalization;
using System.Threading;


using EXT;

using MarshalByRefObject = System.MarshalByRefObject;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.History.Licensing;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	/// <summary>
	/// Реализация <see cref="ServerSessionBase"/>.
	/// </summary>
	internal class ServerSession : ServerSessionBase
	{
		#region Construction

		public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS)
			: base(internalUserSession, externalModuleLS)
		{
			// The server name is captured first, because `Configuration`, `EventSubscriber` and
			// the log messages all use it.
			_ServerInstanceName = internalUserSession.AccessRoot.ServerName;

			// This direct cast throws `InvalidCastException` when the session does not implement
			// `ISession`.
			ISession session = (ISession)internalUserSession;

			TraceSources.History.Instance.TraceInformation( "CreateAndStartExternalModules start" );
			// The business-logic module is started before any configuration or event subscription
			// is built.
			ExternalModuleHelper.CreateAndStartExternalModules( session, TraceSources.History.Instance, new string[] { _BusinessLogic } );
			TraceSources.History.Instance.TraceInformation( "CreateAndStartExternalModules end" );

			SessionHolder ssh = new SessionHolder(session);

			// The culture is set on the thread before the `Configuration` and `EventSubscriber`
			// constructors, so both run under the solution culture.
			CultureInfo solCI = CultureInfo.GetCultureInfoByIetfLanguageTag(ssh.SolutionCultureName);
			Thread.CurrentThread.CurrentCulture = solCI;
			Thread.CurrentThread.CurrentUICulture = solCI;

			TraceSources.History.Instance.TraceInformation( "_Configuration start" );
			_Configuration = new Configuration( ssh, _ServerInstanceName );
			TraceSources.History.Instance.TraceInformation( "_Configuration end" );

			_EventSubscriber = new EventSubscriber(ssh, solCI, _Configuration, _ServerInstanceName );

			TraceSources.History.Instance.TraceInformation(Properties.Resource.ServerSessionCreated, EventFormatter.Time, _ServerInstanceName);

			// It is assigned only near the end of construction; `Dispose` checks it for null
			// before restoring the culture and logging destruction.
			_ServerCulture = solCI;

            TraceSources.History.Instance.TraceInformation("_CopyPlugins() start");
			_CopyPlugins();
            TraceSources.History.Instance.TraceInformation("_CopyPlugins() end");
        }

		private void _CopyPlugins()
		{
			try
			{
				// Failures are logged rather than rethrown, so a failed copy does not stop session
				// creation.
				_CopyPlugins( typeof( ServerSession ) );
			}
			catch( Exception ex )
			{
				TraceSources.History.Instance.TraceError( ex.ToString() );
			}
		}

		#endregion

		/// <summary>
		/// The name must match exactly, and each call creates a new `ModuleLicensing`. Any other
		/// name throws `NotSupportedException`.
		/// </summary>
		public override MarshalByRefObject GetInterface( FD.IUserSession userSession, string interfaceName )
		{
			if ( interfaceName == typeof ( IModuleLicensing ).FullName )
			{
				return new ModuleLicensing( (ISession)InternalUserSession );
			}

			throw new NotSupportedException();
		}

		#region Disposing

		/// <summary>
		/// Освобождение ресурсов серверной сессии.
		/// </summary>
		protected override void Dispose( bool disposed )
		{
			if ( disposed )
			{
				if (_ServerCulture != null)
				{
					Thread.CurrentThread.CurrentCulture = _ServerCulture;
					Thread.CurrentThread.CurrentUICulture = _ServerCulture;
				}

				Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<EventSubscriber>(ref _EventSubscriber);
                _Configuration = null;

                // Clearing the culture field means a repeated `Dispose` neither reapplies the
                // culture nor logs destruction twice.
                if (_ServerCulture != null)
                {
                    _ServerCulture = null;
                    TraceSources.History.Instance.TraceInformation(Properties.Resource.ServerSessionDestroyed, EventFormatter.Time, _ServerInstanceName);
                }
			}

			base.Dispose( disposed );
		}

		#endregion

		#region Private Members

		private EventSubscriber _EventSubscriber;
		private Configuration _Configuration;
		private readonly string _ServerInstanceName;
		private const string _BusinessLogic = "Business logic";
		private CultureInfo _ServerCulture;

		#endregion
	}
}
