/*
 * Serializable data carriers for SEV. NPAStatus lists outgoing and incoming letters. Each outgoing
 * letter links to the Record of its sending and to the IDs of its incoming answers.
 * ReadyValidationResult reports a check result with its message and the digital signatures found.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable]
    public class NPAStatus
    {
        public OutgoingNPA[] OutgoingLetters { get; set; }
        public IncomingNPA[] IncomingLetters { get; set; }
    }

    [Serializable]
    public class OutgoingNPA
    {
        /// <summary>Object id</summary>
        public DS.OID ID { get; set; }

        public String RegNumber { get; set; }

        public DateTime RegDate { get; set; }

        public string Content { get; set; }

        public DS.OID CorrespondentID { get; set; }

        /// <summary>
        /// Of the Record type declared at the end of this file.
        /// </summary>
        public Record SentRecord { get; set; }

        public DateTime DueDate { get; set; }

        /// <summary>
        /// Array properties are null until set, so readers must allow for null as well as an empty
        /// array.
        /// </summary>
        public DS.OID[] IncomingAnswersIDs { get; set; }
    }

    [Serializable]
    public class IncomingNPA
    {
        /// <summary>Object id</summary>
        public DS.OID ID { get; set; }

        public String CorrespondentSEVCode { get; set; }

        public String ApprovalResult { get; set; }

        public String RegNumberSource { get; set; }

        public DateTime RegDateSource { get; set; }
    }

    [Serializable]
    public class ReadyValidationResult
    {
        public String Message { get; set; }
        public DocumentCheckResult Result { get; set; }
        public FileSignature[] DigitalSignatures { get; set; }
    }

    /// <summary>
    /// DateTime is a value type, so a stage that hasn't happened yet holds default(DateTime), that
    /// is DateTime.MinValue, rather than null.
    /// </summary>
    [Serializable]
    public class Record
    {
        /// <summary>Object id</summary>
        public DS.OID ID { get; set; }

        /// <summary>Record category id</summary>
        public DS.OID CategoryID { get; set; }

        public String CorrespondentSEVCode { get; set; }

        /// <summary>Обработано fileBroker'ом</summary>
        public DateTime Sent { get; set; }

        /// <summary>Отправлено адресату. Конец отправки.</summary>
        public DateTime Delivered { get; set; }
        
        /// <summary>Дата и регномер присвоены в ответе.</summary>
        public DateTime Registered { get; set; }

        public String CorrespondentRegNumber { get; set; }

        /// <summary>Стадия отправки до завершения отправки, когда есть ошибки успешного завершения.</summary>
        public DateTime Rejected { get; set; }
        public String ErrorText { get; set; }
    }
}
