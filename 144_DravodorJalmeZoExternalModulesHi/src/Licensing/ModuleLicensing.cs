using System;
using System.Security;
using System.Security.Permissions;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.History.Interfaces;
using Dravodor.JalmeZo.ExternalModules.History.Properties;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.History.Licensing
{
	/// <summary>
	/// Implements external module's licensing services.
	/// </summary>
	internal class ModuleLicensing
		: DisposableMarshalByRefObject, IModuleLicensing
	{
		#region Fields

		private ISession _Session;

		#endregion



		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ModuleLicensing"/> class.
		/// </summary>
		/// <param name="session">Current server session.</param>
		/// <exception cref="ArgumentNullException"><paramref name="session"/> is a null reference.</exception>
		public ModuleLicensing(ISession session)
		{
			// The session is required up front, so ValidateLicense can use it without a null
			// check.
			_Session = session ?? throw new ArgumentNullException(nameof(session));
		}

		#endregion



		#region Interface IModuleLicensing

		/// <summary>
		/// Validates whether module is licensed.
		/// </summary>
		/// <returns>Return<see langword="true"/> when module is licensed,
		/// otherwise <see langword="false"/>.</returns>
		public bool ValidateLicense()
		{
			var hasLicense = false;
			// A missing or unparsable license value leaves hasLicense false, so anything other
			// than a boolean string such as "True" counts as unlicensed.
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("History"), out hasLicense);
			if (!hasLicense)
			{
				// A violation is traced as an error as well as returned, so the log shows why the
				// module was refused.
				TraceSources.History.Instance.TraceError(nameof(ModuleLicensing) + ": " + Resources.LicenseViolation);
				return false;
			}
			return true;
		}

		#endregion
	}
}
