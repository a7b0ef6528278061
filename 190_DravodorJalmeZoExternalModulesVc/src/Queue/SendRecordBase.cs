/*
 * Concrete queue item holding one send record's data as loaded by SendRecordLoader; every value is
 * fixed at construction.
 */
using System.Collections.Generic;

using TQ = Dravodor.TemplateLibrary.Queue;
using Interfaces = Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    internal class SendRecordBase: QueueRecordBase, ISendRecordBase
    {
        /// <summary>
        /// No argument is checked. Empty recipient strings, an empty signature array and
        /// Unspecified OIDs are stored as passed, which is how SendRecordLoader represents absent
        /// optional values.
        /// </summary>
        public SendRecordBase(DS.OID queueRecordID, DS.OID userID, DS.OID documentID, string rcvEdrpou, string rcvMail,
            DS.OID fileOID, Interfaces.SignatureInfo[] documentSignatures, bool isMultilateral, bool signatureOfOneParty, DS.OID categoryOID)
        {
            // RecordID is the queue record's own OID, distinct from DocumentID, the document the
            // record belongs to.
            RecordID = queueRecordID;
            UserID = userID;
            DocumentID = documentID;
            RcvEdrpou = rcvEdrpou;
            RcvMail = rcvMail;
            FileOID = fileOID;
            // Stored by reference, so the caller's array is shared.
            DocumentSignatures = documentSignatures;
            IsMultilateral = isMultilateral;
            SignatureOfOneParty = signatureOfOneParty;
            CategoryOID = categoryOID;
        }
        public string RcvEdrpou { get; private set; }
        public string RcvMail { get; private set; }
        public DS.OID FileOID { get; private set; }
        public Interfaces.SignatureInfo[] DocumentSignatures { get; private set; }
        public DS.OID DocumentID { get; private set; }
        public DS.OID RecordID { get; private set; }
        public DS.OID UserID { get; private set; }
        public bool IsMultilateral { get; private set; }
        public bool SignatureOfOneParty { get; private set; }
        public DS.OID CategoryOID { get; private set; }
    }
}
