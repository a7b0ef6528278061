/*
 * Server side of the calculated fields module for one session. The constructor switches the thread
 * to the solution culture and starts the "Business logic" modules. It then creates an event
 * manager under the subscription name "Calculated fields", brings the schema up to date, and
 * builds a Controller that it subscribes so change events reach its handlers, then copies plugins.
 * GetInterface hands out licensing and calculated-field manager objects on request. Dispose
 * releases the Controller and the event manager and drops the stored culture.
 */
using System;
using System.Globalization;
using FD;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Versioning;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
    internal class ServerSession : ServerSessionBase
    {
        private ExternalModule _ExternalModule;
        private Controller _Controller;

        private const string EventSubscriptionName = "Calculated fields";

        private CultureInfo _SolutionCultureInfo; 

        private EventManager _EventsManager;

        /// <summary>
        /// Serves two interfaces, chosen by full type name; any other name throws
        /// NotSupportedException. The licensing object is built on the module's internal session,
        /// and the manager on the session passed in.
        /// </summary>
        public override MarshalByRefObject GetInterface(IUserSession userSession, string interfaceName)
        {
            if (interfaceName == typeof(IModuleLicensing).FullName)
            {
				return new ModuleLicensing((Dravodor.JalmeZo.ApplicationServer.ISession)InternalUserSession);
            }

            if (interfaceName == typeof(ICalculatedFieldsManager).FullName)
            {
					return new CalculatedFieldsManager((Dravodor.JalmeZo.ApplicationServer.ISession)userSession);
            }

            throw new NotSupportedException(interfaceName);
        }

        /// <summary>
        /// The order matters. The schema update runs before the Controller scans the schema's
        /// attributes, and the Controller is subscribed only after its dependency map is built.
        /// </summary>
        public ServerSession(IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule) : base(internalUserSession, externalModuleLS)
        {
            var session = (Dravodor.JalmeZo.ApplicationServer.ISession)internalUserSession;

            var sessionHolder = new SessionHolder(session);

            // Потоки е боже мой!!! Ну совсем не для этого они... иии вапщем раз на сессию нужно создать потоки для останции, то делаем хак - меняем культуру на времы создания останций
            _SolutionCultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);

            System.Threading.Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;

            ExternalModuleHelper.CreateAndStartExternalModules(session, TraceSources.Main.Instance, new[] { "Business logic" });

            _ExternalModule = externalModule;

            _EventsManager = new EventManager(sessionHolder, EventSubscriptionName, TraceSources.Main.Instance);

            new VersionUpdater(session, new SchemaLoader(session)).StartUpdate();

            _Controller = new Controller(session);

            _EventsManager.AddSubscriber(_Controller);

            _CopyPlugins();
        }

        /// <summary>
        /// Failures while copying plugins are traced as errors and swallowed, so they do not abort
        /// session creation.
        /// </summary>
        private void _CopyPlugins()
        {
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception e)
            {
				TraceSources.Main.Instance.TraceError(e.ToString());
            }
        }

        #region ServerSessionBase  Members

        /// <summary>
        /// The solution culture is set again before teardown. The Controller is disposed before the
        /// event manager it is subscribed to.
        /// </summary>
        protected override void Dispose(bool disposed)
        {
            if (disposed == true)
            {
				// Потоки е боже мой!!! Ну совсем не для этого они...
				if (_SolutionCultureInfo != null)
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;
                }

                if (_Controller != null)
                {
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _Controller);
                }

                if (_EventsManager != null)
                {
                    _EventsManager.Dispose();
                    _EventsManager = null;
                }

                if (_SolutionCultureInfo != null)
                {
                    _SolutionCultureInfo = null;
                }

            }

            base.Dispose(disposed);
        }

        #endregion

        /// <summary>
        /// Adds nothing to Manager and only forwards the constructor arguments.
        /// </summary>
        private class EventManager : Manager
        {
            public EventManager(SessionHolder serverSessionHolder, string subscriptionName, System.Diagnostics.TraceSource traceSource) : base(serverSessionHolder, subscriptionName, traceSource)
            {
            }
        }
    }
}
