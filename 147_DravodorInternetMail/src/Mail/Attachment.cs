using System;
using System.IO;
using System.Text;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// A file attached to a message.
    /// </summary>
    [Serializable]
    public class Attachment : AttachmentBase
    {
        private string _Name;

        internal Attachment()
        {
        }

        internal Attachment(MimePart mimePart)
            : base(mimePart)
        {
            _Name = mimePart.ContentDisposition != null && !string.IsNullOrEmpty(mimePart.ContentDisposition.FileName)
                ? mimePart.ContentDisposition.FileName
                : mimePart.ContentType.Name;
        }

        public Attachment(string fileName)
            : base(fileName)
        {
            _Name = Path.GetFileName(fileName);
        }

        public Attachment(Stream contentStream, string name)
            : base(contentStream)
        {
            _Name = name;
        }

        public Attachment(Stream contentStream, string name, string mediaType)
            : base(contentStream, mediaType)
        {
            _Name = name;
        }

        public Attachment(Stream contentStream, IContentType contentType)
            : base(contentStream, contentType)
        {
            _Name = contentType == null ? null : contentType.Name;
        }

        /// <summary>
        /// The file name, written to both Content-Type "name" and Content-Disposition "filename".
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// When the file was last changed; DateTime.MinValue when not known.
        /// </summary>
        public DateTime LastModificationTime { get; set; }

        public ContentDisposition ContentDisposition
        {
            get { return MimePart.ContentDisposition ?? (MimePart.ContentDisposition = new ContentDisposition()); }
        }

        internal override void PrepareForSending()
        {
            if (!string.IsNullOrEmpty(_Name))
            {
                ContentType.Name = _Name;
                ContentDisposition.FileName = _Name;
            }
            base.PrepareForSending();
        }

        public static Attachment CreateAttachmentFromString(string content, string name)
        {
            return CreateAttachmentFromString(content, name, null, null);
        }

        public static Attachment CreateAttachmentFromString(string content, string name, Encoding contentEncoding, string mediaType)
        {
            var attachment = new Attachment();
            attachment.SetContentFromString(content, contentEncoding, mediaType);
            attachment.Name = name;
            return attachment;
        }
    }
}
