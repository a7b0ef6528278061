/*
 * Hosts the Internet mail transport as an external module registered under "JalmeZo/InternetMail".
 * For each user session it checks the license first and only then builds a ServerSession. It
 * advertises nine interface names, seven as literal strings and two taken from the type names of
 * ITaskExecutor and IModuleLicensing. On disposal it logs a stop entry and closes the transport
 * logger.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Main class for external module application.
	/// </summary>
	public class ExternalModule : Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.ExternalModuleBase, ISupportedInterfaceNamesProvider
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ExternalModule() : base(null, @"JalmeZo/InternetMail")
		{
			// Makes UI resource lookups follow the thread's current culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Runs after base disposal and only on explicit dispose when a logger exists, so
			// "Stop" is written just before the logger closes.
			if(disposing && Logger.TransportLoggerFactory.Logger != null)
			{
				Logger.TransportLoggerFactory.Logger.WriteInformation(null, "Stop");
				Logger.TransportLoggerFactory.Close();
			}
		}

		/// <summary>
		/// Creates container of specific user session.
		/// </summary>
		/// <param name="internalSession">Internal user session container.</param>
		/// <param name="locationString">String, which locates specific user account.</param>
		/// <returns></returns>
		protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
		{
			// Throws ApplicationException when the license value is missing, so no session is
			// created.
			LicenseValidator.Validate(internalSession as ISession);
			return new ServerSession(internalSession, locationString);
		}

		#region ISupportedInterfaceNamesProvider Members

		/// <summary>
		/// Enumerates names of accessible interfaces.
		/// </summary>
		public string[] SupportedInterfaceNames
		{
			get 
			{
				// A new array is built on every read.
				return new string[]{"Messaging Transports Supplier", 
								    "Dravodor.JalmeZo.InternetMail.TransportSupplier",
									"Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier",
									"Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ChannelsSupplier",
									"Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier",
									"Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InternetMailTransportSupplier",
									"Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.IUsersAddressesManager",
									typeof(ITaskExecutor).FullName,
									typeof(IModuleLicensing).FullName
					};
			}
		}

		#endregion
	}
}
