/*
 * Checks whether the session's license enables this module by reading the license user value
 * "Vchasno".
 */
using System;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer;
using TL = Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Licensing
{
    internal class ModuleLicensing : TL.DisposableMarshalByRefObject, JalmeZoDD.Licensing.IModuleLicensing
    {
        private JalmeZoDD.ISession _Session = null;

        public ModuleLicensing(JalmeZoDD.ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        public bool ValidateLicense()
        {
            // A value that is null or not boolean text such as "true" or "False" fails TryParse
            // and yields false, as does a parsed false.
            if (!bool.TryParse(
                _Session.LicensingManager.GetLicenseUserValue("Vchasno"),
                out bool _isValid))
                return false;
            
            if (!_isValid)
                return false;
            
            return true;
        }
    }
}
