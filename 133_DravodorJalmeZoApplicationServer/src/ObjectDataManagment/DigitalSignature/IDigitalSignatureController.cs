/*
 * Disposable digital signature controller: creates a hash context for a crypto provider chosen by
 * OID with a site, and names the current provider's components folder.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
    internal interface IDigitalSignatureController : IDisposable
    {
        ICryptoProviderContext CreateProviderHashContext( DS.OID providerOID, ICryptoProviderContextSite site );
        string GetCurrentProviderComponentsFolderName();
    }
}
