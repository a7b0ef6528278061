using System;
using System.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// The attachments of a form's object as the form scripts see them: an attachment is found
    /// by its index, its OID (or OID string) or its file name.
    /// </summary>
    internal sealed class FdAttachmentsProxy : IFdAttachmentsProxy
    {
        private readonly AttachmentsCollection _Attachments;

        public FdAttachmentsProxy(AttachmentsCollection attachments)
        {
            _Attachments = attachments;
        }

        public int Count
        {
            get { return _Attachments.Count; }
        }

        /// <summary>
        /// Adds a file (its path) or a copy of another script attachment.
        /// </summary>
        public IFdAttachmentProxy Add(object varAttach)
        {
            IFdAttachmentProxy source = varAttach as IFdAttachmentProxy;
            IAttachment added;
            if (source != null)
            {
                using (var body = new System.IO.MemoryStream((byte[])source.Stream.LoadObject()))
                    added = _Attachments.Add(source.Name, body);
            }
            else
            {
                added = _Attachments.Add(Convert.ToString(varAttach));
            }
            return added == null ? null : new FdAttachmentProxy(added);
        }

        public IFdAttachmentProxy AddDocumentReference(object varDocRefID, object varAttachName)
        {
            OID documentOID = varDocRefID is OID ? (OID)varDocRefID : ApplicationServer.Converters.OID.FromString(Convert.ToString(varDocRefID));
            IAttachment added = _Attachments.AddReference(documentOID, Convert.ToString(varAttachName));
            return added == null ? null : new FdAttachmentProxy(added);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IAttachment attachment in _Attachments)
                yield return new FdAttachmentProxy(attachment);
        }

        public IFdAttachmentProxy this[object varAttach]
        {
            get
            {
                IAttachment attachment = _Find(varAttach);
                return attachment == null ? null : new FdAttachmentProxy(attachment);
            }
        }

        public void Remove(object varIndex)
        {
            IAttachment attachment = _Find(varIndex);
            if (attachment != null)
                _Attachments.Remove(new[] { attachment });
        }

        private IAttachment _Find(object key)
        {
            if (key is int)
                return _Attachments[(int)key];
            if (key is OID)
                return _Attachments[(OID)key];
            string text = Convert.ToString(key);
            foreach (IAttachment attachment in _Attachments)
            {
                if (string.Equals(attachment.LongFileName, text, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(ApplicationServer.Converters.OID.ToString(attachment.ObjectHolder.Id), text, StringComparison.OrdinalIgnoreCase))
                    return attachment;
            }
            return null;
        }

        public void Dispose()
        {
        }
    }
}
