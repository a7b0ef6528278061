using System;
using System.Linq;

using Dravodor.JalmeZo.DigitalSignature;



namespace Dravodor.JalmeZo.DigitalSignature.Plugin {
    /// <summary> The names of the forms that are relevant to the digital signature extension. Use these constants instead of
    /// hard coded strings </summary>
    public static class DigitalSignatureFormNames {
        /// <summary>The name of the step 1 signature form.</summary>
        public const string DIGITAL_SIGNATURE_FORM_UNIQUE_NAME = "Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm";
    }


    /// <summary>This interface defines the view</summary>
    public interface IDigitalSignatureInplaceForm {

        /// <summary>Gets wether all file objects in the view contain valid signatures or are not null (valid)</summary>
        bool SignaturesValid { get; }

        /// <summary>Gets the state of the signatures</summary>
        SignatureState CheckState { get; }

        /// <summary>Event which is fired when all signatures contained in the view have been checked for validity.</summary>
        event SignaturesVerified OnSignaturesVerified;

        /// <summary>Extracts the passed signatures in the destination folder</summary>
        /// <param name="digitalSignatures">Array of signature objects to create a file package from</param>
        /// <param name="destinationFolder">Destination folder for the file packages</param>
        /// <param name="singlePackage">If true all signatures will be saved in one package file otherwise in a single package file for each signature</param>
        void ExtractSignatures(DS.OID[] digitalSignatures, string destinationFolder, bool singlePackage);

        /// <summary>Creates a new message based on a copy of the document containing the attached file packages</summary>
        /// <param name="documentOID">OID of the originally signed file object</param>
        /// <returns>OID of the new document</returns>
        DS.OID CreateNewMessageWithSignedFiles(DS.OID documentOID);
    }


    /// <summary>Delegate which is called when a signature has been checked for validity</summary>
    /// <param name="sender">sender of this event</param>
    /// <param name="e">args of the event</param>
    public delegate void SignatureVerify(object sender, SignatureVerifyEventArgs e);

    /// <summary>Delegate which is called when all signatures have been checked for validity</summary>
    /// <param name="sender">sender of this event</param>
    /// <param name="e">args of the event</param>
    public delegate void SignaturesVerified(object sender, SignaturesVerifyEventArgs e);

    /// <summary>This interface definesl the methods and events for the verifier</summary>
    public interface IVerifier : IDisposable {

        /// <summary>Gets the state calculator for signatures</summary>
        ISignatureStateCalculator States { get; set; }

        /// <summary>Event fired when check for a signature starts.</summary>
        event SignatureVerify OnSignatureVerifyStarting;

        /// <summary>Event fired when the check for a signature has finished.</summary>
        event SignatureVerify OnSignatureVerified;

        /// <summary>Event fired when all signatures have been checked for validity.</summary>
        event SignaturesVerified OnSignaturesVerified;

        /// <summary>Property to ask is the checker is working.</summary>
        bool IsBusy { get; }

        /// <summary>Starts the crypto process.</summary>
        void StartCheck();
    }

    /// <summary>This interface defines methos for a signature state calculator object</summary>
    /// <remarks>Method to set state for a signature, methos to check for the current state of a signature</remarks>
    public interface ISignatureStateCalculator {

        /// <summary>Sets the state of a signature</summary>
        /// <param name="objId">OID of the signature object</param>
        /// <param name="verificationInfo">State of a signature</param>
        void SetState(DS.OID objId, VerificationInfo verificationInfo);

        /// <summary>Gets the state of a signature</summary>
        /// <param name="objId">OID of the signature object</param>
        /// <param name="descriptionText">Textual description of the state</param>
        /// <returns>Signature state</returns>
        SignatureState GetState(DS.OID objId, out string descriptionText);

        /// <summary>Gets an image description of the state</summary>
        /// <param name="state">Signature state</param>
        /// <returns>Image which might describe the state in an icon manner</returns>
        System.Drawing.Image GetStateImage(SignatureState state);

        /// <summary>Gets the timestamp of a signed signature</summary>
        /// <param name="objId">Signature object id</param>
        /// <returns>Timestamp with time and date in local time</returns>
        DateTime GetTimeStamp(DS.OID objId);
    }
}
