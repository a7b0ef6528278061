/*
 * Server license contract, obtained through IServerLicenseFactory. It exposes an ID and key/value
 * lookup through TryGetValue, plus validity and object-creation checks and a startup hook.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
    internal interface IServerLicense : IDisposable
    {
        string LicenseID { get; }

        bool TryGetValue( string key, out string value );
        void CheckLicenseInvalid();
        void EnsureObjectCreationAllowed();
        void ServerStarted();
    }

    internal interface IServerLicenseFactory
    {
        IServerLicense GetServerLicense();
    }
}
