/*
 * Module entry object. On construction it sets the UI culture to the thread culture. Each server
 * session it creates is preceded by a fresh internal certificate manager built from the admin
 * session, which the session's constructor then reads. Disposal runs the base disposal first, then
 * passes the manager to Disposable.TryDisposeAndClear.
 */
using System.Threading;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;


namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    /// <summary>
    /// Расширяющий модуль работы с сертификатами
    /// </summary>
    public class ExternalModule : ExternalModuleBase
    {
        internal CryptoCertificatesManagerSyderio _InternalManager;

        public ExternalModule()
            : base(TraceSources.Main.Instance, "JalmeZo/CryptoCertificatesCenter")
        {
            //Устанавливаем для всех потоков, чтобы культура UI содержала яызк UI решения
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            AssembliesVersionInheritance.Activate();
        }

        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            ISession adminSession = (ISession)internalSession;
            _InternalManager = new CryptoCertificatesManagerSyderio(adminSession);
            return new ServerSession(internalSession, locationString, this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Disposable.TryDisposeAndClear(ref _InternalManager);
            }
        }
    }
}
