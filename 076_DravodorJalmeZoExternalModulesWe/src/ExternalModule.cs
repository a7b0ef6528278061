/*
 * Entry point of the module. The constructor registers it with the main trace source under the
 * name "JalmeZo/WebXsp", and each server session it creates must pass a license check before a
 * ServerSession is built.
 */
using System;
using System.Security.Permissions;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;
using XM = Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using XMI = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Licensing;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IIS;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	public class ExternalModule : XMI.ExternalModuleBase
	{
		public ExternalModule()
			: base(TraceSources.Main.Instance, "JalmeZo/WebXsp")
		{
			// Makes the constructing thread look up resources in the same culture it uses for
			// formatting.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			FD.AssembliesVersionInheritance.Activate();
		}
		protected override XMI.ServerSessionBase CreateServerSession(global::FD.IUserSession internalSession, string locationString)
		{
			var moduleLicensing = new ModuleLicensing(internalSession);
			// A failed license check stops session creation with an ApplicationException that
			// carries the localized violation text.
			if (!moduleLicensing.ValidateLicense()) throw new ApplicationException(Resource.LicenseViolation);
			return new ServerSession(internalSession, locationString);
		}
	}
}
