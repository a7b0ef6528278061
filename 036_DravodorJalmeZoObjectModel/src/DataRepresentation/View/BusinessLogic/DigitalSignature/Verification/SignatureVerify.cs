/*
 * Event handler types for a single signature and for a set of signatures, each with its own
 * argument type.
 */
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public delegate void SignatureVerify(object sender, SignatureVerifyEventArgs e);
    public delegate void SignaturesVerified(object sender, SignaturesVerifyEventArgs e);
}
