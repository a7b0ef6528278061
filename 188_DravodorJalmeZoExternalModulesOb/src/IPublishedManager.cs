namespace Dravodor.JalmeZo.ExternalModules.Oblero
{
	using System;

	using OID = DS.OID;
	using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Reports document status changes to the portal; implementations hold resources released via
    /// Dispose.
    /// </summary>
    public interface IPublishedManager : IDisposable
    {
        /// <summary>
        /// Process document "Registration is denied" event.
        /// </summary>
        void RegistrationDenied(OID documentOID, string refusalText);

        /// <summary>
        /// Process document "Requirements don't meet the document" event.
        /// </summary>
        void ServiceDenied(OID documentOID, string refusalText);

        /// <summary>
        /// Process document "Registration is done" event.
        /// </summary>
        void RegistrationDone(OID documentOID, string regNumber, DateTime regDate);

        /// <summary>
        /// Process document "The document in work" event.
        /// </summary>
        void DocumentInWork(OID documentOID);


        void SendDigitalSignatures(OID documentOID);

        /// <summary>
        /// Correspondent and attachment OIDs are passed as separate arrays.
        /// </summary>
        void SendDocumentToSign(OID documentOID, OID[] correspondentOIDs, OID[] attachmentOIDs);

        void RejectFromPortal(OID recordOID, string refusalText);

        /// <summary>
        /// fileOIDs, fileNames, signatureAuthor and fileSignatures are passed as parallel arrays,
        /// one entry per file; the inner arrays hold the values for one file.
        /// </summary>
        void SignatureFromPortal(OID recordOID, OID[] fileOIDs, string[] fileNames, string[][] signatureAuthor, string[][] fileSignatures);
    }
}
