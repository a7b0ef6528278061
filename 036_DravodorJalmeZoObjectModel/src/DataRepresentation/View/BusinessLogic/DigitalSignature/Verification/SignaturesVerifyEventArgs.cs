using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    /// <summary>
    /// Raised once all signatures of an object are checked, with their combined state.
    /// </summary>
    public class SignaturesVerifyEventArgs : EventArgs
    {
        public SignaturesVerifyEventArgs(SignatureState state)
        {
            State = state;
        }

        public SignatureState State { get; private set; }
    }
}
