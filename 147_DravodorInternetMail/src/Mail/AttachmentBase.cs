using System;
using System.IO;
using System.Text;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// Content placed in a message as its own MIME part: attachments, alternate views and linked
    /// resources.
    /// </summary>
    [Serializable]
    public abstract class AttachmentBase : IDisposable
    {
        private readonly MimePart _Part;

        internal AttachmentBase()
        {
            _Part = new MimePart();
        }

        internal AttachmentBase(MimePart mimePart)
        {
            _Part = mimePart;
        }

        internal AttachmentBase(Stream contentStream)
            : this(contentStream, (IContentType)null)
        {
        }

        internal AttachmentBase(Stream contentStream, string mediaType)
            : this(contentStream, string.IsNullOrEmpty(mediaType) ? null : new ContentType(mediaType))
        {
        }

        internal AttachmentBase(Stream contentStream, IContentType contentType)
            : this()
        {
            if (contentStream == null)
            {
                throw new ArgumentNullException("contentStream");
            }
            _Part.SetContent(contentStream, contentType ?? new ContentType(), TransferEncoding.Unknown);
        }

        internal AttachmentBase(string fileName)
            : this(fileName, (IContentType)null)
        {
        }

        internal AttachmentBase(string fileName, string mediaType)
            : this(fileName, string.IsNullOrEmpty(mediaType) ? null : new ContentType(mediaType))
        {
        }

        internal AttachmentBase(string fileName, IContentType contentType)
            : this(_OpenFile(fileName), contentType)
        {
        }

        public Stream ContentStream
        {
            get { return _Part.Stream; }
        }

        public IContentType ContentType
        {
            get { return _Part.ContentType; }
            set { _Part.ContentType = value; }
        }

        public string ContentId
        {
            get { return _Part.ContentID; }
            set { _Part.ContentID = value; }
        }

        public Uri ContentLocation
        {
            get { return _Part.ContentLocation; }
            set { _Part.ContentLocation = value; }
        }

        public TransferEncoding TransferEncoding
        {
            get { return _Part.TransferEncoding; }
            set { _Part.TransferEncoding = value; }
        }

        internal MimePart MimePart
        {
            get { return _Part; }
        }

        /// <summary>
        /// Brings the part up to date before it is written: the content is read from its start.
        /// </summary>
        internal virtual void PrepareForSending()
        {
            _Part.ResetStream();
        }

        /// <summary>
        /// Text content: without an encoding ASCII text stays ASCII and other text becomes UTF-8;
        /// the media type defaults to text/plain. ASCII text goes as 7bit, other text as
        /// quoted-printable.
        /// </summary>
        internal void SetContentFromString(string content, Encoding contentEncoding, string mediaType)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            if (contentEncoding == null)
            {
                contentEncoding = MimeBasePart.IsAscii(content, true, true) ? Encoding.ASCII : Encoding.UTF8;
            }
            var contentType = new ContentType(string.IsNullOrEmpty(mediaType) ? "text/plain" : mediaType)
            {
                CharSet = contentEncoding.WebName
            };
            _SetText(content, contentEncoding, contentType);
        }

        /// <summary>
        /// Text content in the charset of the given content type (chosen as above when it names none).
        /// </summary>
        internal void SetContentFromString(string content, IContentType contentType)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            if (contentType == null)
            {
                SetContentFromString(content, null, null);
                return;
            }
            contentType = contentType.Clone();
            Encoding encoding;
            if (string.IsNullOrEmpty(contentType.CharSet))
            {
                encoding = MimeBasePart.IsAscii(content, true, true) ? Encoding.ASCII : Encoding.UTF8;
                contentType.CharSet = encoding.WebName;
            }
            else
            {
                encoding = EncodingHelper.GetEncodingOrDefault(contentType.CharSet);
            }
            _SetText(content, encoding, contentType);
        }

        private void _SetText(string content, Encoding encoding, IContentType contentType)
        {
            bool sevenBit = encoding.WebName == Encoding.ASCII.WebName && MimeBasePart.IsAscii(content, true, true);
            _Part.SetContent(new MemoryStream(encoding.GetBytes(content)), contentType,
                sevenBit ? TransferEncoding.SevenBit : TransferEncoding.QuotedPrintable);
        }

        private static Stream _OpenFile(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Part.Dispose();
            }
        }
    }
}
