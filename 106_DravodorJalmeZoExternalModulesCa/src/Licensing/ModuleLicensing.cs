#region Using directives

using System;
using FDSERVER = Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.TraceSources;
using Dravodor.TemplateLibrary;

#endregion Using directives

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Licensing
{
    /// <summary>
    /// Enables customizations run license verification.
    /// </summary>
    class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
    {
        private FDSERVER.ISession _Session;

        #region Ctor

        /// <summary>
        /// Initializes an instance of the <see cref="ModuleLicensing"/> class.
        /// </summary>
        public ModuleLicensing(FDSERVER.ISession session)
        {
            // Checking the session up front makes a missing session fail at construction instead
            // of at the first license check.
            if(session==null)
                throw new ArgumentNullException("session");
            
            _Session = session;
        }

        #endregion Ctor

        #region IModuleLicensing Members

        /// <summary>
        /// Validates licensing.
        /// </summary>
        /// <returns>
        /// <code>True</code> if licensing is valid; otherwise, <code>false</code>.
        /// </returns>
        public bool ValidateLicense()
        {
            bool isValid = false;
            // TryParse leaves isValid false when the licence value is missing, null or not
            // "True"/"False" (case-insensitive), so any unreadable value counts as unlicensed.
            bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("CalculatedFields"), out isValid);
            if (!isValid)
            {
                return false;
            }            

            return true;
        }

        #endregion IModuleLicensing Members

    }
}
