/*
 * Contract for an embedded signature view that exposes whether the signatures are valid, the
 * current check state and the signature type. It raises an event of the SignaturesVerified
 * delegate type.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    public interface IDigitalSignatureInplaceForm
    {
        bool SignaturesValid { get; }
        SignatureState CheckState { get; }
        event SignaturesVerified OnSignaturesVerified;

        DS.OID SignatureType { get; set; }
    }
}
