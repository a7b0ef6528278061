/*
 * Loads signature info for the given signature OIDs, with a flag for loading signature bodies.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SignsLoader
{
    internal interface IDigitalSignLoader
    {
        DigitalSignInfo[] Load(OID[] signatureIDs, bool loadSignatureBody);
    }
}
