/*
 * Module entry point. Its construction and disposal are traced, each new server session must pass
 * the license check first, and it reports the interface names it serves.
 */
namespace Dravodor.JalmeZo.VelveLin {
	using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
	using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
	using GalviNor.Provider.FPKProcessor;

	using Module=Dravodor.JalmeZo.VelveLin;
	
	/// <summary>
	/// Implementation of <see cref="IExternalModule"/>,
	/// provides <see cref="IServerSession"/> maker for
	/// external module.
	/// </summary>
	public sealed class ExternalModule: ExternalModuleBase, ISupportedInterfaceNamesProvider {

		public ExternalModule()
			: base(Module.TraceSources.Main.Instance, "JalmeZo/VelveLin")
		{
			
			Module.TraceSources.Main.Instance.TraceInformation(Resource.FMTransportRunning);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if(disposing)
			{
				Module.TraceSources.Main.Instance.TraceInformation(Resource.FMTransportStopped);
			}
		}

		protected sealed override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
		{
			// Validate throws when the license check fails, so no ServerSession is built for that
			// user session.
			LicenseValidator.Validate(internalSession as Dravodor.JalmeZo.ApplicationServer.ISession);
			return new ServerSession(internalSession, locationString);
		}

		#region Implementation of ISupportedInterfaceNamesProvider

		public string[] SupportedInterfaceNames {
			get {
				// A new array is built on every read; two of its entries are literal strings
				// rather than type names.
				return new string[]{
					"Dravodor.GalviNor.Provider.IAccountManager",
					typeof(IAccountManager2).FullName,
					"Messaging Transports Supplier",
					typeof(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.ITaskExecutor).FullName
				};
			}
		}

		#endregion
	}
}
