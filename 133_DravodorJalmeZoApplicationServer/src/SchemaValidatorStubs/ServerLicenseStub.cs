/*
 * Implements IServerLicense so that Dispose and EnsureObjectCreationAllowed return without doing
 * anything, which means object creation is never refused here. LicenseID, CheckLicenseInvalid,
 * ServerStarted and TryGetValue throw NotImplementedException when called.
 */
namespace Dravodor.JalmeZo.ApplicationServer.SchemaValidatorStubs
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.Licensing;

    internal class ServerLicenseStub : IServerLicense, IDisposable
    {
        #region IServerLicense Members

        public string LicenseID
        {
            get { throw new NotImplementedException(); }
        }
            
        public void CheckLicenseInvalid()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
        public void EnsureObjectCreationAllowed()
        {
        }

        public void ServerStarted()
        {
            throw new NotImplementedException();
        }

        public bool TryGetValue(string key, out string value)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
