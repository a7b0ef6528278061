using System;
using OMD = Dravodor.JalmeZo.ObjectModel.Data;
using FSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// Finds the first attachment of a message whose file name looks like a document XML or an
    /// acknowledgement XML.
    /// </summary>
    internal class DocumentDetector : IDocumentDetector
    {
        private readonly OMD.IObjectHolder _EmailHolder;
        private readonly OMD.IJalmeZoSession _Session;

        public DocumentDetector(OMD.IObjectHolder emailHolder)
        {
            // Keeps the holder and its session so attachments can be loaded later.
            _EmailHolder = emailHolder ?? throw new ArgumentNullException("emailHolder");
            // The holder must also implement ISessionHolder; otherwise the cast throws
            // InvalidCastException.
            _Session = ((OMD.ISessionHolder)emailHolder).Session;
        }

        /// <summary>
        /// Returns true if message contains attach with document (and founded attach).
        /// </summary>
        /// <param name="attach">If true it if attach with document.</param>
        /// <returns></returns>
        public bool ContainsDocumentAttach(out IAttach attach)
        {
            //PR_HAS_ATTACH
            attach = null;

            var hasAttachPropHolder = _EmailHolder[FSchema.Message.PR_HAS_ATTACH];
            // A missing, absent or false has-attach flag ends the search before any attachment is
            // loaded.
            if (hasAttachPropHolder == null || !hasAttachPropHolder.Exists || !hasAttachPropHolder.BoolValue)
                return false;

            // go through the attachments
            var msgAttachmentsHolder = _EmailHolder[FSchema.Message.PR_MESSAGE_ATTACHMENTS];
            if (msgAttachmentsHolder == null || !msgAttachmentsHolder.Exists)
                return false;

            // Attachments are checked in stored order and the first match wins, so later matching
            // attachments are ignored.
            foreach (DS.OID attachOid in msgAttachmentsHolder.OIDs)
            {
                var currAttach = Attach.Load(_Session, attachOid);
                if (_IsDocumentXMLName(currAttach.FileName))
                {
                    attach = currAttach;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Is it possible that the name of the document is name of attach file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool _IsDocumentXMLName(string fileName)
        {
            // NOTE: document xml...xml
            // CP_document_eng_addr_19560532_08747.ack.20170829_1060.xml
            // document_eng_addr_19560532_08747.ack.20170829_1060.xml
            string name = fileName.ToLower();
            // Matching is case-insensitive substring search, so "CP_Document_x.ack.1.XML" matches,
            // but so does any name containing ".xml" anywhere, not only at the end.
            if (name.Contains(DocumentDetector.DOCUMENT_NAME_PART) || name.Contains(XML_ACK_NAME_KEYWORD))
                if (name.Contains(DocumentDetector.DOCUMENT_XML_EXT))
                    return true;
            return false;
        }

        public const string DOCUMENT_NAME_PART = "document";
        /// <summary>
        /// Acceptence with digital signature coming from ROS.
        /// </summary>
        public const string XML_ACK_NAME_KEYWORD = ".ack.";
        public const string DOCUMENT_XML_EXT = ".xml";

    }
}
