using System;
using Dravodor.JalmeZo.DigitalSignature;



namespace Dravodor.JalmeZo.DigitalSignature.Plugin {
    /// <summary>Class for record the event args of event SignatureVerify</summary>
    public class SignatureVerifyEventArgs : EventArgs {

        /// <summary> Creates a new instance </summary>
        public SignatureVerifyEventArgs() {
        }

        /// <summary> Creates a new instance and initializes it with the specified params </summary>
        /// <param name="signatureID">OID of the signature object</param>
        /// <param name="state">SignatureState</param>
        public SignatureVerifyEventArgs(DS.OID signatureID, SignatureState state) {
            // No null check: a null signatureID is stored as is, so handlers must allow for it.
            this.SignatureID = signatureID;
            // Setters are protected, so after construction only a derived class can change State
            // or SignatureID.
            this.State = state;
        }

        /// <summary> Gets the signature state</summary>
        public SignatureState State { get; protected set; }

        /// <summary> Gets the signature id </summary>
        public DS.OID SignatureID { get; protected set; }
    }

    /// <summary>Class for record the event args of event SignaturesVerified</summary>
    public class SignaturesVerifyEventArgs : EventArgs {

        /// <summary>Creates a new instance </summary>
        public SignaturesVerifyEventArgs() {
        }

        /// <summary>Creates a new instance and initializes it with the specified params </summary>
        /// <param name="state">SignatureState</param>
        public SignaturesVerifyEventArgs(SignatureState state) {
            // The parameterless constructor leaves State at the default value of SignatureState,
            // so handlers should not read it as a real check result.
            this.State = state;
        }

        /// <summary>Gets the signature state</summary>
        public SignatureState State { get; protected set; }
    }
}
