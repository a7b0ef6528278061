using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    /// <summary>
    /// Raised for one signature before and after it is checked, with its state at that moment.
    /// </summary>
    public class SignatureVerifyEventArgs : EventArgs
    {
        public SignatureVerifyEventArgs(DS.OID signatureID, SignatureState state)
        {
            SignatureID = signatureID;
            State = state;
        }

        public SignatureState State { get; private set; }

        public DS.OID SignatureID { get; private set; }
    }
}
