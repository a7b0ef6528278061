/*
 * Contract for a disposable verifier that is run by StartCheck and reports IsBusy. It holds a
 * replaceable state store and raises per-signature and all-signatures events.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public interface IVerifier : IDisposable
    {
        ISignatureStateCalculator States { get; set; }
        event SignatureVerify OnSignatureVerifyStarting;
        event SignatureVerify OnSignatureVerified;
        event SignaturesVerified OnSignaturesVerified;
        bool IsBusy { get; }
        void StartCheck();
    }
}
