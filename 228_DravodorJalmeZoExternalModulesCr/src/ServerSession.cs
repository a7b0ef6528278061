/*
 * Server-side session of the module. Its constructor sets the thread cultures from the solution,
 * starts the business-logic modules, runs the schema version update, creates the revocation
 * download task and copies plugins. GetInterface then hands out objects by requested interface
 * name. Those objects share either the module's internal manager or this session's single task.
 */
using System;
using System.Threading;

using Dravodor.JalmeZo.ApplicationServer;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;


namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    class ServerSession : ServerSessionBase
    {

        public override System.MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
        {

            // Each request gets a new front end, but all of them wrap the same internal manager.
            // Any name not matched below raises NotSupportedException.
            if (interfaceName == typeof(ICryptoCertificatesManager).FullName)
            {
                var restSession = new CryptoCertificatesManager(_ExternalModule._InternalManager, (ISession)userSession);
                return restSession;
            }
            
            if (interfaceName == typeof(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.ITaskExecutor).FullName)
            {
                return new CryptoCertificatesCenter.Tasks.TaskManager(userSession, _TaskRevokationUpdate);
            }
            throw new NotSupportedException(interfaceName);
        }

        private ExternalModule _ExternalModule;

        private CryptoCertificatesCenter.Tasks.RevokactionUpdateTask _TaskRevokationUpdate;

        public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
            : base(internalUserSession, externalModuleLS)
        {
            ISession sessionAdmin = (ISession)internalUserSession;

            var loc = sessionAdmin.LocalizationManager;
            //Изменяем культуру в соответствии с установленной в решении культурой

            var cult = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(loc.SolutionCultureName);
            Thread.CurrentThread.CurrentCulture = cult;
            //Обязательно указываем культуру для UI-а
            Thread.CurrentThread.CurrentUICulture = cult;

            this._ExternalModule = externalModule;
            // Создаем внешние модули
            ExternalModuleHelper.CreateAndStartExternalModules(sessionAdmin, TraceSources.Main.Instance, new string[] { "Business logic" });

            // Изменяем версию модуля
            new ApplicationServer.VersionControl.VersionUpdater(sessionAdmin, new Versioning.SchemaLoader(sessionAdmin)).StartUpdate();

            // This reads the manager that ExternalModule.CreateServerSession assigns just before
            // building the session. It passes the same revoked-certificates folder the revocation
            // manager watches, so downloaded lists reach that manager.
            _TaskRevokationUpdate = new CryptoCertificatesCenter.Tasks.RevokactionUpdateTask(sessionAdmin, externalModule._InternalManager.CertificatesRevokedDirectory);

            // Копируем файлы разширений шаблонов функций
            this._CopyPlugins();

            TraceSources.Main.Instance.TraceInformation("Module started.");
        }

        void _CopyPlugins()
        {
            try
            {
                // Copy failures are logged and swallowed, so they do not stop the session from
                // starting.
                this._CopyPlugins(typeof(ServerSession));
            }
            catch (Exception exc)
            {
                TraceSources.Main.Instance.TraceError(exc.ToString());
            }
        }
    }
}
