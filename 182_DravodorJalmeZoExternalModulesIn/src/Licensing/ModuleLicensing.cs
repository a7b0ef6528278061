/*
 * Decides whether the module is licensed by reading this transport's licensing user value through
 * the session given at construction.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Licensing
{
    class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
    {
        #region Constructor
        
        public ModuleLicensing(ISession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            this._Session = session;
        }
        
        #endregion
        
		#region IModuleLicensing Members

		public bool ValidateLicense()
		{
            bool isEnabled;
            // TryParse leaves isEnabled false when the value is null or not a boolean string, so
            // only "true" in any letter case enables the module; "yes" or "1" yields false.
            Boolean.TryParse(_Session.LicensingManager.GetLicenseUserValue("InternetMailTransport"), out isEnabled);
            if (!isEnabled)
			{
				return false;
			}
			return true;
		}
		
		#endregion 

        ISession _Session;
    }
}
