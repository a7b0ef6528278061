
/*
 * Module entry object that the hosting base class uses to create per-user server sessions. A
 * session is created only after the license check passes, and it advertises one extra interface
 * name, which ServerSession.GetInterface serves. Start and stop are traced with the module's time
 * format.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;

using Dravodor.JalmeZo.ExternalModules.EventLogger.Properties;
using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	using EXT = Dravodor.JalmeZo.ApplicationServer.ExternalModules;

	public class ExternalModule : ExternalModuleBase, ISupportedInterfaceNamesProvider
	{
		public ExternalModule() : base(Main.Instance, "JalmeZo/EventLogger")
		{
			AssembliesVersionInheritance.Activate();
			Main.Instance.TraceInformation(Resource.EventLoggerStarted, EventFormatter.Time);
		}

		protected override void Dispose(bool disposing)
		{
			// The stop message is traced only after the base disposal has finished.
			base.Dispose(disposing);
			Main.Instance.TraceInformation(Resource.EventLoggerStopped, EventFormatter.Time);
		}

		protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
		{
			// A missing license throws ApplicationException here, so no ServerSession is built.
			LicenseValidator.Validate(internalSession as ISession);
			return new ServerSession(internalSession, locationString);
		}
		
		public string[] SupportedInterfaceNames
		{
			get
			{
				return new string[] { typeof(IModuleLicensing).FullName };
			}
		}
	} // class ExternalModule
}
