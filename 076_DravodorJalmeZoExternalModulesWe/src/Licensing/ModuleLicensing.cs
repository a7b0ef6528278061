using System;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Licensing
{
	/// <summary>
	/// Tells whether the licence grants the module: its user value under Schema.Licensing.LicenseKey
	/// must read as true.
	/// </summary>
	internal class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		private readonly ApplicationServer.ISession _Session;

		public ModuleLicensing(global::FD.IUserSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			_Session = (ApplicationServer.ISession)session;
		}

		public bool ValidateLicense()
		{
			bool isValid;
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue(Schema.Licensing.LicenseKey), out isValid);
			return isValid;
		}
	}
}
