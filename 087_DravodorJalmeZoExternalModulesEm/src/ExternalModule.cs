/*
 * Registers the email notification module under its name with the main trace source, and for each
 * new server session it checks the license before building a ServerSession.
 */
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    /// <summary>
    /// This is the external module entry that is registered under the name
    /// "JalmeZo/EmailNotifications".
    /// </summary>
    public class ExternalModule : ExternalModuleBase
    {
        //
		//  Конструктор
		//
        public ExternalModule() :base(TraceSources.Main.Instance, "JalmeZo/EmailNotifications")
        {
            // ResourceManager lookups with a null culture, as in the generated Resources class,
            // follow CurrentUICulture, so messages on this thread use the same culture as
            // formatting.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            AssembliesVersionInheritance.Activate();
            TraceSources.Main.Instance.TraceInformation(Resources.CreatingExternalModule, "Email notifications");
        }

		//
		//	Создание объекта сессии (переопределяется классом-наследником).
		//
        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            LicenseValidator.Validate((ISession)internalSession);
            return new ServerSession(internalSession, locationString);
        }
	}
}
