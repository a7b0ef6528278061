using DS;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.LoadFunctions;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.LoadFunctions.GetBasesIDBySignIDs;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.LoadFunctions.GetSignBody;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.LoadFunctions.GetSignFileBody;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SignsLoader
{
    internal interface IDigitalSignLoader
    {
        /// <summary>
        /// Loads signatures by their IDs; loading the body is optional because the body can be
        /// large.
        /// </summary>
        DigitalSignInfo[] Load(OID[] signatureIDs, bool loadSignatureBody);
    }
}
