using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace BrimeTro.ExternalModule
{
    public interface IDocumentManager : IDisposable
    {
        /// <summary>
        /// Відправка документу по XML каналу у НБУ
        /// </summary>
        void SendDocument(OID documentID, OID[] contactIDs);


        /// <summary>
        /// Відправка підтвердження про відмову по XML каналу у НБУ
        /// </summary>
        void RejectDocument(OID documentID, string rejectComment);
        /// <summary>
        /// The returned MsgInfo holds a temporary server folder, which the caller passes to
        /// CleanupTemporaryData when it is done.
        /// </summary>
        MsgInfo CreateXMLDocument(OID documentID, string toOrgID, string toDepartmentID);
        void CleanupTemporaryData(string tempFolder);
        /// <summary>
        /// Перевіряє готовність документу для відправки
        /// </summary>
        DocumentValidationResult DocumentReadyForSend(OID documentID);
        /// <summary>
        /// Links the document to the sent mail item and returns the new record's id.
        /// </summary>
        OID CreateSentRecord(OID documentID, OID sentMailID);

        /// <summary>
        /// ackType takes one value of AcknowledgementTypes; rejectText is meant for the Rejection
        /// type.
        /// </summary>
        string GenerateAcknowledgementXML(OID documentID, AcknowledgementTypes ackType, string rejectText);
    }
}
