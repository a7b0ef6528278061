/*
 * Queue entry that identifies one document by its OID.
 */
using DS;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue
{
    internal class QueueRecord : BaseQueueRecord
    {
        public QueueRecord()
        {
        }
        public OID DocumentID { get; set; }
        /// <summary>
        /// Equality and hash code both use only DocumentID, so two records for the same document
        /// count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((QueueRecord)obj).DocumentID.IsEquals(this.DocumentID);
        }
        public override int GetHashCode()
        {
            return ApplicationServer.Converters.OID.GetHashCode(DocumentID);
        }
    }
}
